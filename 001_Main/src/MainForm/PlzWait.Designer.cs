namespace Main.MainForm
{
    partial class PlzWait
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
            this.lblPlzWait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblPlzWait
            // 
            this.lblPlzWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPlzWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPlzWait.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPlzWait.Location = new System.Drawing.Point(0, 0);
            this.lblPlzWait.Name = "lblPlzWait";
            this.lblPlzWait.Size = new System.Drawing.Size(300, 80);
            this.lblPlzWait.TabIndex = 0;
            this.lblPlzWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PlzWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.ControlBox = false;
            this.Controls.Add(this.lblPlzWait);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PlzWait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label lblPlzWait;
    }
}
