/*
 * Windows Forms screen for editing a register's macros, where each macro is a sequence of key
 * codes, refused once 50 are entered, plus a description of at most 24 characters. Picking a macro
 * in cmbMacroList resets the input position and has MacroC refresh the list view. A click on the
 * keyboard grid dgvMacro, or on the REG, X or Z buttons, writes a code into the list view and into
 * TempBuf at macroIndex and then advances it. Edits set valueChanged, and loading, saving, upload
 * and download are handed to MacroC.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Common.Define;
using Common.EcrData.Program;

using Main.Communication;
using Main.MainForm;
using Main.AppLibrary;
using Main.BaseForm;
using Main.Resources.Language;
using Main.Properties;
using Main.Resources;


namespace Main.Program
{
    public class MacroV : BaseSplitPanelForm
    {
        #region Attributes
        private IContainer components;

        public DataGridView dgvMacro;
        public Label lblMacroList;
        public ListView lvMacro;
        public TextBox txtDesc;
        public Label lblDesc;
        public ComboBox cmbMacroList;
        public Button btnClearOne;
        public Button btnClearAll;
        public Button btnZ;
        public Button btnX;
        public Button btnReg;

        public MainFormV mainFormV;
        private MacroC Controller;
        /// <summary>
        /// Set to UPLOAD or DOWNLOAD by the Up and Down buttons immediately before
        /// Controller.UpDown is called.
        /// </summary>
        public ConstDefine.CommDirection CommDirection;
 
        private Button Back, Up, Down, Save, Code, Help, Favorite, Home;
        #endregion

        #region Etc
        /// <summary>
        /// Set to ProgramStep.Start once the form has been shown.
        /// </summary>
        public int step;
        /// <summary>
        /// Set true by any edit to a macro's keys or description.
        /// </summary>
        public bool valueChanged;

        /// <summary>
        /// Key codes indexed as [macro, step], where the macro is cmbMacroList.SelectedIndex and
        /// the step is a list view row; a cleared step holds 0.
        /// </summary>
        public int[,] TempBuf;
        /// <summary>
        /// Description for each macro, indexed by cmbMacroList.SelectedIndex and compared with
        /// txtDesc on every text change.
        /// </summary>
        public string[] TempDesc;
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        private void InitializeComponent()
        {
            this.dgvMacro = new System.Windows.Forms.DataGridView();
            this.lblMacroList = new System.Windows.Forms.Label();
            this.lvMacro = new System.Windows.Forms.ListView();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.cmbMacroList = new System.Windows.Forms.ComboBox();
            this.btnClearOne = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnReg = new System.Windows.Forms.Button();
            this.btnX = new System.Windows.Forms.Button();
            this.btnZ = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMacro)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Panel1.Controls.Add(this.dgvMacro);
            this.splitContainer2.Panel2.Controls.Add(this.btnZ);
            this.splitContainer2.Panel2.Controls.Add(this.btnX);
            this.splitContainer2.Panel2.Controls.Add(this.btnReg);
            this.splitContainer2.Panel2.Controls.Add(this.btnClearOne);
            this.splitContainer2.Panel2.Controls.Add(this.btnClearAll);
            this.splitContainer2.Panel2.Controls.Add(this.lblMacroList);
            this.splitContainer2.Panel2.Controls.Add(this.lvMacro);
            this.splitContainer2.Panel2.Controls.Add(this.txtDesc);
            this.splitContainer2.Panel2.Controls.Add(this.lblDesc);
            this.splitContainer2.Panel2.Controls.Add(this.cmbMacroList);
            this.splitContainer2.Size = new System.Drawing.Size(800, 358);
            this.splitContainer2.SplitterDistance = 615;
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
            // dgvMacro
            // 
            this.dgvMacro.AllowUserToAddRows = false;
            this.dgvMacro.AllowUserToDeleteRows = false;
            this.dgvMacro.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMacro.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvMacro.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMacro.Dock = DockStyle.Fill;
            this.dgvMacro.Location = new System.Drawing.Point(0, 0);
            this.dgvMacro.Name = "dgvMacro";
            this.dgvMacro.ReadOnly = true;
            this.dgvMacro.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvMacro.RowTemplate.Height = 23;
            this.dgvMacro.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvMacro.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvMacro.Size = new System.Drawing.Size(615, 358);
            this.dgvMacro.TabIndex = 2;
            this.dgvMacro.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMacro_CellClick);
            // 
            // lblMacroList
            // 
            this.lblMacroList.AutoSize = true;
            this.lblMacroList.Location = new System.Drawing.Point(4, -3);
            this.lblMacroList.Name = "lblMacroList";
            this.lblMacroList.Size = new System.Drawing.Size(79, 15);
            this.lblMacroList.TabIndex = 14;
            this.lblMacroList.Text = "MACRO LIST";
            // 
            // lvMacro
            // 
            this.lvMacro.Location = new System.Drawing.Point(3, 116);
            this.lvMacro.Name = "lvMacro";
            this.lvMacro.Size = new System.Drawing.Size(174, 328);
            this.lvMacro.TabIndex = 11;
            this.lvMacro.UseCompatibleStateImageBehavior = false;
            this.lvMacro.View = System.Windows.Forms.View.Details;
            // 
            // txtDesc
            // 
            this.txtDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDesc.Location = new System.Drawing.Point(3, 54);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(174, 21);
            this.txtDesc.TabIndex = 10;
            this.txtDesc.TextChanged += new System.EventHandler(this.txtDesc_TextChanged);
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(6, 38);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(135, 15);
            this.lblDesc.TabIndex = 9;
            this.lblDesc.Text = "MACRO DESCRIPTION";
            // 
            // cmbMacroList
            // 
            this.cmbMacroList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMacroList.FormattingEnabled = true;
            this.cmbMacroList.Location = new System.Drawing.Point(3, 12);
            this.cmbMacroList.Name = "cmbMacroList";
            this.cmbMacroList.Size = new System.Drawing.Size(174, 23);
            this.cmbMacroList.TabIndex = 8;
            this.cmbMacroList.SelectedIndexChanged += new System.EventHandler(this.cmbMacroList_SelectedIndexChanged);
            // 
            // btnClearOne
            // 
            this.btnClearOne.FlatAppearance.BorderSize = 0;
            this.btnClearOne.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearOne.Location = new System.Drawing.Point(3, 81);
            this.btnClearOne.Name = "btnClearOne";
            this.btnClearOne.Size = new System.Drawing.Size(30, 30);
            this.btnClearOne.TabIndex = 18;
            this.btnClearOne.UseVisualStyleBackColor = true;
            this.btnClearOne.Click += new System.EventHandler(this.btnClearOne_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.FlatAppearance.BorderSize = 0;
            this.btnClearAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearAll.Location = new System.Drawing.Point(39, 81);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(30, 30);
            this.btnClearAll.TabIndex = 17;
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnReg
            // 
            this.btnReg.FlatAppearance.BorderSize = 0;
            this.btnReg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReg.Location = new System.Drawing.Point(75, 81);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(30, 30);
            this.btnReg.TabIndex = 19;
            this.btnReg.UseVisualStyleBackColor = false;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // btnX
            // 
            this.btnX.FlatAppearance.BorderSize = 0;
            this.btnX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnX.Location = new System.Drawing.Point(111, 81);
            this.btnX.Name = "btnX";
            this.btnX.Size = new System.Drawing.Size(30, 30);
            this.btnX.TabIndex = 20;
            this.btnX.UseVisualStyleBackColor = true;
            this.btnX.Click += new System.EventHandler(this.btnX_Click);
            // 
            // btnZ
            // 
            this.btnZ.FlatAppearance.BorderSize = 0;
            this.btnZ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZ.Location = new System.Drawing.Point(147, 81);
            this.btnZ.Name = "btnZ";
            this.btnZ.Size = new System.Drawing.Size(30, 30);
            this.btnZ.TabIndex = 21;
            this.btnZ.UseVisualStyleBackColor = true;
            this.btnZ.Click += new System.EventHandler(this.btnZ_Click);
            // 
            // MacroV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "MacroV";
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
            ((System.ComponentModel.ISupportInitialize)(this.dgvMacro)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Next step to fill in the selected macro, from 0 up to 50; at 50 the key and mode
        /// handlers refuse further input. It is reloaded from MacroM.GetMacroKeyIndex whenever
        /// another macro is picked.
        /// </summary>
        public int macroIndex { get; set; }

        #region Initial
        public MacroV(MainFormV _mainFormV)
        {
            InitializeComponent();

            mainFormV = _mainFormV;

            // mainFormV must be assigned first, because the controller is built from its
            // selectedEcr.
            Controller = new MacroC(this, mainFormV.selectedEcr);

            this.Shown += new System.EventHandler(Form_Shown);
            this.FormClosing += new FormClosingEventHandler(Form_Closing);

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvMacro);
            
            int left = 0;
            int col = 0;
           
            // The first five buttons advance left from 0 to 4 with col at 0. Help, Favorite and
            // Home then keep left at 5 and advance col, receiving 0, 1 and 2.
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Back, new EventHandler(this.btnBack_Click), new EventHandler(this.btnBack_MouseEnter), new EventHandler(this.btnBack_MouseLeave));
            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Up, new EventHandler(this.btnUp_Click), new EventHandler(this.btnUp_MouseEnter), new EventHandler(this.btnUp_MouseLeave));
            Down = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Down, new EventHandler(this.btnDown_Click), new EventHandler(this.btnDown_MouseEnter), new EventHandler(this.btnDown_MouseLeave));
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Save, new EventHandler(this.btnSave_Click), new EventHandler(this.btnSave_MouseEnter), new EventHandler(this.btnSave_MouseLeave));
            Code = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.KeyCode, new EventHandler(this.btnKeyCode_Click), new EventHandler(this.btnCode_MouseEnter), new EventHandler(this.btnCode_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, left, col++, ConstDefine.BtnList.Help, new EventHandler(this.btnHelp_Click), new EventHandler(this.btnHelp_MouseEnter), new EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, left, col++, ConstDefine.BtnList.Favorite, new EventHandler(this.btnFavor_Click), new EventHandler(this.btnFavor_MouseEnter), new EventHandler(this.btnFavor_MouseLeave));
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, left, col++, ConstDefine.BtnList.Home, new EventHandler(this.btnHome_Click), new EventHandler(this.btnHome_MouseEnter), new EventHandler(this.btnHome_MouseLeave));

         

            this.lvMacro.View = View.Details;
            lvMacro.FullRowSelect = true;
            this.dgvMacro.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            btnClearOne.Image = Properties.Resources.clear_one;
            btnClearAll.Image = Properties.Resources.clear_all;
            btnReg.Text = "REG"; btnReg.FlatStyle = FlatStyle.System;
            btnX.Text = "X"; btnX.FlatStyle = FlatStyle.System;
            btnZ.Text = "Z"; btnZ.FlatStyle = FlatStyle.System;

            ToolTip toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 1000;
            toolTip1.InitialDelay = 300;
            toolTip1.ReshowDelay = 100;
            toolTip1.ShowAlways = true;

            toolTip1.SetToolTip(btnClearOne, DescList.CLEAR_ONE);
            toolTip1.SetToolTip(btnClearAll, DescList.CLEAR_ALL);
           
            
            // Limits descriptions to 24 characters.
            this.txtDesc.MaxLength = Convert.ToInt32("24");
        }
        #endregion

        #region Func
        private void Form_Shown(object sender, EventArgs e)
        {
            // LoadForm runs before CreateListViewColumn. Only the ER-260EJ and NR-500 models get
            // the REG, X and Z mode buttons, and every other model has them disabled.
            Controller.LoadForm();
            Controller.CreateListViewColumn();

            switch (mainFormV.selectedEcr.Model)
            {
                case "ER-260EJ":
                case "NR-500":
                    btnReg.Enabled = true;
                    btnX.Enabled = true;
                    btnZ.Enabled = true;
                    break;

                default:
                    btnReg.Enabled = false;
                    btnX.Enabled = false;
                    btnZ.Enabled = false;
                    break;

            }

            step = (int)ConstDefine.ProgramStep.Start;
        }

        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            Controller.CheckValueChanged();
        }

        /// <summary>
        /// Hover swaps each toolbar icon to its highlighted image and leaving restores the Col_
        /// image, except Code, which switches between code and keycode.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e) { Back.Image = Properties.Resources.back; }
        private void btnBack_MouseLeave(object sender, EventArgs e) { Back.Image = Properties.Resources.Col_back; }

        private void btnUp_MouseEnter(object sender, EventArgs e) { Up.Image = Properties.Resources.up; }
        private void btnUp_MouseLeave(object sender, EventArgs e) { Up.Image = Properties.Resources.Col_up; }

        private void btnDown_MouseEnter(object sender, EventArgs e) { Down.Image = Properties.Resources.down; }
        private void btnDown_MouseLeave(object sender, EventArgs e) { Down.Image = Properties.Resources.Col_down; }

        private void btnSave_MouseEnter(object sender, EventArgs e) { Save.Image = Properties.Resources.save; }
        private void btnSave_MouseLeave(object sender, EventArgs e) { Save.Image = Properties.Resources.Col_save; }

        private void btnCode_MouseEnter(object sender, EventArgs e) { Code.Image = Properties.Resources.code; }
        private void btnCode_MouseLeave(object sender, EventArgs e) { Code.Image = Properties.Resources.keycode; }

        private void btnHelp_MouseEnter(object sender, EventArgs e) { Help.Image = Properties.Resources.help; }
        private void btnHelp_MouseLeave(object sender, EventArgs e) { Help.Image = Properties.Resources.Col_help; }

        private void btnFavor_MouseEnter(object sender, EventArgs e) { Favorite.Image = Properties.Resources.favorite; }
        private void btnFavor_MouseLeave(object sender, EventArgs e) { Favorite.Image = Properties.Resources.Col_favorite; }

        private void btnHome_MouseEnter(object sender, EventArgs e) { Home.Image = Properties.Resources.home; }
        private void btnHome_MouseLeave(object sender, EventArgs e) { Home.Image = Properties.Resources.Col_home; }

        #region Button Event
        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
        }

        /// <summary>
        /// Adds the current view to favorites only once; if it is already stored, the method
        /// returns without refreshing the tree.
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
                return;
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        /// <summary>
        /// An empty description blocks saving, and the Ctrl+S hot-key applies the same rule.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (txtDesc.Text == "")
            {
                MainFormV.ShowWarningMsg(DescList.MSG_MACRO_DESC_EMPTY);
                return;
            }
            Controller.Save();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.UPLOAD;
            Controller.UpDown();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            CommDirection = ConstDefine.CommDirection.DOWNLOAD;
            Controller.UpDown();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }

        private void btnKeyCode_Click(object sender, EventArgs e)
        {
            KeyCodeForm keycodeForm = new KeyCodeForm(mainFormV, this);
            keycodeForm.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Blanks every list row and zeroes the selected macro's TempBuf entries for as many steps
        /// as the list has rows, then restarts input at step 0. It reads lvMacro.Items[0], so the
        /// list must hold at least one row.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvMacro.Items.Count; i++)
            {
                lvMacro.Items[i].SubItems[1].Text = "";
                lvMacro.Items[i].SubItems[2].Text = "";

                TempBuf[cmbMacroList.SelectedIndex, i] = 0;
            }
            lvMacro.Items[0].EnsureVisible();
            macroIndex = 0;
            valueChanged = true;
        }

        private void btnClearOne_Click(object sender, EventArgs e)
        {
            // macroIndex points at the next empty step, so stepping back one selects the last
            // entered key; at 0 it stays 0 and step 0 is cleared. For example, with macroIndex 3,
            // step 2 is cleared, row 1 is scrolled into view, and macroIndex is left at 2 for the
            // next key.
            macroIndex = macroIndex == 0 ? 0 : macroIndex - 1;
            if (macroIndex >= 0)
            {
                lvMacro.Items[macroIndex].SubItems[1].Text = "";
                lvMacro.Items[macroIndex].SubItems[2].Text = "";

                TempBuf[cmbMacroList.SelectedIndex, macroIndex] = 0;
                if (macroIndex == 0)
                {
                    lvMacro.Items[macroIndex].EnsureVisible();
                }
                else
                {
                    lvMacro.Items[macroIndex - 1].EnsureVisible();
                }
                valueChanged = true;
            }
            else
            {
                macroIndex = 0;
            }
        }

        private void HelpV_Show()
        {
            // Centres the help window on the main form's current bounds; for example, a form at X
            // 100 with width 800 gives x = 500.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

            HelpV helpForm = new HelpV(mainFormV.CurrentView.ToString(), x, y);
            helpForm.Show();
        }

        private void cmbMacroList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resumes input where the chosen macro left off, using the index MacroM returns for
            // this store, register and macro. The controller's selectedMacroIndex is set before
            // UpdateMacroListView so that the list shows the new macro.
            macroIndex = MacroM.GetMacroKeyIndex(mainFormV.selectedEcr.StoreId,
                                                        mainFormV.selectedEcr.RegId,
                                                        cmbMacroList.SelectedIndex);
            Controller.selectedMacroIndex = cmbMacroList.SelectedIndex;

            Controller.UpdateMacroListView();
        }

        private void dgvMacro_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = 0;
            int columnIndex = 0;

            // Translates the clicked grid cell into a layout position for the current model, and a
            // few models remap one cell. On ER-230EJ, row 3 or 4 at column 8 counts as column 9.
            // On ER-260EJ, row 5 at column 6 counts as row 6. On NR-300 and NR-400, column 5 of
            // rows 3 and 4 counts as column 6. On NR-500 with the 48KEY keyboard, row 3 at column
            // 10 counts as column 11. Any other model keeps row and column at 0.
            switch (mainFormV.selectedEcr.Model)
            {
                case "ER-230EJ":
                    rowIndex = e.RowIndex;
                    columnIndex = (e.RowIndex == 3 || e.RowIndex == 4) && e.ColumnIndex == 8 ? 9 : e.ColumnIndex;
                    break;

                case "ER-260EJ":
                    if (e.RowIndex == 5 && e.ColumnIndex == 6)
                    {
                        rowIndex = 6;
                        columnIndex = e.ColumnIndex;
                    }
                    else
                    {
                        rowIndex = e.RowIndex;
                        columnIndex = e.ColumnIndex;
                    }
                    break;

                case "NR-300":
                case "NR-400":
                    if ((e.RowIndex == 3 && e.ColumnIndex == 5) || (e.RowIndex == 4 && e.ColumnIndex == 5))
                    {
                        rowIndex = e.RowIndex;
                        columnIndex = 6;
                    }
                    else
                    {
                        rowIndex = e.RowIndex;
                        columnIndex = e.ColumnIndex;
                    }
                    break;

                case "NR-500":
                    if (mainFormV.selectedEcr.Keyboard == "48KEY")
                    {
                        if (e.RowIndex == 3 && e.ColumnIndex == 10)
                        {
                            rowIndex = e.RowIndex;
                            columnIndex = 11;
                        }
                        else
                        {
                            rowIndex = e.RowIndex;
                            columnIndex = e.ColumnIndex;
                        }
                    }
                    else
                    {
                        rowIndex = e.RowIndex;
                        columnIndex = e.ColumnIndex;
                    }
                    break;
            }

            // The full check runs after the cell mapping but before any lookup, so a click on a
            // full macro changes nothing.
            if (macroIndex == 50)
            {
                MainFormV.ShowWarningMsg(DescList.FULL);
                return;
            }

            // The grid position becomes a key index, and KeyboardLayoutM supplies the function
            // code stored for it; the code's description and number then fill the row at
            // macroIndex.
            int index = KeyboardLayoutC.GetIndexKeyPosition(mainFormV.selectedEcr, rowIndex, columnIndex);

            ushort fcode = KeyboardLayoutM.GetOneData(mainFormV.selectedEcr.StoreId,
                                                    mainFormV.selectedEcr.RegId,
                                                    index,
                                                    0);

            lvMacro.Items[macroIndex].SubItems[1].Text = FunctionKeyM.GetFunctionKeyDesc(mainFormV.selectedEcr.StoreId, 
                                                                                        mainFormV.selectedEcr.RegId, 
                                                                                        fcode);
            lvMacro.Items[macroIndex].SubItems[2].Text = fcode.ToString();

            lvMacro.Items[macroIndex].EnsureVisible();
            lvMacro.Update();

            // The row is filled and scrolled into view before macroIndex advances, so the next
            // click writes one row lower.
            TempBuf[cmbMacroList.SelectedIndex, macroIndex] = fcode;
            valueChanged = true;

            macroIndex++;
        }

        #region Hot-Key
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 opens help but does not consume the key, so it still reaches base.ProcessCmdKey.
            if (keyData == Keys.F1)
                HelpV_Show();

            // Masking off Control lets Back and S match with or without it. Each case then checks
            // for Control itself, and a plain Back or S falls through to the base handler.
            Keys key = (keyData & (~Keys.Control));
            switch (key)
            {
                case Keys.Back:     // Ctrl + Back : 이전화면 이동 
                    if ((keyData & Keys.Control) == (Keys.Control))
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
                        return true;
                    }
                    break;

                case Keys.S:        // Ctrl + S : Save 
                    if ((keyData & Keys.Control) == (Keys.Control))
                    {
                        if (txtDesc.Text == "")
                        {
                            MainFormV.ShowWarningMsg(DescList.MSG_MACRO_DESC_EMPTY);
                            return true;
                        }
                        Controller.Save();
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        private void txtDesc_TextChanged(object sender, EventArgs e)
        {
            // Only text that differs from the stored description marks a change, so assigning the
            // same value again leaves valueChanged untouched.
            if (txtDesc.Text != TempDesc[cmbMacroList.SelectedIndex])
            {
                TempDesc[cmbMacroList.SelectedIndex] = txtDesc.Text;
                valueChanged = true;
            }
        }

        private void btnReg_Click(object sender, EventArgs e)
        {
            // REG, X and Z write the fixed key codes 505, 506 and 507 with their mode
            // descriptions.
            InputModeKey(505, DescList.REG_MODE);
        }

        private void btnX_Click(object sender, EventArgs e)
        {
            InputModeKey(506, DescList.X_MODE);
        }

        private void btnZ_Click(object sender, EventArgs e)
        {
            InputModeKey(507, DescList.Z_MODE);
        }

        /// <summary>
        /// Follows the same flow as a grid click, but the scroll comes after macroIndex advances,
        /// so it targets the next empty row. The check at 50 rejects input before anything is
        /// written.
        /// </summary>
        private void InputModeKey(int keyCode, string keyDesc)
        {
            if (macroIndex == 50)
            {
                MainFormV.ShowWarningMsg(DescList.FULL);
                return;
            }

            lvMacro.Items[macroIndex].SubItems[1].Text = keyDesc;
            lvMacro.Items[macroIndex].SubItems[2].Text = keyCode.ToString();

            TempBuf[cmbMacroList.SelectedIndex, macroIndex] = keyCode;

            macroIndex++;
            lvMacro.Items[macroIndex].EnsureVisible();
            lvMacro.Update();

            valueChanged = true;
        }
    }
}
        #endregion
