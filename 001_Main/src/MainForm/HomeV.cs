/*
 * Shows the home screen as a large-icon list of eight tiles, plus Help and Favorite toolbar
 * buttons. Choosing a tile turns its position into a MenuList value and asks the main window to
 * show the matching child form. Program edit and report search open only when the main controller
 * reports a selected register. Mouse handlers switch to a hand cursor over tiles and back to the
 * arrow elsewhere.
 */
using System;
using Main.Resources;
using Main.AppLibrary;
using Main.Resources.Language;
using Common.Define;
using System.Windows.Forms;
using System.Drawing;
using Main.Properties;

namespace Main.MainForm
{
    public class HomeV : Main.BaseForm.BasePanelForm
    {
        #region Member Variables
        private System.ComponentModel.IContainer components;
        private Main.MainForm.MainFormV mainFormV;

        public ListView lvMenuItem;

        /// <summary>
        /// The arrow cursor restored when the pointer leaves a tile or the list.
        /// </summary>
        Cursor standardCursor;
        /// <summary>
        /// The hand cursor shown while the pointer is over a tile or one of its subitems.
        /// </summary>
        Cursor differentCursor;

        private Button Help;
        private Button Favorite;
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvMenuItem = new System.Windows.Forms.ListView();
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
            this.splitContainer1.Panel2.Controls.Add(this.lvMenuItem);
            // 
            // lvMenuItem
            // 
            this.lvMenuItem.BackColor = System.Drawing.SystemColors.Window;
            this.lvMenuItem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvMenuItem.Cursor = System.Windows.Forms.Cursors.Default;
            this.lvMenuItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMenuItem.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvMenuItem.LabelEdit = true;
            this.lvMenuItem.Location = new System.Drawing.Point(0, 0);
            this.lvMenuItem.MultiSelect = false;
            this.lvMenuItem.Name = "lvMenuItem";
            this.lvMenuItem.Size = new System.Drawing.Size(784, 323);
            this.lvMenuItem.TabIndex = 38;
            this.lvMenuItem.UseCompatibleStateImageBehavior = false;
            this.lvMenuItem.SelectedIndexChanged += new System.EventHandler(this.lvMenuItem_SelectedIndexChanged);
            this.lvMenuItem.MouseLeave += new System.EventHandler(this.lvMenuItem_MouseLeave);
            this.lvMenuItem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvMenuItem_MouseMove);
            // 
            // HomeV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 362);
            this.Name = "HomeV";
            this.Text = "HomeV";
            this.Shown += new System.EventHandler(this.HomeV_Shown);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// HomeView Constructor
        /// </summary>
        /// <param name="_mainFormV"></param>
        public HomeV(MainFormV _mainFormV)
        {
            InitializeComponent();

            this.mainFormV = _mainFormV;

            InitializeView(); 

            //Cursor Set
            standardCursor = Cursors.Arrow;
            differentCursor = Cursors.Hand;
        }
        #endregion

        #region private Method
        private void InitializeView()
        {
            ThemeInfo.SetThemeAllControls(pnlMain);

            int Col = 0;
            int Row = 0;

            //Toolbar
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col, Row++, ConstDefine.BtnList.Help, new System.EventHandler(this.btnHelp_Click), new System.EventHandler(this.btnHelp_MouseEnter), new System.EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col, Row++, ConstDefine.BtnList.Favorite, new System.EventHandler(this.btnFavor_Click), new System.EventHandler(this.btnFavor_MouseEnter), new System.EventHandler(this.btnFavor_MouseLeave));

            // Image indices 0 to 7 match the tiles added below in the same order. Each tile's
            // position later becomes its MenuList value, so adding or reordering tiles must keep
            // the order of that enum.
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ImageList largeImageList = new System.Windows.Forms.ImageList(this.components);
            largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            // Every tile image is shown at 100 by 100 pixels in 32-bit colour.
            largeImageList.ImageSize = new System.Drawing.Size(100, 100);
            largeImageList.Images.Add(global::Main.Properties.Resources.register);
            largeImageList.Images.Add(global::Main.Properties.Resources.upMenu);
            largeImageList.Images.Add(global::Main.Properties.Resources.editMenu);
            largeImageList.Images.Add(global::Main.Properties.Resources.downMenu);
            largeImageList.Images.Add(global::Main.Properties.Resources.convMenu);
            largeImageList.Images.Add(global::Main.Properties.Resources.rptupMenu);
            largeImageList.Images.Add(global::Main.Properties.Resources.rptviewMenu);
            largeImageList.Images.Add(global::Main.Properties.Resources.settings);

            lvMenuItem.LargeImageList = largeImageList;

            lvMenuItem.Items.Add(DescList.SET_REGISTER, 0);
            lvMenuItem.Items.Add(DescList.UP_PROGRAM, 1);
            lvMenuItem.Items.Add(DescList.EDIT_PROGRAM, 2);
            lvMenuItem.Items.Add(DescList.DOWN_PROGRAM, 3);
            lvMenuItem.Items.Add(DescList.CONVERT_PGM, 4);
            lvMenuItem.Items.Add(DescList.POLL_REPORT, 5);
            lvMenuItem.Items.Add(DescList.VIEW_REPORT, 6);
            lvMenuItem.Items.Add(DescList.SETTING, 7);
        }
        #endregion        
                
        #region Button Event

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            this.Help.Image = global::Main.Properties.Resources.help;
        }

        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            this.Help.Image = global::Main.Properties.Resources.Col_help;
        }

        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            this.Favorite.Image = global::Main.Properties.Resources.favorite;
        }

        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            this.Favorite.Image = global::Main.Properties.Resources.Col_favorite;
        }

        /// <summary>
        /// Adds the home view to the favorites unless it is already there, and refreshes the
        /// favorites tree only after an insert.
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
            {
                return;
            }

            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        #endregion      

        #region HelpVier
        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.HelpV_Show();
        }

        #endregion

        #region ListView EVENT
        private void lvMenuItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes also fire when the selection is cleared. With nothing selected the
            // handler does nothing.
            if (lvMenuItem.SelectedItems.Count > 0)
            {
                // The tile's position in the list is cast straight to MenuList. Position 0 is
                // therefore SET_STORE, position 4 is PGM_IO, and so on.
                ConstDefine.MenuList selectView = (ConstDefine.MenuList)lvMenuItem.SelectedItems[0].Index;

                MainFormV.FormList next = MainFormV.FormList.Home;

                switch (selectView)
                {
                    case ConstDefine.MenuList.SET_STORE:
                        next = MainFormV.FormList.SetStore;
                        break;
                    case ConstDefine.MenuList.PROGRAM_UP:
                        next = MainFormV.FormList.ProgramUp;
                        break;
                    case ConstDefine.MenuList.PROGRAM_EDIT:
                        next = MainFormV.FormList.ProgramEdit;
                        break;
                    case ConstDefine.MenuList.PROGRAM_DOWN:
                        next = MainFormV.FormList.ProgramDown;
                        break;
                    case ConstDefine.MenuList.PGM_IO:
                        next = MainFormV.FormList.PgmIo;
                        break;
                    case ConstDefine.MenuList.REPORT_UP:
                        next = MainFormV.FormList.ReportUp;
                        break;
                    case ConstDefine.MenuList.REPORT_SEARCH:
                        next = MainFormV.FormList.ReportSearch;
                        break;
                    case ConstDefine.MenuList.OPTION_SETTING:
                        next = MainFormV.FormList.OptSetting;
                        break;
                    // A position that matches no case leaves the target as Home.
                    default:
                        next = MainFormV.FormList.Home;
                        break;
                }

                // These two targets need a chosen register. When IsSelectedRegister returns false,
                // the handler returns and no form change happens.
                if (selectView == ConstDefine.MenuList.PROGRAM_EDIT || selectView == ConstDefine.MenuList.REPORT_SEARCH)
                {
                    if (!mainFormV.Controller.IsSelectedRegister())
                    {
                        lvMenuItem.SelectedItems.Clear();
                        return;
                    }
                }

                this.mainFormV.ShowChildForm(next);

            }
        }

        /// <summary>
        /// A hit on a tile shows the hand cursor. Otherwise each tile's subitems are checked at the
        /// pointer, and a hit there also shows the hand.
        /// </summary>
        private void lvMenuItem_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem itemHit = lvMenuItem.GetItemAt(e.Location.X, e.Location.Y);

            if (itemHit == null)
            {
                bool bSubItemHit = false;
                int index = 0;
                ListViewItem.ListViewSubItem subItemHit = null;

                //Find of one of the item's subitems at specified point (if there is one)
                for (; !bSubItemHit && index < lvMenuItem.Items.Count; index++)
                {
                    // The loop condition tests bSubItemHit, so the search stops after the first
                    // tile whose subitem contains the point.
                    subItemHit = lvMenuItem.Items[index].GetSubItemAt(e.Location.X, e.Location.Y);
                    if (subItemHit != null)
                    {
                        bSubItemHit = true;
                    }
                }

                if (bSubItemHit)
                {
                    lvMenuItem.Cursor = differentCursor;
                }
                else
                {
                    // The arrow is set only when the hand is showing, so a cursor set elsewhere is
                    // not overwritten.
                    if (lvMenuItem.Cursor == differentCursor)
                    {
                        lvMenuItem.Cursor = standardCursor;
                    }
                }
            }
            else
            {
                lvMenuItem.Cursor = differentCursor;
            }
        }

        /// <summary>
        /// Puts the arrow back when the pointer leaves the list while the hand is showing.
        /// </summary>
        private void lvMenuItem_MouseLeave(object sender, EventArgs e)
        {
            if (lvMenuItem.Cursor == differentCursor)
            {
                lvMenuItem.Cursor = standardCursor;
            }
        }
        #endregion

        #region private Method
        private void HomeV_Shown(object sender, EventArgs e)
        {
        }
        #endregion

        #region Key Event
        /// <summary>
        /// Centres the help window's position on the main window by adding half the width and
        /// height to its location.
        /// </summary>
        private void HelpV_Show()
        {
            //Help 화면 Location 계산
            int newLocationX = MainFormV.CurrentLocationX + (MainFormV.CurrentWidth / 2);
            int newLocationY = MainFormV.CurrentLocationY + (MainFormV.CurrentHeight / 2);

            HelpV helpFrm = new HelpV(mainFormV.CurrentView.ToString(), newLocationX, newLocationY);
            helpFrm.Show();
        }

        /// <summary>
        /// F1 opens help, and the key is still passed to the base class afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion        
    }
}
