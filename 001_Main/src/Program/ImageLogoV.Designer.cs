namespace Main.Program {
	partial class ImageLogoV {
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false。</param>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.pbSrc = new System.Windows.Forms.PictureBox();
			this.chkPreImg = new System.Windows.Forms.CheckBox();
			this.chkPostImg = new System.Windows.Forms.CheckBox();
			this.pbDest = new System.Windows.Forms.PictureBox();
			this.lvImgList = new System.Windows.Forms.ListView();
			this.lblSrc = new System.Windows.Forms.Label();
			this.lblDsc = new System.Windows.Forms.Label();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.cmbSharpen = new System.Windows.Forms.ComboBox();
			this.lblBright = new System.Windows.Forms.Label();
			this.lblSharp = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbSrc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbDest)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.lblSharp);
			this.splitContainer1.Panel2.Controls.Add(this.lblBright);
			this.splitContainer1.Panel2.Controls.Add(this.cmbSharpen);
			this.splitContainer1.Panel2.Controls.Add(this.trackBar1);
			this.splitContainer1.Panel2.Controls.Add(this.lblDsc);
			this.splitContainer1.Panel2.Controls.Add(this.lblSrc);
			this.splitContainer1.Panel2.Controls.Add(this.lvImgList);
			this.splitContainer1.Panel2.Controls.Add(this.pbDest);
			this.splitContainer1.Panel2.Controls.Add(this.chkPostImg);
			this.splitContainer1.Panel2.Controls.Add(this.chkPreImg);
			this.splitContainer1.Panel2.Controls.Add(this.pbSrc);
			this.splitContainer1.TabStop = false;
			// 
			// pbSrc
			// 
			this.pbSrc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbSrc.Location = new System.Drawing.Point(12, 245);
			this.pbSrc.Name = "pbSrc";
			this.pbSrc.Size = new System.Drawing.Size(384, 192);
			this.pbSrc.TabIndex = 0;
			this.pbSrc.TabStop = false;
			// 
			// chkPreImg
			// 
			this.chkPreImg.AutoSize = true;
			this.chkPreImg.Location = new System.Drawing.Point(402, 3);
			this.chkPreImg.Name = "chkPreImg";
			this.chkPreImg.Size = new System.Drawing.Size(188, 19);
			this.chkPreImg.TabIndex = 43;
			this.chkPreImg.Text = "USE THE PREAMBLE IMAGE";
			this.chkPreImg.UseVisualStyleBackColor = true;
			this.chkPreImg.CheckedChanged += new System.EventHandler(this.chkPreImg_CheckedChanged);
			// 
			// chkPostImg
			// 
			this.chkPostImg.AutoSize = true;
			this.chkPostImg.Location = new System.Drawing.Point(402, 28);
			this.chkPostImg.Name = "chkPostImg";
			this.chkPostImg.Size = new System.Drawing.Size(195, 19);
			this.chkPostImg.TabIndex = 44;
			this.chkPostImg.Text = "USE THE POSTAMBLE IMAGE";
			this.chkPostImg.UseVisualStyleBackColor = true;
			this.chkPostImg.CheckedChanged += new System.EventHandler(this.chkPostImg_CheckedChanged);
			// 
			// pbDest
			// 
			this.pbDest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbDest.Location = new System.Drawing.Point(402, 245);
			this.pbDest.Name = "pbDest";
			this.pbDest.Size = new System.Drawing.Size(384, 192);
			this.pbDest.TabIndex = 45;
			this.pbDest.TabStop = false;
			// 
			// lvImgList
			// 
			this.lvImgList.Location = new System.Drawing.Point(12, 3);
			this.lvImgList.Name = "lvImgList";
			this.lvImgList.Size = new System.Drawing.Size(384, 199);
			this.lvImgList.TabIndex = 46;
			this.lvImgList.UseCompatibleStateImageBehavior = false;
			this.lvImgList.SelectedIndexChanged += new System.EventHandler(this.lvImgList_SelectedIndexChanged);
			// 
			// lblSrc
			// 
			this.lblSrc.AutoSize = true;
			this.lblSrc.Location = new System.Drawing.Point(12, 227);
			this.lblSrc.Name = "lblSrc";
			this.lblSrc.Size = new System.Drawing.Size(88, 15);
			this.lblSrc.TabIndex = 47;
			this.lblSrc.Text = "Original Image";
			// 
			// lblDsc
			// 
			this.lblDsc.AutoSize = true;
			this.lblDsc.Location = new System.Drawing.Point(402, 227);
			this.lblDsc.Name = "lblDsc";
			this.lblDsc.Size = new System.Drawing.Size(86, 15);
			this.lblDsc.TabIndex = 48;
			this.lblDsc.Text = "Convert Image";
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(402, 112);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(303, 45);
			this.trackBar1.TabIndex = 50;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar1.Value = 50;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			// 
			// cmbSharpen
			// 
			this.cmbSharpen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSharpen.FormattingEnabled = true;
			this.cmbSharpen.Location = new System.Drawing.Point(402, 68);
			this.cmbSharpen.Name = "cmbSharpen";
			this.cmbSharpen.Size = new System.Drawing.Size(152, 23);
			this.cmbSharpen.TabIndex = 49;
			this.cmbSharpen.SelectedIndexChanged += new System.EventHandler(this.cmbSharpen_SelectedIndexChanged);
			// 
			// lblBright
			// 
			this.lblBright.AutoSize = true;
			this.lblBright.Location = new System.Drawing.Point(399, 94);
			this.lblBright.Name = "lblBright";
			this.lblBright.Size = new System.Drawing.Size(65, 15);
			this.lblBright.TabIndex = 51;
			this.lblBright.Text = "Brightness";
			// 
			// lblSharp
			// 
			this.lblSharp.AutoSize = true;
			this.lblSharp.Location = new System.Drawing.Point(402, 50);
			this.lblSharp.Name = "lblSharp";
			this.lblSharp.Size = new System.Drawing.Size(66, 15);
			this.lblSharp.TabIndex = 52;
			this.lblSharp.Text = "Sharpness";
			// 
			// ImageLogoV
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 362);
			this.Name = "ImageLogoV";
			this.Text = "ImageLogoV";
			this.pnlMain.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbSrc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbDest)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public System.Windows.Forms.PictureBox pbSrc;
		public System.Windows.Forms.CheckBox chkPostImg;
		public System.Windows.Forms.CheckBox chkPreImg;
		public System.Windows.Forms.PictureBox pbDest;
		public System.Windows.Forms.ListView lvImgList;
		private System.Windows.Forms.Label lblDsc;
		private System.Windows.Forms.Label lblSrc;
		private System.Windows.Forms.Label lblSharp;
		private System.Windows.Forms.Label lblBright;
		public System.Windows.Forms.TrackBar trackBar1;
		public System.Windows.Forms.ComboBox cmbSharpen;
		private System.Windows.Forms.Button Back;
		private System.Windows.Forms.Button Down;
		private System.Windows.Forms.Button Open;
		private System.Windows.Forms.Button Remove;
		private System.Windows.Forms.Button Reset;
		private System.Windows.Forms.Button Save;
		private System.Windows.Forms.Button Help;
		private System.Windows.Forms.Button Favorite;
		private System.Windows.Forms.Button Home;
	}
}
