/*
 * Stand-in for the third-party PrintDataGrid.PrintDGV class, which no package registry serves: it
 * prints a DataGridView under a title with System.Drawing.Printing. Only the member the program
 * calls. The grid's visible columns share the page width as they share the grid's width, its
 * visible rows follow page after page, each cell as the grid shows it. With no valid printer (as
 * under Mono here, where printing needs one) the same pages are drawn on A4 images instead, one
 * PNG file per page: <Documents>/<title>_<page>.png.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace PrintDataGrid
{
    public class PrintDGV
    {
        private static DataGridView dgv;
        private static string title;
        private static int nextRow;

        public static void Print_DataGridView(DataGridView _dgv, string _title)
        {
            dgv = _dgv;
            title = _title;

            PrintDocument doc = new PrintDocument();
            doc.DocumentName = title;
            doc.BeginPrint += delegate { nextRow = 0; };
            doc.PrintPage += PrintPage;
            if (doc.PrinterSettings.IsValid)
            {
                doc.Print();
                return;
            }

            // no printer: A4 pages in hundredths of an inch, one pixel each, 1 inch margins
            Rectangle paper = new Rectangle(0, 0, 827, 1169);
            Rectangle margins = new Rectangle(100, 100, 627, 969);
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            nextRow = 0;
            bool morePages = true;
            for (int page = 1; morePages; page++)
            {
                using (Bitmap image = new Bitmap(paper.Width, paper.Height))
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, margins, paper, doc.DefaultPageSettings);
                    PrintPage(doc, e);
                    morePages = e.HasMorePages;
                    image.Save(Path.Combine(folder, title + "_" + page + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
        }

        private static void PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle area = e.MarginBounds;
            Font font = dgv.Font;
            Font bold = new Font(font, FontStyle.Bold);
            int lineHeight = (int)font.GetHeight(e.Graphics) + 4;
            int y = area.Top;

            e.Graphics.DrawString(title, new Font(font.FontFamily, font.Size + 4, FontStyle.Bold), Brushes.Black, area.Left, y);
            y += lineHeight * 2;

            int gridWidth = 0;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                if (column.Visible)
                    gridWidth += column.Width;
            }
            if (gridWidth == 0)
                return;

            PrintRow(e.Graphics, null, area, y, gridWidth, bold);
            y += lineHeight;
            e.Graphics.DrawLine(Pens.Black, area.Left, y - 2, area.Right, y - 2);

            while (nextRow < dgv.Rows.Count)
            {
                if (y + lineHeight > area.Bottom)
                {
                    e.HasMorePages = true;
                    return;
                }
                if (dgv.Rows[nextRow].Visible)
                {
                    PrintRow(e.Graphics, dgv.Rows[nextRow], area, y, gridWidth, font);
                    y += lineHeight;
                }
                nextRow++;
            }
            e.HasMorePages = false;
        }

        /// <summary>One line of the page: the column headers (row null) or the cells of a row.</summary>
        private static void PrintRow(Graphics g, DataGridViewRow row, Rectangle area, int y, int gridWidth, Font font)
        {
            float x = area.Left;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                if (!column.Visible)
                    continue;
                float width = (float)area.Width * column.Width / gridWidth;
                object value = row == null ? column.HeaderText : row.Cells[column.Index].FormattedValue;
                StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                format.Trimming = StringTrimming.EllipsisCharacter;
                DataGridViewContentAlignment align = row == null ? column.InheritedStyle.Alignment : row.Cells[column.Index].InheritedStyle.Alignment;
                if (align == DataGridViewContentAlignment.MiddleRight || align == DataGridViewContentAlignment.TopRight || align == DataGridViewContentAlignment.BottomRight)
                    format.Alignment = StringAlignment.Far;
                g.DrawString(Convert.ToString(value), font, Brushes.Black, new RectangleF(x, y, width - 4, font.GetHeight(g) + 2), format);
                x += width;
            }
        }
    }
}
