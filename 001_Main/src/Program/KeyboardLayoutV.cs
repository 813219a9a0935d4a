/*
 * Keyboard layout screen. The register's keyboard is drawn as a grid of keys (dgvKbdLayout, built
 * by KeyboardLayoutC.CreateKeyboard); a key is given a code through the key code list (double-click
 * the key, or select it and press Key code), on the normal layer or, where the model has one, the
 * shift layer. On the normal layer each key's caption, font, colours and alignment are set with the
 * fields beside the grid. All data work goes to a KeyboardLayoutC controller, created with this
 * view and the main form's selected register; Home, Back and Favorite act on the owning MainFormV.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common.Define;

using Main.MainForm;
using Main.AppLibrary;
using Main.BaseForm;
using Main.Resources.Language;

namespace Main.Program
{
    /// <summary>
    /// Form for editing one register's key layout. Edits are made on the grid cells and then copied
    /// into the controller's TempBuf through KeyChanged. The controller's valueChanged flag records
    /// unsaved edits: this form sets it, and Save, layer switching and closing read it.
    /// </summary>
    public class KeyboardLayoutV : BaseSplitPanelForm
    {
        #region Attributes
        private IContainer components;

        /// <summary>
        /// Each key is one cell, or two cells for a merged key. A cell's Value is the key's caption
        /// and its Style holds the key's font, colours and alignment.
        /// </summary>
        public DataGridView dgvKbdLayout;
        public RadioButton rdoNormal;
        public RadioButton rdoShift;
        public Label lblDesc;
        public TextBox txtDesc;
        public Button btnFont;
        public Button btnFontColor;
        public Button btnBackColor;
        /// <summary>
        /// Nine alignment buttons, created in the constructor rather than the designer and placed
        /// by index in a 3×3 grid below the colour buttons.
        /// </summary>
        private Button[] btnAlign;

        /// <summary>
        /// The owning form. It provides the selected register, navigation between child forms, the
        /// current view for Favorite and Help, and the favourites tree.
        /// </summary>
        public MainFormV mainFormV;
        private KeyboardLayoutC Controller;
        /// <summary>
        /// Set by the Up and Down buttons just before Controller.UpDown. UpDown takes no argument,
        /// so this public field is how it learns the direction.
        /// </summary>
        public ConstDefine.CommDirection CommDirection;
        /// <summary>The layer shown: 0 = normal keys, 1 = shift keys.</summary>
        public int ShiftType;
        /// <summary>The code picked in the KeyCodeForm.</summary>
        public ushort KeyCode { get; set; }

        /// <summary>
        /// Kept as fields so the mouse-enter and mouse-leave handlers can swap each button's image.
        /// </summary>
        private Button Back, Up, Down, Save, Code, DescReset, Help, Favorite, Home;
        /// <summary>Set while the page shows a key's caption, so that showing it is not an edit.</summary>
        private bool loading;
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
        /// <summary>
        /// The grid fills the left panel of splitContainer2. The editing fields sit in the right
        /// panel, which is fixed in size, so resizing the form only widens the keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvKbdLayout = new System.Windows.Forms.DataGridView();
            this.rdoNormal = new System.Windows.Forms.RadioButton();
            this.rdoShift = new System.Windows.Forms.RadioButton();
            this.lblDesc = new System.Windows.Forms.Label();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.btnFont = new System.Windows.Forms.Button();
            this.btnFontColor = new System.Windows.Forms.Button();
            this.btnBackColor = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKbdLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Panel1.Controls.Add(this.dgvKbdLayout);
            this.splitContainer2.Panel2.Controls.Add(this.rdoNormal);
            this.splitContainer2.Panel2.Controls.Add(this.rdoShift);
            this.splitContainer2.Panel2.Controls.Add(this.lblDesc);
            this.splitContainer2.Panel2.Controls.Add(this.txtDesc);
            this.splitContainer2.Panel2.Controls.Add(this.btnFont);
            this.splitContainer2.Panel2.Controls.Add(this.btnFontColor);
            this.splitContainer2.Panel2.Controls.Add(this.btnBackColor);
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
            // dgvKbdLayout
            // 
            this.dgvKbdLayout.AllowUserToAddRows = false;
            this.dgvKbdLayout.AllowUserToDeleteRows = false;
            this.dgvKbdLayout.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvKbdLayout.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvKbdLayout.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKbdLayout.Dock = DockStyle.Fill;
            this.dgvKbdLayout.Location = new System.Drawing.Point(0, 0);
            this.dgvKbdLayout.MultiSelect = false;
            this.dgvKbdLayout.Name = "dgvKbdLayout";
            this.dgvKbdLayout.ReadOnly = true;
            this.dgvKbdLayout.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvKbdLayout.RowTemplate.Height = 23;
            this.dgvKbdLayout.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvKbdLayout.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvKbdLayout.Size = new System.Drawing.Size(615, 358);
            this.dgvKbdLayout.TabIndex = 2;
            this.dgvKbdLayout.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvKbdLayout_CellClick);
            this.dgvKbdLayout.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvKbdLayout_CellDoubleClick);
            // 
            // rdoNormal
            // 
            this.rdoNormal.AutoSize = true;
            this.rdoNormal.Checked = true;
            this.rdoNormal.Location = new System.Drawing.Point(6, 3);
            this.rdoNormal.Name = "rdoNormal";
            this.rdoNormal.Size = new System.Drawing.Size(80, 19);
            this.rdoNormal.TabIndex = 8;
            this.rdoNormal.TabStop = true;
            this.rdoNormal.Text = "NORMAL";
            // 
            // rdoShift
            // 
            this.rdoShift.AutoSize = true;
            this.rdoShift.Location = new System.Drawing.Point(6, 25);
            this.rdoShift.Name = "rdoShift";
            this.rdoShift.Size = new System.Drawing.Size(80, 19);
            this.rdoShift.TabIndex = 9;
            this.rdoShift.Text = "SHIFT";
            this.rdoShift.CheckedChanged += new System.EventHandler(this.rdoShift_CheckedChanged);
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(6, 52);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(135, 15);
            this.lblDesc.TabIndex = 10;
            this.lblDesc.Text = "KEY CAPTION";
            // 
            // txtDesc
            // 
            this.txtDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDesc.Location = new System.Drawing.Point(3, 68);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(174, 21);
            this.txtDesc.TabIndex = 11;
            this.txtDesc.TextChanged += new System.EventHandler(this.txtDesc_TextChanged);
            // 
            // btnFont
            // 
            this.btnFont.FlatAppearance.BorderSize = 0;
            this.btnFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFont.Location = new System.Drawing.Point(3, 95);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(30, 30);
            this.btnFont.TabIndex = 12;
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnFontColor
            // 
            this.btnFontColor.FlatAppearance.BorderSize = 0;
            this.btnFontColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFontColor.Location = new System.Drawing.Point(39, 95);
            this.btnFontColor.Name = "btnFontColor";
            this.btnFontColor.Size = new System.Drawing.Size(30, 30);
            this.btnFontColor.TabIndex = 13;
            this.btnFontColor.UseVisualStyleBackColor = true;
            this.btnFontColor.Click += new System.EventHandler(this.btnFontColor_Click);
            // 
            // btnBackColor
            // 
            this.btnBackColor.FlatAppearance.BorderSize = 0;
            this.btnBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackColor.Location = new System.Drawing.Point(75, 95);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new System.Drawing.Size(30, 30);
            this.btnBackColor.TabIndex = 14;
            this.btnBackColor.UseVisualStyleBackColor = true;
            this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
            // 
            // KeyboardLayoutV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Name = "KeyboardLayoutV";
            this.Text = "KeyboardLayoutV";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvKbdLayout)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Initial
        /// <summary>
        /// The order matters here. mainFormV must be assigned before the controller is built,
        /// because the controller is given mainFormV.selectedEcr. InitializeComponent must run
        /// first so the controller receives a view whose controls already exist.
        /// </summary>
        public KeyboardLayoutV(MainFormV _mainFormV)
        {
            InitializeComponent();

            mainFormV = _mainFormV;

            Controller = new KeyboardLayoutC(this, mainFormV.selectedEcr);

            // Loading is put off until the form is shown, so the grid is filled after layout
            // rather than during construction.
            this.Shown += new System.EventHandler(Form_Shown);
            this.FormClosing += new FormClosingEventHandler(Form_Closing);

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvKbdLayout);

            // The first six toolbar buttons pass left values 0 to 5 with col 0. Help, Favorite and
            // Home all pass left 6, with col 0, 1 and 2.
            int left = 0;
            int col = 0;

            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Back, new EventHandler(this.btnBack_Click), new EventHandler(this.btnBack_MouseEnter), new EventHandler(this.btnBack_MouseLeave));
            Up = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Up, new EventHandler(this.btnUp_Click), new EventHandler(this.btnUp_MouseEnter), new EventHandler(this.btnUp_MouseLeave));
            Down = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Down, new EventHandler(this.btnDown_Click), new EventHandler(this.btnDown_MouseEnter), new EventHandler(this.btnDown_MouseLeave));
            Save = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.Save, new EventHandler(this.btnSave_Click), new EventHandler(this.btnSave_MouseEnter), new EventHandler(this.btnSave_MouseLeave));
            Code = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.KeyCode, new EventHandler(this.btnKeyCode_Click), new EventHandler(this.btnCode_MouseEnter), new EventHandler(this.btnCode_MouseLeave));
            DescReset = AppLib_UI.CreateButtons(splitContainer1.Panel1, left++, col, ConstDefine.BtnList.DescReset, new EventHandler(this.btnDescReset_Click), new EventHandler(this.btnDescReset_MouseEnter), new EventHandler(this.btnDescReset_MouseLeave));
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, left, col++, ConstDefine.BtnList.Help, new EventHandler(this.btnHelp_Click), new EventHandler(this.btnHelp_MouseEnter), new EventHandler(this.btnHelp_MouseLeave));
            Favorite = AppLib_UI.CreateButtons(splitContainer1.Panel1, left, col++, ConstDefine.BtnList.Favorite, new EventHandler(this.btnFavor_Click), new EventHandler(this.btnFavor_MouseEnter), new EventHandler(this.btnFavor_MouseLeave));
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, left, col++, ConstDefine.BtnList.Home, new EventHandler(this.btnHome_Click), new EventHandler(this.btnHome_MouseEnter), new EventHandler(this.btnHome_MouseLeave));

            // Lets a long caption wrap onto several lines inside its key cell instead of being cut
            // off.
            this.dgvKbdLayout.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            rdoNormal.Text = DescList.NORMAL;
            rdoShift.Text = DescList.KEYBOARD_SHIFT;
            btnFont.Image = Properties.Resources.font;
            btnFontColor.Image = Properties.Resources.fontcolor;
            btnBackColor.Image = Properties.Resources.backcolor;

            // One ToolTip serves the three style buttons and the nine alignment buttons added
            // below.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 1000;
            toolTip1.InitialDelay = 300;
            toolTip1.ReshowDelay = 100;
            toolTip1.ShowAlways = true;

            toolTip1.SetToolTip(btnFont, "FONT");
            toolTip1.SetToolTip(btnFontColor, "FONT COLOR");
            toolTip1.SetToolTip(btnBackColor, "BACK COLOR");

            // The nine alignments of a caption, as buttons in three rows and three columns.
            DataGridViewContentAlignment[] aligns = {
                DataGridViewContentAlignment.TopLeft, DataGridViewContentAlignment.TopCenter, DataGridViewContentAlignment.TopRight,
                DataGridViewContentAlignment.MiddleLeft, DataGridViewContentAlignment.MiddleCenter, DataGridViewContentAlignment.MiddleRight,
                DataGridViewContentAlignment.BottomLeft, DataGridViewContentAlignment.BottomCenter, DataGridViewContentAlignment.BottomRight };
            Image[] images = {
                Properties.Resources.leftTop, Properties.Resources.centerTop, Properties.Resources.rightTop,
                Properties.Resources.leftMid, Properties.Resources.centerMid, Properties.Resources.rightMid,
                Properties.Resources.leftBottom, Properties.Resources.centerBottom, Properties.Resources.rightBottom };
            // The images array must keep the same order as aligns, because index i pairs an image
            // with an alignment.
            btnAlign = new Button[aligns.Length];
            for (int i = 0; i < aligns.Length; i++)
            {
                btnAlign[i] = new Button();
                btnAlign[i].FlatStyle = FlatStyle.Flat;
                btnAlign[i].FlatAppearance.BorderSize = 0;
                // Column is i % 3 and row is i / 3, with a 36-pixel pitch. For example, i = 5
                // (MiddleRight) gives column 2 and row 1, so the button goes at (75, 167).
                btnAlign[i].Location = new Point(3 + (i % 3) * 36, 131 + (i / 3) * 36);
                btnAlign[i].Size = new Size(30, 30);
                btnAlign[i].Image = images[i];
                // The alignment travels in Tag so that a single handler, btnAlign_Click, serves
                // all nine buttons. The tooltip shows the enum name, such as MiddleCenter.
                btnAlign[i].Tag = aligns[i];
                btnAlign[i].Click += new EventHandler(this.btnAlign_Click);
                toolTip1.SetToolTip(btnAlign[i], aligns[i].ToString());
                splitContainer2.Panel2.Controls.Add(btnAlign[i]);
            }
        }
        #endregion

        #region Func
        /// <summary>
        /// Fills the grid from the selected register's data once the form is on screen.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            Controller.LoadForm();
        }

        /// <summary>
        /// Gives the controller a last chance to act on valueChanged, which KeyChanged sets, before
        /// the form closes.
        /// </summary>
        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            Controller.CheckValueChanged();
        }

        /// <summary>
        /// Every toolbar button follows the same pattern: entering shows the hover image and
        /// leaving restores the normal image.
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

        private void btnDescReset_MouseEnter(object sender, EventArgs e) { DescReset.Image = Properties.Resources.reset; }
        private void btnDescReset_MouseLeave(object sender, EventArgs e) { DescReset.Image = Properties.Resources.Col_reset; }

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
        /// If the current view is already a favourite, nothing happens, so no duplicate entry is
        /// made. Otherwise the view is inserted and the main form's favourites tree is refreshed to
        /// show it.
        /// </summary>
        private void btnFavor_Click(object sender, EventArgs e)
        {
            if (MainFormM.SearchFavorite(mainFormV.CurrentView))
                return;
            MainFormM.InsertFavorite(mainFormV.CurrentView);
            mainFormV.Controller.UpdateFavorTreeview();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Without a selected cell there is no key to assign. The double-click path passes the
        /// clicked indexes instead.
        /// </summary>
        private void btnKeyCode_Click(object sender, EventArgs e)
        {
            if (dgvKbdLayout.CurrentCell != null)
                AssignKeyCode(dgvKbdLayout.CurrentCell.RowIndex, dgvKbdLayout.CurrentCell.ColumnIndex);
        }

        /// <summary>
        /// Puts the function key descriptions back as the captions of the normal layer, in the
        /// default font, colours and alignment.
        /// </summary>
        private void btnDescReset_Click(object sender, EventArgs e)
        {
            // Captions belong only to the normal layer, so the reset does nothing while the shift
            // layer is shown.
            if (ShiftType != 0)
                return;
            KeyboardLayoutC.UpdateKeyboard(mainFormV.selectedEcr, dgvKbdLayout, ShiftType, true);
            KeyboardLayoutC.SetDgvDefalutOption(dgvKbdLayout);
            // The reset captions and default styles are copied to the buffer and flagged as
            // unsaved, the same as a manual edit.
            KeyChanged();
        }
        #endregion

        private void HelpV_Show()
        {
            // The help window is centred on the main form: its left plus half its width, and its
            // top plus half its height.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

            HelpV helpForm = new HelpV(mainFormV.CurrentView.ToString(), x, y);
            helpForm.Show();
        }

        /// <summary>
        /// The layer shown is read from the database, so edits are saved or dropped first.
        /// </summary>
        private void rdoShift_CheckedChanged(object sender, EventArgs e)
        {
            // Radio buttons in one container uncheck each other, so this event fires on both
            // transitions. Handling it on rdoShift alone catches every layer switch.
            ShiftType = rdoShift.Checked ? 1 : 0;
            // Unsaved edits are saved only if the user answers Yes. Otherwise LoadForm reloads the
            // layer and the edits are lost.
            if (Controller.valueChanged && MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                Controller.SaveFontStyle();
            }
            Controller.LoadForm();

            // Captions and styles are kept for the normal layer only.
            txtDesc.Enabled = btnFont.Enabled = btnFontColor.Enabled = btnBackColor.Enabled = (ShiftType == 0);
            for (int i = 0; i < btnAlign.Length; i++)
            {
                btnAlign[i].Enabled = (ShiftType == 0);
            }
            // After the reload the selected cell may hold a different caption, so the text box is
            // refreshed.
            ShowCaption();
        }

        /// <summary>
        /// The first and the last cell of the key at (row, col); a merged key
        /// (KeyboardLayoutC.CreateKeyboard) covers two cells.
        /// </summary>
        private void GetKeyCells(int row, int col, out int firstRow, out int firstCol, out int lastRow, out int lastCol)
        {
            // By default the key is the single cell at (row, col). Only the merged positions
            // listed below widen it.
            firstRow = lastRow = row;
            firstCol = lastCol = col;
            // Models not listed here have no merged keys.
            switch (mainFormV.selectedEcr.Model)
            {
                case "ER-230EJ":
                    // For this model the merged key spans columns 8 and 9 in rows 3 and 4. For
                    // example, (4, 9) gives first (4, 8) and last (4, 9).
                    if ((row == 3 || row == 4) && (col == 8 || col == 9)) { firstCol = 8; lastCol = 9; }
                    break;
                case "ER-260EJ":
                    // Here the merge is vertical: rows 5 and 6 of column 6.
                    if ((row == 5 || row == 6) && col == 6) { firstRow = 5; lastRow = 6; }
                    break;
                case "NR-300":
                case "NR-400":
                    if ((row == 3 || row == 4) && (col == 5 || col == 6)) { firstCol = 5; lastCol = 6; }
                    break;
                case "NR-500":
                    // This merge applies only to one keyboard type of the model, and only in row
                    // 3.
                    if (mainFormV.selectedEcr.Keyboard == "48KEY" && row == 3 && (col == 10 || col == 11)) { firstCol = 10; lastCol = 11; }
                    break;
            }
        }

        /// <summary>The cells of the selected key: one, or both cells of a merged key.</summary>
        private DataGridViewCell[] SelectedKeyCells()
        {
            // Callers check for an empty array and then do nothing.
            if (dgvKbdLayout.CurrentCell == null)
                return new DataGridViewCell[0];
            int firstRow, firstCol, lastRow, lastCol;
            GetKeyCells(dgvKbdLayout.CurrentCell.RowIndex, dgvKbdLayout.CurrentCell.ColumnIndex, out firstRow, out firstCol, out lastRow, out lastCol);
            // An unmerged key yields one cell, so style changes are not applied twice.
            if (firstRow == lastRow && firstCol == lastCol)
                return new DataGridViewCell[] { dgvKbdLayout[firstCol, firstRow] };
            return new DataGridViewCell[] { dgvKbdLayout[firstCol, firstRow], dgvKbdLayout[lastCol, lastRow] };
        }

        /// <summary>Opens the key code list for the key at (row, col) and assigns the code picked.</summary>
        private void AssignKeyCode(int row, int col)
        {
            // Whichever cell of a merged key was clicked, both cells are resolved so they get the
            // same code.
            int firstRow, firstCol, lastRow, lastCol;
            GetKeyCells(row, col, out firstRow, out firstCol, out lastRow, out lastCol);

            // Keys with a fixed function take no code.
            if (!Controller.CheckAllowKeyAssign(lastRow, lastCol))
                return;

            // The form is passed to KeyCodeForm, which writes the picked code into KeyCode before
            // returning OK.
            KeyCodeForm keycodeForm = new KeyCodeForm(mainFormV, this);
            if (keycodeForm.ShowDialog() != DialogResult.OK)
                return;

            // A merged key gets the code at both of its cells: the grid shows the first one's,
            // MacroV takes the last one's.
            int[] indexes = { KeyboardLayoutC.GetIndexKeyPosition(mainFormV.selectedEcr, firstRow, firstCol),
                              KeyboardLayoutC.GetIndexKeyPosition(mainFormV.selectedEcr, lastRow, lastCol) };
            // For an unmerged key both indexes are the same, so the same code is simply written
            // twice.
            foreach (int index in indexes)
            {
                // ShiftType picks the buffer: the normal program keys when it is 0, the shift
                // program keys otherwise.
                if (ShiftType == 0)
                    Controller.TempBuf.SetProgramKey(index, KeyCode);
                else
                    Controller.TempBuf.SetShiftPgmKey(index, KeyCode);
            }

            // The new caption is the description of the function with that code for this store and
            // register, and it replaces any custom caption.
            string desc = FunctionKeyM.GetFunctionKeyDesc(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId, KeyCode);
            dgvKbdLayout[firstCol, firstRow].Value = desc;
            dgvKbdLayout[lastCol, lastRow].Value = desc;
            // The caption just changed, so the text box is updated. ShowCaption sets loading, so
            // the update is not taken as an edit.
            ShowCaption();
            KeyChanged();
        }

        /// <summary>Takes the grid's captions and styles into the controller's buffer.</summary>
        private void KeyChanged()
        {
            // Copies the grid's captions and styles into the controller's buffer. The flag then
            // marks the page as unsaved, and Invalidate repaints the changed cells.
            Controller.SaveTempFontStyle();
            Controller.valueChanged = true;
            dgvKbdLayout.Invalidate();
        }

        private void ShowCaption()
        {
            // Setting Text raises TextChanged. Without the flag, txtDesc_TextChanged would write
            // the caption back into the cells and mark the page as unsaved.
            loading = true;
            // Shows an empty string when no cell is selected or the cell has no value.
            txtDesc.Text = dgvKbdLayout.CurrentCell == null || dgvKbdLayout.CurrentCell.Value == null ? "" : dgvKbdLayout.CurrentCell.Value.ToString();
            loading = false;
        }

        private void dgvKbdLayout_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            ShowCaption();
        }

        private void dgvKbdLayout_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1, so double-clicking a header assigns nothing.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                AssignKeyCode(e.RowIndex, e.ColumnIndex);
        }

        private void txtDesc_TextChanged(object sender, EventArgs e)
        {
            DataGridViewCell[] cells = SelectedKeyCells();
            // Edits are ignored while a caption is being shown, on the shift layer, or when no key
            // is selected. Both cells of a merged key get the new text.
            if (loading || ShiftType != 0 || cells.Length == 0)
                return;
            foreach (DataGridViewCell cell in cells)
                cell.Value = txtDesc.Text;
            KeyChanged();
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            DataGridViewCell[] cells = SelectedKeyCells();
            if (cells.Length == 0)
                return;
            FontDialog fontDialog = new FontDialog();
            // The dialog starts from the first cell's font. The cells of a merged key are always
            // styled together, so the first cell stands for both.
            fontDialog.Font = cells[0].Style.Font;
            if (fontDialog.ShowDialog() != DialogResult.OK)
                return;
            foreach (DataGridViewCell cell in cells)
                cell.Style.Font = fontDialog.Font;
            KeyChanged();
        }

        private void btnFontColor_Click(object sender, EventArgs e)
        {
            DataGridViewCell[] cells = SelectedKeyCells();
            if (cells.Length == 0)
                return;
            ColorDialog colorDialog = new ColorDialog();
            // Like the font dialog, this starts from the first cell's colour and applies the
            // result to every cell of the key.
            colorDialog.Color = cells[0].Style.ForeColor;
            if (colorDialog.ShowDialog() != DialogResult.OK)
                return;
            foreach (DataGridViewCell cell in cells)
                cell.Style.ForeColor = colorDialog.Color;
            KeyChanged();
        }

        private void btnBackColor_Click(object sender, EventArgs e)
        {
            DataGridViewCell[] cells = SelectedKeyCells();
            if (cells.Length == 0)
                return;
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.Color = cells[0].Style.BackColor;
            if (colorDialog.ShowDialog() != DialogResult.OK)
                return;
            foreach (DataGridViewCell cell in cells)
                cell.Style.BackColor = colorDialog.Color;
            KeyChanged();
        }

        private void btnAlign_Click(object sender, EventArgs e)
        {
            DataGridViewCell[] cells = SelectedKeyCells();
            if (cells.Length == 0)
                return;
            foreach (DataGridViewCell cell in cells)
                cell.Style.Alignment = (DataGridViewContentAlignment)((Button)sender).Tag;
            KeyChanged();
        }

        #region Hot-Key
        /// <summary>
        /// F1 opens help but does not return true, so the key still goes on to the rest of the
        /// method and the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
                HelpV_Show();

            // Only the Control bit is masked out. With another modifier such as Shift held, the
            // value no longer equals Back or S, so the key falls through.
            Keys key = (keyData & (~Keys.Control));
            switch (key)
            {
                case Keys.Back:     // Ctrl + Back : back to the program list
                    if ((keyData & Keys.Control) == (Keys.Control))
                    {
                        mainFormV.ShowChildForm(MainFormV.FormList.ProgramEdit);
                        return true;
                    }
                    break;

                case Keys.S:        // Ctrl + S : Save
                    if ((keyData & Keys.Control) == (Keys.Control))
                    {
                        Controller.Save();
                        return true;
                    }
                    break;
            }
            // Keys not handled here get the base form's normal processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #endregion
    }
}
