/*
 * Sets up the base edit form that other edit screens build on. After the designer layout, it
 * applies the shared theme and grid style to the panel and both grids. It then gives both grids
 * the same fixed layout: whole-row selection, no row headers, no resizing, and no adding or
 * deleting rows by the user. dgvList is locked read-only, while dgvOption stays editable and
 * starts editing as soon as a cell gets focus.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Main.Resources;
using Main.MainForm;

namespace Main.BaseForm
{
    public partial class BaseEditForm : BaseSplitPanelForm
    {
        public BaseEditForm()
        {
            InitializeComponent();
            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvList);
            ThemeInfo.SetThemeDataGridView(dgvOption);
            ThemeInfo.SetDataGridViewStyle(dgvList);
            ThemeInfo.SetDataGridViewStyle(dgvOption);

            // These assignments run after the ThemeInfo calls, so any value those calls gave the
            // same properties is replaced here.
            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.BorderStyle = BorderStyle.None;
            
            dgvOption.AllowUserToAddRows = false;
            dgvOption.AllowUserToDeleteRows = false;
            dgvOption.RowHeadersVisible = false;
            dgvOption.AllowUserToResizeColumns = false;
            dgvOption.AllowUserToResizeRows = false;
            dgvOption.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvOption.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvOption.BorderStyle = BorderStyle.None;
            // EditOnEnter opens a cell editor as soon as the cell gets focus, so one click or tab
            // is enough to start changing an option value.
            dgvOption.EditMode = DataGridViewEditMode.EditOnEnter;
        }
    }
}
