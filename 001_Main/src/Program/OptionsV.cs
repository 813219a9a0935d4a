/*
 * Hosts the options editing screen inside the main window. dgvList lists the option groups and
 * dgvOption shows the options of the selected group. All data work goes to an OptionsC controller,
 * created with this view and the main form's selected register: it loads the data when the form is
 * first shown, rebuilds the option page when another group is selected, and rereads the whole page
 * into its buffer after each edited cell. Save, Up/Down and the close-time check go through the
 * controller, while Home, Back and Favorite act on the owning MainFormV.
 */
using System;
using System.Windows.Forms;

using Main.MainForm;
using Main.AppLibrary;
using Common.Define;

namespace Main.Program
{
    public class OptionsV : BaseForm.BaseEditForm
    {
        #region Main Component

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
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
            // OptionsV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "OptionsV";
            this.Text = "OptionsV";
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

        private OptionsC Controller;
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
        public ConstDefine.CommDirection CommDirection;    //For method UpDown: UPLOAD or DOWNLOAD

        //Constructor
        public OptionsV(MainFormV _mainFormV)
        {
            //UI Initialization
            InitializeComponent();

            //Create Model, View and Controller
            mainFormV = _mainFormV;
            Controller = new OptionsC(this, mainFormV.selectedEcr);

            //Event Initialization
            this.Shown += new EventHandler(this.Form_Shown);
            this.FormClosing += new FormClosingEventHandler(this.Form_Closing);
            int buttonRow = 0, buttonCol = 0;
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Back, new EventHandler(this.btnBack_Click), new EventHandler(this.btnBack_MouseEnter), new EventHandler(this.btnBack_MouseLeave));
            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Up, new EventHandler(this.btnUp_Click), new EventHandler(this.btnUp_MouseEnter), new EventHandler(this.btnUp_MouseLeave));
            Down = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Down, new EventHandler(this.btnDown_Click), new EventHandler(this.btnDown_MouseEnter), new EventHandler(this.btnDown_MouseLeave));
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Save, new EventHandler(this.btnSave_Click), new EventHandler(this.btnSave_MouseEnter), new EventHandler(this.btnSave_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Help, new EventHandler(this.btnHelp_Click), new EventHandler(this.btnHelp_MouseEnter), new EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Favorite, new EventHandler(this.btnFavor_Click), new EventHandler(this.btnFavor_MouseEnter), new EventHandler(this.btnFavor_MouseLeave));
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Home, new EventHandler(this.btnHome_Click), new EventHandler(this.btnHome_MouseEnter), new EventHandler(this.btnHome_MouseLeave));
            dgvList.MultiSelect = false;        //SaveTempBuf rereads the page of SelectedRows[0]
            dgvOption.MultiSelect = false;
            dgvList.SelectionChanged += new System.EventHandler(this.dgvList_SelectionChanged);
            dgvOption.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgvOption_CellBeginEdit);
            dgvOption.CellEndEdit += new DataGridViewCellEventHandler(this.dgvOption_CellEndEdit);
            dgvOption.CurrentCellDirtyStateChanged += new EventHandler(this.dgvOption_CurrentCellDirtyStateChanged);
        }

        //Loading
        private void Form_Shown(object sender, EventArgs e)
        {
            Controller.LoadForm();
            this.dgvList.Select();
        }
        //Closing
        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            Controller.CheckValueChanged();
        }

        private void HelpV_Show()
        {
            int selfCenterX = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int selfCenterY = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            HelpV helpFormV = new HelpV(this.mainFormV.CurrentView.ToString(), selfCenterX, selfCenterY);
            helpFormV.Show();
        }

        #endregion

        #region Events

        //Show Image When Mouse Hover Over Buttons
        private void btnBack_MouseEnter(object sender, EventArgs e) { Back.Image = Properties.Resources.back; }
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
            if (keyData == Keys.Tab || keyData == Keys.Enter)
            {
                // Tab or Enter moves to the next visible row of the focused grid, wrapping to the
                // first row after the last.
                DataGridView dgv = dgvList.Focused ? dgvList : dgvOption;
                int col = dgvList.Focused ? 0 : 1;
                if (dgv.CurrentCell != null && dgv.SelectedRows.Count > 0)
                {
                    try
                    {
                        if (dgv.CurrentCell.RowIndex == dgv.Rows.Count - 1)
                            dgv.CurrentCell = dgv[col, 0];
                        else
                            dgv.CurrentCell = dgv.Rows[AppLib_UI.dgvSkipCellNum(dgv.SelectedRows[0].Index, dgv)].Cells[col];
                    }
                    catch (InvalidOperationException)
                    {
                        //pass
                    }
                    return true;
                }
            }

            //F1: Help
            if (keyData == Keys.F1) HelpV_Show();

            Keys Keycode = (keyData & ~Keys.Control);
            switch (Keycode)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
                    break;
                case Keys.Left:
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    dgvList.Focus();
                    break;
                case Keys.Right:
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    dgvOption.Focus();
                    break;
                case Keys.S:
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    Controller.Save();
                    break;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }

            return true;
        }

        #endregion

        #region Buttons

        //Button - Up
        private void btnUp_Click(object sender, EventArgs e)
        {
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
            if (MainFormM.SearchFavorite(mainFormV.CurrentView) == true)
                return;

            MainFormM.InsertFavorite(mainFormV.CurrentView);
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
        /// The row index is the option group (ConstDefine.OptList); the same three calls build,
        /// fill and trim its page as LoadForm does for SYSTEM.
        /// </summary>
        private void dgvList_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvList == null || dgvList.SelectedRows.Count == 0) return;

            ConstDefine.OptList opt = (ConstDefine.OptList)dgvList.SelectedRows[0].Index;
            Controller.UpdateDgvOption(opt);
            Controller.UpdateControls(opt);
            Controller.UpdateNotUsedOption(opt);
        }

        private void dgvOption_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            OldData = dgvOption[e.ColumnIndex, e.RowIndex].Value;
        }

        /// <summary>
        /// A check box or a combo box changes its value on the click or the arrow key, so the value
        /// goes to the buffer at once, not only when the cell is left.
        /// </summary>
        private void dgvOption_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvOption.IsCurrentCellDirty && !(dgvOption.CurrentCell is DataGridViewTextBoxCell))
            {
                dgvOption.CommitEdit(DataGridViewDataErrorContexts.Commit);
                Controller.SaveTempBuf();
            }
        }

        private void dgvOption_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (!Equals(OldData, dgvOption[e.ColumnIndex, e.RowIndex].Value))
            {
                if (dgvOption[e.ColumnIndex, e.RowIndex].Value == null ||
                    string.IsNullOrWhiteSpace(dgvOption[e.ColumnIndex, e.RowIndex].Value.ToString()))
                {
                    // An emptied cell gets its old value back, as the controller reads every cell.
                    dgvOption[e.ColumnIndex, e.RowIndex].Value = OldData;
                    return;
                }

                // Every text cell holds a number but the store name and the currency symbols; the
                // limits and tare weights may carry a decimal point, which the controller drops.
                ConstDefine.OptList opt = (ConstDefine.OptList)dgvList.SelectedRows[0].Index;
                int index = e.RowIndex + 1;
                string text = dgvOption[e.ColumnIndex, e.RowIndex].Value.ToString();
                if (opt == ConstDefine.OptList.SYSTEM && index >= (int)OptionsC.SysOptIdx.DRAWER_LIMIT && index <= (int)OptionsC.SysOptIdx.TARE_WEIGHT5)
                    text = text.Replace(".", "");
                long number;
                if (dgvOption[e.ColumnIndex, e.RowIndex] is DataGridViewTextBoxCell
                    && !(opt == ConstDefine.OptList.SYSTEM && index == (int)OptionsC.SysOptIdx.STORE_NAME)
                    && !(opt == ConstDefine.OptList.PRINT && index >= (int)OptionsC.PrtOptIdx.HOME_CURRENCY)
                    && !long.TryParse(text, out number))
                {
                    dgvOption[e.ColumnIndex, e.RowIndex].Value = OldData;
                    return;
                }
                Controller.SaveTempBuf();
            }
        }

        #endregion
    }
}
