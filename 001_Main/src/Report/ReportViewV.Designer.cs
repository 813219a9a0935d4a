namespace Main.Report
{
    partial class ReportViewV
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txtSymbol = new System.Windows.Forms.TextBox();
            this.lblSymbol = new System.Windows.Forms.Label();
            this.chkZeroSkip = new System.Windows.Forms.CheckBox();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.grpClerk = new System.Windows.Forms.GroupBox();
            this.cmbClerk = new System.Windows.Forms.ComboBox();
            this.lblTitleOfPrint = new System.Windows.Forms.Label();
            this.txtPrintTitle = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.grpClerk.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = false;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvList);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.txtPrintTitle);
            this.splitContainer2.Panel2.Controls.Add(this.lblTitleOfPrint);
            this.splitContainer2.Panel2.Controls.Add(this.grpClerk);
            this.splitContainer2.Panel2.Controls.Add(this.txtSymbol);
            this.splitContainer2.Panel2.Controls.Add(this.lblSymbol);
            this.splitContainer2.Panel2.Controls.Add(this.chkZeroSkip);
            this.splitContainer2.SplitterDistance = 520;
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(784, 362);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Size = new System.Drawing.Size(784, 362);
            // 
            // txtSymbol
            // 
            this.txtSymbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSymbol.Location = new System.Drawing.Point(198, 66);
            this.txtSymbol.MaxLength = 4;
            this.txtSymbol.Name = "txtSymbol";
            this.txtSymbol.Size = new System.Drawing.Size(80, 21);
            this.txtSymbol.TabIndex = 38;
            this.txtSymbol.TextChanged += new System.EventHandler(this.txtSymbol_TextChanged);
            // 
            // lblSymbol
            // 
            this.lblSymbol.AutoSize = true;
            this.lblSymbol.Location = new System.Drawing.Point(22, 68);
            this.lblSymbol.Name = "lblSymbol";
            this.lblSymbol.Size = new System.Drawing.Size(127, 15);
            this.lblSymbol.TabIndex = 37;
            this.lblSymbol.Text = "CURRENCY SYMBOL";
            // 
            // chkZeroSkip
            // 
            this.chkZeroSkip.AutoSize = true;
            this.chkZeroSkip.Location = new System.Drawing.Point(21, 95);
            this.chkZeroSkip.Name = "chkZeroSkip";
            this.chkZeroSkip.Size = new System.Drawing.Size(130, 19);
            this.chkZeroSkip.TabIndex = 36;
            this.chkZeroSkip.Text = "SKIP ZERO VALUE";
            this.chkZeroSkip.UseVisualStyleBackColor = true;
            this.chkZeroSkip.CheckedChanged += new System.EventHandler(this.chkZeroSkip_CheckedChanged);
            // 
            // dgvList
            // 
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.Location = new System.Drawing.Point(0, 0);
            this.dgvList.Name = "dgvList";
            this.dgvList.RowTemplate.Height = 23;
            this.dgvList.Size = new System.Drawing.Size(520, 323);
            this.dgvList.TabIndex = 0;
            this.dgvList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvList_CellFormatting);
            // 
            // grpClerk
            // 
            this.grpClerk.Controls.Add(this.cmbClerk);
            this.grpClerk.Location = new System.Drawing.Point(21, 190);
            this.grpClerk.Name = "grpClerk";
            this.grpClerk.Size = new System.Drawing.Size(239, 53);
            this.grpClerk.TabIndex = 40;
            this.grpClerk.TabStop = false;
            this.grpClerk.Text = "SELECT CLERK";
            // 
            // cmbClerk
            // 
            this.cmbClerk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClerk.FormattingEnabled = true;
            this.cmbClerk.Location = new System.Drawing.Point(13, 20);
            this.cmbClerk.Name = "cmbClerk";
            this.cmbClerk.Size = new System.Drawing.Size(214, 23);
            this.cmbClerk.TabIndex = 0;
            this.cmbClerk.SelectedIndexChanged += new System.EventHandler(this.cmbClerk_SelectedIndexChanged);
            // 
            // lblTitleOfPrint
            // 
            this.lblTitleOfPrint.AutoSize = true;
            this.lblTitleOfPrint.Location = new System.Drawing.Point(23, 8);
            this.lblTitleOfPrint.Name = "lblTitleOfPrint";
            this.lblTitleOfPrint.Size = new System.Drawing.Size(97, 15);
            this.lblTitleOfPrint.TabIndex = 41;
            this.lblTitleOfPrint.Text = "TITLE OF PRINT";
            // 
            // txtPrintTitle
            // 
            this.txtPrintTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrintTitle.Location = new System.Drawing.Point(22, 26);
            this.txtPrintTitle.Name = "txtPrintTitle";
            this.txtPrintTitle.Size = new System.Drawing.Size(256, 21);
            this.txtPrintTitle.TabIndex = 42;
            // 
            // ReportViewV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 362);
            this.Name = "ReportViewV";
            this.Shown += new System.EventHandler(this.ReportViewV_Shown);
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
            this.grpClerk.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.TextBox txtSymbol;
        public System.Windows.Forms.Label lblSymbol;
        public System.Windows.Forms.CheckBox chkZeroSkip;
        public System.Windows.Forms.DataGridView dgvList;
        public System.Windows.Forms.GroupBox grpClerk;
        public System.Windows.Forms.ComboBox cmbClerk;
        public System.Windows.Forms.Label lblTitleOfPrint;
        public System.Windows.Forms.TextBox txtPrintTitle;
    }
}
