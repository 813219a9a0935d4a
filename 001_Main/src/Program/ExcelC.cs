/*
 * Loads the PLU, clerk or group records of one cash register from the database into the grid of an
 * ExcelV view, exports that grid to CSV, imports a CSV back into the grid, and saves the grid back
 * to the database. A Load method copies the query table into a string-only table, turns flag
 * values into "Y"/"N", hides columns based on the register's settings and then relabels the
 * columns through RedefineColName. ImportExcel accepts a CSV only when its column count matches
 * the visible columns, and then enables the save button. The save workers then read the grid
 * column by column from index 0, skipping the same optional fields that loading hid, and replace
 * the register's rows. The register settings (price level, model, printer option, serial port
 * count) must give the same answers at load, import and save time, or the column positions drift.
 */
using Common.EcrData;
using Common.EcrData.Program;
using Main.MainForm;
using Main.AppLibrary;
using Main.Resources.Language;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Main.Program
{
    /// <summary>
    /// Controller for the table editor view. It holds no data of its own between calls; every
    /// operation reads the grid and the selected register again.
    /// </summary>
    public class ExcelC
    {
        /// <summary>
        /// Register whose data is shown. Its StoreId and RegId scope every query, delete and
        /// insert. Its Model, Printer and SerialPortCount decide which columns are hidden and which
        /// are read on save.
        /// </summary>
        EcrInfo SelectedEcr;
        /// <summary>
        /// View that owns dgvTable, the main form reference and the panel holding the save button.
        /// </summary>
        ExcelV View;

        public ExcelC(ExcelV _excelV, EcrInfo _selectedEcr)
        {
            View = _excelV;
            SelectedEcr = _selectedEcr;
        }

        /// <summary>
        /// Entry point for loading. It sends the call to the matching Load method; any other type
        /// value does nothing. An exception from any step, such as a missing column index or a
        /// Printer string without a comma, is shown as a warning with its stack trace instead of
        /// being rethrown.
        /// </summary>
        public void LoadTable(ExcelV.DataType _type)
        {
            try
            {
                switch (_type)
                {
                    case ExcelV.DataType.PLU: LoadPluTable(); break;
                    case ExcelV.DataType.CLERK: LoadClerkTable(); break;
                    case ExcelV.DataType.GROUP: LoadGroupTable(); break;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace + Environment.NewLine);
            }
        }

        /// <summary>
        /// Builds a display copy of the PLU table. Identity, code, price, group, quantity and date
        /// columns keep their values. Every other column becomes "Y" or "N". Then it hides columns
        /// that do not apply to this register and labels the rest.
        /// </summary>
        public void LoadPluTable()
        {
            DataTable dtPlu = PluM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            // Columns added with no arguments get default names and string type, so every cell
            // becomes text. The real headers are set later by RedefineColName.
            DataTable newDT = new DataTable();

            for (int i = 0; i < dtPlu.Columns.Count; i++)
            {
                newDT.Columns.Add();
            }

            // All rows are added first so the column-major copy below can index any row directly.
            for (int i = 0; i < dtPlu.Rows.Count; i++)
            {
                newDT.Rows.Add();
            }

            for (int j = 0; j < dtPlu.Columns.Count; j++)
            {
                for (int i = 0; i < dtPlu.Rows.Count; i++)
                {
                    // The column index is cast to the PluColumns enum, so this relies on the enum
                    // order matching the query's column order.
                    switch ((PluM.PluColumns)j)
                    {
                        case PluM.PluColumns.ID:
                        case PluM.PluColumns.STORE_ID:
                        case PluM.PluColumns.REG_ID:
                        case PluM.PluColumns.CODE:
                        case PluM.PluColumns.DESC:
                        case PluM.PluColumns.PRICE1:
                        case PluM.PluColumns.PRICE2:
                        case PluM.PluColumns.GROUP1:
                        case PluM.PluColumns.GROUP2:
                        case PluM.PluColumns.GROUP3:
                        case PluM.PluColumns.AUTO_TARE:
                        case PluM.PluColumns.MIX_MATCH:
                        case PluM.PluColumns.LINK_PLU:
                        case PluM.PluColumns.QUANTITY1:
                        case PluM.PluColumns.QUANTITY2:
                        case PluM.PluColumns.MIN_STOCK:
                        case PluM.PluColumns.LAST_SOLD_DATE:
                            newDT.Rows[i][j] = dtPlu.Rows[i][j];
                            break;

                        case PluM.PluColumns.PRESET:
                        case PluM.PluColumns.PRESET_OVERRIDE:
                        case PluM.PluColumns.TAXABLE1:
                        case PluM.PluColumns.TAXABLE2:
                        case PluM.PluColumns.TAXABLE3:
                        case PluM.PluColumns.TAXABLE4:
                        // Any column not listed above, including unlisted enum values, is treated
                        // as a flag. Only the exact text "0" gives "N"; 1, 2 or an empty value all
                        // give "Y".
                        default:
                            newDT.Rows[i][j] = "0" == dtPlu.Rows[i][j].ToString() ? "N" : "Y";
                            break;
                    }
                }
            }

            View.dgvTable.DataSource = newDT;

            // Index meanings follow the header order in RedefineColName, which starts at 3 with
            // CODE. Columns 0 to 2 are the ID, store and register keys, 16 is FOOD_STAMP_ELIGIBLE
            // and 47 is LAST_SOLD_DATE. For models other than "NR-500", 30 (PRINT_ON_CHECK) and 32
            // (PRINT_PRICE_ON_CHECK) are hidden as well. savePluWorker_DoWork reads those two
            // fields only for "NR-500".
            if (SelectedEcr.Model == "NR-500")
            {
                View.dgvTable.Columns[0].Visible = false;
                View.dgvTable.Columns[1].Visible = false;
                View.dgvTable.Columns[2].Visible = false;
                View.dgvTable.Columns[16].Visible = false;
                View.dgvTable.Columns[47].Visible = false;
            }
            else
            {
                View.dgvTable.Columns[0].Visible = false;
                View.dgvTable.Columns[1].Visible = false;
                View.dgvTable.Columns[2].Visible = false;
                View.dgvTable.Columns[16].Visible = false;
                View.dgvTable.Columns[47].Visible = false;
                View.dgvTable.Columns[30].Visible = false;
                View.dgvTable.Columns[32].Visible = false;
            }

            // The second comma-separated field of the printer setting is used. A value with no
            // comma throws IndexOutOfRangeException, which LoadTable catches.
            string[] splitPrinterOpt = SelectedEcr.Printer.Split(',');
            if ("1ST" == splitPrinterOpt[1])
            {
                // Columns 39 and 40 are PRINT_ON_JOURNAL and PRINT_PRICE_ON_JOURNAL. The save
                // worker skips them under the same "1ST" condition.
                View.dgvTable.Columns[39].Visible = false;
                View.dgvTable.Columns[40].Visible = false;
            }

            MemoryAllocation memAlloc = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);
            // A price level of 0 is treated as 1. For example, PriceLevel 0 or 1 gives PluBook 1,
            // which hides PRICE2 (6) and QUANTITY2 (45). PriceLevel 2 keeps them shown.
            uint PluBook = memAlloc.PriceLevel == 0 ? 1 : memAlloc.PriceLevel;

            if (PluBook == 1)
            {
                View.dgvTable.Columns[6].Visible = false;
                View.dgvTable.Columns[45].Visible = false;
            }

            // In a DataGridView, freezing a column also freezes the columns to its left. Columns 0
            // to 4 run through CODE and DESCRIPTION, so those stay in view while scrolling.
            View.dgvTable.Columns[0].Frozen = true;
            View.dgvTable.Columns[1].Frozen = true;
            View.dgvTable.Columns[2].Frozen = true;
            View.dgvTable.Columns[3].Frozen = true;
            View.dgvTable.Columns[4].Frozen = true;

            // Headers start at column 3 because 0 to 2 are the hidden key columns.
            RedefineColName(ExcelV.DataType.PLU, 3, 80);
        }

        /// <summary>
        /// Same copy-and-convert pattern as LoadPluTable. Only the key, description and code
        /// columns keep their values, and every other clerk column is shown as "Y"/"N".
        /// </summary>
        public void LoadClerkTable()
        {
            DataTable dtClerk = ClerkM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            DataTable newDT = new DataTable();

            for (int i = 0; i < dtClerk.Columns.Count; i++)
            {
                newDT.Columns.Add();
            }

            for (int i = 0; i < dtClerk.Rows.Count; i++)
            {
                newDT.Rows.Add();
            }

            for (int j = 0; j < dtClerk.Columns.Count; j++)
            {
                for (int i = 0; i < dtClerk.Rows.Count; i++)
                {
                    switch ((ClerkM.ClerkColumns)j)
                    {
                        case ClerkM.ClerkColumns.ID:
                        case ClerkM.ClerkColumns.STORE_ID:
                        case ClerkM.ClerkColumns.REG_ID:
                        case ClerkM.ClerkColumns.DESC:
                        case ClerkM.ClerkColumns.CODE:
                            newDT.Rows[i][j] = dtClerk.Rows[i][j];
                            break;

                        default: newDT.Rows[i][j] = "0" == dtClerk.Rows[i][j].ToString() ? "N" : "Y"; break;
                    }
                }
            }

            View.dgvTable.DataSource = newDT;

            // Columns 0 to 2 hold the ID, store and register keys and are never edited.
            View.dgvTable.Columns[0].Visible = false;
            View.dgvTable.Columns[1].Visible = false;
            View.dgvTable.Columns[2].Visible = false;

            // Sorting is turned off so row order stays the same as the database order. That order
            // is what gets written back on save.
            for (int i = 0; i < View.dgvTable.ColumnCount; i++)
            {
                View.dgvTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvTable.Columns[i].Width = 80;
            }

            // Column 3 is the first labeled column (DESCRIPTION), so freezing it keeps the clerk
            // name visible.
            View.dgvTable.Columns[0].Frozen = true;
            View.dgvTable.Columns[1].Frozen = true;
            View.dgvTable.Columns[2].Frozen = true;
            View.dgvTable.Columns[3].Frozen = true;

            RedefineColName(ExcelV.DataType.CLERK, 3, 100);
        }

        /// <summary>
        /// Same pattern for groups. Only the key and description columns keep their values, and all
        /// other columns become "Y"/"N".
        /// </summary>
        public void LoadGroupTable()
        {
            DataTable dtGroup = GroupM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            DataTable newDT = new DataTable();

            for (int i = 0; i < dtGroup.Columns.Count; i++)
            {
                newDT.Columns.Add();
            }

            for (int i = 0; i < dtGroup.Rows.Count; i++)
            {
                newDT.Rows.Add();
            }

            for (int j = 0; j < dtGroup.Columns.Count; j++)
            {
                for (int i = 0; i < dtGroup.Rows.Count; i++)
                {
                    switch ((GroupM.GroupColumns)j)
                    {
                        case GroupM.GroupColumns.ID:
                        case GroupM.GroupColumns.STORE_ID:
                        case GroupM.GroupColumns.REG_ID:
                        case GroupM.GroupColumns.DESC:
                            newDT.Rows[i][j] = dtGroup.Rows[i][j];
                            break;

                        default: newDT.Rows[i][j] = "0" == dtGroup.Rows[i][j].ToString() ? "N" : "Y"; break;
                    }
                }
            }

            View.dgvTable.DataSource = newDT;

            View.dgvTable.Columns[0].Visible = false;
            View.dgvTable.Columns[1].Visible = false;
            View.dgvTable.Columns[2].Visible = false;

            // Column 10 is the eighth labeled column, which RedefineColName labels KP_PORT3 only
            // for "3 PORT". For "2 PORT" it is hidden. Any other SerialPortCount value leaves it
            // visible without a header from RedefineColName.
            if (SelectedEcr.SerialPortCount == "2 PORT")
            {
                View.dgvTable.Columns[10].Visible = false;
            }

            for (int i = 0; i < View.dgvTable.ColumnCount; i++)
            {
                View.dgvTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvTable.Columns[i].Width = 80;
            }

            View.dgvTable.Columns[0].Frozen = true;
            View.dgvTable.Columns[1].Frozen = true;
            View.dgvTable.Columns[2].Frozen = true;
            View.dgvTable.Columns[3].Frozen = true;

            RedefineColName(ExcelV.DataType.GROUP, 3, 100);
        }

        /// <summary>
        /// Sets header text, width and alignment for consecutive grid columns starting at
        /// _columnIndex, in the order the data columns come from the database. The order here
        /// defines which index the hide calls in the Load methods refer to.
        /// </summary>
        public void RedefineColName(ExcelV.DataType _type, int _columnIndex, int _colWidth)
        {
            int colNum = _columnIndex;
            int width = _colWidth;

            MemoryAllocation memAlloc = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);
            // Same price-level rule as in LoadPluTable: a level of 0 counts as 1.
            uint PluBook = memAlloc.PriceLevel == 0 ? 1 : memAlloc.PriceLevel;

            switch (_type)
            {
                case ExcelV.DataType.PLU:
                    {
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.CODE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.DESCRIPTION, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRICE1, width, DataGridViewContentAlignment.MiddleLeft);

                        if (PluBook > 1)
                        {
                            AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRICE2, width, DataGridViewContentAlignment.MiddleLeft);
                        }
                        else
                        {
                            // The PRICE2 column still exists in the data but is hidden. The index
                            // is stepped past it so every later label stays on its own column;
                            // without this, PRESET would land on the PRICE2 column.
                            colNum++;
                        }

                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRESET, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRESET_OVERRIDE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.TAXABLE_BY_RATE1, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.TAXABLE_BY_RATE2, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.TAXABLE_BY_RATE3, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.TAXABLE_BY_RATE4, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.GROUP1, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.GROUP2, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.GROUP3, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.FOOD_STAMP_ELIGIBLE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.NEGATIVE_ITEM, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.HASH, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.SINGLE_ITEM, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.NON_ADD_COMP, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.GALLONAGE_ITEM, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.INVENTORY_ITEM, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.DISABLE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.SCALABLE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.AUTO_SCALE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.CONDIMENT, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.COMPULSORY_CONDIMENT_ENTRY, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRINT_ON_RECEIPT, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.DISPLAY_PLU, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRINT_ON_CHECK, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRINT_PRICE_ON_RECEIPT, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRINT_PRICE_ON_CHECK, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.DISABLE_PROMO, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.COUNTER_NOT_RESET, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRESET_OVERRIDE_IN_MGR_CONTROL, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.DISABLE_RETURN_AND_VOID, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRICE_CHANGE_ITEM, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.ALLOW_DISCOUNTS, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRINT_ON_JOURNAL, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRINT_PRICE_ON_JOURNAL, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.AUTO_TARE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.MIX_AND_MATCH, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.LINK_PLU_CODE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.QUANTITY1, width, DataGridViewContentAlignment.MiddleLeft);

                        if (PluBook > 1)
                        {
                            AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.QUANTITY2, width, DataGridViewContentAlignment.MiddleLeft);
                        }
                        else
                        {
                            // Skips the hidden QUANTITY2 column for the same reason. MINIMUM_STOCK
                            // must stay at index 46.
                            colNum++;
                        }

                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.MINIMUM_STOCK, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.LAST_SOLD_DATE, width, DataGridViewContentAlignment.MiddleLeft);
                    }
                    break;

                case ExcelV.DataType.CLERK:
                    {
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.DESCRIPTION, width, DataGridViewContentAlignment.MiddleLeft);
                        // The second labeled clerk column is titled PASSWORD;
                        // saveClerkWorker_DoWork reads this position into Clerk.Code.
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PASSWORD, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.TRAIN_CLERK, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.ALLOW_X_REPORTS, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.ALLOW_Z_MODE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.ALLOW_P_MODE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.ALLOW_S_MODE, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.ALLOW_VOID_MODE, width, DataGridViewContentAlignment.MiddleLeft);
                    }
                    break;

                case ExcelV.DataType.GROUP:
                    {
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.DESCRIPTION, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.ADD_TO_GROUP_TTL, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.SEND_TO_KP, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.KP_PORT_NUM_RCPT, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.KP_PORT1, width, DataGridViewContentAlignment.MiddleLeft);
                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.KP_PORT2, width, DataGridViewContentAlignment.MiddleLeft);

                        AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.PRINT_RED_ON_KP, width, DataGridViewContentAlignment.MiddleLeft);
                        // KP_PORT3 is labeled only for three-port registers, matching the column
                        // that LoadGroupTable hides for "2 PORT".
                        if (SelectedEcr.SerialPortCount == "3 PORT")
                        {
                            AppLib_UI.CreateDgvColumn(View.dgvTable, colNum++, DescList.KP_PORT3, width, DataGridViewContentAlignment.MiddleLeft);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry point for saving. Each branch only starts a background worker and returns at once;
        /// errors raised in the worker go to its completed handler, not to this catch.
        /// </summary>
        public void SaveData(ExcelV.DataType _type)
        {
            try
            {
                switch (_type)
                {
                    case ExcelV.DataType.PLU: SavePluTable(); break;
                    case ExcelV.DataType.CLERK: SaveClerkTable(); break;
                    case ExcelV.DataType.GROUP: SaveGroupTable(); break;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace + Environment.NewLine);
            }
        }

        /// <summary>
        /// Shows the wait dialog and disables the main form before the worker starts. The completed
        /// handler enables the form again and closes the dialog, so each save must end in that
        /// handler.
        /// </summary>
        public void SavePluTable()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += savePluWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += savePluWorker_RunWorkerCompleted;

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Builds one Plu per grid row and then replaces all PLUs of the register. Reading starts
        /// at column 0, which after ImportExcel is the first visible column (CODE). Each optional
        /// field is read only under the same condition that kept its column visible in
        /// LoadPluTable, so col stays aligned. Every conversion runs before DeleteData, so a bad
        /// cell throws before anything is deleted.
        /// </summary>
        void savePluWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            EcrData<Plu> pluData = new EcrData<Plu>();

            MemoryAllocation memAlloc = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);
            // Must match the rule in LoadPluTable and RedefineColName. If it differs, Price2 and
            // Quantity2 shift every later column.
            uint PluBook = memAlloc.PriceLevel == 0 ? 1 : memAlloc.PriceLevel;

            string[] splitOpt = SelectedEcr.Printer.Split(',');
            string serialPort = splitOpt[1];

            for (int row = 0; row < View.dgvTable.RowCount; row++)
            {
                int col = 0;

                Plu plu = new Plu();
                plu.PluCode = Convert.ToUInt64(View.dgvTable[col++, row].Value);
                plu.Description = View.dgvTable[col++, row].Value.ToString();
                // Convert.ToUInt32 on the text cell throws for negative or non-numeric text; that
                // error ends the worker and reaches the completed handler.
                plu.Price1 = Convert.ToUInt32(View.dgvTable[col++, row].Value);

                if (PluBook > 1)
                {
                    plu.Price2 = Convert.ToUInt32(View.dgvTable[col++, row].Value);
                }

                // A flag is set only for the exact text "Y"; "y", "1" or an empty cell all store
                // 0.
                plu.SetStatus(Plu.Status.PRESET, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.PRESET_OVERRIDE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE1, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE2, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE3, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE4, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                // Group numbers are plain integers, not Y/N flags. They go through SetGroup with
                // slots 1 to 3.
                plu.SetGroup(1, Convert.ToInt32(View.dgvTable[col++, row].Value.ToString()));
                plu.SetGroup(2, Convert.ToInt32(View.dgvTable[col++, row].Value.ToString()));
                plu.SetGroup(3, Convert.ToInt32(View.dgvTable[col++, row].Value.ToString()));
                // There is no read for FOOD_STAMP_ELIGIBLE here; that column is hidden on load, so
                // it is not part of the imported layout.
                plu.SetStatus(Plu.Status.NEGATIVE_ITEM, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.HASH, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.SINGLE_ITEM, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.NON_ADD_COMP, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.GALLONAGE_ITEM, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.INVENTORY_ITEM, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.DISABLE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.SCALABLE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.AUTO_SCALE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.CONDIMENT, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.PRINT_ON_RECEIPT, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.DISPLAY_PLU, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);

                // PRINT_ON_CHECK and PRINT_PRICE_ON_CHECK are visible only on "NR-500", so only
                // that model has these two cells in each row.
                if (SelectedEcr.Model == "NR-500")
                {
                    plu.SetStatus(Plu.Status.PRINT_ON_CHECK, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                }

                plu.SetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);

                if (SelectedEcr.Model == "NR-500")
                {
                    plu.SetStatus(Plu.Status.PRINT_PRICE_ON_CHECK, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                }

                plu.SetStatus(Plu.Status.DISABLE_PROMO, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.COUNTER_NOT_RESET, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.DISABLE_RETURN_AND_VOID, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.PRICE_CHANGE_ITEM, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                plu.SetStatus(Plu.Status.ALLOW_DISCOUNTS, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);

                // The journal columns are hidden when the printer option is "1ST", so they are
                // read for every other value.
                if ("1ST" != serialPort)
                {
                    plu.SetStatus(Plu.Status.PRINT_ON_JOURNAL, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                    plu.SetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                }

                // AUTO_TARE and MIX_AND_MATCH are stored as numeric status values rather than Y/N.
                // The load copies them unchanged, and the text must convert to Int32.
                plu.SetStatus(Plu.Status.AUTO_TARE, Convert.ToInt32(View.dgvTable[col++, row].Value));
                plu.SetStatus(Plu.Status.MIX_AND_MATCH, Convert.ToInt32(View.dgvTable[col++, row].Value));
                plu.PluLinkCode = Convert.ToUInt64(View.dgvTable[col++, row].Value);
                plu.Quantity1 = Convert.ToUInt16(View.dgvTable[col++, row].Value);

                if (PluBook > 1)
                {
                    plu.Quantity2 = Convert.ToUInt16(View.dgvTable[col++, row].Value);
                }

                // LAST_SOLD_DATE, the last data column, is hidden and is not read, so saved PLUs
                // get whatever default Plu has for it.
                plu.MinimunStock = Convert.ToUInt32(View.dgvTable[col++, row].Value);

                pluData.AddUnit(plu);
            }

            // Deletes all PLUs of this store and register, then inserts the new set. The result is
            // a full replacement rather than a merge.
            PluM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            PluM.InsertData(pluData, SelectedEcr.StoreId, SelectedEcr.RegId);
        }

        /// <summary>
        /// Runs after the worker finishes, with or without an error. It enables the main form again
        /// first, then closes the wait dialog with either the error text or the success message.
        /// </summary>
        void savePluWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same background save flow as SavePluTable, for clerks.
        /// </summary>
        public void SaveClerkTable()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += saveClerkWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += saveClerkWorker_RunWorkerCompleted;

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Reads each row from column 0. After import this is the first visible clerk column: the
        /// description, then the code, then six flags. A full replacement follows.
        /// </summary>
        void saveClerkWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            EcrData<Clerk> clerkData = new EcrData<Clerk>();

            for (int row = 0; row < View.dgvTable.RowCount; row++)
            {
                int col = 0;

                Clerk clerk = new Clerk();
                clerk.Description = View.dgvTable[col++, row].Value.ToString();
                // A code that is not a non-negative integer throws here, before any row is
                // deleted.
                clerk.Code = Convert.ToUInt64(View.dgvTable[col++, row].Value);
                clerk.SetStatus(Clerk.Status.TRAIN_CLERK, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                clerk.SetStatus(Clerk.Status.ALLOW_X_REPORTS, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                clerk.SetStatus(Clerk.Status.ALLOW_Z_MODE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                clerk.SetStatus(Clerk.Status.ALLOW_PGM_MODE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                clerk.SetStatus(Clerk.Status.ALLOW_S_MODE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                clerk.SetStatus(Clerk.Status.ALLOW_VOID_MODE, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);

                clerkData.AddUnit(clerk);
            }

            // Clerk rows are removed only after every grid row has converted, then replaced with
            // the new set.
            ClerkM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            ClerkM.InsertData(clerkData, SelectedEcr.StoreId, SelectedEcr.RegId);
        }

        /// <summary>
        /// Same completion handling as the PLU save.
        /// </summary>
        void saveClerkWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same background save flow as SavePluTable, for groups.
        /// </summary>
        public void SaveGroupTable()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += saveGroupWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += saveGroupWorker_RunWorkerCompleted;

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Reads the description and seven flags per row. KP_PORT3 is read only for "3 PORT",
        /// matching the column that was visible when the CSV was imported.
        /// </summary>
        void saveGroupWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            EcrData<Group> groupData = new EcrData<Group>();

            for (int row = 0; row < View.dgvTable.RowCount; row++)
            {
                int col = 0;

                Group group = new Group();
                group.Description = View.dgvTable[col++, row].Value.ToString();
                group.SetStatus(Group.Status.ADD_TO_GROUP_TTL, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                group.SetStatus(Group.Status.SEND_TO_KP, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                group.SetStatus(Group.Status.KP_PORT_NUM_RCPT, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                group.SetStatus(Group.Status.KP_PORT1, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                group.SetStatus(Group.Status.KP_PORT2, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);

                group.SetStatus(Group.Status.PRINT_RED_ON_KP, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);

                if (SelectedEcr.SerialPortCount == "3 PORT")
                {
                    group.SetStatus(Group.Status.KP_PORT3, View.dgvTable[col++, row].Value.ToString() == "Y" ? 1 : 0);
                }

                groupData.AddUnit(group);
            }

            // Full replacement of the register's groups, done only after every row has been read.
            GroupM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            GroupM.InsertData(groupData, SelectedEcr.StoreId, SelectedEcr.RegId);
        }

        /// <summary>
        /// Same completion handling as the PLU save.
        /// </summary>
        void saveGroupWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(DescList.SUCCESS, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the current grid to a per-store, per-register CSV folder under the user's
        /// Personal folder. The path uses the main form's selected register descriptions rather
        /// than the SelectedEcr field. ImportExcel builds the same path to read the file back.
        /// </summary>
        public void ExportCsv(ExcelV.DataType _type)
        {
            string sDocPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + "eSpresso" + "\\";

            string storeName = View.mainFormV.selectedEcr.StoreDesc;
            string regName = View.mainFormV.selectedEcr.RegDesc;
            string csvFilePath = sDocPath + storeName + "\\" + regName + "\\" + "CSV" + "\\";

            DirectoryInfo di;

            // If the folder cannot be created, an error is shown but the export is still attempted
            // and may fail inside ExportDgvToCsv without a catch here.
            try
            {
                di = new DirectoryInfo(csvFilePath);

                if (!di.Exists)
                {
                    di.Create();
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowErrorMsg(ex.Message);
            }

            string fileName = string.Empty;
            // An unlisted type leaves fileName empty, so the target becomes the folder path
            // itself.
            switch (_type)
            {
                case ExcelV.DataType.PLU: fileName = "PLU.csv"; break;
                case ExcelV.DataType.CLERK: fileName = "CLERK.csv"; break;
                case ExcelV.DataType.GROUP: fileName = "GROUP.csv"; break;
            }

            AppLib_UI.ExportDgvToCsv(View.dgvTable, 3, csvFilePath + fileName, string.Empty);
        }

        /// <summary>
        /// Replaces the grid contents with the matching CSV file and enables saving. The loaded
        /// table must already be in the grid, because the file is checked against its visible
        /// column count.
        /// </summary>
        public void ImportExcel(ExcelV.DataType _type)
        {
            try
            {
                string sDocPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + "eSpresso" + "\\";

                string storeName = View.mainFormV.selectedEcr.StoreDesc;
                string regName = View.mainFormV.selectedEcr.RegDesc;
                string csvFilePath = sDocPath + storeName + "\\" + regName + "\\" + "CSV" + "\\";

                string fileName = string.Empty;

                switch (_type)
                {
                    case ExcelV.DataType.PLU: fileName = "PLU.csv"; break;
                    case ExcelV.DataType.CLERK: fileName = "CLERK.csv"; break;
                    case ExcelV.DataType.GROUP: fileName = "GROUP.csv"; break;
                }

                // A null result ends the import silently, with no message and no change to the
                // grid.
                var tableFromCsv = AppLib_UI.ConvertCSVtoDataTable(csvFilePath + fileName);

                if (null == tableFromCsv)
                    return;

                // Counts only visible columns. For example, a PLU grid with price level 1, printer
                // option "1ST" and model "NR-500" has 48 columns with 9 hidden, so the CSV must
                // have exactly 39 columns.
                var colCnt = 0;

                for (int i = 0; i < View.dgvTable.ColumnCount; i++)
                {
                    if (View.dgvTable.Columns[i].Visible == true)
                        colCnt++;
                }

                if (colCnt != tableFromCsv.Columns.Count)
                {
                    MainFormV.ShowMsgBox(DescList.MSG_INVALID_FILE);
                    return;
                }

                // Setting a new DataSource replaces the loaded grid, so the hidden key columns and
                // the headers are gone. The grid now holds only the CSV columns, which is the
                // layout the save workers read from index 0.
                View.dgvTable.DataSource = tableFromCsv;

                // Sorting is turned off so rows cannot be reordered before the save reads them by
                // index.
                for (int i = 0; i < View.dgvTable.ColumnCount; i++)
                {
                    View.dgvTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    View.dgvTable.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }

                // The save button is enabled only here, so a save always works on an imported
                // table.
                foreach (Button btn in View.splitContainer1.Panel1.Controls)
                {
                    if (btn.Name == "btnSave")
                        btn.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace + Environment.NewLine);
            }
        }
    }
}
