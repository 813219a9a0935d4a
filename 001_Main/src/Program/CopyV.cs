/*
 * Copy screen for the PLU, clerk and group editors, opened in place of the editor. Three grids sit
 * side by side: the record to copy from, the records to copy to and the fields to copy. Paste
 * writes the ticked fields of the "from" record onto every ticked "to" record in the database
 * through the CopyC controller, then reads the lists again. Back builds the editor afresh, so it
 * shows the pasted values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common.Define;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using Main.Resources.Language;

namespace Main.Program
{
    /// <summary>
    /// Holds one mode for the whole screen. The constructor overload that is called fixes type, and
    /// LoadLists, btnPaste_Click and btnBack_Click each switch on it to reach the matching
    /// controller method or editor screen.
    /// </summary>
    public class CopyV : BasePanelForm
    {
        /// <summary>
        /// Set only by the constructors. In each switch on it, a value other than these three
        /// matches no case, so that switch does nothing.
        /// </summary>
        public enum DataType
        {
            PLU = 0,
            CLERK,
            GROUP
        };

        /// <summary>
        /// Gives the controller its selected register in the constructor. Back, help placement and
        /// the success message also go through the main form.
        /// </summary>
        public MainFormV mainFormV;
        private CopyC Controller;
        private DataType type;

        private Button Back;
        private Button Paste;
        private Button Help;
        private IContainer components;
        public DataGridView dgvFrom;
        public DataGridView dgvTo;
        public DataGridView dgvOption;

        #region 생성자
        /// <summary>
        /// The three overloads differ only in the mode and the editor they hand to CopyC.
        /// InitializeComponent must come first, because InitializeView themes and wires the grids
        /// it creates. The grids are filled later, in CopyV_Load.
        /// </summary>
        public CopyV(MainFormV _mainFormV, PluV _plu)
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            type = DataType.PLU;
            Controller = new CopyC(this, mainFormV.selectedEcr, _plu);
        }

        public CopyV(MainFormV _mainFormV, ClerkV _clk)
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            type = DataType.CLERK;
            Controller = new CopyC(this, mainFormV.selectedEcr, _clk);
        }

        public CopyV(MainFormV _mainFormV, GroupV _grp)
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            type = DataType.GROUP;
            Controller = new CopyC(this, mainFormV.selectedEcr, _grp);
        }
        #endregion 생성자

        /// <summary>
        /// Load runs after the constructor has built the controller, so LoadLists always has one to
        /// call.
        /// </summary>
        private void CopyV_Load(object sender, EventArgs e)
        {
            LoadLists();
            this.Focus();
        }

        private void LoadLists()
        {
            switch (type)
            {
                case DataType.PLU: Controller.LoadPlu(); break;
                case DataType.CLERK: Controller.LoadClerk(); break;
                case DataType.GROUP: Controller.LoadGroup(); break;
            }
        }

        /// <summary>
        /// Lays out the buttons in one row on the left panel: Back, Paste and Help get columns 0, 1
        /// and 2, all on row 0.
        /// </summary>
        public void InitializeView()
        {
            ThemeInfo.SetThemeAllControls(pnlMain);

            foreach (DataGridView dgv in new DataGridView[] { dgvFrom, dgvTo, dgvOption })
            {
                ThemeInfo.SetThemeDataGridView(dgv);
                ThemeInfo.SetDataGridViewStyle(dgv);
                dgv.AllowUserToAddRows = false;
                dgv.AllowUserToDeleteRows = false;
                dgv.RowHeadersVisible = false;
                dgv.AllowUserToResizeRows = false;
                dgv.MultiSelect = false;
                dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgv.BorderStyle = BorderStyle.None;
                // A tick is committed at once, so Paste reads it even while the cell is current.
                dgv.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
            }

            // Only the from grid gets the one-tick rule; the to and option grids accept any number
            // of ticks.
            dgvFrom.CellContentClick += new DataGridViewCellEventHandler(dgvFrom_CellContentClick);

            int btnLocX = 0;
            int btnLocY = 0;

            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX++, btnLocY, ConstDefine.BtnList.Back, new EventHandler(btnBack_Click), new EventHandler(btnBack_MouseEnter), new EventHandler(btnBack_MouseLeave));
            Paste = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX++, btnLocY, ConstDefine.BtnList.Paste, new EventHandler(btnPaste_Click), new EventHandler(btnPaste_MouseMove), new EventHandler(btnPaste_MouseMove));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX, btnLocY++, ConstDefine.BtnList.Help, new EventHandler(btnHelp_Click), new EventHandler(btnHelp_MouseEnter), new EventHandler(btnHelp_MouseLeave));
        }

        private void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Only check box cells are committed here. Text and other cells keep the normal commit
            // when the cell is left.
            if (dgv.IsCurrentCellDirty && dgv.CurrentCell is DataGridViewCheckBoxCell)
            {
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Only one record is copied from, so a click on a tick clears the tick of the others.
        /// </summary>
        private void dgvFrom_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 is the tick column, and row index -1 is the header.
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
                return;

            // Only the other rows are cleared; the clicked row's new value comes from the click
            // itself. With row 2 ticked, a click on row 0's tick sets row 2 to false, leaving row
            // 0 as the only tick.
            for (int i = 0; i < dgvFrom.RowCount; i++)
            {
                if (i != e.RowIndex && Convert.ToBoolean(dgvFrom[0, i].Value))
                    dgvFrom[0, i].Value = false;
            }
        }

        /// <summary>
        /// Ctrl+Back in ProcessCmdKey calls this same handler.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            switch (type)
            {
                case DataType.PLU:
                    mainFormV.ShowChildForm(MainFormV.FormList.EditPlu);
                    break;
                case DataType.CLERK:
                    mainFormV.ShowChildForm(MainFormV.FormList.EditClerk);
                    break;
                case DataType.GROUP:
                    mainFormV.ShowChildForm(MainFormV.FormList.EditGroup);
                    break;
            }
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            // Each grid's pending edit is committed first, so the tick count below and the
            // controller read the values on screen.
            dgvFrom.EndEdit();
            dgvTo.EndEdit();
            dgvOption.EndEdit();

            // The controller copies from the ticked "from" record; with none there is nothing to copy.
            if (AppLib_UI.GetDgvCheckedCount(dgvFrom, 0) == 0)
                return;

            switch (type)
            {
                case DataType.PLU: Controller.PastePlu(); break;
                case DataType.CLERK: Controller.PasteClerk(); break;
                case DataType.GROUP: Controller.PasteGroup(); break;
            }

            // The lists are read again before the message shows, so the grids already hold the
            // stored data when it appears.
            LoadLists();
            MainFormV.ShowMsgBox(DescList.SUCCESS);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        /// <summary>
        /// HelpV is given the main window's midpoint and the current view's name. For example, a
        /// main window at x 100 that is 800 wide gives screenX 100 + 800 / 2 = 500.
        /// </summary>
        private void HelpV_Show()
        {
            int screenX = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int screenY = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

            new HelpV(mainFormV.CurrentView.ToString(), screenX, screenY).Show();
        }

        private void btnBack_MouseEnter(object sender, EventArgs e) { Back.Image = Properties.Resources.back; }
        private void btnBack_MouseLeave(object sender, EventArgs e) { Back.Image = Properties.Resources.Col_back; }
        // Paste has only its Col_ image, so it keeps it while the pointer is over it.
        private void btnPaste_MouseMove(object sender, EventArgs e) { Paste.Image = Properties.Resources.Col_paste; }
        private void btnHelp_MouseEnter(object sender, EventArgs e) { Help.Image = Properties.Resources.help; }
        private void btnHelp_MouseLeave(object sender, EventArgs e) { Help.Image = Properties.Resources.Col_help; }

        /// <summary>
        /// F1 opens help but does not return, so the key still reaches the base handling. Ctrl+Back
        /// returns true, so nothing else handles it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
                HelpV_Show();

            if (keyData == (Keys.Control | Keys.Back))
            {
                btnBack_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel2 receives the option grid first and the from grid last. Docking is laid out
        /// starting from the last added control, so from takes the left edge, to docks next to it,
        /// and options fill what is left.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.dgvFrom = new DataGridView();
            this.dgvTo = new DataGridView();
            this.dgvOption = new DataGridView();
            this.pnlMain.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.dgvFrom)).BeginInit();
            ((ISupportInitialize)(this.dgvTo)).BeginInit();
            ((ISupportInitialize)(this.dgvOption)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1.Panel2: from | to | options, left to right
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvOption);
            this.splitContainer1.Panel2.Controls.Add(this.dgvTo);
            this.splitContainer1.Panel2.Controls.Add(this.dgvFrom);
            // 
            // dgvFrom
            // 
            this.dgvFrom.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFrom.Dock = DockStyle.Left;
            this.dgvFrom.Name = "dgvFrom";
            this.dgvFrom.RowTemplate.Height = 23;
            this.dgvFrom.Size = new Size(272, 323);
            this.dgvFrom.TabIndex = 0;
            // 
            // dgvTo
            // 
            this.dgvTo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTo.Dock = DockStyle.Left;
            this.dgvTo.Name = "dgvTo";
            this.dgvTo.RowTemplate.Height = 23;
            this.dgvTo.Size = new Size(272, 323);
            this.dgvTo.TabIndex = 1;
            // 
            // dgvOption
            // 
            this.dgvOption.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOption.Dock = DockStyle.Fill;
            this.dgvOption.Name = "dgvOption";
            this.dgvOption.RowTemplate.Height = 23;
            this.dgvOption.Size = new Size(240, 323);
            this.dgvOption.TabIndex = 2;
            // 
            // CopyV
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 362);
            this.Name = "CopyV";
            this.Text = "CopyV";
            this.Load += new EventHandler(this.CopyV_Load);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvFrom)).EndInit();
            ((ISupportInitialize)(this.dgvTo)).EndInit();
            ((ISupportInitialize)(this.dgvOption)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
