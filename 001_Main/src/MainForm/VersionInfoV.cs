/*
 * Shows the program's version, read from the assembly. MainFormV embeds it as a view
 * (FormList.Version) or opens it as a modeless dialog centred on a point (Help > Version).
 */
using System.Drawing;
using System.Windows.Forms;
using Main.Resources.Language;

namespace Main.MainForm
{
    public partial class VersionInfoV : Form
    {
        /// <summary>
        /// The embedded view; MainFormV.ShowChildForm places it in the content panel.
        /// </summary>
        public VersionInfoV(MainFormV _mainFormV)
        {
            InitializeComponent();
            InitializeView();
            this.FormBorderStyle = FormBorderStyle.None;
        }

        public VersionInfoV(int x, int y)
        {
            InitializeComponent();
            InitializeView();
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(x - this.Width / 2, y - this.Height / 2);
        }

        private void InitializeView()
        {
            this.Text = DescList.VERSION;
            this.lblVersion.Text = DescList.VERSION + " " + typeof(VersionInfoV).Assembly.GetName().Version;
        }
    }
}
