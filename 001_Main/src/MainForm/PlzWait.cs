/*
 * The modeless "please wait" box shown while a background job runs. MainFormV creates one at
 * start, sets lblPlzWait's text, centres the box on the main window and shows or hides it through
 * ShowPlzWait and ClosePlzWait.
 */
using System.Windows.Forms;

namespace Main.MainForm
{
    public partial class PlzWait : Form
    {
        public PlzWait()
        {
            InitializeComponent();
        }
    }
}
