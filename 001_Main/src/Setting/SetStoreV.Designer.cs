namespace Main.Setting
{
    public partial class SetStoreV : Main.BaseForm.BaseSplitPanelForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Main.MainForm.MainFormV mainFormV;
        private SetStoreC Controller;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvStore = new System.Windows.Forms.ListView();
            this.lblStoreName = new System.Windows.Forms.Label();
            this.txtStoreName = new System.Windows.Forms.TextBox();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.lblTel = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.lblMemo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lvStore);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.splitContainer2.Panel2.Controls.Add(this.txtMemo);
            this.splitContainer2.Panel2.Controls.Add(this.lblMemo);
            this.splitContainer2.Panel2.Controls.Add(this.txtAddress);
            this.splitContainer2.Panel2.Controls.Add(this.lblAddress);
            this.splitContainer2.Panel2.Controls.Add(this.txtTel);
            this.splitContainer2.Panel2.Controls.Add(this.lblTel);
            this.splitContainer2.Panel2.Controls.Add(this.txtStoreName);
            this.splitContainer2.Panel2.Controls.Add(this.lblStoreName);
            this.splitContainer2.Size = new System.Drawing.Size(784, 461);
            this.splitContainer2.SplitterDistance = 350;
            this.splitContainer2.TabStop = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Size = new System.Drawing.Size(784, 500);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.splitContainer1.Size = new System.Drawing.Size(784, 500);
            // 
            // lvStore
            // 
            this.lvStore.BackColor = System.Drawing.SystemColors.Window;
            this.lvStore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStore.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvStore.LabelEdit = true;
            this.lvStore.Location = new System.Drawing.Point(0, 0);
            this.lvStore.MultiSelect = false;
            this.lvStore.Name = "lvStore";
            this.lvStore.Size = new System.Drawing.Size(350, 461);
            this.lvStore.TabIndex = 36;
            this.lvStore.TabStop = false;
            this.lvStore.UseCompatibleStateImageBehavior = false;
            this.lvStore.SelectedIndexChanged += new System.EventHandler(this.StorelistView_SelectedIndexChanged);
            this.lvStore.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.StorelistView_MouseDoubleClick);
            // 
            // lblStoreName
            // 
            this.lblStoreName.AutoSize = true;
            this.lblStoreName.Location = new System.Drawing.Point(4, 2);
            this.lblStoreName.Name = "lblStoreName";
            this.lblStoreName.Size = new System.Drawing.Size(41, 15);
            this.lblStoreName.TabIndex = 0;
            this.lblStoreName.Text = "label1";
            // 
            // txtStoreName
            // 
            this.txtStoreName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStoreName.Location = new System.Drawing.Point(3, 20);
            this.txtStoreName.Name = "txtStoreName";
            this.txtStoreName.Size = new System.Drawing.Size(220, 21);
            this.txtStoreName.TabIndex = 1;
            // 
            // txtTel
            // 
            this.txtTel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTel.Location = new System.Drawing.Point(3, 77);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(220, 21);
            this.txtTel.TabIndex = 3;
            // 
            // lblTel
            // 
            this.lblTel.AutoSize = true;
            this.lblTel.Location = new System.Drawing.Point(4, 59);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(41, 15);
            this.lblTel.TabIndex = 2;
            this.lblTel.Text = "label1";
            // 
            // txtAddress
            // 
            this.txtAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddress.Location = new System.Drawing.Point(3, 132);
            this.txtAddress.Multiline = true;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(415, 61);
            this.txtAddress.TabIndex = 5;
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(4, 114);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(41, 15);
            this.lblAddress.TabIndex = 4;
            this.lblAddress.Text = "label1";
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Location = new System.Drawing.Point(3, 229);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(415, 184);
            this.txtMemo.TabIndex = 7;
            // 
            // lblMemo
            // 
            this.lblMemo.AutoSize = true;
            this.lblMemo.Location = new System.Drawing.Point(4, 211);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Size = new System.Drawing.Size(41, 15);
            this.lblMemo.TabIndex = 6;
            this.lblMemo.Text = "label1";
            // 
            // SetStoreV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 500);
            this.Name = "SetStoreV";
            this.Text = "Form1";
            this.Shown += new System.EventHandler(this.SetStoreV_Shown);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
        public System.Windows.Forms.ListView lvStore;
        public System.Windows.Forms.TextBox txtMemo;
        public System.Windows.Forms.Label lblMemo;
        public System.Windows.Forms.TextBox txtAddress;
        public System.Windows.Forms.Label lblAddress;
        public System.Windows.Forms.TextBox txtTel;
        public System.Windows.Forms.Label lblTel;
        public System.Windows.Forms.TextBox txtStoreName;
        public System.Windows.Forms.Label lblStoreName;
        public Common.SQLiteDatabase.AddType addtype;
        public System.Windows.Forms.ImageList StoreimageList;
        private System.Drawing.Image ICON_STORE = global::Main.Properties.Resources.tree_home;

        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Button Create;
        private System.Windows.Forms.Button Save;
        private System.Windows.Forms.Button Remove;
        private System.Windows.Forms.Button Select;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.Button Favorite;
    }
}
