/*
 * Stand-in for the third-party SpannedDataGridView library, which no package registry serves: the
 * DataGridViewTextBoxCellEx that a plain DataGridView holds like any text box cell, with ColumnSpan
 * and RowSpan. A cell given a span shows its value and style over the cells it covers: each of
 * those cells paints its own part of the merged area with the spanning cell's content, so the keys
 * of a keyboard grid can be two cells wide or high. Clicks still go to the cell under the mouse.
 * Only the members the program calls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpannedDataGridView
{
    public class DataGridViewTextBoxCellEx : DataGridViewTextBoxCell
    {
        private int columnSpan = 1;
        private int rowSpan = 1;
        /// <summary>The spanning cell that covers this one, or null.</summary>
        private DataGridViewTextBoxCellEx ownerCell;

        public int ColumnSpan
        {
            get { return columnSpan; }
            set { columnSpan = value; CoverCells(); }
        }

        public int RowSpan
        {
            get { return rowSpan; }
            set { rowSpan = value; CoverCells(); }
        }

        /// <summary>Marks the cells inside the span as covered by this cell.</summary>
        private void CoverCells()
        {
            if (DataGridView == null)
            {
                return;
            }
            for (int col = ColumnIndex; col < ColumnIndex + columnSpan && col < DataGridView.ColumnCount; col++)
            {
                for (int row = RowIndex; row < RowIndex + rowSpan && row < DataGridView.RowCount; row++)
                {
                    DataGridViewTextBoxCellEx cell = DataGridView[col, row] as DataGridViewTextBoxCellEx;
                    if (cell != null && cell != this)
                    {
                        cell.ownerCell = this;
                    }
                }
            }
            DataGridView.Invalidate();
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            DataGridViewTextBoxCellEx owner = ownerCell != null ? ownerCell : this;
            if (owner.columnSpan == 1 && owner.rowSpan == 1)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // The merged area, placed from this cell's bounds by the sizes of the columns and rows
            // between the spanning cell and this one.
            Rectangle area = new Rectangle(cellBounds.X, cellBounds.Y, 0, 0);
            for (int col = owner.ColumnIndex; col < ColumnIndex; col++)
            {
                area.X -= DataGridView.Columns[col].Width;
            }
            for (int row = owner.RowIndex; row < RowIndex; row++)
            {
                area.Y -= DataGridView.Rows[row].Height;
            }
            bool selected = false;
            for (int col = owner.ColumnIndex; col < owner.ColumnIndex + owner.columnSpan; col++)
            {
                area.Width += DataGridView.Columns[col].Width;
                for (int row = owner.RowIndex; row < owner.RowIndex + owner.rowSpan; row++)
                {
                    selected |= DataGridView[col, row].Selected;
                }
            }
            for (int row = owner.RowIndex; row < owner.RowIndex + owner.rowSpan; row++)
            {
                area.Height += DataGridView.Rows[row].Height;
            }

            DataGridViewElementStates state = selected ? cellState | DataGridViewElementStates.Selected
                                                       : cellState & ~DataGridViewElementStates.Selected;
            DataGridViewCellStyle style = owner.InheritedStyle;
            object ownerValue = owner.Value;
            object ownerText = owner.GetFormattedValue(ownerValue, owner.RowIndex, ref style, null, null,
                DataGridViewDataErrorContexts.Display);

            Region clip = graphics.Clip;
            graphics.SetClip(Rectangle.Intersect(clipBounds, cellBounds));
            owner.PaintArea(graphics, area, owner.RowIndex, state, ownerValue, ownerText, style, advancedBorderStyle, paintParts);
            graphics.Clip = clip;
        }

        private void PaintArea(Graphics graphics, Rectangle area, int rowIndex, DataGridViewElementStates state,
            object value, object formattedValue, DataGridViewCellStyle style,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, area, area, rowIndex, state, value, formattedValue, ErrorText, style,
                advancedBorderStyle, paintParts);
        }
    }
}
