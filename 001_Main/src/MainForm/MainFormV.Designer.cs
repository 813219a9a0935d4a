namespace Main.MainForm
{
    partial class MainFormV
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormV));
            this.FavorImg = new System.Windows.Forms.ImageList(this.components);
            this.ConnImg = new System.Windows.Forms.ImageList(this.components);
            this.pnlMain = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.spSub = new System.Windows.Forms.SplitContainer();
            this.spTree = new System.Windows.Forms.SplitContainer();
            this.TreeFavor = new System.Windows.Forms.TreeView();
            this.TreeConn = new System.Windows.Forms.TreeView();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spSub)).BeginInit();
            this.spSub.Panel1.SuspendLayout();
            this.spSub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spTree)).BeginInit();
            this.spTree.Panel1.SuspendLayout();
            this.spTree.Panel2.SuspendLayout();
            this.spTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // FavorImg
            // 
            this.FavorImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FavorImg.ImageStream")));
            this.FavorImg.TransparentColor = System.Drawing.Color.Transparent;
            this.FavorImg.Images.SetKeyName(0, "tree_favor.png");
            // 
            // ConnImg
            // 
            this.ConnImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ConnImg.ImageSize = new System.Drawing.Size(12, 12);
            this.ConnImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.splitContainer1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1100, 647);
            this.pnlMain.TabIndex = 4;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.menuStrip);
            this.splitContainer1.Panel2.Controls.Add(this.spSub);
            this.splitContainer1.Size = new System.Drawing.Size(1100, 647);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // menuStrip
            // 
            this.menuStrip.AutoSize = false;
            this.menuStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(74)))), ((int)(((byte)(148)))));
            this.menuStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuStrip.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip.Size = new System.Drawing.Size(1100, 25);
            this.menuStrip.TabIndex = 4;
            this.menuStrip.Text = "menuStrip1";
            // 
            // spSub
            // 
            this.spSub.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spSub.Location = new System.Drawing.Point(0, 0);
            this.spSub.Name = "spSub";
            this.spSub.Panel1.Controls.Add(this.spTree);
            this.spSub.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.spSub.Size = new System.Drawing.Size(1100, 621);
            this.spSub.SplitterDistance = 200;
            this.spSub.SplitterWidth = 1;
            this.spSub.TabIndex = 2;
            // 
            // spTree
            // 
            this.spTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spTree.Location = new System.Drawing.Point(0, 0);
            this.spTree.Name = "spTree";
            this.spTree.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.spTree.Panel1.Controls.Add(this.TreeFavor);
            this.spTree.Panel2.Controls.Add(this.TreeConn);
            this.spTree.Size = new System.Drawing.Size(200, 621);
            this.spTree.SplitterDistance = 292;
            this.spTree.SplitterWidth = 1;
            this.spTree.TabIndex = 0;
            // 
            // TreeFavor
            // 
            this.TreeFavor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(230)))), ((int)(((byte)(225)))));
            this.TreeFavor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TreeFavor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeFavor.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TreeFavor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TreeFavor.FullRowSelect = true;
            this.TreeFavor.ImageIndex = 0;
            this.TreeFavor.ImageList = this.FavorImg;
            this.TreeFavor.LabelEdit = true;
            this.TreeFavor.Location = new System.Drawing.Point(0, 0);
            this.TreeFavor.Name = "TreeFavor";
            this.TreeFavor.SelectedImageIndex = 0;
            this.TreeFavor.ShowLines = false;
            this.TreeFavor.Size = new System.Drawing.Size(200, 292);
            this.TreeFavor.TabIndex = 2;
            // 
            // TreeConn
            // 
            this.TreeConn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(230)))), ((int)(((byte)(225)))));
            this.TreeConn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TreeConn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeConn.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TreeConn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TreeConn.FullRowSelect = true;
            this.TreeConn.ImageIndex = 0;
            this.TreeConn.ImageList = this.ConnImg;
            this.TreeConn.Location = new System.Drawing.Point(0, 0);
            this.TreeConn.Name = "TreeConn";
            this.TreeConn.SelectedImageIndex = 0;
            this.TreeConn.ShowLines = false;
            this.TreeConn.Size = new System.Drawing.Size(200, 328);
            this.TreeConn.TabIndex = 3;
            this.TreeConn.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeConn_NodeMouseClick);
            // 
            // MainFormV
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1100, 647);
            this.Controls.Add(this.pnlMain);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainFormV";
            this.Text = "Gallalia PC Utility - eSpresso";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormV_FormClosed);
            this.Load += new System.EventHandler(this.MainFormV_Load);
            this.Shown += new System.EventHandler(this.MainFormV_Shown);
            this.LocationChanged += new System.EventHandler(this.MainFormV_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.MainFormV_SizeChanged);
            this.Resize += new System.EventHandler(this.MainFormV_Resize);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.spSub.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spSub)).EndInit();
            this.spSub.ResumeLayout(false);
            this.spTree.Panel1.ResumeLayout(false);
            this.spTree.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spTree)).EndInit();
            this.spTree.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.ImageList FavorImg;
        public System.Windows.Forms.ImageList ConnImg;
        public System.Windows.Forms.Panel pnlMain;
        public System.Windows.Forms.MenuStrip menuStrip;
        public System.Windows.Forms.SplitContainer spSub;
        public System.Windows.Forms.SplitContainer spTree;
        public System.Windows.Forms.TreeView TreeFavor;
        public System.Windows.Forms.TreeView TreeConn;
        public System.Windows.Forms.SplitContainer splitContainer1;
    }
}
