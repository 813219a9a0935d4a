/*
 * Shows one kind of register data (PLUs, clerks or groups) in a read-only grid and passes load,
 * save, import and export requests to an ExcelC controller. The constructor overload that is
 * chosen fixes the data kind in type. Every button handler forwards that kind so the controller
 * acts on the matching table, and Back returns to the edit form for that kind. Buttons are built
 * at runtime in the left split panel with hover images, and Ctrl+Backspace and F1 mirror the Back
 * and Help buttons.
 */
using Common;
using Common.Define;
using Common.EcrData;

using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using Main.Resources.Language;
using Main.Program;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Main.Program
{
    public class ExcelV : BasePanelForm
    {
        //******************************************************//
        //************************//  Defines //*************************//
        public enum DataType
        {
            /// <summary>
            /// Set by constructor overload and passed unchanged to every ExcelC call.
            /// </summary>
            PLU = 0,
            CLERK,
            GROUP
        };

        //******************************************************//
        //********************//  Instance Vars //*******************//
        public MainFormV mainFormV;
        /// <summary>
        /// Does the table loading and file work; this form only supplies the data kind and the
        /// controls.
        /// </summary>
        private ExcelC Controller;
        DataType type;
        /// <summary>
        /// Set whenever a grid cell value changes.
        /// </summary>
        bool valueChanged;

        //******************************************************//
        //********************//  Visual Components //*******************//
        private Button Back;
        private Button Save;
        private Button Import;
        private Button Export;
        private Button Help;
        private IContainer components;
        public DataGridView dgvTable;
        public OpenFileDialog openFileDialog1;
        public SaveFileDialog saveFileDialog;
        //******************************************************//


        //*************************//  Constructors //*************************//
        #region
        public ExcelV(MainFormV _mainFormV, PluV _plu)
        {
            // InitializeComponent must run first because InitializeView themes and configures
            // dgvTable, which InitializeComponent creates.
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            type = DataType.PLU;
            // Built after mainFormV is assigned, because the controller receives
            // mainFormV.selectedEcr.
            Controller = new ExcelC(this, mainFormV.selectedEcr); //Init Controller
        }

        public ExcelV(MainFormV _mainFormV, ClerkV _clk)
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            type = DataType.CLERK;
            Controller = new ExcelC(this, mainFormV.selectedEcr); //Init Controller
        }

        public ExcelV(MainFormV _mainFormV, GroupV _grp)
        {
            InitializeComponent();
			InitializeView();
            mainFormV = _mainFormV;
            type = DataType.GROUP;
            Controller = new ExcelC(this, mainFormV.selectedEcr); //Init Controller
        }

        #endregion


        //******************************************************//
        //***********************// Events //*************************//

        private void ExcelV_Load(object sender, EventArgs e)
        {
            // Loads the table for this view's kind before the Save button is disabled below.
            Controller.LoadTable(type);//Controller
            this.Focus();

            // The foreach casts every control in Panel1 to Button, so Panel1 must hold only
            // buttons. The one named btnSave is disabled after loading.
            foreach (Button btn in splitContainer1.Panel1.Controls)
            {
				if ( btn.Name == "btnSave" )
					btn.Enabled = false;
			}
        }

        /// <summary>
        /// Applies theme styles, then adds the five buttons. It makes the grid read-only with
        /// whole-row selection, so the user cannot edit, add or delete rows.
        /// </summary>
        public void InitializeView()
        {
            // Form Style
            ThemeInfo.SetThemeAllControls(pnlMain);

            //  Table Style
            ThemeInfo.SetThemeDataGridView(dgvTable);
            ThemeInfo.SetDataGridViewStyle(dgvTable);

            //  Buttons
            int btnLocX = 0;
            int btnLocY = 0;

			// The btnLocX post-increments place Back, Save, Import and Export at columns 0 to 3
			// and Help at column 4, all on row 0.
			Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX++, btnLocY, ConstDefine.BtnList.Back, new EventHandler(btnBack_Click), new EventHandler(btnBack_MouseEnter), new EventHandler(btnBack_MouseLeave));
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX++, btnLocY, ConstDefine.BtnList.Save, new EventHandler(btnSave_Click), new EventHandler(btnSave_MouseEnter), new EventHandler(btnSave_MouseLeave));
            Import = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX++, btnLocY, ConstDefine.BtnList.Import, new EventHandler(btnImport_Click), new EventHandler(btnImport_MouseEnter), new EventHandler(btnImport_MouseLeave)); 
			Export = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX++, btnLocY, ConstDefine.BtnList.Export, new EventHandler(btnExport_Click), new EventHandler(btnExport_MouseEnter), new EventHandler(btnExport_MouseLeave));
			Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, btnLocX, btnLocY++, ConstDefine.BtnList.Help, new EventHandler(btnHelp_Click), new EventHandler(btnHelp_MouseEnter), new EventHandler(btnHelp_MouseLeave));

            // Table
            dgvTable.ReadOnly = true;
            dgvTable.AllowUserToAddRows = false;
            dgvTable.AllowUserToDeleteRows = false;
            dgvTable.RowHeadersVisible = false;
            dgvTable.AllowUserToResizeColumns = true;
            dgvTable.AllowUserToResizeRows = false;
            dgvTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvTable.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvTable.BorderStyle = System.Windows.Forms.BorderStyle.None;

        }

        /// <summary>
        /// Records that a cell changed; because the grid is read-only, such changes come from code
        /// filling it.
        /// </summary>
        void dataGridViewTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            valueChanged = true;
        }

        /// <summary>
        /// Returns to the edit form matching the data kind this view was opened for.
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
                default:
                    break;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Controller.SaveData(type);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            Controller.ExportCsv(type);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            Controller.ImportExcel(type);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        /// <summary>
        /// Centres the help window on the main form: with left 100 and width 800, screenX is 100 +
        /// 400 = 500. The current view name is passed along to HelpV.
        /// </summary>
        private void HelpV_Show()
        {
			int screenX = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
			int screenY = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

			new HelpV(mainFormV.CurrentView.ToString(), screenX, screenY).Show();
		}


        /// <summary>
        /// Each button shows its plain image while hovered and its Col_ image otherwise.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.back;
        }
        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.Col_back;
        }
        private void btnSave_MouseEnter(object sender, EventArgs e)
        {
            Save.Image = Properties.Resources.save;
        }
        private void btnImport_MouseEnter(object sender, EventArgs e)
        {
            Import.Image = Properties.Resources.import;
        }

        private void btnImport_MouseLeave(object sender, EventArgs e)
        {
            Import.Image = Properties.Resources.Col_import;
        }

        private void btnExport_MouseEnter(object sender, EventArgs e)
        {
            Export.Image = Properties.Resources.export;
        }

        private void btnExport_MouseLeave(object sender, EventArgs e)
        {
            Export.Image = Properties.Resources.Col_export;
        }
        private void btnSave_MouseLeave(object sender, EventArgs e)
        {
            Save.Image = Properties.Resources.Col_save;
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.help;
        }
        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.Col_help;
        }


        /// <summary>
        /// F1 shows help but does not consume the key, so it still reaches the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
			if ( keyData == Keys.F1 )
				HelpV_Show();

            // Only the Control bit is masked, so Ctrl+Backspace yields Keys.Back.
            // Ctrl+Shift+Backspace keeps the Shift bit and falls to default.
            Keys keyCode = keyData & (~Keys.Control);
            switch (keyCode)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) != 0)
                    {
                        btnBack_Click(this, EventArgs.Empty);
                        // Returning true marks Ctrl+Backspace as handled, so the base form and the
                        // focused control do not see it.
                        return true;
                    }
                    else
                    {
                        break;
                    }
                default:
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        //*****************************************************//
        //*************************//  VIEW //*************************//
        #region
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when disposing from code, then lets the base form
            // dispose its own controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: fixes the width of the button panel, docks the grid to fill the second
        /// panel, and wires the load and cell-changed handlers. Layout is suspended while these are
        /// set.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.dgvTable = new DataGridView();
            this.pnlMain.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.dgvTable)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvTable);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // dgvTable
            // 
            this.dgvTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTable.Dock = DockStyle.Fill;
            this.dgvTable.Location = new Point(0, 0);
            this.dgvTable.Name = "dgvTable";
            this.dgvTable.RowTemplate.Height = 23;
            this.dgvTable.Size = new Size(784, 323);
            this.dgvTable.TabIndex = 1;
            this.dgvTable.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewTable_CellValueChanged);
            // 
            // ExcelV
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 362);
            this.Name = "ExcelV";
            this.Load += new EventHandler(this.ExcelV_Load);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvTable)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
