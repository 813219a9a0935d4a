/*
 * Drives a copy dialog that copies chosen fields from one record onto many records of one
 * register, for three kinds of record: PLU items, clerks and groups. Each constructor binds the
 * shared view and the selected register, and the matching Load method fills three grids: a source
 * list, a target list and an option list, each with a tick column and a read-only label column.
 * The target and option lists get a header tick box that sets every row at once. The Paste method
 * walks the ticked target rows, loads each record by its row index, applies every ticked option
 * through the matching Copy...Data method, which reads the ticked source row, and writes the
 * record back. Grid row positions double as record indexes and as option enum values, so row order
 * is what links the grids to the data.
 */
using Common.EcrData.Program;
using Common.Library;
using System;
using Main.Resources.Language;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>
    /// One instance serves one record kind at a time, but the view's three grids are shared, so
    /// loading another kind rebinds them and drops every earlier tick.
    /// </summary>
    public class CopyC
    {
        /// <summary>
        /// The clerk option grid lists these in declaration order, and PasteClerk casts a row index
        /// straight back to this enum, so the members must keep their implicit values 0, 1 and 2 in
        /// this order.
        /// </summary>
        public enum ClerkOptions
        {
            DESCRIPTION,
            CODE,
            STATUS
        }
        /// <summary>
        /// Row 0 of the group option grid is DESCRIPTION and row 1 is STATUS, because PasteGroup
        /// casts the row index back to this enum.
        /// </summary>
        public enum GroupOptions
        {
            DESCRIPTION,
            STATUS
        }
        /// <summary>
        /// PastePlu casts option row j straight back to PluOptions, so with implicit values CODE is
        /// row 0, PRICE1 is row 10 and STATUS is row 12. Adding or reordering members changes which
        /// field a ticked row copies.
        /// </summary>
        public enum PluOptions
        {
            CODE,
            DESCRIPTION,
            GROUP1,
            GROUP2,
            GROUP3,
            LINK_CODE,
            MINIMUM_STOCK,
            QUANTITY1,
            QUANTITY2,
            LAST_SOLD_DATE,
            PRICE1,
            PRICE2,
            STATUS,
        }
        /// <summary>
        /// Supplies the label shown beside each PLU option row, and every PluOptions member has an
        /// entry. A missing entry would show an empty label, since TryGetValue sets its out value
        /// to null when the key is absent.
        /// </summary>
        public static Dictionary<PluOptions, string> PLUOPTLIST = new Dictionary<PluOptions, string>
        {
            {PluOptions.CODE, DescList.CODE},
            {PluOptions.DESCRIPTION, DescList.DESCRIPTION},
            {PluOptions.GROUP1, DescList.GROUP1},
            {PluOptions.GROUP2, DescList.GROUP2},
            {PluOptions.GROUP3, DescList.GROUP3},
            {PluOptions.LINK_CODE, DescList.LINK_PLU_CODE},
            {PluOptions.MINIMUM_STOCK, DescList.MINIMUM_STOCK},
            {PluOptions.QUANTITY1, DescList.QUANTITY1},
            {PluOptions.QUANTITY2, DescList.QUANTITY2},
            {PluOptions.LAST_SOLD_DATE, DescList.LAST_SOLD_DATE},
            {PluOptions.PRICE1, DescList.PRICE1},
            {PluOptions.PRICE2, DescList.PRICE2},
            {PluOptions.STATUS, DescList.STATUS},
        };
        /// <summary>
        /// The lookup is by key, so listing CODE first here does not change the row order, which
        /// comes from the enum.
        /// </summary>
        public static Dictionary<ClerkOptions, string> CLKOPTLIST = new Dictionary<ClerkOptions, string>()
        {
            {ClerkOptions.CODE, DescList.CODE},
            {ClerkOptions.DESCRIPTION, DescList.DESCRIPTION},
            {ClerkOptions.STATUS, DescList.STATUS},
        };

        /// <summary>
        /// Labels for the two group option rows.
        /// </summary>
        public static Dictionary<GroupOptions, string> GRPOPTLIST = new Dictionary<GroupOptions, string>()
        {
            {GroupOptions.DESCRIPTION, DescList.DESCRIPTION},
            {GroupOptions.STATUS, DescList.STATUS},
        };

        /// <summary>
        /// StoreId and RegId from this register scope every list, read and write below.
        /// </summary>
        private MainForm.EcrInfo SelectedEcr = null;

        #region fields
        /// <summary>
        /// Holds dgvFrom, dgvTo and dgvOption, which all three modes reuse.
        /// </summary>
        private CopyV View;
        private PluV plu;
        private ClerkV clk;
        private GroupV grp;
        #endregion
        #region PLU
        /// <summary>
        /// PLU mode. LoadPlu fills the grids that PastePlu later reads.
        /// </summary>
        public CopyC(CopyV _view, EcrInfo _selectedEcr, PluV _plu)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            plu = _plu;
        }

        /// <summary>
        /// Each call rebinds one grid from fresh data, so reloading clears every tick in all three
        /// lists.
        /// </summary>
        public void LoadPlu()
        {
            this.UpdateDgvPluFromList();
            this.UpdateDgvPluToList();
            this.UpdateDgvPluOptionList();
        }

        /// <summary>
        /// Builds the source list with one row per PLU from SelectList, in that order, each with an
        /// unticked box and the PLU's DESC text. The DataTable rows are only placeholders that give
        /// the grid its row count, and the real cells and values are set afterwards. No select-all
        /// header is added here, matching CopyPluData, which uses a single source row.
        /// </summary>
        public void UpdateDgvPluFromList()
        {
            DataTable data = new DataTable();
            // The third argument 0 is passed as it stands. UpdateDgvPluToList repeats the same
            // call, so the two lists come from separate reads.
            DataTable pluItems = PluM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId, 0);
            data.Columns.Add(" ", typeof(object));     // ticks stay bool: Mono shows a "True" text unticked
            // No type is given, so this column defaults to string and holds the description text.
            data.Columns.Add("FROM " + DescList.PLU);

            for (int i = 0; i < pluItems.Rows.Count; i++)
            {
                // Placeholder rows whose content is overwritten cell by cell below.
                data.Rows.Add("");
            }

            // Binding must come before the column settings below, because Columns[0] and
            // Columns[1] are generated from the table's two columns.
            View.dgvFrom.DataSource = data;
            // Set width
            View.dgvFrom.Columns[0].Width = 30;
            View.dgvFrom.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvFrom.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvFrom.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvFrom.Columns[1].ReadOnly = true;


            // Replaces both cells of each row with new cell objects: column 0 becomes a centred
            // checkbox starting at false, and column 1 becomes a text cell holding the DESC field
            // of PLU row i.
            for (int i = 0; i < pluItems.Rows.Count; i++)
            {
                DataRow row = pluItems.Rows[i];
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvFrom[j, i] = cell;
                        View.dgvFrom[j, i].Value = false;
                    }
                    else
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvFrom[j, i] = cell;
                        View.dgvFrom[j, i].Value = row["DESC"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Built like the source list, except that the tick column header is replaced with a
        /// DatagridViewCheckBoxHeaderCell whose click ticks or unticks every target row.
        /// </summary>
        public void UpdateDgvPluToList()
        {
            DataTable data = new DataTable();
            DataTable pluItems = PluM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId, 0);
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("TO " + DescList.PLU);

            for (int i = 0; i < pluItems.Rows.Count; i++)
            {
                data.Rows.Add("");
            }

            DatagridViewCheckBoxHeaderCell headerCell = new DatagridViewCheckBoxHeaderCell();
            // The handler is attached before the header cell is placed on the column. The
            // placement has to follow the DataSource line, because that line creates the column.
            headerCell.OnCheckBoxClicked += pluToHeader_OnCheckBoxClicked;
            View.dgvTo.DataSource = data;

            View.dgvTo.Columns[0].HeaderCell = headerCell;
            // Set width
            View.dgvTo.Columns[0].Width = 30;
            View.dgvTo.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvTo.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvTo.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvTo.Columns[1].ReadOnly = true;

            

            for (int i = 0; i < pluItems.Rows.Count; i++)
            {
                DataRow row = pluItems.Rows[i];
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvTo[j, i] = cell;
                        View.dgvTo[j, i].Value = false;
                    }
                    else
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvTo[j, i] = cell;
                        View.dgvTo[j, i].Value = row["DESC"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Receives the clicked column and its new state from the target header. The first
        /// RefreshEdit discards any edit in progress in the current cell, so a stale value cannot
        /// be committed over the new one. The second makes an open editor show the new value.
        /// Read-only cells keep their value.
        /// </summary>
        public void pluToHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvTo.RefreshEdit();

            foreach (DataGridViewRow row in View.dgvTo.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }

            View.dgvTo.RefreshEdit();
        }

        /// <summary>
        /// Builds one row per PluOptions member in Enum.GetValues order, which is ascending by
        /// value, so row j holds option j and shows its PLUOPTLIST label.
        /// </summary>
        public void UpdateDgvPluOptionList()
        {
            DataTable data = new DataTable();
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("OPTIONS TO BE COPIED");

            var opts = Enum.GetValues(typeof(PluOptions));

            for (int i = 0; i < opts.Length; i++)
            {
                data.Rows.Add("");
            }

            DatagridViewCheckBoxHeaderCell headerCell = new DatagridViewCheckBoxHeaderCell();
            headerCell.OnCheckBoxClicked += pluOptHeader_OnCheckBoxClicked;
            

            View.dgvOption.DataSource = data;
            View.dgvOption.Columns[0].HeaderCell = headerCell;
            // Set width
            View.dgvOption.Columns[0].Width = 30;
            View.dgvOption.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvOption.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvOption.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvOption.Columns[1].ReadOnly = true;

            // Reused for every row. TryGetValue overwrites it on each lookup, so one row's label
            // never carries over to the next.
            string Desc = String.Empty;
            for (int i = 0; i < opts.Length; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvOption[j, i] = cell;
                        View.dgvOption[j, i].Value = false;
                    }
                    else
                    {
                        var opt = (PluOptions)opts.GetValue(i);
                        PLUOPTLIST.TryGetValue(opt, out Desc);
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvOption[j, i] = cell;
                        View.dgvOption[j, i].Value = Desc;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the option grid the same select-all behaviour as the target header.
        /// </summary>
        public void pluOptHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvOption.RefreshEdit();

            foreach (DataGridViewRow row in View.dgvOption.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }

            View.dgvOption.RefreshEdit();
        }

        /// <summary>
        /// For each ticked target row i, reads PLU i, applies every ticked option row j as
        /// (PluOptions)j, then writes the record back at index i. Example: with targets 2 and 5 and
        /// options 1 and 10 ticked, it makes two reads, copies DESCRIPTION and PRICE1 onto each
        /// target, and makes two UpdateData calls, for indexes 2 and 5. Unticked targets are
        /// neither read nor written.
        /// </summary>
        public void PastePlu()
        {

            for(int i=0;i< View.dgvTo.Rows.Count; i++)
            {
                // The cell holds a bool, and Convert.ToBoolean treats a null value as false.
                if(Convert.ToBoolean(View.dgvTo[0, i].Value))
                {
                    var toPlu = PluM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);

                    for(int j=0;j< View.dgvOption.Rows.Count; j++)
                    {
                        if(Convert.ToBoolean(View.dgvOption[0, j].Value))
                        {
                            // This cast is correct only while option rows stay in enum value
                            // order.
                            CopyPluData(toPlu, (PluOptions)j);
                        }
                    }

                    // Runs for every ticked target, even when no option row is ticked, in which
                    // case no field is changed before the write.
                    PluM.UpdateData(toPlu, SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }
            }
        }

        /// <summary>
        /// Finds the source by scanning every From row. When several rows are ticked the last one
        /// wins, and when none is ticked fromPlu stays null. The source is read again for each
        /// option on each target, so pasting three options onto four targets reads it twelve times.
        /// </summary>
        public void CopyPluData(Plu _toPlu, PluOptions _option)
        {
            Plu fromPlu = null;
            for (int i = 0; i < View.dgvFrom.Rows.Count; i++)
            {
                if (Convert.ToBoolean(View.dgvFrom[0, i].Value))
                {
                    fromPlu = PluM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }
            }

            switch (_option)
            {
                case PluOptions.CODE:
                    _toPlu.PluCode = fromPlu.PluCode;
                    break;
                case PluOptions.DESCRIPTION:
                    _toPlu.Description = fromPlu.Description;
                    break;
                case PluOptions.GROUP1:
                    // Group slots are copied slot for slot: source slot 1 goes to target slot 1,
                    // and the same for slots 2 and 3.
                    _toPlu.SetGroup(1, fromPlu.GetGroup(1));
                    break;
                case PluOptions.GROUP2:
                    _toPlu.SetGroup(2, fromPlu.GetGroup(2));
                    break;
                case PluOptions.GROUP3:
                    _toPlu.SetGroup(3, fromPlu.GetGroup(3));
                    break;
                case PluOptions.LINK_CODE:
                    _toPlu.PluLinkCode = fromPlu.PluLinkCode;
                    break;
                case PluOptions.MINIMUM_STOCK:
                    _toPlu.MinimunStock = fromPlu.MinimunStock;
                    break;
                case PluOptions.QUANTITY1:
                    _toPlu.Quantity1 = fromPlu.Quantity1;
                    break;
                case PluOptions.QUANTITY2:
                    _toPlu.Quantity2 = fromPlu.Quantity2;
                    break;
                case PluOptions.PRICE1:
                    _toPlu.Price1 = fromPlu.Price1;
                    break;
                case PluOptions.PRICE2:
                    _toPlu.Price2 = fromPlu.Price2;
                    break;
                // Copies every value of Plu.Status one at a time through GetStatus and SetStatus,
                // so the whole set of status flags moves together, with no per-flag choice.
                case PluOptions.STATUS:
                    var vals = Enum.GetValues(typeof(Plu.Status));
                    for (int i = 0; i < vals.Length; i++)
                    {
                        var p = (Plu.Status)vals.GetValue(i);
                        _toPlu.SetStatus(p, fromPlu.GetStatus(p));
                    }
                    break;
                // LAST_SOLD_DATE is offered as option row 9 but shares the empty default branch,
                // so ticking it changes nothing.
                case PluOptions.LAST_SOLD_DATE:
                default:
                    break;
            }
        }
        #endregion
        #region Clerk
        /// <summary>
        /// Clerk mode uses the same three grids and the same flow as PLU mode, with ClerkM in place
        /// of PluM.
        /// </summary>
        public CopyC(CopyV _view, EcrInfo _selectedEcr, ClerkV _clk)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            clk = _clk;
        }

        /// <summary>
        /// Reloading rebinds all three grids and clears every tick.
        /// </summary>
        public void LoadClerk()
        {
            this.UpdateDgvClerkFromList();
            this.UpdateDgvClerkToList();
            this.UpdateDgvClerkOptionList();
        }

        /// <summary>
        /// Unlike the PLU list, ClerkM.SelectList takes only the store and register. Rows keep
        /// SelectList order because PasteClerk uses the row index as the clerk index.
        /// </summary>
        public void UpdateDgvClerkFromList()
        {
            DataTable data = new DataTable();
            DataTable clkItems = ClerkM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("FROM " + DescList.CLERK);

            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                data.Rows.Add("");
            }

            View.dgvFrom.DataSource = data;
            // Set width
            View.dgvFrom.Columns[0].Width = 30;
            View.dgvFrom.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvFrom.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvFrom.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvFrom.Columns[1].ReadOnly = true;


            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                DataRow row = clkItems.Rows[i];
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvFrom[j, i] = cell;
                        View.dgvFrom[j, i].Value = false;
                    }
                    else
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvFrom[j, i] = cell;
                        // Shows the clerk's DESC field, the only column read from the list.
                        View.dgvFrom[j, i].Value = row["DESC"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Target list for clerks. Its header tick box is wired to clkToHeader_OnCheckBoxClicked.
        /// </summary>
        public void UpdateDgvClerkToList()
        {
            DataTable data = new DataTable();
            DataTable clkItems = ClerkM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("TO " + DescList.CLERK);

            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                data.Rows.Add("");
            }

            DatagridViewCheckBoxHeaderCell headerCell = new DatagridViewCheckBoxHeaderCell();
            headerCell.OnCheckBoxClicked += clkToHeader_OnCheckBoxClicked;
            View.dgvTo.DataSource = data;

            View.dgvTo.Columns[0].HeaderCell = headerCell;
            // Set width
            View.dgvTo.Columns[0].Width = 30;
            View.dgvTo.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvTo.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvTo.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvTo.Columns[1].ReadOnly = true;



            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                DataRow row = clkItems.Rows[i];
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvTo[j, i] = cell;
                        View.dgvTo[j, i].Value = false;
                    }
                    else
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvTo[j, i] = cell;
                        View.dgvTo[j, i].Value = row["DESC"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Ticks or unticks every editable target row. The RefreshEdit calls on both sides keep an
        /// open cell edit from overriding the new state.
        /// </summary>
        public void clkToHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvTo.RefreshEdit();

            foreach (DataGridViewRow row in View.dgvTo.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }

            View.dgvTo.RefreshEdit();
        }

        /// <summary>
        /// Rows follow ClerkOptions order DESCRIPTION, CODE, STATUS, so row 1 is CODE even though
        /// CLKOPTLIST lists CODE first.
        /// </summary>
        public void UpdateDgvClerkOptionList()
        {
            DataTable data = new DataTable();
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("OPTIONS TO BE COPIED");

            var opts = Enum.GetValues(typeof(ClerkOptions));

            for (int i = 0; i < opts.Length; i++)
            {
                data.Rows.Add("");
            }

            DatagridViewCheckBoxHeaderCell headerCell = new DatagridViewCheckBoxHeaderCell();
            headerCell.OnCheckBoxClicked += clkOptHeader_OnCheckBoxClicked;


            View.dgvOption.DataSource = data;
            View.dgvOption.Columns[0].HeaderCell = headerCell;

            View.dgvOption.Columns[0].Width = 30;
            View.dgvOption.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvOption.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvOption.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvOption.Columns[1].ReadOnly = true;

            string Desc = String.Empty;

            for (int i = 0; i < opts.Length; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvOption[j, i] = cell;
                        View.dgvOption[j, i].Value = false;
                    }
                    else
                    {
                        var opt = (ClerkOptions)opts.GetValue(i);
                        CLKOPTLIST.TryGetValue(opt, out Desc);
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvOption[j, i] = cell;
                        View.dgvOption[j, i].Value = Desc;
                    }
                }
            }
        }

        /// <summary>
        /// Select-all for the clerk option grid, working the same way as the target header.
        /// </summary>
        public void clkOptHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {

            View.dgvOption.RefreshEdit();

            foreach (DataGridViewRow row in View.dgvOption.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }

            View.dgvOption.RefreshEdit();
        }

        /// <summary>
        /// Example: ticking option rows 0 and 2 copies the description and every status flag onto
        /// each ticked clerk, then saves each clerk at its own row index.
        /// </summary>
        public void PasteClerk()
        {

            for (int i = 0; i < View.dgvTo.Rows.Count; i++)
            {
                if (Convert.ToBoolean(View.dgvTo[0, i].Value))
                {
                    var toClk = ClerkM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);

                    for (int j = 0; j < View.dgvOption.Rows.Count; j++)
                    {
                        if (Convert.ToBoolean(View.dgvOption[0, j].Value))
                        {
                            // Row index j maps to ClerkOptions value j.
                            CopyClerkData(toClk, (ClerkOptions)j);
                        }
                    }

                    ClerkM.UpdateData(toClk, SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }
            }
        }

        /// <summary>
        /// As in CopyPluData, the last ticked source row wins, fromClk stays null when none is
        /// ticked, and the source is re-read on every call.
        /// </summary>
        public void CopyClerkData(Clerk _toClk, ClerkOptions _option)
        {
            Clerk fromClk = null;
            for (int i = 0; i < View.dgvFrom.Rows.Count; i++)
            {
                if (Convert.ToBoolean(View.dgvFrom[0, i].Value))
                {
                    fromClk = ClerkM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }
            }

            switch (_option)
            {
                case ClerkOptions.DESCRIPTION:
                    _toClk.Description = fromClk.Description;
                    break;
                case ClerkOptions.CODE:
                    _toClk.Code = fromClk.Code;
                    break;
                // Carries every Clerk.Status value across, one SetStatus call per value.
                case ClerkOptions.STATUS:
                    var vals = Enum.GetValues(typeof(Clerk.Status));
                    for (int i = 0; i < vals.Length; i++)
                    {
                        var p = (Clerk.Status)vals.GetValue(i);
                        _toClk.SetStatus(p, fromClk.GetStatus(p));
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Group
        /// <summary>
        /// Group mode uses the same grids and flow, with GroupM as the data source.
        /// </summary>
        public CopyC(CopyV _view, EcrInfo _selectedEcr, GroupV _grp)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            grp = _grp;
        }

        /// <summary>
        /// Reloading rebinds all three grids and clears every tick.
        /// </summary>
        public void LoadGroup()
        {
            this.UpdateDgvGroupFromList();
            this.UpdateDgvGroupToList();
            this.UpdateDgvGroupOptionList();
        }

        /// <summary>
        /// Source list of groups, built row for row in GroupM.SelectList order, like the PLU and
        /// clerk source lists.
        /// </summary>
        public void UpdateDgvGroupFromList()
        {
            DataTable data = new DataTable();
            DataTable clkItems = GroupM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("FROM " + DescList.GROUP);

            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                data.Rows.Add("");
            }

            View.dgvFrom.DataSource = data;
            // Set width
            View.dgvFrom.Columns[0].Width = 30;
            View.dgvFrom.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvFrom.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvFrom.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvFrom.Columns[1].ReadOnly = true;


            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                DataRow row = clkItems.Rows[i];
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvFrom[j, i] = cell;
                        View.dgvFrom[j, i].Value = false;
                    }
                    else
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvFrom[j, i] = cell;
                        View.dgvFrom[j, i].Value = row["DESC"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Target list for groups, with a header tick box wired to grpToHeader_OnCheckBoxClicked.
        /// </summary>
        public void UpdateDgvGroupToList()
        {
            DataTable data = new DataTable();
            DataTable clkItems = GroupM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("TO " + DescList.GROUP);

            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                data.Rows.Add("");
            }

            DatagridViewCheckBoxHeaderCell headerCell = new DatagridViewCheckBoxHeaderCell();
            headerCell.OnCheckBoxClicked += grpToHeader_OnCheckBoxClicked;
            View.dgvTo.DataSource = data;

            View.dgvTo.Columns[0].HeaderCell = headerCell;
            // Set width
            View.dgvTo.Columns[0].Width = 30;
            View.dgvTo.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvTo.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvTo.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvTo.Columns[1].ReadOnly = true;



            for (int i = 0; i < clkItems.Rows.Count; i++)
            {
                DataRow row = clkItems.Rows[i];
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvTo[j, i] = cell;
                        View.dgvTo[j, i].Value = false;
                    }
                    else
                    {
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvTo[j, i] = cell;
                        View.dgvTo[j, i].Value = row["DESC"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Sets every editable target row to the header's state, with RefreshEdit on both sides so
        /// an open edit does not override it.
        /// </summary>
        public void grpToHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvTo.RefreshEdit();

            foreach (DataGridViewRow row in View.dgvTo.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }

            View.dgvTo.RefreshEdit();
        }

        /// <summary>
        /// Two rows: row 0 is DESCRIPTION and row 1 is STATUS, labelled from GRPOPTLIST.
        /// </summary>
        public void UpdateDgvGroupOptionList()
        {
            DataTable data = new DataTable();
            data.Columns.Add(" ", typeof(object));
            data.Columns.Add("OPTIONS TO BE COPIED");

            var opts = Enum.GetValues(typeof(GroupOptions));

            for (int i = 0; i < opts.Length; i++)
            {
                data.Rows.Add("");
            }

            DatagridViewCheckBoxHeaderCell headerCell = new DatagridViewCheckBoxHeaderCell();
            headerCell.OnCheckBoxClicked += grpOptHeader_OnCheckBoxClicked;


            View.dgvOption.DataSource = data;
            View.dgvOption.Columns[0].HeaderCell = headerCell;

            View.dgvOption.Columns[0].Width = 30;
            View.dgvOption.Columns[1].Width = 240;
            //Set sorting mode
            View.dgvOption.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            View.dgvOption.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            //Re-Set read-only for the cells
            View.dgvOption.Columns[1].ReadOnly = true;

            string Desc = String.Empty;

            for (int i = 0; i < opts.Length; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                        cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        View.dgvOption[j, i] = cell;
                        View.dgvOption[j, i].Value = false;
                    }
                    else
                    {
                        var opt = (GroupOptions)opts.GetValue(i);
                        GRPOPTLIST.TryGetValue(opt, out Desc);
                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        View.dgvOption[j, i] = cell;
                        View.dgvOption[j, i].Value = Desc;
                    }
                }
            }
        }

        /// <summary>
        /// Select-all for the group option grid.
        /// </summary>
        public void grpOptHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {

            View.dgvOption.RefreshEdit();

            foreach (DataGridViewRow row in View.dgvOption.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                    row.Cells[columnIndex].Value = state;
            }

            View.dgvOption.RefreshEdit();
        }

        /// <summary>
        /// Reads each ticked group by its row index, applies the ticked options, and writes it back
        /// at the same index.
        /// </summary>
        public void PasteGroup()
        {

            for (int i = 0; i < View.dgvTo.Rows.Count; i++)
            {
                if (Convert.ToBoolean(View.dgvTo[0, i].Value))
                {
                    var toGrp = GroupM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);

                    for (int j = 0; j < View.dgvOption.Rows.Count; j++)
                    {
                        if (Convert.ToBoolean(View.dgvOption[0, j].Value))
                        {
                            CopyGroupData(toGrp, (GroupOptions)j);
                        }
                    }

                    GroupM.UpdateData(toGrp, SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }
            }
        }

        /// <summary>
        /// Groups offer only description and status. As with the other kinds, the last ticked
        /// source row wins and is re-read on each call.
        /// </summary>
        public void CopyGroupData(Group _toGrp, GroupOptions _option)
        {
            Group fromGrp = null;
            for (int i = 0; i < View.dgvFrom.Rows.Count; i++)
            {
                if (Convert.ToBoolean(View.dgvFrom[0, i].Value))
                {
                    fromGrp = GroupM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }
            }

            switch (_option)
            {
                case GroupOptions.DESCRIPTION:
                    _toGrp.Description = fromGrp.Description;
                    break;
                // Copies each Group.Status value across one at a time, so all status flags move
                // together.
                case GroupOptions.STATUS:
                    var vals = Enum.GetValues(typeof(Group.Status));
                    for (int i = 0; i < vals.Length; i++)
                    {
                        var p = (Group.Status)vals.GetValue(i);
                        _toGrp.SetStatus(p, fromGrp.GetStatus(p));
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
