/*
 * Lists program files in a grid whose first column is a tick box, and hands import and export to a
 * PgmIoC controller built for the register selected in the main window. The constructor builds the
 * controls, creates the controller and fills the list. It then adds toolbar buttons whose images
 * swap on hover, sets up the grid, and fills the path box with a default folder. The Shown event
 * fills the list again and sets a flag so that the next mouse-up in the grid is ignored. Tab and
 * Return step through the rows, F1 opens help, and Ctrl+Backspace returns to the home screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Main.MainForm;
using Main.Resources.Language;
using Common.Define;
using System.Data;
using Main.AppLibrary;

namespace Main.Program
{
    public class PgmIoV : Main.BaseForm.BaseSplitPanelForm
    {
        #region Member Variables
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.DataGridView dgvList;
        public System.Windows.Forms.TextBox txtPath;
        public System.Windows.Forms.Label lblPath;
        public Main.MainForm.MainFormV mainFormV;
        /// <summary>
        /// Owns the list data and the pgmHeader header cell that the row-toggling code sets to
        /// checked or unchecked.
        /// </summary>
        private PgmIoC Controller;
        /// <summary>
        /// Passed to CheckBoxRenderer as the checked flag when the header check box is drawn in
        /// lvList_DrawColumnHeader.
        /// </summary>
        private bool clicked = false;
        /// <summary>
        /// Form_Shown sets this to 1. The next CellMouseUp sees the 1, resets it to 0 and returns
        /// without toggling a row. This keeps a mouse release that arrives right after the form
        /// appears from flipping a tick.
        /// </summary>
        private int load = 0;

        private Button Back;
        private Button Import;
        private Button Export;
        private Button Open;
        private Button Help;
        private Button Favorite;

        /// <summary>
        /// The visual state handed to CheckBoxRenderer along with clicked when the column 0 header
        /// is painted.
        /// </summary>
        private CheckBoxState state = CheckBoxState.CheckedNormal;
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
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvList);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.txtPath);
            this.splitContainer2.Panel2.Controls.Add(this.lblPath);
            this.splitContainer2.Size = new System.Drawing.Size(800, 358);
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(800, 400);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Size = new System.Drawing.Size(800, 400);
            this.splitContainer1.SplitterDistance = 38;
            // 
            // dgvList
            // 
            this.dgvList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.Location = new System.Drawing.Point(0, 0);
            this.dgvList.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dgvList.Name = "dgvList";
            this.dgvList.RowTemplate.Height = 23;
            this.dgvList.Size = new System.Drawing.Size(400, 358);
            this.dgvList.TabIndex = 3;
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(3, 20);
            this.txtPath.Multiline = true;
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(392, 50);
            this.txtPath.TabIndex = 37;
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(3, 2);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(41, 15);
            this.lblPath.TabIndex = 35;
            this.lblPath.Text = "label1";
            // 
            // PgmIoV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "PgmIoV";
            this.Text = "Form1";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor

        public PgmIoV(Main.MainForm.MainFormV _mainFormV)
        {
            this.InitializeComponent();
            
            this.mainFormV = _mainFormV;
            // The controller receives this view and the main window's selected register. It fills
            // the list here and again in Form_Shown.
            Controller = new PgmIoC(this, mainFormV.selectedEcr);
            Controller.UpdateProgramList();

            this.Shown += new EventHandler(Form_Shown);

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(this.dgvList);
            ThemeInfo.SetDataGridViewStyle(this.dgvList);

            // Back, Import, Export and Open use Col++ and get columns 0 to 3 in row 0. Help then
            // gets column 4, row 0, and Row becomes 1. Favorite gets column 4, row 1.
            int Col = 0;
            int Row = 0;
            
            //Toolbar
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col++, Row, ConstDefine.BtnList.Back, new System.EventHandler(this.btnBack_Click), new System.EventHandler(this.btnBack_MouseEnter), new System.EventHandler(this.btnBack_MouseLeave));
            Import = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col++, Row, ConstDefine.BtnList.Import, new System.EventHandler(this.btnImport_Click), new System.EventHandler(this.btnImport_MouseEnter), new System.EventHandler(this.btnImport_MouseLeave));
            Export = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col++, Row, ConstDefine.BtnList.Export, new System.EventHandler(this.btnExport_Click), new System.EventHandler(this.btnExport_MouseEnter), new System.EventHandler(this.btnExport_MouseLeave));
            Open = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col++, Row, ConstDefine.BtnList.FileOpen, new System.EventHandler(this.btnFileOpen_Click), new System.EventHandler(this.btnOpen_MouseEnter), new System.EventHandler(this.btnOpen_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col, Row++, ConstDefine.BtnList.Help, new System.EventHandler(this.btnHelp_Click), new System.EventHandler(this.btnHelp_MouseEnter), new System.EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, Col, Row++, ConstDefine.BtnList.Favorite, new System.EventHandler(this.btnFavor_Click), new System.EventHandler(this.btnFavor_MouseEnter), new System.EventHandler(this.btnFavor_MouseLeave));
            
            //Grid
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.AllowUserToResizeColumns = false;
            this.dgvList.AllowUserToResizeRows = false;
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Rows are ticked by this mouse-up handler rather than by editing the cell. With
            // full-row selection, a click anywhere in a row toggles its tick.
            this.dgvList.CellMouseUp += new DataGridViewCellMouseEventHandler(dgvList_CellMouseUp);

            this.lblPath.Text = DescList.PATH;
            // The default folder is built from the selected register's StoreDesc and RegDesc with
            // "PGM". txtPath is read-only, so only the Open button's folder dialog can replace
            // this value.
            txtPath.Text = PgmIoC.GetDefaultDirectoryPath(mainFormV.selectedEcr.StoreDesc, mainFormV.selectedEcr.RegDesc, "PGM");
        }

        #endregion

        #region Form Event
        /// <summary>
        /// Runs when the form is first displayed. It fills the list again, focuses the grid and
        /// arms the load flag that suppresses one grid mouse-up.
        /// </summary>
        private void Form_Shown(Object sender, EventArgs e)
        {
            Controller.UpdateProgramList();
            this.dgvList.Select();
            load = 1;
        }

        /// <summary>
        /// For column 0 this paints a check box glyph at (4, 3) using clicked and state. The
        /// temporary CheckBox is only used for its Location. Every other column asks for default
        /// header drawing.
        /// </summary>
        private void lvList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                CheckBox cb = new CheckBox();

                cb.Location = new System.Drawing.Point(4, 3);
                CheckBoxRenderer.DrawCheckBox(e.Graphics, cb.Location, System.Drawing.Rectangle.Empty, "", this.Font, TextFormatFlags.HorizontalCenter, clicked, state);
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        #endregion
        #region Button Event

        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            this.Back.Image = global::Main.Properties.Resources.back;
        }

        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            this.Back.Image = global::Main.Properties.Resources.Col_back;
        }

        private void btnImport_MouseEnter(object sender, EventArgs e)
        {
            this.Import.Image = global::Main.Properties.Resources.import;
        }

        private void btnImport_MouseLeave(object sender, EventArgs e)
        {
            this.Import.Image = global::Main.Properties.Resources.Col_import;
        }

        private void btnExport_MouseEnter(object sender, EventArgs e)
        {
            this.Export.Image = global::Main.Properties.Resources.export;
        }

        private void btnExport_MouseLeave(object sender, EventArgs e)
        {
            this.Export.Image = global::Main.Properties.Resources.Col_export;
        }

        private void btnOpen_MouseEnter(object sender, EventArgs e)
        {
            this.Open.Image = global::Main.Properties.Resources.folder;
        }

        private void btnOpen_MouseLeave(object sender, EventArgs e)
        {
            this.Open.Image = global::Main.Properties.Resources.Col_folder;
        }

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
        /// Adds the current view to the favorites only when the search finds it absent. A duplicate
        /// returns with no change. Otherwise the favorites tree is rebuilt after the insert.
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

        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// Goes to the home screen, the same target as Ctrl+Backspace in ProcessCmdKey.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            Controller.ExportPgmFile();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            Controller.ImportPgmFile();
        }

        /// <summary>
        /// If the dialog is cancelled, txtPath keeps its previous folder.
        /// </summary>
        private void btnFileOpen_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                string folderName = folderBrowserDialog1.SelectedPath;
                this.txtPath.Text = folderName;
            }
        }
        #endregion

        #region HelpViewer
        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.HelpV_Show();
        }

        #endregion

        #region dgvList
        /// <summary>
        /// A click on the header has RowIndex -1 and toggles nothing. For a data row the handler
        /// flips that row's tick, then sets the header to checked only if every row is ticked.
        /// </summary>
        private void dgvList_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (this.load == 1)
            {
                this.load = 0;
                return;
            }

            if (e.RowIndex >= 0)
            {
                // Convert.ToBoolean turns a null cell into false, so a row with no value counts as
                // unticked and becomes ticked.
                dgvList[0, e.RowIndex].Value = !Convert.ToBoolean(dgvList[0, e.RowIndex].Value);

                int fChecked = 0;

                // The loop stops at the first unticked row and clears the header. For example,
                // with three rows of which two are ticked, ticking the third leaves no false row.
                // fChecked then stays 0 and the header becomes checked.
                for (int i = 0; i < dgvList.RowCount; i++)
                {
                    if (!Convert.ToBoolean(dgvList[0, i].Value))
                    {
                        Controller.pgmHeader.Checked = false;
                        fChecked = 1;
                        break;
                    }
                }

                if (fChecked == 0)
                {
                    Controller.pgmHeader.Checked = true;
                }

                // The controller's header cell is assigned again and the grid is refreshed so the
                // header repaints with its new checked value.
                this.dgvList.Columns[0].HeaderCell = Controller.pgmHeader;

                this.dgvList.Refresh();
            }
        }
        #endregion

        #region Key Event
        /// <summary>
        /// Opens the help window for the current view, positioned from the main window's location
        /// plus half its size. For example, X 100 and width 800 give X 500.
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
        /// Handles keys before the focused control does. Returning true consumes the key, and
        /// anything unhandled falls through to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab || keyData == Keys.Return)
            {
                // Tab and Return only move within the grid when there is a current cell. Without
                // one they go to the base class as usual.
                if (this.dgvList.CurrentCell != null && this.dgvList.CurrentCell.RowIndex < this.dgvList.Rows.Count)
                {
                    // On the last row the current cell wraps to row 0, column 0. Other rows move
                    // to the row index that AppLib_UI.dgvSkipCellNum returns, at column 0.
                    if (this.dgvList.CurrentCell.RowIndex == this.dgvList.Rows.Count - 1)
                    {
                        this.dgvList.CurrentCell = this.dgvList[0, 0];
                    }
                    else
                    {
                        this.dgvList.CurrentCell = this.dgvList.Rows[AppLib_UI.dgvSkipCellNum(this.dgvList.CurrentCell.RowIndex, dgvList)].Cells[0];
                    }
                   
                    return true;
                }
            }

            // F1 does not return, so after help opens the key is still passed to the base class.
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }

            // The Control bit is stripped so that Ctrl+Backspace matches the Back case. The bit is
            // then tested again inside the case, so a plain Backspace falls through unchanged.
            Keys keyCode = keyData & ~Keys.Control;

            switch (keyCode)
            {
                    case Keys.Back:
                        if ((keyData & Keys.Control) == Keys.Control)
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.Home);
                        return true;
                    }
                    break;
            }            

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
    }
}
