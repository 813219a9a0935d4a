/*
 * Shows a report search screen: stored reports appear in a grid, and the user filters them by
 * report kind, report type, date range and time range, then opens, loads or removes them.
 * Construction builds the designer layout, applies the theme, creates the toolbar buttons, and
 * then builds a ReportSearchC controller from this view and the main form's selectedEcr.
 * Searching, loading, opening and removing all go through that controller. When the form is first
 * shown, the type field decides what gets loaded: a default FINANCIAL/X1 view, or the report and
 * type passed to the second constructor. Changing either combo box or pressing Search starts a
 * fresh search.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using Common;
using Main.Resources.Language;
using Common.Define;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;

namespace Main.Report
{
    public class ReportSearchV : BaseSplitPanelForm
    {
        private IContainer components;
        public ComboBox   cmbRptType;
        public Label      lblRptType;
        public CheckBox   chkTime;
        public CheckBox   chkDate;
        public GroupBox   grpTime;
        public DateTimePicker TimeFrom;
        public DateTimePicker TimeTo;
        public Label      label2;
        public GroupBox   grpDate;
        public DateTimePicker dateFrom;
        public DateTimePicker dateTo;
        public Label      label1;
        public ComboBox   cmbRptList;
        public Label      lblRptList;
        public DataGridView dgvList;

        public MainFormV         mainFormV;
        private ReportSearchC    Controller;
        /// <summary>
        /// Holds a single 16x16 image that dgvList_RowPostPaint draws into every row header.
        /// </summary>
        private ImageList        searchImg;
        /// <summary>
        /// Stays 0 when the first constructor is used and is set to 1 by the second;
        /// ReportSearchV_Shown reads it to choose what to load.
        /// </summary>
        private int              type;
        /// <summary>
        /// Together with rpttype, this is passed to Controller.LoadForm when type is 1;
        /// btnFileOpen_Click also overwrites both with the loaded file's report info.
        /// </summary>
        private string           report;
        private string           rpttype;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Search;
        private System.Windows.Forms.Button View;
        private System.Windows.Forms.Button Up;
        private System.Windows.Forms.Button Open;
        private System.Windows.Forms.Button Remove;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Favorite;

        /// <summary>
        /// Disposes components only when disposing and the container exists, then lets the base
        /// form release its own resources.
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
        /// Lays out the designer controls: the grid fills the fixed Panel1 of the inherited
        /// splitContainer2, and the filter controls sit in Panel2. The Suspend/Resume and
        /// BeginInit/EndInit pairs bracket the setup so layout is computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbRptType = new System.Windows.Forms.ComboBox();
            this.lblRptType = new System.Windows.Forms.Label();
            this.chkTime = new System.Windows.Forms.CheckBox();
            this.chkDate = new System.Windows.Forms.CheckBox();
            this.grpTime = new System.Windows.Forms.GroupBox();
            this.TimeFrom = new System.Windows.Forms.DateTimePicker();
            this.TimeTo = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.grpDate = new System.Windows.Forms.GroupBox();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbRptList = new System.Windows.Forms.ComboBox();
            this.lblRptList = new System.Windows.Forms.Label();
            this.dgvList = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.grpTime.SuspendLayout();
            this.grpDate.SuspendLayout();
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
            this.splitContainer2.Panel2.Controls.Add(this.cmbRptType);
            this.splitContainer2.Panel2.Controls.Add(this.lblRptType);
            this.splitContainer2.Panel2.Controls.Add(this.chkTime);
            this.splitContainer2.Panel2.Controls.Add(this.chkDate);
            this.splitContainer2.Panel2.Controls.Add(this.grpTime);
            this.splitContainer2.Panel2.Controls.Add(this.grpDate);
            this.splitContainer2.Panel2.Controls.Add(this.cmbRptList);
            this.splitContainer2.Panel2.Controls.Add(this.lblRptList);
            this.splitContainer2.SplitterDistance = 450;
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(784, 362);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Size = new System.Drawing.Size(784, 362);
            // 
            // cmbRptType
            // 
            this.cmbRptType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRptType.FormattingEnabled = true;
            this.cmbRptType.Location = new System.Drawing.Point(8, 65);
            this.cmbRptType.Name = "cmbRptType";
            this.cmbRptType.Size = new System.Drawing.Size(233, 23);
            this.cmbRptType.TabIndex = 51;
            this.cmbRptType.SelectedIndexChanged += new System.EventHandler(this.cmbRptType_SelectedIndexChanged);
            // 
            // lblRptType
            // 
            this.lblRptType.AutoSize = true;
            this.lblRptType.Location = new System.Drawing.Point(9, 50);
            this.lblRptType.Name = "lblRptType";
            this.lblRptType.Size = new System.Drawing.Size(90, 15);
            this.lblRptType.TabIndex = 50;
            this.lblRptType.Text = "REPORT TYPE";
            // 
            // chkTime
            // 
            this.chkTime.AutoSize = true;
            this.chkTime.Location = new System.Drawing.Point(7, 189);
            this.chkTime.Name = "chkTime";
            this.chkTime.Size = new System.Drawing.Size(55, 19);
            this.chkTime.TabIndex = 49;
            this.chkTime.Text = "TIME";
            this.chkTime.UseVisualStyleBackColor = true;
            this.chkTime.CheckedChanged += new System.EventHandler(this.chkTime_CheckedChanged);
            // 
            // chkDate
            // 
            this.chkDate.AutoSize = true;
            this.chkDate.Location = new System.Drawing.Point(7, 101);
            this.chkDate.Name = "chkDate";
            this.chkDate.Size = new System.Drawing.Size(57, 19);
            this.chkDate.TabIndex = 48;
            this.chkDate.Text = "DATE";
            this.chkDate.UseVisualStyleBackColor = true;
            this.chkDate.CheckedChanged += new System.EventHandler(this.chkDate_CheckedChanged);
            // 
            // grpTime
            // 
            this.grpTime.Controls.Add(this.TimeFrom);
            this.grpTime.Controls.Add(this.TimeTo);
            this.grpTime.Controls.Add(this.label2);
            this.grpTime.Location = new System.Drawing.Point(10, 211);
            this.grpTime.Name = "grpTime";
            this.grpTime.Size = new System.Drawing.Size(233, 62);
            this.grpTime.TabIndex = 47;
            this.grpTime.TabStop = false;
            // 
            // TimeFrom
            // 
            this.TimeFrom.CustomFormat = "HH:mm:ss";
            this.TimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TimeFrom.Location = new System.Drawing.Point(12, 23);
            this.TimeFrom.Name = "TimeFrom";
            this.TimeFrom.Size = new System.Drawing.Size(95, 21);
            this.TimeFrom.TabIndex = 10;
            // 
            // TimeTo
            // 
            this.TimeTo.CustomFormat = "HH:mm:ss";
            this.TimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TimeTo.Location = new System.Drawing.Point(127, 23);
            this.TimeTo.Name = "TimeTo";
            this.TimeTo.Size = new System.Drawing.Size(95, 21);
            this.TimeTo.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(108, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 15);
            this.label2.TabIndex = 12;
            this.label2.Text = "~";
            // 
            // grpDate
            // 
            this.grpDate.Controls.Add(this.dateFrom);
            this.grpDate.Controls.Add(this.dateTo);
            this.grpDate.Controls.Add(this.label1);
            this.grpDate.Location = new System.Drawing.Point(8, 121);
            this.grpDate.Name = "grpDate";
            this.grpDate.Size = new System.Drawing.Size(233, 62);
            this.grpDate.TabIndex = 46;
            this.grpDate.TabStop = false;
            // 
            // dateFrom
            // 
            this.dateFrom.CustomFormat = "yyyy-MM-dd";
            this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateFrom.Location = new System.Drawing.Point(11, 25);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Size = new System.Drawing.Size(95, 21);
            this.dateFrom.TabIndex = 5;
            // 
            // dateTo
            // 
            this.dateTo.CustomFormat = "yyyy-MM-dd";
            this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTo.Location = new System.Drawing.Point(127, 25);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new System.Drawing.Size(95, 21);
            this.dateTo.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(108, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "~";
            // 
            // cmbRptList
            // 
            this.cmbRptList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRptList.FormattingEnabled = true;
            this.cmbRptList.Location = new System.Drawing.Point(8, 15);
            this.cmbRptList.Name = "cmbRptList";
            this.cmbRptList.Size = new System.Drawing.Size(233, 23);
            this.cmbRptList.TabIndex = 45;
            this.cmbRptList.SelectedIndexChanged += new System.EventHandler(this.cmbRptList_SelectedIndexChanged);
            // 
            // lblRptList
            // 
            this.lblRptList.AutoSize = true;
            this.lblRptList.Location = new System.Drawing.Point(8, 0);
            this.lblRptList.Name = "lblRptList";
            this.lblRptList.Size = new System.Drawing.Size(85, 15);
            this.lblRptList.TabIndex = 44;
            this.lblRptList.Text = "REPORT LIST";
            // 
            // dgvList
            // 
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.Location = new System.Drawing.Point(0, 0);
            this.dgvList.Name = "dgvList";
            this.dgvList.RowHeadersWidth = 40;
            this.dgvList.RowTemplate.Height = 23;
            this.dgvList.Size = new System.Drawing.Size(450, 323);
            this.dgvList.TabIndex = 0;
            this.dgvList.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvList_RowHeaderMouseClick);
            // 
            // ReportSearchV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 362);
            this.Name = "ReportSearchV";
            this.Text = "Form1";
            this.Shown += new System.EventHandler(this.ReportSearchV_Shown);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.grpTime.ResumeLayout(false);
            this.grpTime.PerformLayout();
            this.grpDate.ResumeLayout(false);
            this.grpDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// InitializeComponent must run before InitializeView, which configures controls it
        /// creates. mainFormV must be assigned before the controller is built, because the
        /// controller reads selectedEcr from it. type stays 0, so the default report loads on
        /// Shown.
        /// </summary>
        public ReportSearchV(MainFormV _mainFormV)
        {
            InitializeComponent();
            InitializeView();
            mainFormV  = _mainFormV;

            Controller = new ReportSearchC(this, mainFormV.selectedEcr);
        }

        /// <summary>
        /// Stores the requested report and report type, then sets type to 1 so that
        /// ReportSearchV_Shown loads these instead of the default.
        /// </summary>
        public ReportSearchV(MainFormV _mainFormV, string _report, string _rpttype)
        {
            InitializeComponent();
            InitializeView();
            mainFormV = _mainFormV;
            report    = _report;
            rpttype   = _rpttype;

            Controller = new ReportSearchC(this, mainFormV.selectedEcr);

            this.type  = 1;
        }

        public void InitializeView()
        {
            Main.MainForm.ThemeInfo.SetThemeAllControls(pnlMain);
            Main.MainForm.ThemeInfo.SetThemeDataGridView(dgvList);
            Main.MainForm.ThemeInfo.SetDataGridViewStyle(dgvList);

            // x_pos and y_pos are post-incremented, so the buttons receive positions Back (0,0)
            // through Remove (5,0), then Help (6,0) and Favorite (6,1).
            int x_pos = 0;
            int y_pos = 0;
            Back      = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos++, y_pos, ConstDefine.BtnList.Back, btnBack_Click, btnBack_MouseEnter, btnBack_MouseLeave);
            Search    = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos++, y_pos, ConstDefine.BtnList.Search, btnSearch_Click, btnSearch_MouseEnter, btnSearch_MouseLeave);
            View      = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos++, y_pos, ConstDefine.BtnList.View, btnView_Click, btnView_MouseEnter, btnView_MouseLeave);
            Up        = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos++, y_pos, ConstDefine.BtnList.Up, btnUp_Click, btnUp_MouseEnter, btnUp_MouseLeave);
            Open      = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos++, y_pos, ConstDefine.BtnList.FileOpen, btnFileOpen_Click, btnOpen_MouseEnter, btnOpen_MouseLeave);
            Remove    = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos++, y_pos, ConstDefine.BtnList.Remove, btnRemove_Click, btnRemove_MouseEnter, btnRemove_MouseLeave);
            Help      = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos, y_pos++, ConstDefine.BtnList.Help, btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
            Favorite  = AppLib_UI.CreateButtons(splitContainer1.Panel1, x_pos, y_pos++, ConstDefine.BtnList.Favorite, btnFavor_Click, btnFavor_MouseEnter, btnFavor_MouseLeave);

            dgvList.ReadOnly = true;
            dgvList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = true;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.BorderStyle = BorderStyle.None;
            // Draws the search icon into each row header after the row paints; see
            // dgvList_RowPostPaint.
            dgvList.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgvList_RowPostPaint);            

            // The date and time pickers start disabled and are enabled only while chkDate or
            // chkTime is checked.
            grpDate.Enabled = false;
            grpTime.Enabled = false;

            searchImg = new ImageList();
            searchImg.ColorDepth = ColorDepth.Depth32Bit;
            searchImg.ImageSize  = new Size(16, 16);
            searchImg.Images.Add(Main.Properties.Resources.Col_View);
        }

        /// <summary>
        /// Loading is done on Shown rather than in the constructor, so the first search runs once
        /// the form is visible.
        /// </summary>
        private void ReportSearchV_Shown(object sender, EventArgs e)
        {
            if (this.type == 0)
            {
                this.Controller.LoadForm(DescList.FINANCIAL, "X1");
            }
            else
            {
                Controller.LoadForm(report, rpttype);
            }
        }

        private void HelpV_Show()
        {
            // Centers the help window on the main form; for example, a left edge of 100 with width
            // 800 gives iX = 100 + 400 = 500.
            int iX = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int iY = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;
            Main.MainForm.HelpV form = new Main.MainForm.HelpV(mainFormV.CurrentView.ToString(), iX, iY);
            form.Show();
        }

        /// <summary>
        /// Keeps grpDate.Enabled equal to chkDate.Checked, so the date range can be edited only
        /// while the box is ticked.
        /// </summary>
        private void chkDate_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDate.Checked == true)
            {
                grpDate.Enabled = true;
            }
            else
            {
                grpDate.Enabled = false;
            }
        }

        /// <summary>
        /// Same rule as the date checkbox, applied to grpTime and chkTime.
        /// </summary>
        private void chkTime_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTime.Checked == true)
            {
                grpTime.Enabled = true;
            }
            else
            {
                grpTime.Enabled = false;
            }
        }

        #region Button MouseEnter & Leave Event
        /// <summary>
        /// Each hover pair swaps in the plain icon on enter and restores the Col_ variant on leave.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Main.Properties.Resources.back;
        }
        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Main.Properties.Resources.Col_back;
        }

        private void btnSearch_MouseEnter(object sender, EventArgs e)
        {
            Search.Image = Main.Properties.Resources.search;
        }
        private void btnSearch_MouseLeave(object sender, EventArgs e)
        {
            Search.Image = Main.Properties.Resources.Col_search;
        }

        private void btnView_MouseEnter(object sender, EventArgs e)
        {
            View.Image = Main.Properties.Resources.view;
        }
        private void btnView_MouseLeave(object sender, EventArgs e)
        {
            View.Image = Main.Properties.Resources.Col_View;
        }
        private void btnUp_MouseEnter(object sender, EventArgs e)
        {
            Up.Image = Main.Properties.Resources.up;
        }
        private void btnUp_MouseLeave(object sender, EventArgs e)
        {
            Up.Image = Main.Properties.Resources.Col_up;
        }

        private void btnOpen_MouseEnter(object sender, EventArgs e)
        {
            Open.Image = Main.Properties.Resources.folder;
        }
        private void btnOpen_MouseLeave(object sender, EventArgs e)
        {
            Open.Image = Main.Properties.Resources.Col_folder;
        }

        private void btnRemove_MouseEnter(object sender, EventArgs e)
        {
            Remove.Image = Main.Properties.Resources.remove;
        }
        private void btnRemove_MouseLeave(object sender, EventArgs e)
        {
            Remove.Image = Main.Properties.Resources.Col_remove;
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            Help.Image = Main.Properties.Resources.help;
        }
        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            Help.Image = Main.Properties.Resources.Col_help;
        }

        private void btnFavor_MouseEnter(object sender, EventArgs e)
        {
            Favorite.Image = Main.Properties.Resources.favorite;
        }
        private void btnFavor_MouseLeave(object sender, EventArgs e)
        {
            Favorite.Image = Main.Properties.Resources.Col_favorite;
        }
        #endregion

        private void btnRptView_Click(object sender, EventArgs e)
        {
            Controller.OpenReportView();
        }

        /// <summary>
        /// Returns early if the current view is already a favorite, which avoids a duplicate entry;
        /// otherwise it inserts the view and refreshes the main form's favorites tree.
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

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.Controller.SearchReport();
        }

        /// <summary>
        /// Opens a report only when exactly one row is selected; zero or several selected rows show
        /// a warning instead.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            if (dgvList.SelectedRows.Count == 1)
            {
                Controller.OpenReportView();
            }
            else
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_ONLY_ONE_REPORT);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.ReportUp);
        }

        /// <summary>
        /// Loads a .rep file chosen by the user. The report info comes from the file name and its
        /// creation time, formatted as "yyyy-MM-dd HH:mm:ss". The file is then inserted through the
        /// controller, the filters are set to match it, and the report is opened in an embedded
        /// ReportViewV.
        /// </summary>
        private void btnFileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "REP File|*.rep;";

            DialogResult res = openFileDialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                string fileLocation = openFileDialog.FileName;
                FileInfo file = new FileInfo(openFileDialog.FileName);

                DateTime iDate = file.CreationTime;
                string date = iDate.ToString("yyyy-MM-dd HH:mm:ss");

                ReportInfo rptInfo = ReportViewC.SetReportInfo(file.Name, date);

                Controller.LoadAndInsertReport(fileLocation, rptInfo);

                this.report   = rptInfo.Report.ToString();
                this.rpttype  = rptInfo.Type.ToString();

                // The report enum value is used directly as the combo index, so the item order in
                // cmbRptList must match the enum order. Changing the index raises
                // cmbRptList_SelectedIndexChanged, which searches again and rebuilds the type
                // list.
                this.cmbRptList.SelectedIndex = (int)rptInfo.Report;
                // On a DropDownList combo, setting Text selects the matching item. That can raise
                // cmbRptType_SelectedIndexChanged and start yet another search before the explicit
                // one below.
                this.cmbRptType.Text = rptInfo.Type.ToString();

                Controller.SearchReport();

                // The new view is hosted as a child control inside the main form's spSub.Panel2,
                // filling it. This form is passed to the view and hidden rather than closed.
                Form form = new ReportViewV(mainFormV, rptInfo, this);
                this.Hide();
                form.TopLevel = false;
                form.AutoScroll = true;

                mainFormV.spSub.Panel2.Controls.Add(form);

                form.Dock = DockStyle.Fill;
                form.Show();
            }
        }

        /// <summary>
        /// Removes the selected report only after the user answers Yes to the confirmation box.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            DialogResult res = MainFormV.ShowMsgBox(DescList.MSG_Q_ARE_YOU_SURE, DescList.REMOVE, MessageBoxButtons.YesNo, MessageBoxIcon.Error);

            if (res == DialogResult.Yes)
            {
                Controller.RemoveReport();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            this.HelpV_Show();
        }


        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// Back does not return to a previous screen; it always shows Home.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }

        /// <summary>
        /// Searches with the current filters, then rebuilds the report-type choices for the chosen
        /// report kind. DayReport allows X2 and Z2. StockReport and OpenTable allow X1 and Z1.
        /// Kinds from BestByValue to WorstByQuantity allow X1 and X2. MinimumStock and
        /// ElectronicJournal allow only X1. Every other kind gets all four types.
        /// </summary>
        private void cmbRptList_SelectedIndexChanged(object sender, EventArgs e)
        {
            Controller.SearchReport();

            // Casting the selected index to RptCmdList relies on the combo items being in enum
            // order. The range test below also relies on that order.
            ConstDefine.RptCmdList cmd = (ConstDefine.RptCmdList)this.cmbRptList.SelectedIndex;

            this.cmbRptType.Items.Clear();
            if (cmd == ConstDefine.RptCmdList.DayReport)
            {
                this.cmbRptType.Items.Add(ConstDefine.RptType.X2.ToString());
                this.cmbRptType.Items.Add(ConstDefine.RptType.Z2.ToString());
            }
            else if ((cmd == ConstDefine.RptCmdList.StockReport) || (cmd == ConstDefine.RptCmdList.OpenTable))
            {
                this.cmbRptType.Items.Add(ConstDefine.RptType.X1.ToString());
                this.cmbRptType.Items.Add(ConstDefine.RptType.Z1.ToString());
            }
            else if ((cmd >= ConstDefine.RptCmdList.BestByValue) && (cmd <= ConstDefine.RptCmdList.WorstByQuantity))
            {
                this.cmbRptType.Items.Add(ConstDefine.RptType.X1.ToString());
                this.cmbRptType.Items.Add(ConstDefine.RptType.X2.ToString());
            }
            else if ((cmd == ConstDefine.RptCmdList.MinimumStock) || (cmd == ConstDefine.RptCmdList.ElectronicJournal))
            {
                this.cmbRptType.Items.Add(ConstDefine.RptType.X1.ToString());
            }
            else
            {
                this.cmbRptType.Items.Add(ConstDefine.RptType.X1.ToString());
                this.cmbRptType.Items.Add(ConstDefine.RptType.X2.ToString());
                this.cmbRptType.Items.Add(ConstDefine.RptType.Z1.ToString());
                this.cmbRptType.Items.Add(ConstDefine.RptType.Z2.ToString());
            }
           
            // After Clear the selected index is -1, so setting it to 0 raises
            // cmbRptType_SelectedIndexChanged. A change of report kind therefore ends with a
            // search that uses the first allowed type.
            this.cmbRptType.SelectedIndex = 0;
        }

        private void cmbRptType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Controller.SearchReport();
        }

        private void dgvList_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Controller.OpenReportView();
        }

        /// <summary>
        /// Draws the icon a third of the way into the row header and centers it vertically. With
        /// RowHeadersWidth 40 and a row height of 23, the icon is offset 13 px across and (23-16)/2
        /// = 3 px down. A new Bitmap copy is made on every paint and disposed afterwards.
        /// </summary>
        private void dgvList_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Bitmap imgSearch       = new Bitmap(searchImg.Images[0]);

            Graphics graphics      = e.Graphics;
            int width              = 16;
            int height             = 16;

            int X                  = e.RowBounds.X + dgvList.RowHeadersWidth / 3;
            int Y                  = e.RowBounds.Y + (dgvList.Rows[e.RowIndex].Height - height) / 2;            

            Rectangle borderSearch = new Rectangle(X, Y, width, height);

            graphics.DrawImage(imgSearch, borderSearch);
            imgSearch.Dispose();
        }

        /// <summary>
        /// F1 opens help but does not return, so the key still reaches base processing. Control is
        /// masked off so that Backspace matches with or without it. Only Ctrl+Backspace navigates
        /// to Home and consumes the key; a plain Backspace falls through to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                this.HelpV_Show();
            }

            switch (keyData & ~Keys.Control)
            {
                case Keys.Back:
                    if ((keyData & Keys.Control) != 0)
                    {
                        this.mainFormV.ShowChildForm(MainFormV.FormList.Home);
                        return true;
                    }
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
