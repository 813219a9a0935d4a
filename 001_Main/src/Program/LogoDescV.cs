/*
 * Hosts the logo-description editing screen inside the main window. The constructor builds the
 * toolbar buttons and wires the grid events. All data work goes to a LogoDescC controller, created
 * with this view and the main form's selected register. When the form is first shown the
 * controller loads the data. Selecting a row in dgvList makes the controller refill dgvOption for
 * that entry, and each changed option cell is pushed to the controller's temporary buffer. Save,
 * Up/Down and the close-time check go through the controller, while Home, Back and Favorite act on
 * the owning MainFormV.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Main.Initialization;
using Main.MainForm;
using Main.AppLibrary;
using Common.Define;

namespace Main.Program
{
    public class LogoDescV : BaseForm.BaseEditForm
    {
        #region Main Component

        /// <summary>
        /// Designer container released in Dispose; while it stays null, Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Changes only the size and tab stop of containers that come from BaseEditForm. Layout is
        /// suspended first and resumed at the end, so the base panels are arranged once rather than
        /// after every property change.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Size = new System.Drawing.Size(800, 361);
            // 
            // splitContainer1
            // 
            this.splitContainer1.TabStop = false;
            // 
            // LogoDescV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "LogoDescV";
            this.Text = "LogoDescV";
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Initialization

        /// <summary>
        /// Owns loading, navigation, saving and buffering; the view only forwards its events here.
        /// </summary>
        private LogoDescC Controller;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Up;
        private System.Windows.Forms.Button Down;
        private System.Windows.Forms.Button Save;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Favorite;
        private System.Windows.Forms.Button Home;
        public MainFormV mainFormV;
        /// <summary>
        /// Value of the dgvOption cell captured when editing starts; dgvOption_CellEndEdit compares
        /// against it to decide whether the controller's buffer must be updated.
        /// </summary>
        private object OldData;
        public ConstDefine.CommDirection CommDirection;    //For method UpDown: UP or DOWN

        //Constructor
        public LogoDescV(MainFormV _mainFormV)
        {
            //UI Initialization
            InitializeComponent();

            //Create Model, View and Controller
            mainFormV = _mainFormV;
            // Must follow the mainFormV assignment, because the controller is given
            // mainFormV.selectedEcr.
            Controller = new LogoDescC(this, mainFormV.selectedEcr);

            //Event Initialization
            this.Shown += new EventHandler(this.Form_Shown);
            this.FormClosing += new FormClosingEventHandler(this.Form_Closing);
            // The column advances for the first four buttons and the row for the last three. Back,
            // Up, Down and Save get columns 0 to 3 with row 0, and Help, Favorite and Home all get
            // column 4 with rows 0, 1 and 2.
            int buttonRow = 0, buttonCol = 0;
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Back, new EventHandler(this.btnBack_Click), new EventHandler(this.btnBack_MouseEnter), new EventHandler(this.btnBack_MouseLeave));
            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Up, new EventHandler(this.btnUp_Click), new EventHandler(this.btnUp_MouseEnter), new EventHandler(this.btnUp_MouseLeave));
            Down = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Down, new EventHandler(this.btnDown_Click), new EventHandler(this.btnDown_MouseEnter), new EventHandler(this.btnDown_MouseLeave));
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Save, new EventHandler(this.btnSave_Click), new EventHandler(this.btnSave_MouseEnter), new EventHandler(this.btnSave_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Help, new EventHandler(this.btnHelp_Click), new EventHandler(this.btnHelp_MouseEnter), new EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Favorite, new EventHandler(this.btnFavor_Click), new EventHandler(this.btnFavor_MouseEnter), new EventHandler(this.btnFavor_MouseLeave));
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Home, new EventHandler(this.btnHome_Click), new EventHandler(this.btnHome_MouseEnter), new EventHandler(this.btnHome_MouseLeave));
            dgvList.MultiSelect = false;        //Cannot multi-select in this form
            dgvOption.MultiSelect = false;      //Cannot multi-select in this form
            // Selection changes in dgvList drive what dgvOption shows.
            dgvList.SelectionChanged += new System.EventHandler(this.dgvList_SelectionChanged);
            // BeginEdit and EndEdit work as a pair: the first records the cell's value and the
            // second compares against it.
            dgvOption.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgvOption_CellBeginEdit);
            dgvOption.CellEndEdit += new DataGridViewCellEventHandler(this.dgvOption_CellEndEdit);
        }

        //Loading
        private void Form_Shown(object sender, EventArgs e)
        {
            // The language is read from the INI file again on every show, so it is applied before
            // the controller fills the grids.
            ThemeInfo.SetLanguage(InitIni.GetIniValue("FORM", "LANGUAGE"));     //Re-Init for multi-language
            Controller.LoadForm();
            // Gives dgvList keyboard focus, which the Tab/Enter handling in ProcessCmdKey checks
            // first.
            this.dgvList.Select();
        }
        //Closing
        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close; e.Cancel is left untouched, so this handler never stops the
            // close.
            Controller.CheckValueChanged();
        }

        private void HelpV_Show()
        {
            // Help is centred on the main window using its stored position and size; for example,
            // X 100 and width 800 give a centre X of 500.
            int selfCenterX = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int selfCenterY = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            HelpV helpFormV = new HelpV(this.mainFormV.CurrentView.ToString(), selfCenterX, selfCenterY);
            // Show is modeless, so each request opens another help window without closing earlier
            // ones.
            helpFormV.Show();
        }

        #endregion

        #region Events

        //Show Image When Mouse Hover Over Buttons
        private void btnBack_MouseEnter(object sender, EventArgs e) { Back.Image = Properties.Resources.back; }
        /// <summary>
        /// Leaving restores the Col_ image, so each button switches between exactly two images.
        /// </summary>
        private void btnBack_MouseLeave(object sender, EventArgs e) { Back.Image = Properties.Resources.Col_back; }
        private void btnUp_MouseEnter(object sender, EventArgs e) { Up.Image = Properties.Resources.up; }
        private void btnUp_MouseLeave(object sender, EventArgs e) { Up.Image = Properties.Resources.Col_up; }
        private void btnDown_MouseEnter(object sender, EventArgs e) { Down.Image = Properties.Resources.down; }
        private void btnDown_MouseLeave(object sender, EventArgs e) { Down.Image = Properties.Resources.Col_down; }
        private void btnSave_MouseEnter(object sender, EventArgs e) { Save.Image = Properties.Resources.save; }
        private void btnSave_MouseLeave(object sender, EventArgs e) { Save.Image = Properties.Resources.Col_save; }
        private void btnHelp_MouseEnter(object sender, EventArgs e) { Help.Image = Properties.Resources.help; }
        private void btnHelp_MouseLeave(object sender, EventArgs e) { Help.Image = Properties.Resources.Col_help; }
        private void btnFavor_MouseEnter(object sender, EventArgs e) { Favorite.Image = Properties.Resources.favorite; }
        private void btnFavor_MouseLeave(object sender, EventArgs e) { Favorite.Image = Properties.Resources.Col_favorite; }
        private void btnHome_MouseEnter(object sender, EventArgs e) { Home.Image = Properties.Resources.home; }
        private void btnHome_MouseLeave(object sender, EventArgs e) { Home.Image = Properties.Resources.Col_home; }

        //Shortcut keys - Save: Ctrl + S
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //跳Cell
            if (dgvList.Focused)
            {
                // In dgvList, Tab or Enter moves the selection instead of using the default cell
                // move. From the last row it wraps to row 0; otherwise it goes to the row index
                // that AppLib_UI.dgvSkipCellNum returns for the selected row.
                if ((keyData == Keys.Tab || keyData == Keys.Enter)
                    && dgvList.CurrentCell.RowIndex < dgvList.Rows.Count)
                {
                    if (dgvList.CurrentCell.RowIndex == dgvList.Rows.Count - 1)
                        dgvList.CurrentCell = dgvList[0, 0];
                    else
                        dgvList.CurrentCell = dgvList.Rows[(AppLib_UI.dgvSkipCellNum(dgvList.SelectedRows[0].Index, dgvList))].Cells[0];
                    // Returning true consumes the key, so the grid does not also process it.
                    return true;
                }
            }
            else
            {
                // Any focus outside dgvList is handled as dgvOption, where navigation always stays
                // on column 1.
                if (keyData == Keys.Tab || keyData == Keys.Enter)
                {
                    if (dgvOption.CurrentCell.RowIndex < dgvOption.Rows.Count)
                    {
                        if (dgvOption.CurrentCell.RowIndex == dgvOption.Rows.Count - 1)
                        {
                            // Setting CurrentCell can throw InvalidOperationException when the
                            // grid cannot leave the current cell. The exception is ignored and the
                            // key is still consumed.
                            try
                            {
                                dgvOption.CurrentCell = dgvOption[1, 0];
                            }
                            catch (InvalidOperationException)
                            {
                                //pass
                            }
                        }
                        else
                        {
                            try
                            {
                                dgvOption.CurrentCell = dgvOption.Rows[(AppLib_UI.dgvSkipCellNum(dgvOption.SelectedRows[0].Index, dgvOption))].Cells[1];
                            }
                            catch (InvalidOperationException)
                            {
                                //pass
                            }
                        }
                        // The key is consumed whether or not the move succeeded.
                        return true;
                    }
                }
            }

            //F1: Help
            if (keyData == Keys.F1) HelpV_Show();

            // Clears only the Control bit, so a Ctrl+key combination and the plain key reach the
            // same case; for example, Control|S becomes S. Shift or Alt bits remain, so
            // Ctrl+Shift+S falls to default. F1 also arrives here after opening help and goes to
            // default, so the base form still receives it.
            Keys Keycode = (keyData & ~Keys.Control);
            switch (Keycode)
            {
                case Keys.Back:
                    // Without Control, the key keeps its normal handling, such as Backspace while
                    // typing in a cell.
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    // Ctrl+Backspace goes to the same screen as btnBack_Click.
                    mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
                    break;
                case Keys.Left:
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    // Ctrl+Left and Ctrl+Right switch focus between the two grids.
                    dgvList.Focus();
                    break;
                case Keys.Right:
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    dgvOption.Focus();
                    break;
                case Keys.S:
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    // Ctrl+S runs the same save as the Save button.
                    Controller.Save();
                    break;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }

            // Consumes the Ctrl shortcuts handled above.
            return true;
        }

        #endregion

        #region Buttons

        //Button - Up
        private void btnUp_Click(object sender, EventArgs e)
        {
            // The direction is set before UpDown is called, which is the order the field's comment
            // ties to that method.
            CommDirection = ConstDefine.CommDirection.UPLOAD;
            Controller.UpDown();
        }
        //Button - Down
        private void btnDown_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.DOWNLOAD;
            Controller.UpDown();
        }
        //Button - Save
        private void btnSave_Click(object sender, EventArgs e)
        {
            Controller.Save();
        }
        //Button - Favorite
        private void btnFavor_Click(object sender, EventArgs e)
        {
            // Checks first so a view is never stored twice, and the tree is refreshed only after a
            // real insert.
            if (MainFormM.SearchFavorite(mainFormV.CurrentView) == true)
                //Already exists
                return;

            //Insert into Program Favorite Table
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            //UpdateTreeView 
            mainFormV.Controller.UpdateFavorTreeview();
        }
        //Button - Home
        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }
        //Button - Back
        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
        }
        //Button - Help
        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        #endregion

        #region Data-Grid-View Events

        /// <summary>
        /// Returns early when no row is selected, for example after the selection is cleared.
        /// </summary>
        private void dgvList_SelectionChanged(object sender, EventArgs e)
        {
            //參考自相關描述
            if (dgvList == null || dgvList.SelectedRows.Count == 0) return;

            DataGridViewRow dgr = dgvList.SelectedRows[0];
            // The row index is cast to LogoDescC.LogoList, so the row order in dgvList must follow
            // that enum's order: row 0 maps to its value 0.
            if (dgr != null)
                Controller.UpdateDgvOption((LogoDescC.LogoList)dgr.Index);
        }

        private void dgvOption_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Recorded so CellEndEdit can tell whether the edit changed anything.
            OldData = dgvOption[e.ColumnIndex, e.RowIndex].Value;
        }

        private void dgvOption_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only a value that differs from the one captured at begin-edit is normalised and
            // passed to the controller.
            if (!Equals(OldData, dgvOption[e.ColumnIndex, e.RowIndex].Value))
            {
                // A null or whitespace-only entry, such as three spaces typed into a cell, is
                // stored as DBNull.Value rather than as text. The change is then kept through
                // Controller.SaveTempBuf; Save is a separate call.
                if (dgvOption[e.ColumnIndex, e.RowIndex].Value == null ||
                    string.IsNullOrWhiteSpace(dgvOption[e.ColumnIndex, e.RowIndex].Value.ToString()))
                {
                    //不能直接設為空，會對應不到型態
                    dgvOption[e.ColumnIndex, e.RowIndex].Value = DBNull.Value;
                }
                //TempBuf
                Controller.SaveTempBuf();
            }
        }

        #endregion
    }
}
