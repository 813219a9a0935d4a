/*
 * The base of the views that have a toolbar above their content. pnlMain fills the form and holds
 * splitContainer1: Panel1 is the toolbar strip that AppLib_UI.CreateButtons fills with buttons, and
 * Panel2 holds the view's content. Derived views add their controls in their own
 * InitializeComponent, which runs after this constructor has built these members. Views and their
 * controllers cast every control of splitContainer1.Panel1 to Button, so only buttons go there.
 */
using System.Windows.Forms;

namespace Main.BaseForm
{
    public partial class BasePanelForm : Form
    {
        public BasePanelForm()
        {
            InitializeComponent();
        }
    }
}
