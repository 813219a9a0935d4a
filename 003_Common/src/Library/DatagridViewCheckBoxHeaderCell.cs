/*
 * Draws a check box centred in a column header and toggles it on clicks that land on the box.
 * Paint records where the box was drawn, and OnMouseClick uses that record to hit-test, so a click
 * before the first paint meets an empty box rectangle and does nothing. Setting Checked from code
 * repaints the cell but raises no event.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Common.Library
{
    public delegate void CheckBoxClickedHandler(int columnIndex, bool state);

    /// <summary>
    /// A column header cell that shows a check box. A click on the box turns it over and
    /// raises OnCheckBoxClicked with the column and the new state.
    /// </summary>
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        public event CheckBoxClickedHandler OnCheckBoxClicked;

        private bool isChecked;
        private Point boxLocation;
        private Size boxSize;
        /// <summary>
        /// The cell's top-left in grid coordinates from the last paint; it turns cell-relative
        /// click positions into the coordinates of boxLocation.
        /// </summary>
        private Point cellLocation;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (DataGridView != null)
                {
                    DataGridView.InvalidateCell(this);
                }
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue,
                errorText, cellStyle, advancedBorderStyle, paintParts);

            boxSize = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            // Centres the glyph: a cell at (100, 0) sized 60 by 20 with a 13 by 13 glyph puts the
            // box at (123, 3).
            boxLocation = new Point(cellBounds.Location.X + (cellBounds.Width - boxSize.Width) / 2,
                cellBounds.Location.Y + (cellBounds.Height - boxSize.Height) / 2);
            cellLocation = cellBounds.Location;
            CheckBoxRenderer.DrawCheckBox(graphics, boxLocation,
                isChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            Point click = new Point(e.X + cellLocation.X, e.Y + cellLocation.Y);
            if (new Rectangle(boxLocation, boxSize).Contains(click))
            {
                // Goes through the property so the cell is repainted; the handlers then receive
                // the state after the toggle.
                Checked = !isChecked;
                if (OnCheckBoxClicked != null)
                {
                    OnCheckBoxClicked(e.ColumnIndex, isChecked);
                }
            }
            base.OnMouseClick(e);
        }
    }
}
