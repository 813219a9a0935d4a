/*
 * Shows the program-editing menu as a grid of large icons and opens the matching edit screen when
 * one is chosen. InitializeView creates three toolbar buttons and fills the list view with sixteen
 * items. Each item's position doubles as an EditPgmList value, so the selection handler turns a
 * clicked index straight into a target FormList and asks the owning MainFormV to show it. Mouse
 * handlers swap button images and switch the list's cursor to a hand over items, while
 * ProcessCmdKey maps F1 to help and Ctrl+Backspace to the home screen. All navigation goes through
 * the MainFormV passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Main.AppLibrary;
using Main.BaseForm;
using Main.Resources.Language;
using Main.MainForm;
using Common.Define;
using Main.Properties;

namespace Main.Program
{
    public partial class EditPgmV : BasePanelForm
    {
        private System.ComponentModel.IContainer components = null;
        #region --- Dispose component ---
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) ) {
                components.Dispose();
            }

            // Runs whether disposing is true or false, so the base panel form always does its own
            // cleanup after the local container.
            base.Dispose( disposing );
        }
        #endregion
        #region --- InitializeComponent ---
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvPgmItem = new System.Windows.Forms.ListView();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
			// 
            // splitContainer1
            // 
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvPgmItem);
			// 
			// lvPgmItem
			// 
			this.lvPgmItem.BackColor = System.Drawing.SystemColors.Window;
			this.lvPgmItem.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvPgmItem.Cursor = System.Windows.Forms.Cursors.Default;
			this.lvPgmItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPgmItem.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lvPgmItem.LabelEdit = true;
			this.lvPgmItem.Location = new System.Drawing.Point(0, 0);
			this.lvPgmItem.MultiSelect = false;
			this.lvPgmItem.Name = "lvPgmItem";
			this.lvPgmItem.Size = new System.Drawing.Size(784, 323);
			this.lvPgmItem.TabIndex = 37;
			this.lvPgmItem.UseCompatibleStateImageBehavior = false;
			this.lvPgmItem.SelectedIndexChanged += new System.EventHandler(this.lvPgmItem_SelectedIndexChanged);
			this.lvPgmItem.MouseLeave += new System.EventHandler(this.lvPgmItem_MouseLeave);
			this.lvPgmItem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvPgmItem_MouseMove);
			// 
            // EditPgmV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 362);
			this.Name = "EditPgmV";
			this.Text = "EditPgmV";
			this.pnlMain.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        #region --- Constructor ---
        /// <summary>
        /// The designer layout must exist before InitializeView adds buttons and items to it.
        /// mainFormV is assigned after InitializeView, which works because the handlers wired there
        /// only read it when an event fires later.
        /// </summary>
        public EditPgmV(MainFormV _mainFormV)
            : base()
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            // Arrow is the resting cursor and Hand marks an item under the pointer; the mouse
            // handlers compare the form's cursor against these exact objects.
            standardCursor = Cursors.Arrow;
            differentCursor = Cursors.Hand;
        }
        #endregion

        #region --- Member variables ---
        /// <summary>
        /// Created at run time by AppLib_UI.CreateButtons in InitializeView; their images are
        /// swapped by the mouse enter and leave handlers below.
        /// </summary>
        private Button Back;
		private Button Help;
        private Button Favorite;

        /// <summary>
        /// Public item list whose indexes are cast to ConstDefine.EditPgmList in
        /// lvPgmItem_SelectedIndexChanged.
        /// </summary>
        public ListView lvPgmItem;
        private MainFormV mainFormV;
        private Cursor standardCursor;   // Standard cursor
        private Cursor differentCursor;  // When over the active area...
        #endregion

        #region -- Initial View --
        private void InitializeView()
        {
            ThemeInfo.SetThemeAllControls(pnlMain);

			// i and j are post-incremented between calls, so Back receives (0, 0), Help (1, 0) and
			// Favorite (1, 1), leaving i = 1 and j = 2.
			int i = 0;
			int j = 0;
			Back = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, i++, j, 
				ConstDefine.BtnList.Back, new EventHandler(btnBack_Click), 
				new EventHandler(btnBack_MouseEnter), 
				new EventHandler(btnBack_MouseLeave));

            Help = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, i, j++,
                ConstDefine.BtnList.Help, new EventHandler( btnHelp_Click ),
                new EventHandler( btnHelp_MouseEnter ),
                new EventHandler( btnHelp_MouseLeave ) );

            Favorite = AppLib_UI.CreateButtons(this.splitContainer1.Panel1, i, j++,
                ConstDefine.BtnList.Favorite, new EventHandler(btnFavor_Click),
                new EventHandler(btnFavor_MouseEnter),
                new EventHandler(btnFavor_MouseLeave));

            // The order of Images.Add sets the image indexes used by Items.Add below; for example,
            // group is image 1 and GROUP is added with index 1. The 90 by 90 size applies to every
            // image in the list.
            ImageList ig_EditIcon = new ImageList();
            ig_EditIcon.ColorDepth = ColorDepth.Depth32Bit;
            ig_EditIcon.ImageSize = new System.Drawing.Size(90, 90);
            ig_EditIcon.Images.Add(Main.Properties.Resources.plu);
            ig_EditIcon.Images.Add(Main.Properties.Resources.group);
            ig_EditIcon.Images.Add(Main.Properties.Resources.tax);
            ig_EditIcon.Images.Add(Main.Properties.Resources.options);
            ig_EditIcon.Images.Add(Main.Properties.Resources.timdate);
            ig_EditIcon.Images.Add(Main.Properties.Resources.function);
            ig_EditIcon.Images.Add(Main.Properties.Resources.clerk);
            ig_EditIcon.Images.Add(Main.Properties.Resources.logo);
            ig_EditIcon.Images.Add(Main.Properties.Resources.stock);
            ig_EditIcon.Images.Add(Main.Properties.Resources.nlu);
            ig_EditIcon.Images.Add(Main.Properties.Resources.macro);
            ig_EditIcon.Images.Add(Main.Properties.Resources.keyboard);
            ig_EditIcon.Images.Add(Main.Properties.Resources.port);
            ig_EditIcon.Images.Add(Main.Properties.Resources.mixmatch);
            ig_EditIcon.Images.Add(Main.Properties.Resources.memory);
            ig_EditIcon.Images.Add(Main.Properties.Resources.bmpimg);
            // The order of the Add calls that follow matters. Each item's Index is later cast to
            // ConstDefine.EditPgmList, so the Nth item must match the enum member whose value is
            // N. Reordering or inserting items without changing the enum opens the wrong screen.
            lvPgmItem.LargeImageList = ig_EditIcon;

            // add list view item
            lvPgmItem.Items.Add( DescList.PLU, 0 );
            lvPgmItem.Items.Add( DescList.GROUP, 1 );
            lvPgmItem.Items.Add( DescList.TAX, 2 );
            lvPgmItem.Items.Add( DescList.OPTIONS, 3 );
            lvPgmItem.Items.Add( DescList.TIME_SCHEDULE, 4 );
            lvPgmItem.Items.Add( DescList.FUNCTION_KEY, 5 );
            lvPgmItem.Items.Add( DescList.CLERK, 6 );
            lvPgmItem.Items.Add( DescList.LOGO_DESCRIPTION, 7 );
            lvPgmItem.Items.Add( DescList.STOCK, 8 );
            lvPgmItem.Items.Add( DescList.NLU, 9 );
            lvPgmItem.Items.Add( DescList.MACRO, 10 );
            lvPgmItem.Items.Add( DescList.KEYBOARD_LAYOUT, 11 );
            lvPgmItem.Items.Add( DescList.PORT, 12 );
            lvPgmItem.Items.Add( DescList.MIX_AND_MATCH, 13 );
            lvPgmItem.Items.Add( DescList.MEMORY_ALLOCATION, 14 );
            lvPgmItem.Items.Add( DescList.IMAGE_LOGO, 15 );
			
        }

        #endregion

		#region ---- Button ----
		#region ---- Back Button ----
		/// <summary>
		/// Enter shows the plain image and leave restores the Col_ variant; Help and Favorite
		/// follow the same pair pattern.
		/// </summary>
		private void btnBack_MouseEnter( object sender, EventArgs e )
		{
			this.Back.Image = Main.Properties.Resources.back;
		}

		private void btnBack_MouseLeave( object sender, EventArgs e )
		{
			this.Back.Image = Main.Properties.Resources.Col_back;
		}
		#endregion
		#region ---- Help Button ----
		private void btnHelp_MouseEnter( object sender, EventArgs e )
		{
			this.Help.Image = Main.Properties.Resources.help;
		}

		private void btnHelp_MouseLeave( object sender, EventArgs e )
		{
			this.Help.Image = Main.Properties.Resources.Col_help;
		}
		#endregion
        #region ---- Favorite Button ----
        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            this.Favorite.Image = Main.Properties.Resources.favorite;
        }

        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            this.Favorite.Image = Main.Properties.Resources.Col_favorite;
        }

        /// <summary>
        /// SearchFavorite returning true means the current view is already stored, so it is never
        /// inserted twice. Otherwise the view is added and the favorites tree is refreshed so the
        /// new entry appears at once.
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            if( MainFormM.SearchFavorite( mainFormV.CurrentView ) ) {
                return;
            }

            MainFormM.InsertFavorite( mainFormV.CurrentView );
            mainFormV.Controller.UpdateFavorTreeview();
        }
        #endregion
		#region ---- Main Menu Button ----
		private void btnHome_Click(object sender, EventArgs e)
		{
			mainFormV.ShowChildForm( MainFormV.FormList.Home );
		}
		#endregion
        #region ---- Back Click ---
        /// <summary>
        /// Always returns to Home, the same target as Ctrl+Backspace in ProcessCmdKey.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm( MainFormV.FormList.Home );
        }
        #endregion
		#region ---- Help Click ----
        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }
        /// <summary>
        /// _width and _height hold the centre point of the main form, not sizes. For example,
        /// location X 100 with width 800 gives 100 + 400 = 500. The help window receives the
        /// current view's name, so its content follows whichever child form mainFormV reports.
        /// </summary>
        private void HelpV_Show()
        {
            int _width;
            int _height;
            _width = MainFormV.CurrentLocationX + (MainFormV.CurrentWidth / 2);
            _height = MainFormV.CurrentLocationY + (MainFormV.CurrentHeight / 2);
			Main.MainForm.HelpV help = new Main.MainForm.HelpV(mainFormV.CurrentView.ToString(), _width, _height);
            help.Show();
        }
		#endregion
        #endregion

        #region --- List View Event ---
        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared; the Count check skips
        /// that case and acts only on a real pick.
        /// </summary>
        private void lvPgmItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( lvPgmItem.SelectedItems.Count > 0 ) {
                // With MultiSelect off, SelectedItems[0] is the only choice. Its position is cast
                // directly, so the third item, index 2, is read as (EditPgmList)2.
                ConstDefine.EditPgmList SelectedItem = (ConstDefine.EditPgmList) lvPgmItem.SelectedItems[0].Index;
				MainFormV.FormList _form;
                switch( SelectedItem ) {
                    case ConstDefine.EditPgmList.PLU:
						_form = MainFormV.FormList.EditPlu;
                        break;

                    case ConstDefine.EditPgmList.GROUP:
						_form = MainFormV.FormList.EditGroup;
                        break;

                    case ConstDefine.EditPgmList.TAX:
						_form = MainFormV.FormList.EditTax;
                        break;
					
					case ConstDefine.EditPgmList.OPTIONS:
						_form = MainFormV.FormList.EditOptions;
						break;

                    case ConstDefine.EditPgmList.TIME_SCHEDULE:
						_form = MainFormV.FormList.EditTimeAndDate;
                        break;

                    case ConstDefine.EditPgmList.FUNCTION_KEY:
						_form = MainFormV.FormList.EditFunctionKey;
                        break;

                    case ConstDefine.EditPgmList.CLERK:
						_form = MainFormV.FormList.EditClerk;
                        break;

                    case ConstDefine.EditPgmList.LOGO_DESCRIPTION:
						_form = MainFormV.FormList.EditLogo;
                        break;

                    case ConstDefine.EditPgmList.STOCK:
						_form = MainFormV.FormList.EditStock;
                        break;

                    case ConstDefine.EditPgmList.NLU:
						_form = MainFormV.FormList.EditNlu;
                        break;

                    case ConstDefine.EditPgmList.MACRO:
						_form = MainFormV.FormList.EditMacro;
                        break;

                    case ConstDefine.EditPgmList.KEYBOARD_LAYOUT:
						_form = MainFormV.FormList.EditKbdLayout;
                        break;

                    case ConstDefine.EditPgmList.PORT:
						_form = MainFormV.FormList.EditPort;
                        break;

                    case ConstDefine.EditPgmList.MIX_AND_MATCH:
						_form = MainFormV.FormList.EditMixAndMatch;
                        break;

                    case ConstDefine.EditPgmList.MEMORY_ALLOCATION:
						_form = MainFormV.FormList.MemoryAllocation;
                        break;

                    case ConstDefine.EditPgmList.IMAGE_LOGO:
						_form = MainFormV.FormList.EditImageLogo;
                        break;

                    // Any index without a matching case falls back to Home, for example an item
                    // added to the list but not to this switch.
                    default:
						_form = MainFormV.FormList.Home;
                        break;
                }

                #region --- Update current screen ---
                // Navigation is refused when the controller reports no register selected. The item
                // stays highlighted and the screen does not change.
                if( mainFormV.Controller.IsSelectedRegister() == false ) {
                    return;
                }
				mainFormV.ShowChildForm( _form );
                #endregion
            }
        }

        /// <summary>
        /// GetItemAt finds the item under the pointer. When it returns null, the loop asks every
        /// item for a subitem at that point and stops at the first hit. Either an item or a subitem
        /// sets the hand cursor. With no hit, the cursor goes back to the arrow only if it is
        /// currently the hand, so any other cursor set on the form is left alone.
        /// </summary>
        private void lvPgmItem_MouseMove( object sender, MouseEventArgs e )
        {
            ListViewItem lvi = lvPgmItem.GetItemAt( e.Location.X, e.Location.Y );
            if( lvi == null ) {
                bool boolFound = false;
                int i = 0;
                ListViewItem.ListViewSubItem subItem = null;
                while( !boolFound && i < lvPgmItem.Items.Count ) {
                    subItem = lvPgmItem.Items[ i ].GetSubItemAt( e.Location.X, e.Location.Y );
                    if( subItem != null )
                        boolFound = true;
                    i++;
                }
                if( boolFound ) {
                    this.Cursor = differentCursor;
                } else {
                    if( this.Cursor == differentCursor ) {
                        this.Cursor = standardCursor;
                    }
                }
            } else {
                this.Cursor = differentCursor;
            }
        }

        /// <summary>
        /// Leaving the list resets the hand cursor so it does not stay on the form; any other
        /// cursor is kept.
        /// </summary>
        private void lvPgmItem_MouseLeave( object sender, EventArgs e )
        {
            if( this.Cursor == differentCursor ) {
                this.Cursor = standardCursor;
            }
        }
        #endregion

        #region ---- Process shortcut key combination ----
        /// <summary>
        /// F1 opens help but does not return, so the key still passes through the check below and
        /// base handling.
        /// </summary>
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            if( keyData == Keys.F1 ) {
                HelpV_Show();
            }

            // Clearing the Control bit isolates the key code. Ctrl+Backspace gives key ==
            // Keys.Back with Control still set in keyData, while plain Backspace fails the second
            // test and goes to the base class. Returning true marks the shortcut as handled.
            Keys key = keyData & ~Keys.Control;

            if( key == Keys.Back && ( keyData & Keys.Control ) != 0 ) {
                mainFormV.ShowChildForm( MainFormV.FormList.Home );
                return true;
            }
            return base.ProcessCmdKey( ref msg, keyData );
        }
        #endregion
    }
}
