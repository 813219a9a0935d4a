/*
 * Hosts the memory allocation screen inside the main window: a read-only list of how the selected
 * register divides its memory (PLUs, clerks, groups, price levels, checks, EJ lines and the totals).
 * All data work goes to a MemoryAllocationC controller, created with this view and the main form's
 * selected register: it shows the stored allocation when the form is first shown (loading the
 * model's default when there is none), and Up reads the allocation from the register. Home, Back
 * and Favorite act on the owning MainFormV.
 */
using System;
using System.Windows.Forms;

using Main.MainForm;
using Main.AppLibrary;
using Common.Define;

namespace Main.Program
{
    /// <summary>
    /// The form keeps no allocation data itself; reading and showing the data is left to
    /// Controller, and navigation to mainFormV.
    /// </summary>
    public class MemoryAllocationV : BaseForm.BaseEditForm
    {
        #region Main Component

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the designer container, if any, before the base form releases the inherited
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Adjusts controls inherited from BaseEditForm rather than creating new ones; collapsing
        /// Panel2 of splitContainer2 leaves only the list pane, and layout is suspended and resumed
        /// in matching pairs so the changes apply in one pass.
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
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(800, 361);
            // 
            // splitContainer1
            // 
            this.splitContainer1.TabStop = false;
            // 
            // MemoryAllocationV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "MemoryAllocationV";
            this.Text = "MemoryAllocationV";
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
        /// Created in the constructor only after mainFormV is assigned, because it is given that
        /// form's selectedEcr.
        /// </summary>
        private MemoryAllocationC Controller;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Up;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Favorite;
        private System.Windows.Forms.Button Home;
        public MainFormV mainFormV;
        /// <summary>
        /// This form assigns it only in btnUp_Click, right before Controller.UploadData runs.
        /// </summary>
        public ConstDefine.CommDirection CommDirection;    //For method UploadData: UPLOAD

        //Constructor
        public MemoryAllocationV(MainFormV _mainFormV)
        {
            //UI Initialization
            InitializeComponent();

            //Create Model, View and Controller
            mainFormV = _mainFormV;
            // mainFormV must already be set here, since the register passed to the controller is
            // read from it.
            Controller = new MemoryAllocationC(this, mainFormV.selectedEcr);

            //Event Initialization
            this.Shown += new EventHandler(this.Form_Shown);
            // The counters place the buttons as follows: Back at column 0 row 0, Up at column 1
            // row 0, then Help, Favorite and Home all in column 2 at rows 0, 1 and 2, because only
            // the row counter advances after Up.
            int buttonRow = 0, buttonCol = 0;
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Back, new EventHandler(this.btnBack_Click), new EventHandler(this.btnBack_MouseEnter), new EventHandler(this.btnBack_MouseLeave));
            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol++, buttonRow, ConstDefine.BtnList.Up, new EventHandler(this.btnUp_Click), new EventHandler(this.btnUp_MouseEnter), new EventHandler(this.btnUp_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Help, new EventHandler(this.btnHelp_Click), new EventHandler(this.btnHelp_MouseEnter), new EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Favorite, new EventHandler(this.btnFavor_Click), new EventHandler(this.btnFavor_MouseEnter), new EventHandler(this.btnFavor_MouseLeave));
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, buttonCol, buttonRow++, ConstDefine.BtnList.Home, new EventHandler(this.btnHome_Click), new EventHandler(this.btnHome_MouseEnter), new EventHandler(this.btnHome_MouseLeave));
            // Single selection keeps SelectedRows[0] in ProcessCmdKey the one row the cursor is
            // on.
            dgvList.MultiSelect = false;
        }

        //Loading
        private void Form_Shown(object sender, EventArgs e)
        {
            // Loading waits for Shown, so the controller works on a fully constructed and visible
            // form.
            Controller.LoadForm();
            // Focus goes to the list so keyboard navigation starts there.
            this.dgvList.Select();
        }

        /// <summary>
        /// Opens help for the current view, centred on the main window; for example, left 100 and
        /// width 800 give a centre X of 500.
        /// </summary>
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
        private void btnHelp_MouseEnter(object sender, EventArgs e) { Help.Image = Properties.Resources.help; }
        private void btnHelp_MouseLeave(object sender, EventArgs e) { Help.Image = Properties.Resources.Col_help; }
        private void btnFavor_MouseEnter(object sender, EventArgs e) { Favorite.Image = Properties.Resources.favorite; }
        private void btnFavor_MouseLeave(object sender, EventArgs e) { Favorite.Image = Properties.Resources.Col_favorite; }
        private void btnHome_MouseEnter(object sender, EventArgs e) { Home.Image = Properties.Resources.home; }
        private void btnHome_MouseLeave(object sender, EventArgs e) { Home.Image = Properties.Resources.Col_home; }

        //Shortcut keys - Back: Ctrl + Back
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only a bare Tab or Enter is handled here; with modifiers the key goes on to the
            // switch below.
            if (keyData == Keys.Tab || keyData == Keys.Enter)
            {
                // Tab or Enter moves to the next visible row of the list, wrapping to the first
                // row after the last.
                DataGridView dgv = dgvList;
                int col = 0;
                // Without a current cell and a selected row the key is not consumed and falls
                // through to the other checks.
                if (dgv.CurrentCell != null && dgv.SelectedRows.Count > 0)
                {
                    // Setting CurrentCell can throw InvalidOperationException; the key is then
                    // still reported as handled, and the selection does not move.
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
                    // Returning true stops the grid from applying its own Tab or Enter behaviour.
                    return true;
                }
            }

            //F1: Help
            if (keyData == Keys.F1) HelpV_Show();

            // Removing Control lets Back and Ctrl+Back reach the same case. F1 also ends up here,
            // in the default case, so base still sees it after help opens.
            Keys Keycode = (keyData & ~Keys.Control);
            switch (Keycode)
            {
                case Keys.Back:
                    // A plain Back is passed on untouched.
                    if ((keyData & Keys.Control) == 0) return base.ProcessCmdKey(ref msg, keyData);
                    // Ctrl+Back returns to the program edit screen, as the Back button does.
                    mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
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
            // Set before the call so the controller sees the upload direction.
            CommDirection = ConstDefine.CommDirection.UPLOAD;
            Controller.UploadData();
        }
        //Button - Favorite
        private void btnFavor_Click(object sender, EventArgs e)
        {
            // An entry already in the favorites is not inserted a second time.
            if (MainFormM.SearchFavorite(mainFormV.CurrentView) == true)
                return;

            MainFormM.InsertFavorite(mainFormV.CurrentView);
            // The favorites tree is rebuilt only after an insert.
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
    }
}
