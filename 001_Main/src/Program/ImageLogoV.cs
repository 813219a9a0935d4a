/*
 * Lets the user build a list of image files for the register in mainFormV.selectedEcr and preview
 * each one beside its print-size conversion, with a sharpness, a brightness and two
 * preamble/postamble flags. Opening a file stores a row through ImageLogoM.InsertData, refreshes
 * the list through the controller, then selects the new last row. Selecting a row, moving the
 * track bar or changing the sharpness combo reloads the image from the path in sub-item 3 and
 * hands it to Controller.addImage with the current settings. The controller is built in the
 * constructor and Controller.LoadForm runs once the form is first shown.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

using Common.Define;

using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using Main.Program.ImageLogo;
using Main.Resources;
using Main.Resources.Language;

namespace Main.Program
{
	public partial class ImageLogoV : Main.BaseForm.BasePanelForm
	{
		#region 宣言

		/*======================================================================*/
		//変数
		public Main.MainForm.MainFormV mainFormV;	// メインフォーム
		/// <summary>
		/// Built in the constructor with this form and the selected register; all list, preview and
		/// data handlers act through it.
		/// </summary>
		ImageLogoC Controller;						// このフォームのコンローラ
		/// <summary>
		/// Set only when a file is picked in the open dialog.
		/// </summary>
		public string filePath;						// 選択画像名を保持する
		public int imgCount;
		/// <summary>
		/// The 384 x 192 print size matches the designer size of pbSrc and pbDest, and is the
		/// target size passed to resizeImage and addImage.
		/// </summary>
		public int printWidth = 384;
		public int printHeight = 192;


		#endregion

/*==================================================================================================*/

		#region コンストラクタ

		// コンストラクタ
		// 引数 : メインフォーム
		public ImageLogoV( Main.MainForm.MainFormV _mainFormV ) {
			//コンポーネントの初期化
			InitializeComponent();

			// Must be assigned before the controller is built, because the controller is given
			// mainFormV.selectedEcr.
			mainFormV = _mainFormV;
			Controller = new ImageLogoC( this , mainFormV.selectedEcr);

			// Form_Shown fills the localized texts and calls Controller.LoadForm when the form is
			// first displayed.
			Shown += new EventHandler( Form_Shown );	// Formの初期化
			ThemeInfo.SetThemeAllControls( pnlMain );		// テーマ色の反映

			// i and j are passed to CreateButtons as position indexes: the first five buttons get
			// i = 0 to 4 with j = 0, then Help, Favorite and Home all get i = 5 with j = 0, 1 and
			// 2.
			int i = 0;
			int j = 0;
			// Each returned button is stored in a field so its MouseEnter and MouseLeave handlers
			// can swap its image.
			Back = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, j, Common.Define.ConstDefine.BtnList.Back, btnBack_Click, btnBack_MouseEnter, btnBack_MouseLeave);
			Down = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, j, Common.Define.ConstDefine.BtnList.Down, btnDown_Click, btnDown_MouseEnter, btnDown_MouseLeave);
			Remove = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, j, Common.Define.ConstDefine.BtnList.Remove, btnRemove_Click, btnRemove_MouseEnter, btnRemove_MouseLeave);
			Reset = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, j, Common.Define.ConstDefine.BtnList.Reset, btnReset_Click, btnReset_MouseEnter, btnReset_MouseLeave);
			Open = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i++, j, Common.Define.ConstDefine.BtnList.FileOpen, btnFileOpen_Click, btnOpen_MouseEnter, btnOpen_MouseLeave);
			Help = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i, j++, Common.Define.ConstDefine.BtnList.Help, btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
			Favorite = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i, j++, Common.Define.ConstDefine.BtnList.Favorite, btnFavor_Click, btnFavor_MouseEnter, btnFavor_MouseLeave);
			Home = Main.AppLibrary.AppLib_UI.CreateButtons(splitContainer1.Panel1, i, j++, Common.Define.ConstDefine.BtnList.Home, btnHome_Click, btnHome_MouseEnter, btnHome_MouseLeave);

			// Single full-row selection, because every handler reads only SelectedItems[0].
			lvImgList.MultiSelect = false;
			lvImgList.View = System.Windows.Forms.View.Details;
			lvImgList.FullRowSelect = true;
			
		}
		#endregion

		#region イベント
		// Formの初期化
		private void Form_Shown( object sender , EventArgs e ) {
			// Replaces the fixed English texts set in the designer with DescList strings.
			chkPreImg.Text = DescList.PREAMBLE_IMAGE;
			chkPostImg.Text = DescList.POSTAMBLE_IMAGE;
			Controller.LoadForm();

		}

		#region リスナー
		private void btnFavor_Click( object sender , EventArgs e ) {
			// Returns early when the current view is already a favorite, so no duplicate is
			// inserted.
			if( MainFormM.SearchFavorite( mainFormV.CurrentView ) ) return;
			MainFormM.InsertFavorite( mainFormV.CurrentView );
			mainFormV.Controller.UpdateFavorTreeview();
		}

		// Homeボタン
		private void btnHome_Click( object sender , EventArgs e ) {
			mainFormV.ShowChildForm( MainFormV.FormList.Home );
		}
		// Topボタン
		private void btnBack_Click( object sender , EventArgs e ) {
			mainFormV.ShowChildForm( MainFormV.FormList.ProgramEdit );
		}

		// Downボタン
		private void btnDown_Click( object sender , EventArgs e )
		{
			 Controller.ImageDown();
		}

		// Saveボタン
		private void btnSave_Click( object sender , EventArgs e ) {
			Controller.ImageSave();
		}
		// Resetボタン
		private void btnReset_Click( object sender , EventArgs e )
		{
			// These are the same defaults InsertData receives for a new file; each assignment that
			// actually changes a control raises its change handler, which reconverts or updates
			// the selected item.
			cmbSharpen.Text = DescList.NONE;
			trackBar1.Value = 50;
			chkPreImg.Checked = false;
			chkPostImg.Checked = false;
		}

		private void btnFileOpen_Click( object sender, EventArgs e )
		{
			try
			{
				OpenFileDialog ofg = new OpenFileDialog();
				ofg.Title = DescList.SELECT_IMAGE_FILE;
				// The dialog shows only the listed image extensions.
				ofg.Filter = "Image Files  (*.bmp ; *.jpg ; *.jpeg ; *.png ; *.gif ; *.tiff ; *.nef)|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tiff;*.nef";

				if( ofg.ShowDialog() == DialogResult.OK )
				{
					// A file the controller reports as already present is ignored and nothing is
					// inserted.
					if(Controller.CheckSameFile(ofg.FileName))
						return;
					filePath = ofg.FileName;

					// The loaded image is disposed once resizeImage has drawn it onto a new
					// bitmap, so pbSrc holds only the resized copy.
					using( Image srcImg = Image.FromFile( filePath ) )
						pbSrc.Image = resizeImage( srcImg , printWidth , printHeight );

					FileInfo fi = new FileInfo( filePath );
					long lng = fi.Length;

					// Stores the file name, its size as text (2048 bytes gives "2048 Bytes"), the
					// full path, both flags false, sharpness NONE and brightness 50.
					ImageLogoM.InsertData(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId, fi.Name, lng.ToString() + " Bytes", filePath, false, false, DescList.NONE, 50);
					
					// The list must be refreshed before the lines below, which take the last item
					// to be the file just added.
					Controller.UpdateListView();

					// 読み込んだままの状態で保存すると、画像のサイズがそのままになってしまう。
					// なので、印刷サイズに変換する。

					Bitmap bmp = new Bitmap( filePath );
					// Builds the converted preview from the full-size file with the current
					// brightness and sharpness index.
					Controller.addImage( bmp , printWidth , printHeight , trackBar1.Value , true , cmbSharpen.SelectedIndex );

					//追加されたフィールドにフォーカス当てる
					lvImgList.Items[lvImgList.Items.Count - 1].Focused = true;
					// Selecting the new row also raises lvImgList_SelectedIndexChanged, which
					// reloads both previews for it.
					lvImgList.Items[lvImgList.Items.Count - 1].Selected = true;
					lvImgList.EnsureVisible(lvImgList.Items.Count - 1);
				}
			}
			catch( Exception ex )
			{
				// Any failure while loading or storing the file is shown as a message instead of
				// ending the handler with an exception.
				MessageBox.Show( ex.Message );
			}
		}

		// Removeボタン
		private void btnRemove_Click( object sender, EventArgs e )
		{
			// Sub-item 4 holds the row number used as the delete key; text that is not a number
			// from 0 to 65535 makes Convert.ToUInt16 throw.
			if( lvImgList.SelectedItems.Count > 0 )
			{
				//選択項目があったら削除する
				UInt16 num = Convert.ToUInt16( lvImgList.SelectedItems[0].SubItems[4].Text );

				ImageLogo.ImageLogoM.DeleteData(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId, num);
				// Both previews are cleared because they may show the deleted image.
				pbSrc.Image = null;
				pbDest.Image = null;

				// The list is reloaded, renumbered and the controls updated, in that order, after
				// the row is deleted.
				Controller.UpdateListView();
				Controller.UpdateListViewNo();
				Controller.UpdateControls();
			}
			// After a removal the last remaining row is selected, which raises the selection
			// handler and refreshes the previews.
			if(lvImgList.Items.Count > 0)
			{
				lvImgList.Items[lvImgList.Items.Count - 1].Focused = true;
				lvImgList.Items[lvImgList.Items.Count - 1].Selected = true;
			}

		}

		private void btnHelp_Click( object sender , EventArgs e )
		{
			HelpV_Show();
		}

		private void HelpV_Show()
		{
			// ヘルプ画面の表示場所をメイン画面からの相対位置にする
			int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
			// The help window is placed at the centre of the main form, e.g. X 100 with width 800
			// gives x = 500.
			int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
			// ヘルプ画面表示
			HelpV formHelp = new HelpV(mainFormV.CurrentView.ToString(), x, y);
			formHelp.Show();
		}

		#endregion

		#region mouse
		/// <summary>
		/// Each button swaps to its plain image on mouse enter and back to its Col_ image on mouse
		/// leave.
		/// </summary>
		private void btnBack_MouseEnter(object sender , EventArgs e)
		{
			Back.Image = Properties.Resources.back;
		}

		private void btnBack_MouseLeave(object sender , EventArgs e)
		{
			Back.Image = Properties.Resources.Col_back;
		}

		private void btnDown_MouseEnter(object sender , EventArgs e)
		{
			Down.Image = Properties.Resources.down;
		}

		private void btnDown_MouseLeave(object sender , EventArgs e)
		{
			Down.Image = Properties.Resources.Col_down;
		}

		private void btnSave_MouseEnter(object sender , EventArgs e)
		{
			Save.Image = Properties.Resources.save;
		}

		private void btnSave_MouseLeave(object sender , EventArgs e)
		{
			Save.Image = Properties.Resources.Col_save;
		}

		private void btnOpen_MouseEnter(object sender, EventArgs e)
		{
			Open.Image = Properties.Resources.folder;
		}

		private void btnOpen_MouseLeave(object sender, EventArgs e)
		{
			Open.Image = Properties.Resources.Col_folder;
		}

		private void btnRemove_MouseEnter(object sender, EventArgs e)
		{
			Remove.Image = Properties.Resources.remove;
		}

		private void btnRemove_MouseLeave(object sender, EventArgs e)
		{
			Remove.Image = Properties.Resources.Col_remove;
		}

		private void btnReset_MouseEnter(object sender, EventArgs e)
		{
			Reset.Image = Properties.Resources.reset;
		}

		private void btnReset_MouseLeave(object sender, EventArgs e)
		{
			Reset.Image = Properties.Resources.Col_reset;
		}

		private void btnHelp_MouseEnter(object sender, EventArgs e)
		{
			Help.Image = Properties.Resources.help;
		}

		private void btnHelp_MouseLeave(object sender, EventArgs e)
		{
			Help.Image = Properties.Resources.Col_help;
		}

		private void btnFavor_MouseEnter(object sender, EventArgs e)
		{
			Favorite.Image = Properties.Resources.favorite;
		}

		private void btnFavor_MouseLeave(object sender, EventArgs e)
		{
			Favorite.Image = Properties.Resources.Col_favorite;
		}

		private void btnHome_MouseEnter(object sender, EventArgs e)
		{
			Home.Image = Properties.Resources.home;
		}

		private void btnHome_MouseLeave(object sender, EventArgs e)
		{
			Home.Image = Properties.Resources.Col_home;
		}
		#endregion

		#endregion

		#region 画像の追加/リサイズ...
		public Image resizeImage( Image img , int width , int height )
		{
			// The image is stretched to exactly width x height without keeping its aspect ratio,
			// so an 800 x 600 source becomes 384 x 192.
			Bitmap bmp = new Bitmap( width , height );
			Graphics gr = Graphics.FromImage( bmp );
			gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;

			gr.DrawImage( img , 0 , 0 , width , height );
			gr.Dispose();

			return bmp;
		}
		// グレースケールに変換
		public static Bitmap MakeGrayscale3(Bitmap original)
		{
			//create a blank bitmap the same size as original
			Bitmap newBitmap = new Bitmap(original.Width, original.Height);

			//get a graphics object from the new image
			Graphics g = Graphics.FromImage(newBitmap);

			//create the grayscale ColorMatrix
			ColorMatrix colorMatrix = new ColorMatrix(
			   new float[][] 
			   {
					new float[] {.3f, .3f, .3f, 0, 0},
					new float[] {.59f, .59f, .59f, 0, 0},
					new float[] {.11f, .11f, .11f, 0, 0},
					new float[] {0, 0, 0, 1, 0},
					new float[] {0, 0, 0, 0, 1}
			   });

			//create some image attributes
			ImageAttributes attributes = new ImageAttributes();

			//set the color matrix attribute
			attributes.SetColorMatrix(colorMatrix);

			//draw the original image on the new image
			//using the grayscale color matrix
			g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

			// The matrix above sets R, G and B each to 0.3R + 0.59G + 0.11B and keeps alpha, so
			// pure red 255 becomes about 76 in every channel; the caller owns the returned bitmap.
			g.Dispose();
			attributes.Dispose();
      
			return newBitmap;
		}

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			// F1 opens help but does not return, so the key still goes on to the base handling.
			if( keyData == Keys.F1 )
			{
				HelpV_Show();
			}
			// Controlが押されていても区別しない
			Keys key = keyData & (~Keys.Control);
			// Control is masked out so Ctrl+Back reaches the Back case; without Control the key
			// falls through to the base class.
			switch( key ) {
			case Keys.Back:
				if( (keyData & Keys.Control) != 0 ) {
					mainFormV.ShowChildForm( MainFormV.FormList.ProgramEdit );
					return true;
				}
				break;
			}
			return base.ProcessCmdKey( ref msg, keyData );
		}

		// 画像リストで選択した画像をプレビューに表示する
		private void lvImgList_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( lvImgList.SelectedItems.Count > 0 )
			{
				int index = lvImgList.SelectedItems[0].Index;

				// Sub-item 3 of each row holds the image's full path.
				String path = lvImgList.Items[index].SubItems[3].Text;

				try
				{
					// A path that no longer exists leaves both previews and the checks unchanged.
					if( File.Exists( path ) )
					{
						Bitmap bmp = new Bitmap( path );

						using( Image srcImg = Image.FromFile(path) )
							pbSrc.Image = resizeImage( srcImg, printWidth, printHeight );
 
						Controller.addImage( bmp, printWidth, printHeight, trackBar1.Value, true, cmbSharpen.SelectedIndex );
						Controller.UpdateControls();

						// チェックボックスのチェック処理
						for( int i = 0; i < lvImgList.Items.Count; i++ )
						{
							// All rows are unchecked first so only the selected row ends up
							// checked.
							lvImgList.Items[i].Checked = false;
						}

						lvImgList.SelectedItems[0].Checked = true;
					}
				}
				catch( Exception ex )
				{
					MessageBox.Show( ex.Message );
				}
			}
		}

		private void trackBar1_ValueChanged( object sender, EventArgs e )
		{
			// With no row selected a brightness change is not applied to any image.
			if( lvImgList.SelectedItems.Count > 0 )
			{
				int index = lvImgList.SelectedItems[0].Index;
				String path = lvImgList.Items[index].SubItems[3].Text;

				if( File.Exists( path ) )
				{
					Bitmap bmp = new Bitmap( path );

					Controller.addImage( bmp , printWidth , printHeight , trackBar1.Value , true , cmbSharpen.SelectedIndex );
					// Called after the preview is rebuilt so the new brightness goes to the
					// controller with the reconverted image.
					Controller.UpdateData();
				}
			}
		}

		/// <summary>
		/// Same steps as the brightness handler, run when the sharpness choice changes.
		/// </summary>
		private void cmbSharpen_SelectedIndexChanged( object sender , EventArgs e )
		{
			if( lvImgList.SelectedItems.Count > 0 )
			{
				int index = lvImgList.SelectedItems[0].Index;
				String path = lvImgList.Items[index].SubItems[3].Text;


				if( File.Exists( path ) )
				{
					Bitmap bmp = new Bitmap( path );

					Controller.addImage( bmp , printWidth , printHeight , trackBar1.Value , true , cmbSharpen.SelectedIndex );
					Controller.UpdateData();
				}
			}
		}

		/// <summary>
		/// Only UpdateData is called here; the preview is not reconverted for a flag change.
		/// </summary>
		private void chkPreImg_CheckedChanged( object sender , EventArgs e )
		{
			// ここが選ばれたら、Update
			Controller.UpdateData();
		}

		/// <summary>
		/// Same as the preamble handler, for the postamble flag.
		/// </summary>
		private void chkPostImg_CheckedChanged( object sender , EventArgs e )
		{
			Controller.UpdateData();
		}

		#endregion
	}
}
