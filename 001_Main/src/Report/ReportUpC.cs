/*
 * Builds and drives a report-collection screen: one grid lists every report command with a check
 * box and an X/Z type choice, and a second grid lists the store's registers with a check box, a
 * connection icon, the port or IP address and the register name. PollingReport checks that both
 * grids have a selection, then runs a BackgroundWorker that starts one thread per checked
 * register. Each thread opens a serial or network connection and calls the matching ReportUp
 * method for each checked report row. Each thread reports through the CommResult delegate, and the
 * main form stays disabled until every thread has joined.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using Main.Communication;
using Main.AppLibrary;
using Main.MainForm;
using Main.Setting;
using Main.Properties;
using Main.Resources.Language;

using Common.Define;
using Common.Library;

using RptCmdList = Common.Define.ConstDefine.RptCmdList;
using RptType = Common.Define.ConstDefine.RptType;

namespace Main.Report
{
    public class ReportUpC
    {
        //-- comm result delegate
        private GetCommResult commResult;
        /// <summary>
        /// Add and remove use a lock-free retry loop: read the current delegate, build the combined
        /// one, and swap it in with CompareExchange only if the field still holds what was read. If
        /// another thread changed the field in between, the returned value differs and the loop
        /// retries with the newer delegate, so no handler is lost.
        /// </summary>
        public event GetCommResult CommResult
        {
            add
            {
                GetCommResult eh2;
                GetCommResult eh = commResult;
                do
                {
                    eh2 = eh;
                    GetCommResult eh3 = (GetCommResult)Delegate.Combine(eh2, value);
                    eh = System.Threading.Interlocked.CompareExchange<GetCommResult>(ref commResult, eh3, eh2);
                } while (eh != eh2);

            }
            remove
            {
                GetCommResult eh2;
                GetCommResult eh = commResult;
                do
                {
                    eh2 = eh;
                    GetCommResult eh3 = (GetCommResult)Delegate.Remove(eh2, value);
                    eh = System.Threading.Interlocked.CompareExchange<GetCommResult>(ref commResult, eh3, eh2);
                } while (eh != eh2);
            }
        }
        //-- comm result delegate

        // column index of report datagridview
        public static int RPTCOL_CHKBOX = 0;
        /// <summary>
        /// Indices into the report grid: the check box, the description text and the X/Z type combo
        /// box.
        /// </summary>
        public static int RPTCOL_LIST = 1;
        public static int RPTCOL_TYPE = 2;
        public static int RPTCOL_MAX = 3;
        //
        // column index of option datagridview
        public static int REGCOL_CHKBOX = 0;
        /// <summary>
        /// These indices describe the register grid after UpdateRegisterList inserts the image
        /// column at index 1. Before that insertion the grid has only three columns (check box,
        /// port, name), so code running then uses the literal indices 0 to 2 instead.
        /// </summary>
        public static int REGCOL_COMMIMG = 1;
        public static int REGCOL_COMMPORT = 2;
        public static int REGCOL_REGNAME = 3;
        public static int REGCOL_MAX = 4;
        //

        public static Dictionary<RptCmdList, string> RPTCMDLIST = new Dictionary<RptCmdList, string>()
        {
            {RptCmdList.Financial, DescList.FINANCIAL},
            {RptCmdList.Time, DescList.TIME},
            {RptCmdList.Plu, DescList.PLU},
            {RptCmdList.Clerk, DescList.CLERK},
            {RptCmdList.Group, DescList.GROUP},
            {RptCmdList.DayReport, DescList.DAY},
            {RptCmdList.StockReport, DescList.STOCK},
            {RptCmdList.TrainingFinancial, DescList.TRAIN_FINANCIAL},
            {RptCmdList.MixMatch, DescList.MIX_AND_MATCH},
            {RptCmdList.MinimumStock, DescList.MINIMUM_STOCK},
            {RptCmdList.BestByValue, DescList.BEST_PLU_SALE},
            {RptCmdList.BestByQuantity, DescList.BEST_PLU_QTY},
            {RptCmdList.WorstByValue, DescList.WORST_PLU_SALE},
            {RptCmdList.WorstByQuantity, DescList.WORST_PLU_QTY},
            {RptCmdList.ElectronicJournal, DescList.EJ},
            {RptCmdList.OpenTable, DescList.OPEN_TABLE},
            {RptCmdList.VoidTransaction, DescList.VOID}
        };

        /// <summary>
        /// Header check boxes whose click sets every editable check box in column 0 of their grid;
        /// the constructor wires their click events.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell rptHeader = new DatagridViewCheckBoxHeaderCell();
        public DatagridViewCheckBoxHeaderCell regHeader = new DatagridViewCheckBoxHeaderCell();

        private ReportUpV View;
        private EcrInfo SelectedEcr;

        /// <summary>
        /// The view owns both grids and the main form, and the selected register supplies the store
        /// id and the default register name that every lookup here uses.
        /// </summary>
        public ReportUpC(ReportUpV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            rptHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(rptHeader_OnCheckBoxClicked);
            regHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(regHeader_OnCheckBoxClicked);
        }

        #region UpdateReportList 리포트 리스트 업데이트
        /// <summary>
        /// Rebuilds the report grid with one row per RptCmdList value. Each row gets an unchecked
        /// box, the description from RPTCMDLIST and a combo box of the report types allowed for
        /// that command.
        /// </summary>
        public void UpdateReportList()
        {
            try
            {
                //-- reset datagrid
                DataTable tbl = new DataTable();
                tbl.Columns.Add(" ", typeof(object));     // keeps the check box values bool (Mono shows a "True" string unchecked)
                tbl.Columns.Add(DescList.REPORT_LIST);
                tbl.Columns.Add(DescList.TYPE);

                // The row count comes from the enum itself, so adding a value to RptCmdList adds a
                // grid row without other changes here.
                Array reportArray = Enum.GetValues(typeof(RptCmdList));
                for (int i = 0; i < reportArray.Length; i++)
                {
                    // The rows only reserve space; every cell is replaced with a typed cell in the
                    // loop below.
                    tbl.Rows.Add("");
                }

                View.dgvList.DataSource = tbl;

                // dgv
                View.dgvList.Columns[RPTCOL_CHKBOX].Width = 20;
                View.dgvList.Columns[RPTCOL_LIST].Width = 250;
                View.dgvList.Columns[RPTCOL_TYPE].Width = 100;

                View.dgvList.Columns[RPTCOL_CHKBOX].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[RPTCOL_LIST].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[RPTCOL_TYPE].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[RPTCOL_LIST].ReadOnly = true;

                //-- fill in the grid with report data
                String reportDesc = string.Empty;
                for (int i = 0; i < reportArray.Length; i++)
                {
                    for (int j = 0; j < RPTCOL_MAX; j++)
                    {
                        //-- checkbox
                        if (j == RPTCOL_CHKBOX)
                        {
                            DataGridViewCheckBoxCell chk = new DataGridViewCheckBoxCell();
                            chk.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvList[RPTCOL_CHKBOX, i] = chk;
                            View.dgvList[RPTCOL_CHKBOX, i].Value = false;
                        }
                        //-- report description
                        else if (j == RPTCOL_LIST)
                        {
                            // The description comes from the enum value at position i; a value
                            // with no RPTCMDLIST entry leaves reportDesc null, so the cell shows
                            // blank.
                            RptCmdList cmdlist = (RptCmdList)reportArray.GetValue(i);
                            RPTCMDLIST.TryGetValue(cmdlist, out reportDesc);

                            DataGridViewTextBoxCell txt = new DataGridViewTextBoxCell();
                            View.dgvList[RPTCOL_LIST, i] = txt;
                            View.dgvList[RPTCOL_LIST, i].Value = reportDesc;
                        }
                        //-- report type
                        else
                        {
                            // This branch casts the row index itself to RptCmdList, while the
                            // description branch reads the value from reportArray.
                            View.dgvList[RPTCOL_TYPE, i] = GetCmbItem((RptCmdList)i);
                            RptCmdList cmdlist = (RptCmdList)i;
                            // The default must be one of the combo items. Every list built by
                            // GetCmbItem contains X1 except the DayReport list (X2, Z2), so
                            // DayReport defaults to X2 and every other report to X1.
                            if (cmdlist == RptCmdList.DayReport)
                            {
                                View.dgvList[RPTCOL_TYPE, i].Value = RptType.X2.ToString();
                            }
                            else
                            {
                                View.dgvList[RPTCOL_TYPE, i].Value = RptType.X1.ToString();
                            }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the grid is shown to the user with its stack trace
                // rather than thrown to the caller.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Handles a click on the report grid's header check box. RefreshEdit before the loop drops
        /// any pending edit in the current cell. RefreshEdit after it makes a cell still in edit
        /// mode show the new value instead of the old one.
        /// </summary>
        public void rptHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvList.RefreshEdit();
            foreach (DataGridViewRow dtgvr in View.dgvList.Rows)
            {
                if (!dtgvr.Cells[columnIndex].ReadOnly)
                    dtgvr.Cells[columnIndex].Value = state;
            }
            View.dgvList.RefreshEdit();
        }

        /// <summary>
        /// Returns a new combo cell listing the report types the given command accepts. The
        /// Best/Worst case uses a range test, so it depends on BestByValue through WorstByQuantity
        /// being contiguous in the enum. Example: BestByQuantity falls inside that range and gets
        /// X1 and X2. MinimumStock gets X1 only, and commands not named in any branch get all four
        /// types.
        /// </summary>
        public DataGridViewComboBoxCell GetCmbItem(RptCmdList _cmdList)
        {
            DataGridViewComboBoxCell chk = new DataGridViewComboBoxCell();

            if (_cmdList == RptCmdList.DayReport)
            {
                chk.Items.Add(RptType.X2.ToString());
                chk.Items.Add(RptType.Z2.ToString());
            }
            else if (_cmdList == RptCmdList.StockReport || _cmdList == RptCmdList.OpenTable)
            {
                chk.Items.Add(RptType.X1.ToString());
                chk.Items.Add(RptType.Z1.ToString());
            }
            else if (_cmdList >= RptCmdList.BestByValue && _cmdList <= RptCmdList.WorstByQuantity)
            {
                chk.Items.Add(RptType.X1.ToString());
                chk.Items.Add(RptType.X2.ToString());
            }
            else if (_cmdList == RptCmdList.MinimumStock || _cmdList == RptCmdList.ElectronicJournal)
            {
                chk.Items.Add(RptType.X1.ToString());
            }
            else
            {
                chk.Items.Add(RptType.X1.ToString());
                chk.Items.Add(RptType.X2.ToString());
                chk.Items.Add(RptType.Z1.ToString());
                chk.Items.Add(RptType.Z2.ToString());
            }

            return chk;
        }
        #endregion

        #region UpdateRegisterList 등록기 리스트 업데이트
        /// <summary>
        /// Fills the register grid from the store's register table. It sets three columns, fills
        /// check box, port and name cells, and then inserts the image column at index 1 so the
        /// REGCOL_* indices apply.
        /// </summary>
        public void UpdateRegisterList()
        {
            try
            {
                View.dgvOption.ColumnCount = 3;

                //-- register-related info
                DataTable regmdt = SetRegisterM.SelectTable(SelectedEcr.StoreId);
                // resetting the number of rows in advance
                // doing it later would cause datagridview to encounter cross-thread-calls 
                View.dgvOption.RowCount = regmdt.Rows.Count;

                //-- dgv options
                View.dgvOption.Columns[0].HeaderCell = regHeader;
                // Naming the columns after setting ColumnCount renames the generated columns
                // instead of adding new ones.
                View.dgvOption.Columns[0].Name = " ";
                View.dgvOption.Columns[1].Name = DescList.PORT;
                View.dgvOption.Columns[2].Name = DescList.REGISTER_NAME;

                View.dgvOption.Columns[0].Width = 20;
                View.dgvOption.Columns[1].Width = 100;
                View.dgvOption.Columns[2].Width = 200;

                View.dgvOption.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[1].ReadOnly = true;
                View.dgvOption.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[2].ReadOnly = true;

                //-- fill in the datasource
                for (int i = 0; i < View.dgvOption.RowCount; i++)
                {
                    for (int j = 0; j < View.dgvOption.ColumnCount; j++)
                    {
                        if (j == 0)
                        {
                            DataGridViewCheckBoxCell dgv = new DataGridViewCheckBoxCell();
                            dgv.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvOption[j, i] = dgv;
                            View.dgvOption[j, i].Value = false;
                        }
                        else if (j == 1)
                        {
                            DataGridViewTextBoxCell dgv = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i] = dgv;
                            // Serial registers show their COM port name and all others show their
                            // IP address. The image pass below relies on this: only port names
                            // begin with "COM".
                            if (regmdt.Rows[i]["COMM_TYPE"].ToString() == "SERIAL")
                            {
                                View.dgvOption[j, i].Value = regmdt.Rows[i]["COMM_PORT"].ToString();
                            }
                            else
                            {
                                View.dgvOption[j, i].Value = regmdt.Rows[i]["IPADDR"].ToString();
                            }
                        }
                        else if (j == 2)
                        {
                            DataGridViewTextBoxCell dgv = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i] = dgv;
                            View.dgvOption[j, i].Value = regmdt.Rows[i]["DESC"].ToString();
                        }
                    }
                }

                //-- dgv image column sort of tricky
                DataGridViewImageColumn imgCol = new DataGridViewImageColumn();
                // Every row of the new column shows the column's default image, the serial icon,
                // until the loop below replaces it for network registers.
                Image img = Properties.Resources.serial;
                imgCol.Image = img;
                // Inserting at REGCOL_COMMIMG shifts port and name one column right, to
                // REGCOL_COMMPORT and REGCOL_REGNAME.
                View.dgvOption.Columns.Insert(REGCOL_COMMIMG, imgCol);
                imgCol.HeaderText = "  ";
                imgCol.Name = "img";
                //--

                //-- fill in the comm image in the datasource grid
                for (int i = 0; i < View.dgvOption.RowCount; i++)
                {
                    // A port cell such as "COM3" keeps the serial icon, while an IP address value
                    // gets the ethernet icon.
                    if (View.dgvOption[REGCOL_COMMPORT, i].Value.ToString().Substring(0, 3) != "COM")
                    {
                        img = Properties.Resources.ethernet;
                        View.dgvOption[REGCOL_COMMIMG, i].Value = img;
                    }

                    int regid = EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[REGCOL_REGNAME, i].Value.ToString());
                    EcrInfo OptionRegInfo = EcrInfo.GetRegInfo(SelectedEcr.StoreId, regid);
                }
                View.dgvOption.Columns[REGCOL_COMMIMG].Width = 20;
                View.dgvOption.Columns[REGCOL_COMMIMG].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[REGCOL_COMMIMG].ReadOnly = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Checks the register whose name matches the selected register, if that row is visible,
        /// and moves the current cell there. Call it after UpdateRegisterList, since it uses the
        /// post-insertion column indices.
        /// </summary>
        public void SetDefaultRegister()
        {
            //-- check if there's one with exact same regid
            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                if (View.dgvOption[REGCOL_REGNAME, i].Value.ToString() == SelectedEcr.RegDesc
                    && View.dgvOption.Rows[i].Visible)
                {
                    View.dgvOption[REGCOL_CHKBOX, i].Value = true;
                    View.dgvOption.CurrentCell = View.dgvOption[REGCOL_CHKBOX, i];
                    break;
                }
            }
            // With exactly one register, that register is checked whatever its name, and the
            // header box is also checked so it matches the single row.
            if (View.dgvOption.RowCount == 1)
            {
                regHeader.Checked = true;
                View.dgvOption[REGCOL_CHKBOX, 0].Value = true;
                View.dgvOption.CurrentCell = View.dgvOption[REGCOL_CHKBOX, 0];
            }
        }

        /// <summary>
        /// Same behavior as rptHeader_OnCheckBoxClicked, applied to the register grid.
        /// </summary>
        public void regHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvOption.RefreshEdit();
            foreach (DataGridViewRow dtgvr in View.dgvOption.Rows)
            {
                if (!dtgvr.Cells[columnIndex].ReadOnly)
                    dtgvr.Cells[columnIndex].Value = state;
            }
            View.dgvOption.RefreshEdit();
        }
        #endregion

        #region PollingReport 리포트 수집시작
        /// <summary>
        /// Validates the selection and then starts collection in the background. It needs at least
        /// one checked report, a selected report row and at least one checked register. Failing any
        /// check shows a warning and starts no worker.
        /// </summary>
        public void PollingReport()
        {
            if (Main.AppLibrary.AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REPORT);
                return;
            }
            if (View.dgvList.SelectedRows.Count <= 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REPORT);
                return;
            }
            if (Main.AppLibrary.AppLib_UI.GetDgvCheckedCount(View.dgvOption, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
                return;
            }

            // The worker is created on each call; its completion handler re-enables the main form
            // and closes the wait dialog opened here.
            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += new DoWorkEventHandler(uploadWorker_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(uploadWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. It maps each checked register row back to a register id by
        /// its name, then collects reports from all of those registers in parallel.
        /// </summary>
        private void uploadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<int> regidlist = new List<int>();
            for (int i = 0; i < View.dgvOption.RowCount; i ++ )
            {
                if (Convert.ToBoolean(View.dgvOption[REGCOL_CHKBOX, i].Value))
                {
                    regidlist.Add(EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[REGCOL_REGNAME, i].Value.ToString()));
                }
            }

            //-- run report up as many threads as there are selected registers
            Thread[] t = new Thread[regidlist.Count];
            // Cleared before any thread starts, so the completion message covers only this run.
            View.commResult = string.Empty;
            for (int i = 0; i < regidlist.Count; i++)
            {
                // Copying to a local gives each lambda its own register id; capturing i would let
                // every thread read the loop variable's later value.
                int regid = regidlist[i];
                t[i] = new Thread(() => CommTask(regid));
                t[i].Start();
            }
            // Joining every thread keeps DoWork running until all registers finish, so
            // RunWorkerCompleted fires only after the last upload ends.
            for (int i = 0; i < regidlist.Count; i++)
            {
                t[i].Join();
            }
        }

        /// <summary>
        /// Runs after DoWork returns. e.Error is set only if DoWork itself threw; failures inside
        /// CommTask threads are sent through commResult instead.
        /// </summary>
        private void uploadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(View.commResult, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Collects every checked report from one register, running on its own thread. Reports run
        /// one after another in grid order over a single connection. The first exception skips the
        /// remaining reports, and a single success or error line is sent through commResult.
        /// </summary>
        public void CommTask(int _regid)
        {
            EcrInfo OptionRegInfo = EcrInfo.GetRegInfo(SelectedEcr.StoreId, _regid);

            //-- ecr communication setup
            CommC ecrcomm = null;
            //-- report setup
            ReportInfo reportinfo = new ReportInfo();
            // Placeholder only; the loop overwrites Type from each checked row's combo box before
            // use.
            reportinfo.Type = RptType.X1;

            try
            {
                #region Comm Ecr
                // Serial registers connect by COM port and baud rate. All others use IP address,
                // MAC address and the AcceptServer password.
                if (OptionRegInfo.CommType == "SERIAL")
                {
                    ecrcomm = new CommC(OptionRegInfo.CommPort, OptionRegInfo.BaudRate);
                }
                else
                {
                    ecrcomm = new CommC(OptionRegInfo.IPAddr, OptionRegInfo.MacAddr, AcceptServer.password);
                }
                #endregion

                // Turns off the WinForms cross-thread check for the whole application, so this
                // worker thread can read the grid cells.
                Control.CheckForIllegalCrossThreadCalls = false;
                for (int i = 0; i < View.dgvList.RowCount; i++)
                {
                    if (Convert.ToBoolean(View.dgvList[0, i].Value))
                    {
                        // The row index is cast straight to RptCmdList, so row i must stay in enum
                        // order, as UpdateReportList builds it.
                        reportinfo.Report = (RptCmdList)i;
                        reportinfo.Type = AppLib_UI.GetReportType(View.dgvList[RPTCOL_TYPE, i].Value.ToString());

                        switch ((RptCmdList)i)
                        {
                            case RptCmdList.Financial:
                                FinancialReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.Time:
                                TimeReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.Plu:
                                PluReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.Clerk:
                                ClerkReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.Group:
                                GroupReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.DayReport:
                                DayReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.StockReport:
                                StockReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.TrainingFinancial:
                                TrainFinancialReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.MixMatch:
                                MixMatchReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.MinimumStock:
                                MinimumStockReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.BestByValue:
                                // The four Best/Worst reports share one method and pass the
                                // command to choose which ranking to fetch.
                                BestWorstReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, RptCmdList.BestByValue, reportinfo);
                                break;
                            case RptCmdList.BestByQuantity:
                                BestWorstReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, RptCmdList.BestByQuantity, reportinfo);
                                break;
                            case RptCmdList.WorstByValue:
                                BestWorstReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, RptCmdList.WorstByValue, reportinfo);
                                break;
                            case RptCmdList.WorstByQuantity:
                                BestWorstReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, RptCmdList.WorstByQuantity, reportinfo);
                                break;
                            case RptCmdList.VoidTransaction:
                                VoidReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.OpenTable:
                                OpenTableReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                            case RptCmdList.ElectronicJournal:
                                EjReportM.ReportUp(ecrcomm, SelectedEcr.StoreId, _regid, reportinfo);
                                break;
                        }
                    }
                }
                // Sent only after every checked report returned without throwing.
                commResult(OptionRegInfo.RegDesc + " " + DescList.SUCCESS);
            }
            catch (Exception ex)
            {
                commResult(OptionRegInfo.RegDesc + " " + ex.Message);
            }
            finally
            {
                try
                {
                    // Only serial connections are disposed here. If the CommC constructor threw,
                    // ecrcomm is still null, and the resulting exception is absorbed by the empty
                    // catch so the finally block never throws.
                    if (OptionRegInfo.CommType == "SERIAL")
                    {
                        (ecrcomm as IDisposable).Dispose();
                    }
                }
                catch
                { }
            }
        }
        #endregion
    }
}
