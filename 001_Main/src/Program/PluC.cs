/*
 * Controls the PLU editing screen for one selected register. It loads that register's PLU records
 * from PluM into an in-memory buffer and shows them in a list grid and in a per-record option
 * grid. Edits are written back to the buffer one option row at a time. Nothing reaches the
 * database until Save, which deletes the register's stored PLUs and inserts the whole buffer
 * again. When no PLU data is stored, a model resource file is sent through PluM on a background
 * worker before the form loads. Transfers to and from the register report through the CommResult
 * event into commResult, and valueChanged decides when a save is offered.
 */
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Main.Program
{
    /// <summary>
    /// One instance serves one PluV view and one register. All grid reads and writes go through
    /// View, all storage goes through PluM, and every method shares TempBuf as the working copy.
    /// </summary>
    public class PluC
    {

        #region Field

        /// <summary>
        /// Register being edited. Its StoreId and RegId key every PluM call, while Model, Printer,
        /// CommType and the connection settings decide which option rows show and how transfers
        /// connect.
        /// </summary>
        MainForm.EcrInfo SelectedEcr;
        PluV View;

        /// <summary>
        /// Working copy of the register's PLU records. List row i of dgvList corresponds to
        /// DataUnit[i], which RemovePlu and SaveTempBuf rely on. The whole buffer is replaced on
        /// load, on removal and after a save.
        /// </summary>
        EcrData<Common.EcrData.Program.Plu> TempBuf;
        /// <summary>
        /// One entry per PLU, filled by UpdateControls: a gallonage item gets 9999 and any other
        /// item gets its own position. LoadForm sizes it to UnitCount zeros and CreatePlu appends
        /// the new code. Nothing in this class shrinks it.
        /// </summary>
        public List<ulong> rowarry;
        /// <summary>
        /// Running position used by UpdateControls while it fills rowarry. It is reset to 0 on
        /// every call and ends equal to UnitCount.
        /// </summary>
        public int idx;
        /// <summary>
        /// Set after any edit, add or removal and cleared only at the end of SaveData.
        /// CheckValueChanged and UpDown read it to decide whether to offer a save.
        /// </summary>
        public bool valueChanged;

        #endregion

        #region PluC(생성자)
        public PluC(PluV _view, MainForm.EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            // Routes the CommResult events raised in UpDownData into GetCommResult, which collects
            // them in commResult. Without a subscriber, the CommResult(...) calls in UpDownData
            // would be invoking a null event.
            this.CommResult += new GetCommResult(this.GetCommResult);
        }
        #endregion

        #region Enum

        /// <summary>
        /// Row numbers of dgvOption, in the same order as ControlsTable, so (int)PluOptIdx.X
        /// addresses row X. ControlsTable has 44 rows (0 to 43), so LAST_SOLD_DATE (44) has no row
        /// in the option grid. CODE, DESCRIPTION and PRICE1 equal 0, 1 and 2 and are also used as
        /// column numbers of dgvList.
        /// </summary>
        public enum PluOptIdx
        {
            CODE,
            DESCRIPTION,
            PRICE1,
            PRICE2,
            PRESET,
            PRESET_OVERRIDE,
            TAXABLE_BY_RATE1,
            TAXABLE_BY_RATE2,
            TAXABLE_BY_RATE3,
            TAXABLE_BY_RATE4,
            GROUP1,
            GROUP2,
            GROUP3,
            FOOD_STAMP_ELIGIBLE,
            NEGATIVE_ITEM,
            HASH,
            SINGLE_ITEM,
            NON_ADD_COMP,
            GALLONAGE_ITEM,
            INVENTORY_ITEM,
            DISABLE,
            SCALABLE,
            AUTO_SCALE,
            CONDIMENT,
            COMPULSORY_CONDIMENT_ENTRY,
            PRINT_ON_RECEIPT,
            DISPLAY_PLU,
            PRINT_ON_CHECK,
            PRINT_PRICE_ON_RECEIPT,
            PRINT_PRICE_ON_CHECK,
            DISABLE_PROMO,
            COUNTER_NOT_RESET,
            PRESET_OVERRIDE_IN_MGR_CONTROL,
            DISABLE_RETURN_AND_VOID,
            PRICE_CHANGE_ITEM,
            ALLOW_DISCOUNTS,
            PRINT_ON_JOURNAL,
            PRINT_PRICE_ON_JOURNAL,
            AUTO_TARE,
            MIX_AND_MATCH,
            LINK_PLU_CODE,
            QUANTITY1,
            QUANTITY2,
            MINIMUM_STOCK,
            LAST_SOLD_DATE
        }
        #endregion

        #region Extra

        /// <summary>
        /// Definition of the option grid, one array per row in PluOptIdx order. Each array holds an
        /// empty first element, a control kind (TXT, CHK or NUO), the row label, and, for TXT rows,
        /// a number passed on to CreateDataGridView. Row 6 carries the TAXABLE_BY_GST label while
        /// the enum and status use TAXABLE_BY_RATE1. UpdateDgvOption addresses rows by literal
        /// number, so the order here must stay aligned with PluOptIdx and those numbers.
        /// </summary>
        public List<string[]> ControlsTable = new List<string[]>()
        {
            new string[]{"", "TXT", DescList.CODE, "14"},
            new string[]{"", "TXT", DescList.DESCRIPTION, "24"},
            new string[]{"", "TXT", DescList.PRICE1, "7"},
            new string[]{"", "TXT", DescList.PRICE2, "7"},
            new string[]{"", "CHK", DescList.PRESET},
            new string[]{"", "CHK", DescList.PRESET_OVERRIDE},
            new string[]{"", "CHK", DescList.TAXABLE_BY_GST},
            new string[]{"", "CHK", DescList.TAXABLE_BY_RATE2},
            new string[]{"", "CHK", DescList.TAXABLE_BY_RATE3},
            new string[]{"", "CHK", DescList.TAXABLE_BY_RATE4},
            new string[]{"", "TXT", DescList.GROUP1, "2"},
            new string[]{"", "TXT", DescList.GROUP2, "2"},
            new string[]{"", "TXT", DescList.GROUP3, "2"},
            new string[]{"", "NUO", DescList.FOOD_STAMP_ELIGIBLE},
            new string[]{"", "CHK", DescList.NEGATIVE_ITEM},
            new string[]{"", "CHK", DescList.HASH},
            new string[]{"", "CHK", DescList.SINGLE_ITEM},
            new string[]{"", "CHK", DescList.NON_ADD_COMP},
            new string[]{"", "CHK", DescList.GALLONAGE_ITEM},
            new string[]{"", "CHK", DescList.INVENTORY_ITEM},
            new string[]{"", "CHK", DescList.DISABLE},
            new string[]{"", "CHK", DescList.SCALABLE},
            new string[]{"", "CHK", DescList.AUTO_SCALE},
            new string[]{"", "CHK", DescList.CONDIMENT},
            new string[]{"", "CHK", DescList.COMPULSORY_CONDIMENT_ENTRY},
            new string[]{"", "CHK", DescList.PRINT_ON_RECEIPT},
            new string[]{"", "CHK", DescList.DISPLAY_PLU},
            new string[]{"", "CHK", DescList.PRINT_ON_CHECK},
            new string[]{"", "CHK", DescList.PRINT_PRICE_ON_RECEIPT},
            new string[]{"", "CHK", DescList.PRINT_PRICE_ON_CHECK},
            new string[]{"", "CHK", DescList.DISABLE_PROMO},
            new string[]{"", "CHK", DescList.COUNTER_NOT_RESET},
            new string[]{"", "CHK", DescList.PRESET_OVERRIDE_IN_MGR_CONTROL},
            new string[]{"", "CHK", DescList.DISABLE_RETURN_AND_VOID},
            new string[]{"", "CHK", DescList.PRICE_CHANGE_ITEM},
            new string[]{"", "CHK", DescList.ALLOW_DISCOUNTS},
            new string[]{"", "CHK", DescList.PRINT_ON_JOURNAL},
            new string[]{"", "CHK", DescList.PRINT_PRICE_ON_JOURNAL},
            new string[]{"", "TXT", DescList.AUTO_TARE + " (0-5)", "1"},
            new string[]{"", "TXT", DescList.MIX_AND_MATCH, "3"},
            new string[]{"", "TXT", DescList.LINK_PLU_CODE, "14"},
            new string[]{"", "TXT", DescList.QUANTITY1, "4"},
            new string[]{"", "TXT", DescList.QUANTITY2, "4"},
            new string[]{"", "TXT", DescList.MINIMUM_STOCK, "6"},
        };
        #endregion

        #region Method

        #region Load
        /// <summary>
        /// Static, so it can be called without an instance. Returns true when PluM.SelectTable
        /// yields at least one row for this store and register, and false for an empty table.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable tmpTable = PluM.SelectTable(_storeid, _regid);

            if (tmpTable.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Entry point of the form. With stored data it shows the editing panel, reloads TempBuf,
        /// gives rowarry one zero per unit, builds both grids and shows the first PLU.
        /// UpdateControls(0) runs after UpdateDgvOption because it writes into the rows that method
        /// creates. Without data it hides the panel and starts CreateDefaultData, whose completion
        /// calls LoadForm again.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                TempBuf = PluM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                // The zero-filled array only sizes rowarry; for example, 3 units give [0, 0, 0].
                // This lets UpdateControls index it up to UnitCount - 1.
                ulong[] max = new ulong[TempBuf.UnitCount];
                rowarry = new List<ulong>();
                rowarry.AddRange(max);

                UpdateDgvList();
                UpdateDgvOption();

                UpdateControls(0);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }

        }
        /// <summary>
        /// Rebuilds the list grid from TempBuf. Columns and data source are cleared first, so
        /// repeated calls after adds and removals start empty. Then each unit gets one row holding
        /// code, description, Price1 and a hidden fourth column with the unit's position. Any
        /// exception is shown as a warning with its stack trace instead of being thrown.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                View.dgvList.Columns.Clear();
                View.dgvList.DataSource = null;
                View.dgvList.Update();

                View.dgvList.RowCount = TempBuf.UnitCount;
                // Four columns are set although only three get headers below. The fourth holds the
                // buffer position.
                View.dgvList.ColumnCount = 4;

                int col = 0;
                AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 200, DataGridViewContentAlignment.MiddleLeft);
                AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.PRICE, 70, DataGridViewContentAlignment.MiddleRight);
                // After three col++ calls col is 3, so this hides the position column.
                View.dgvList.Columns[col].Visible = false;
                for (int i = 0; i < TempBuf.UnitCount; i++)
                {
                    col = 0;
                    View.dgvList.Rows[i].Cells[col++].Value = TempBuf.DataUnit[i].PluCode.ToString();
                    View.dgvList.Rows[i].Cells[col++].Value = TempBuf.DataUnit[i].Description.ToString();
                    View.dgvList.Rows[i].Cells[col++].Value = TempBuf.DataUnit[i].Price1.ToString();
                    // Price1 is written as its stored integer, and the hidden column receives the
                    // row's own position as text.
                    View.dgvList.Rows[i].Cells[col++].Value = i.ToString();
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }

        }
        /// <summary>
        /// Builds the option grid from ControlsTable, then adjusts it for this register. It appends
        /// allowed ranges to some labels and hides rows that the register's model, printer setting
        /// or price level leaves out. Row numbers here are PluOptIdx values written as literals.
        /// </summary>
        public void UpdateDgvOption()
        {
            try
            {
                // One grid row per ControlsTable entry, so 44 rows.
                AppLibrary.AppLib_UI.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);
                AppLibrary.AppLib_UI.CreateDataGridView(View.dgvOption, ControlsTable);

                // The register's memory allocation settings supply the group count, the
                // mix-and-match count and the price level. A stored 0 in each is replaced by a
                // default below.
                MemoryAllocation Temp = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);

                // A GroupNum of 0 is shown as 10. For example, GroupNum 0 makes row 10 read "...
                // (1-10)" and rows 11 and 12 read "... (0-10)". GROUP1 starts at 1 while GROUP2
                // and GROUP3 may be 0.
                string groupNum = Temp.GroupNum == 0 ? "10" : Temp.GroupNum.ToString();
                string MixMatchNum = Temp.MixAndMatchNum == 0 ? "20" : Temp.MixAndMatchNum.ToString();
                View.dgvOption[0, 10].Value = View.dgvOption[0, 10].Value + " (1-" + groupNum + ")";
                View.dgvOption[0, 11].Value = View.dgvOption[0, 11].Value + " (0-" + groupNum + ")";
                View.dgvOption[0, 12].Value = View.dgvOption[0, 12].Value + " (0-" + groupNum + ")";
                // Row 39 is MIX_AND_MATCH; with MixAndMatchNum 0 its label gains " (0-20)".
                View.dgvOption[0, 39].Value = View.dgvOption[0, 39].Value + " (0-" + MixMatchNum + ")";

                // For these four models, rows 27 and 29 (PRINT_ON_CHECK and PRINT_PRICE_ON_CHECK)
                // are hidden. Other models keep them.
                switch (SelectedEcr.Model)
                {
                    case "ER-230EJ":
                    case "ER-260EJ":
                    case "NR-300":
                    case "NR-400":
                        View.dgvOption.Rows[27].Visible = false;
                        View.dgvOption.Rows[29].Visible = false;
                        break;
                }

                // Printer is a comma-separated string, and its second field is compared below. A
                // string without a comma makes splitStr[1] throw; the catch reports it, and the
                // later row hiding is skipped.
                var splitStr = SelectedEcr.Printer.Split(',');
                // When the second field is "1ST", rows 36 and 37 (PRINT_ON_JOURNAL and
                // PRINT_PRICE_ON_JOURNAL) are hidden.
                if (splitStr[1] == "1ST")
                {
                    View.dgvOption.Rows[36].Visible = false;
                    View.dgvOption.Rows[37].Visible = false;
                }

                // A stored price level of 0 counts as 1. At level 1, the second price and its
                // quantity are hidden: rows 3 (PRICE2) and 42 (QUANTITY2).
                uint Lv = Temp.PriceLevel == 0 ? 1 : Temp.PriceLevel;

                if (Lv == 1)
                {
                    View.dgvOption.Rows[3].Visible = false;
                    View.dgvOption.Rows[42].Visible = false;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Shows the PLU at buffer position _index in the value column of the option grid, then
        /// refreshes rowarry and View.isGallon. Check rows get booleans from GetStatus (0 becomes
        /// false, nonzero becomes true) and text rows get strings. An out-of-range _index throws
        /// inside the try and ends up as a warning.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                // idx restarts at 0 so the loop below refills rowarry from its first entry.
                idx = 0;
                View.dgvOption[1, (int)PluOptIdx.CODE].Value = TempBuf.DataUnit[_index].PluCode.ToString();
                View.dgvOption[1, (int)PluOptIdx.DESCRIPTION].Value = TempBuf.DataUnit[_index].Description;
                View.dgvOption[1, (int)PluOptIdx.PRICE1].Value = TempBuf.DataUnit[_index].Price1.ToString();
                View.dgvOption[1, (int)PluOptIdx.PRICE2].Value = TempBuf.DataUnit[_index].Price2.ToString();
                View.dgvOption[1, (int)PluOptIdx.PRESET].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRESET));
                View.dgvOption[1, (int)PluOptIdx.PRESET_OVERRIDE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRESET_OVERRIDE));
                View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE1].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE1));
                View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE2].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE2));
                View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE3].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE3));
                View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE4].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE4));
                View.dgvOption[1, (int)PluOptIdx.GROUP1].Value = TempBuf.DataUnit[_index].GetGroup(1).ToString();
                View.dgvOption[1, (int)PluOptIdx.GROUP2].Value = TempBuf.DataUnit[_index].GetGroup(2).ToString();
                View.dgvOption[1, (int)PluOptIdx.GROUP3].Value = TempBuf.DataUnit[_index].GetGroup(3).ToString();
                View.dgvOption[1, (int)PluOptIdx.NEGATIVE_ITEM].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.NEGATIVE_ITEM));
                View.dgvOption[1, (int)PluOptIdx.HASH].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.HASH));
                View.dgvOption[1, (int)PluOptIdx.SINGLE_ITEM].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.SINGLE_ITEM));
                View.dgvOption[1, (int)PluOptIdx.NON_ADD_COMP].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.NON_ADD_COMP));
                View.dgvOption[1, (int)PluOptIdx.GALLONAGE_ITEM].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.GALLONAGE_ITEM));
                View.dgvOption[1, (int)PluOptIdx.INVENTORY_ITEM].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.INVENTORY_ITEM));
                View.dgvOption[1, (int)PluOptIdx.DISABLE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISABLE));
                View.dgvOption[1, (int)PluOptIdx.SCALABLE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.SCALABLE));
                View.dgvOption[1, (int)PluOptIdx.AUTO_SCALE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.AUTO_SCALE));
                View.dgvOption[1, (int)PluOptIdx.CONDIMENT].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.CONDIMENT));
                View.dgvOption[1, (int)PluOptIdx.COMPULSORY_CONDIMENT_ENTRY].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY));
                View.dgvOption[1, (int)PluOptIdx.PRINT_ON_RECEIPT].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_ON_RECEIPT));
                View.dgvOption[1, (int)PluOptIdx.DISPLAY_PLU].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISPLAY_PLU));
                View.dgvOption[1, (int)PluOptIdx.PRINT_ON_CHECK].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_ON_CHECK));
                View.dgvOption[1, (int)PluOptIdx.PRINT_PRICE_ON_RECEIPT].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT));
                View.dgvOption[1, (int)PluOptIdx.PRINT_PRICE_ON_CHECK].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_PRICE_ON_CHECK));
                View.dgvOption[1, (int)PluOptIdx.DISABLE_PROMO].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISABLE_PROMO));
                View.dgvOption[1, (int)PluOptIdx.COUNTER_NOT_RESET].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.COUNTER_NOT_RESET));
                View.dgvOption[1, (int)PluOptIdx.PRESET_OVERRIDE_IN_MGR_CONTROL].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL));
                View.dgvOption[1, (int)PluOptIdx.DISABLE_RETURN_AND_VOID].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISABLE_RETURN_AND_VOID));
                View.dgvOption[1, (int)PluOptIdx.PRICE_CHANGE_ITEM].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRICE_CHANGE_ITEM));
                View.dgvOption[1, (int)PluOptIdx.ALLOW_DISCOUNTS].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.ALLOW_DISCOUNTS));
                View.dgvOption[1, (int)PluOptIdx.PRINT_ON_JOURNAL].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_ON_JOURNAL));
                View.dgvOption[1, (int)PluOptIdx.PRINT_PRICE_ON_JOURNAL].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL));
                // AUTO_TARE and MIX_AND_MATCH are read through GetStatus like the flags but kept
                // as numbers; a stored 3 is shown as "3".
                View.dgvOption[1, (int)PluOptIdx.AUTO_TARE].Value = TempBuf.DataUnit[_index].GetStatus(Plu.Status.AUTO_TARE).ToString();
                View.dgvOption[1, (int)PluOptIdx.MIX_AND_MATCH].Value = TempBuf.DataUnit[_index].GetStatus(Plu.Status.MIX_AND_MATCH).ToString();
                View.dgvOption[1, (int)PluOptIdx.LINK_PLU_CODE].Value = TempBuf.DataUnit[_index].PluLinkCode.ToString();
                View.dgvOption[1, (int)PluOptIdx.QUANTITY1].Value = TempBuf.DataUnit[_index].Quantity1.ToString();
                View.dgvOption[1, (int)PluOptIdx.QUANTITY2].Value = TempBuf.DataUnit[_index].Quantity2.ToString();
                View.dgvOption[1, (int)PluOptIdx.MINIMUM_STOCK].Value = TempBuf.DataUnit[_index].MinimunStock.ToString();


                // Walks every unit, not only the shown one. For example, with three units where
                // only unit 1 is a gallonage item, rowarry becomes [0, 9999, 2]. rowarry must
                // already hold at least UnitCount entries.
                for (int i = 0; i < TempBuf.UnitCount; i++)
                {
                    var gallon = TempBuf.DataUnit[i].GetStatus(Plu.Status.GALLONAGE_ITEM);
                    if (gallon == 1)
                    {
                        rowarry[idx] = 9999;
                    }
                    else
                    {
                        rowarry[idx] = (ulong)idx;
                    }
                    idx++;

                    // isGallon depends only on the shown unit at _index, so every pass sets the
                    // same value. It ends true exactly when that unit's GALLONAGE_ITEM status is
                    // 1.
                    if (TempBuf.DataUnit[_index].GetStatus(Plu.Status.GALLONAGE_ITEM) == 1)
                    {
                        View.isGallon = true;
                    }
                    else
                    {
                        View.isGallon = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }
        #endregion

        #region ListControl

        /// <summary>
        /// Looks for a list row whose code equals the code typed in the option grid. On a match it
        /// moves the list's current cell to that row and returns true; otherwise it returns false.
        /// Codes are compared as 64-bit numbers, so "0012" matches 12. There is no try/catch, so
        /// code text that Convert.ToInt64 cannot parse throws to the caller.
        /// </summary>
        public bool CheckCodeExist()
        {
            bool result = false;
            long cmpPluCode = Convert.ToInt64(View.dgvOption[1, (int)PluOptIdx.CODE].Value);
            string cmpDesc = View.dgvOption[1, (int)PluOptIdx.DESCRIPTION].Value.ToString();

            for (int i = 0; i < View.dgvList.RowCount; ++i)
            {
                // PluOptIdx.CODE is 0 and is used here as the list's code column.
                if (cmpPluCode == Convert.ToInt64(View.dgvList[(int)PluOptIdx.CODE, i].Value))
                {
                    View.dgvList.CurrentCell = View.dgvList[(int)PluOptIdx.CODE, i];
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a default PLU built by PluM for the register model, using the code from the option
        /// grid. The PLU is appended to TempBuf, the list is rebuilt, and the new last row is
        /// selected. Errors, such as code text that is not a number, are shown as a warning and
        /// leave the buffer unchanged.
        /// </summary>
        public void CreatePlu()
        {
            try
            {
                ulong cmpPluCode = Convert.ToUInt64(View.dgvOption[1, (int)PluOptIdx.CODE].Value);

                Plu TmpUnit = PluM.CreateDefalutPlu(Convert.ToUInt64(cmpPluCode), SelectedEcr.Model);

                // rowarry gains the code value itself at its end, which keeps its length at least
                // UnitCount for UpdateControls.
                rowarry.Add(cmpPluCode);
                TempBuf.AddUnit(TmpUnit);

                UpdateDgvList();
                // The new unit is last in TempBuf and therefore in the last list row; with 5 PLUs
                // already present it lands at row 5.
                View.dgvList.CurrentCell = View.dgvList.Rows[View.dgvList.RowCount - 1].Cells[0];
                valueChanged = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Keeps every unit whose list row is not selected and drops the rest, relying on list row
        /// i matching DataUnit[i]. For example, with rows 1 and 3 of five selected, the new buffer
        /// holds units 0, 2 and 4. The buffer is then replaced and the list rebuilt.
        /// </summary>
        public void RemovePlu()
        {
            try
            {
                EcrData<Plu> tmpTempBuf = new EcrData<Plu>();
                for (int i = 0; i < View.dgvList.RowCount; ++i)
                {
                    if (View.dgvList.Rows[i].Selected == false)
                    {
                        tmpTempBuf.AddUnit(TempBuf.DataUnit[i]);
                    }
                }

                // Because a new buffer is built, the indices used while reading TempBuf never
                // shift during the loop. rowarry is left as it was.
                TempBuf = tmpTempBuf;

                UpdateDgvList();
                valueChanged = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        #endregion

        #region Create

        /// <summary>
        /// Runs the default-data load on a BackgroundWorker while the wait dialog is up and the
        /// main form is disabled. The completion handler re-enables the form in both outcomes.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Runs on the worker thread. It opens a CommC on the model's plu.pgm resource file and has
        /// PluM upload it for this store and register. Exceptions are not caught here and arrive in
        /// the completion handler as e.Error.
        /// </summary>
        void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string resourcePath = AppLibrary.AppLib_UI.GetResourcePath(SelectedEcr.Model);
            CommC comm1 = new CommC(resourcePath + "/plu.pgm", 1); // 해당 모델 파일 통신.
            PluM.PgmUpDown(comm1, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
        }
        /// <summary>
        /// Runs back on the UI thread. On error, the wait dialog closes with the error message and
        /// the panel stays hidden. On success, the panel is shown and LoadForm runs again before
        /// the wait dialog closes.
        /// </summary>
        void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                LoadForm();
                MainFormV.ClosePlzWait();
            }
        }
        #endregion

        #region Save

        /// <summary>
        /// Offers a save only when there are unsaved edits. A No answer leaves the edits in TempBuf
        /// and valueChanged still true.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Copies the edited option-grid value into every selected PLU. Only the current option row
        /// is written; for example, editing PRICE1 with three rows selected sets Price1 on those
        /// three units and nothing else. Code and description are copied only when exactly one row
        /// is selected, so a multi-selection never gives several PLUs the same code. The list cells
        /// of each touched row are then refreshed.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                for (int i = 0; i < View.dgvList.SelectedRows.Count; ++i)
                {
                    int setListIdx = View.dgvList.SelectedRows[i].Index;
                    // The current option row decides which single field is written below.
                    int setOptionIdx = View.dgvOption.CurrentRow.Index;

                    if (View.dgvList.SelectedRows.Count == 1)
                    {
                        TempBuf.DataUnit[setListIdx].PluCode = Convert.ToUInt64(View.dgvOption[1, (int)PluOptIdx.CODE].Value);
                        TempBuf.DataUnit[setListIdx].Description = View.dgvOption[1, (int)PluOptIdx.DESCRIPTION].Value.ToString();
                    }

                    switch ((PluOptIdx)setOptionIdx)
                    {
                        case PluOptIdx.PRICE1:
                            // The decimal point is removed and the digits are stored as an
                            // integer, so "12.50" becomes "1250" and Price1 becomes 1250. Text
                            // that is not a number after that throws and is reported by the catch.
                            TempBuf.DataUnit[setListIdx].Price1 = Convert.ToUInt32(View.dgvOption[1, (int)PluOptIdx.PRICE1].Value.ToString().Replace(".", ""));
                            break;
                        case PluOptIdx.PRICE2:
                            TempBuf.DataUnit[setListIdx].Price2 = Convert.ToUInt32(View.dgvOption[1, (int)PluOptIdx.PRICE2].Value.ToString().Replace(".", ""));
                            break;
                        case PluOptIdx.PRESET:
                            // Check rows go through bool and then int, so a ticked box stores 1
                            // and an empty one stores 0.
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRESET, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRESET].Value)));
                            break;
                        case PluOptIdx.PRESET_OVERRIDE:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRESET_OVERRIDE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRESET_OVERRIDE].Value)));
                            break;
                        case PluOptIdx.TAXABLE_BY_RATE1:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.TAXABLE_BY_RATE1, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE1].Value)));
                            break;
                        case PluOptIdx.TAXABLE_BY_RATE2:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.TAXABLE_BY_RATE2, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE2].Value)));
                            break;
                        case PluOptIdx.TAXABLE_BY_RATE3:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.TAXABLE_BY_RATE3, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE3].Value)));
                            break;
                        case PluOptIdx.TAXABLE_BY_RATE4:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.TAXABLE_BY_RATE4, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.TAXABLE_BY_RATE4].Value)));
                            break;
                        case PluOptIdx.GROUP1:
                            // Group numbers are converted with ToInt16; "3" stores group 3 in slot
                            // 1.
                            TempBuf.DataUnit[setListIdx].SetGroup(1, Convert.ToInt16(View.dgvOption[1, (int)PluOptIdx.GROUP1].Value));
                            break;
                        case PluOptIdx.GROUP2:
                            TempBuf.DataUnit[setListIdx].SetGroup(2, Convert.ToInt16(View.dgvOption[1, (int)PluOptIdx.GROUP2].Value));
                            break;
                        case PluOptIdx.GROUP3:
                            TempBuf.DataUnit[setListIdx].SetGroup(3, Convert.ToInt16(View.dgvOption[1, (int)PluOptIdx.GROUP3].Value));
                            break;
                        case PluOptIdx.FOOD_STAMP_ELIGIBLE:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.FOOD_STAMP_ELIGIBLE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.FOOD_STAMP_ELIGIBLE].Value)));
                            break;
                        case PluOptIdx.NEGATIVE_ITEM:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.NEGATIVE_ITEM, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.NEGATIVE_ITEM].Value)));
                            break;
                        case PluOptIdx.HASH:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.HASH, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.HASH].Value)));
                            break;
                        case PluOptIdx.SINGLE_ITEM:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.SINGLE_ITEM, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.SINGLE_ITEM].Value)));
                            break;
                        case PluOptIdx.NON_ADD_COMP:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.NON_ADD_COMP, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.NON_ADD_COMP].Value)));
                            break;
                        case PluOptIdx.GALLONAGE_ITEM:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.GALLONAGE_ITEM, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.GALLONAGE_ITEM].Value)));
                            break;
                        case PluOptIdx.INVENTORY_ITEM:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.INVENTORY_ITEM, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.INVENTORY_ITEM].Value)));
                            break;
                        case PluOptIdx.DISABLE:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.DISABLE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.DISABLE].Value)));
                            break;
                        case PluOptIdx.SCALABLE:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.SCALABLE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.SCALABLE].Value)));
                            break;
                        case PluOptIdx.AUTO_SCALE:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.AUTO_SCALE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.AUTO_SCALE].Value)));
                            break;
                        case PluOptIdx.CONDIMENT:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.CONDIMENT, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.CONDIMENT].Value)));
                            break;
                        case PluOptIdx.COMPULSORY_CONDIMENT_ENTRY:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.COMPULSORY_CONDIMENT_ENTRY].Value)));
                            break;
                        case PluOptIdx.PRINT_ON_RECEIPT:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRINT_ON_RECEIPT, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRINT_ON_RECEIPT].Value)));
                            break;
                        case PluOptIdx.DISPLAY_PLU:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.DISPLAY_PLU, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.DISPLAY_PLU].Value)));
                            break;
                        case PluOptIdx.PRINT_ON_CHECK:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRINT_ON_CHECK, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRINT_ON_CHECK].Value)));
                            break;
                        case PluOptIdx.PRINT_PRICE_ON_RECEIPT:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRINT_PRICE_ON_RECEIPT].Value)));
                            break;
                        case PluOptIdx.PRINT_PRICE_ON_CHECK:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRINT_PRICE_ON_CHECK, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRINT_PRICE_ON_CHECK].Value)));
                            break;
                        case PluOptIdx.DISABLE_PROMO:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.DISABLE_PROMO, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.DISABLE_PROMO].Value)));
                            break;
                        case PluOptIdx.COUNTER_NOT_RESET:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.COUNTER_NOT_RESET, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.COUNTER_NOT_RESET].Value)));
                            break;
                        case PluOptIdx.PRESET_OVERRIDE_IN_MGR_CONTROL:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRESET_OVERRIDE_IN_MGR_CONTROL].Value)));
                            break;
                        case PluOptIdx.DISABLE_RETURN_AND_VOID:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.DISABLE_RETURN_AND_VOID, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.DISABLE_RETURN_AND_VOID].Value)));
                            break;
                        case PluOptIdx.PRICE_CHANGE_ITEM:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRICE_CHANGE_ITEM, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRICE_CHANGE_ITEM].Value)));
                            break;
                        case PluOptIdx.ALLOW_DISCOUNTS:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.ALLOW_DISCOUNTS, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.ALLOW_DISCOUNTS].Value)));
                            break;
                        case PluOptIdx.PRINT_ON_JOURNAL:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRINT_ON_JOURNAL, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRINT_ON_JOURNAL].Value)));
                            break;
                        case PluOptIdx.PRINT_PRICE_ON_JOURNAL:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)PluOptIdx.PRINT_PRICE_ON_JOURNAL].Value)));
                            break;
                        case PluOptIdx.AUTO_TARE:
                            // AUTO_TARE and MIX_AND_MATCH are numbers, not flags. They are stored
                            // through SetStatus after conversion to 16-bit unsigned values, so
                            // negative text or anything above 65535 throws.
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.AUTO_TARE, Convert.ToUInt16(View.dgvOption[1, (int)PluOptIdx.AUTO_TARE].Value));
                            break;
                        case PluOptIdx.MIX_AND_MATCH:
                            TempBuf.DataUnit[setListIdx].SetStatus(Plu.Status.MIX_AND_MATCH, Convert.ToUInt16(View.dgvOption[1, (int)PluOptIdx.MIX_AND_MATCH].Value));
                            break;
                        case PluOptIdx.LINK_PLU_CODE:
                            TempBuf.DataUnit[setListIdx].PluLinkCode = Convert.ToUInt64(View.dgvOption[1, (int)PluOptIdx.LINK_PLU_CODE].Value);
                            break;
                        case PluOptIdx.QUANTITY1:
                            // Quantities also have "." removed before conversion to a 16-bit
                            // unsigned value. A result above 65535 throws an OverflowException,
                            // which the catch reports.
                            TempBuf.DataUnit[setListIdx].Quantity1 = Convert.ToUInt16(View.dgvOption[1, (int)PluOptIdx.QUANTITY1].Value.ToString().Replace(".", ""));
                            break;
                        case PluOptIdx.QUANTITY2:
                            TempBuf.DataUnit[setListIdx].Quantity2 = Convert.ToUInt16(View.dgvOption[1, (int)PluOptIdx.QUANTITY2].Value.ToString().Replace(".", ""));
                            break;
                        case PluOptIdx.MINIMUM_STOCK:
                            // Minimum stock gets the same "." removal and is stored as a 32-bit
                            // unsigned value.
                            TempBuf.DataUnit[setListIdx].MinimunStock = Convert.ToUInt32(View.dgvOption[1, (int)PluOptIdx.MINIMUM_STOCK].Value.ToString().Replace(".", ""));
                            break;
                    }

                    // The list's first three columns reuse CODE, DESCRIPTION and PRICE1 (0, 1 and
                    // 2) as column numbers, and column 3 gets the row's position.
                    View.dgvList[(int)PluOptIdx.CODE, setListIdx].Value = TempBuf.DataUnit[setListIdx].PluCode;
                    View.dgvList[(int)PluOptIdx.DESCRIPTION, setListIdx].Value = TempBuf.DataUnit[setListIdx].Description;
                    View.dgvList[(int)PluOptIdx.PRICE1, setListIdx].Value = TempBuf.DataUnit[setListIdx].Price1;
                    View.dgvList[3, setListIdx].Value = setListIdx;
                }
                // Set even when no list row is selected. A conversion error skips this line, while
                // any rows handled before the error are already changed in TempBuf.
                valueChanged = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Stores TempBuf through SaveData on a BackgroundWorker, with the form disabled and the
        /// wait dialog shown. The grids are not rebuilt afterwards.
        /// </summary>
        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Replaces the register's stored PLUs with the buffer. Deleting first means the table ends
        /// with exactly the buffer's units, and removed PLUs are gone. TempBuf is then reloaded
        /// from storage so it matches what was written. valueChanged is cleared only after all
        /// three steps succeed.
        /// </summary>
        void SaveData()
        {
            PluM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);   // 지우고
            PluM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);  // 다시 인서트.
            TempBuf = PluM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
            valueChanged = false;
        }
        /// <summary>
        /// Worker thread. Exceptions from SaveData are not caught and reach the completion handler
        /// as e.Error.
        /// </summary>
        void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }
        /// <summary>
        /// UI thread. Re-enables the form and closes the wait dialog with either the error text or
        /// the saved message.
        /// </summary>
        void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region Up/Down

        /// <summary>
        /// Accumulated text of one transfer. It is reset to empty at the start of UpDownData, and
        /// each CommResult message is then appended followed by \r\n.
        /// </summary>
        public string commResult { get; set; }
        
        public event GetCommResult CommResult;
        /// <summary>
        /// Guards the appends to commResult in GetCommResult.
        /// </summary>
        private readonly object lockThis = new object();
        /// <summary>
        /// Handler for CommResult. It appends under lockThis, so messages raised from the worker
        /// thread are added one at a time.
        /// </summary>
        private void GetCommResult(string s)
        {
            lock (this.lockThis)
            {
                commResult += s + "\r\n";
            }
        }

        /// <summary>
        /// Starts a transfer in the direction chosen on the view. Only a download with unsaved
        /// edits asks the user. A Yes answer runs SaveData before the transfer; a No answer, an
        /// upload, or no edits run the transfer alone. Both paths share the completion handler,
        /// which reloads the form on success.
        /// </summary>
        public void UpDown()
        {
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && valueChanged && MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                BackgroundWorker upDownThread = new BackgroundWorker();
                upDownThread.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                upDownThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                upDownThread.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker upDownThread = new BackgroundWorker();
                upDownThread.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                upDownThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                upDownThread.RunWorkerAsync();
            }
        }
        /// <summary>
        /// SaveData runs before UpDownData on the same worker thread, so the buffer is stored
        /// before the transfer starts. An exception in SaveData skips the transfer and surfaces as
        /// e.Error.
        /// </summary>
        void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        /// <summary>
        /// Opens a serial connection when CommType is "SERIAL"; otherwise it opens a network one
        /// from the IP and MAC address with AcceptServer.password. It then runs PluM.PgmUpDown in
        /// the view's direction. Success raises one uploaded or downloaded message, and an
        /// exception raises its message instead, so failures usually reach the caller through
        /// commResult rather than e.Error.
        /// </summary>
        private void UpDownData()
        {
            CommC comm = null;
            // Reset so the completion check sees only this transfer's messages.
            commResult = string.Empty;
            try
            {
                if (SelectedEcr.CommType == "SERIAL")
                {
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
                }

                PluM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception ex)
            {
                CommResult(ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here. The empty catch also absorbs the
                // exception from calling Dispose on a null comm when the CommC constructor failed.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// UpDownData catches its own exceptions, so e.Error stays null here unless the CommResult
        /// handler itself fails.
        /// </summary>
        void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Success requires commResult to be exactly one uploaded or downloaded message plus \r\n.
        /// Any exception text, or a second message, counts as an error. For example, the downloaded
        /// message followed by \r\n gives an information dialog and LoadForm reloads the grids,
        /// while an exception message gives an error dialog showing that text.
        /// </summary>
        void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else if (commResult == DescList.MSG_UPLOADED + "\r\n" || commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);

                LoadForm();
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Get Option
        public int DecimalPlace { get; set; }
        /// <summary>
        /// Reads the number of decimal places from the register's options, falling back to 2 when
        /// no options are stored. The value is the OPT_SYSTEM column of option edit code 6, cast to
        /// int.
        /// </summary>
        public int GetDecimalPlace()
        {
            int PgmEditCode = 6;
            int decimalPlace = 2;

            System.Data.DataTable tmpTable = Program.OptionsM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            if (tmpTable.Rows.Count > 0)
            {
                decimalPlace = (int)Program.OptionsM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, PgmEditCode, Program.OptionsM.OptionsColumns.OPT_SYSTEM);
            }

            return decimalPlace;
        }
        #endregion

        #endregion


        
    }
}
