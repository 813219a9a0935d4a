namespace Main.BaseForm
{
    partial class KeyCodeForm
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

        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lvKeyCode = new System.Windows.Forms.ListView();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lvKeyCode);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(284, 443);
            this.pnlMain.TabIndex = 0;
            // 
            // lvKeyCode
            // 
            this.lvKeyCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKeyCode.Location = new System.Drawing.Point(0, 0);
            this.lvKeyCode.Name = "lvKeyCode";
            this.lvKeyCode.Size = new System.Drawing.Size(284, 443);
            this.lvKeyCode.TabIndex = 0;
            this.lvKeyCode.UseCompatibleStateImageBehavior = false;
            this.lvKeyCode.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvKeyCode_MouseDoubleClick);
            // 
            // KeyCodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 443);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "KeyCodeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "KEY CODE LIST";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.KeyCodeForm_Load);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlMain;
        public System.Windows.Forms.ListView lvKeyCode;
    }
}
