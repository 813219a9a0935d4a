/*
 * The base of the views that show a list beside an edit area under the toolbar. It is a
 * BasePanelForm whose content panel (splitContainer1.Panel2) holds splitContainer2: Panel1 for
 * the list and Panel2 for the fields that edit the selected item.
 */
namespace Main.BaseForm
{
    public partial class BaseSplitPanelForm : BasePanelForm
    {
        public BaseSplitPanelForm()
        {
            InitializeComponent();
        }
    }
}
