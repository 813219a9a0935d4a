/*
 * Drives the report search screen for one selected register. It fills the report combo box and the
 * grid columns. It then runs one of four ReportSearchM queries depending on the date and time
 * check boxes, and writes the results into the grid. Deleting copies the selected grid rows into a
 * list, deletes them on a BackgroundWorker through the matching report model, and then repeats the
 * search. Opening a report embeds a viewer form in the main window. Loading a report creates a
 * CommC on a path and hands it to the matching model's ReportUp. All database calls use the
 * StoreId and RegId of the register passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

using Main.AppLibrary;
using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;

using Common.Define;
using Common.EcrData;

namespace Main.Report
{
    /// <summary>
    /// Identifies one saved report: its kind, its X/Z type and the date-time string it was stored
    /// under. The date-time string is what ties a grid row back to its rows in the database.
    /// </summary>
    public class ReportInfo
    {
        public ConstDefine.RptCmdList Report { get; set; }
        public ConstDefine.RptType Type { get; set; }
        public string DateTime { get; set; }
    }
    public class ReportSearchC
    {
        /// <summary>
        /// Supplies StoreId and RegId for every query, insert and delete this class starts.
        /// </summary>
        Main.MainForm.EcrInfo SelectedEcr;
        ReportSearchV View;

        /// <summary>
        /// Both arguments are kept and used by later calls. Nothing is loaded until LoadForm runs.
        /// </summary>
        public ReportSearchC(ReportSearchV _view, Main.MainForm.EcrInfo _selectedEcr)
        {
            this.View = _view;
            this.SelectedEcr = _selectedEcr;
        }

        // Form Load
        public void LoadForm(string _report, string _type)
        {   // Load Report List
            // The items are added before the combo text is set below, so the text given by the
            // caller can correspond to an entry.
            UpdateCmbRptList();

            // Create List Column
            CreateColumnDgvList();

            View.cmbRptList.Text = _report;
            View.cmbRptType.Text = _type;
        }
        /// <summary>
        /// Builds a new empty four-column table and binds it to the grid, which drops any rows
        /// shown before. UpdateDgvList relies on this to clear the old results before it fills the
        /// grid. Column widths are 50, 150, 50 and 150.
        /// </summary>
        public DataTable CreateColumnDgvList()
        {
            DataTable dtList = new DataTable();
            dtList.Columns.Add(DescList.NO_);
            dtList.Columns.Add(DescList.REPORT);
            dtList.Columns.Add(DescList.TYPE);
            dtList.Columns.Add(DescList.TIME_SCHEDULE);

            View.dgvList.DataSource = dtList;

            int iCol = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, iCol++, DescList.NO_, 50, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, iCol++, DescList.REPORT, 150, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, iCol++, DescList.TYPE, 50, DataGridViewContentAlignment.MiddleCenter);
            AppLib_UI.CreateDgvColumn(View.dgvList, iCol++, DescList.DATETIME, 150, DataGridViewContentAlignment.MiddleCenter);

            return dtList;
        }

        public void UpdateCmbRptList()
        {   // Report List
            // The combo item at position i is the display text of the i-th enum value. Other
            // methods cast cmbRptList.SelectedIndex straight to RptCmdList, so the item order here
            // has to follow the enum's order.
            Array arrayRptList = Enum.GetValues(typeof(ConstDefine.RptCmdList));
            for (int i = 0; i < ReportUpC.RPTCMDLIST.Count; i++)
            {
                ConstDefine.RptCmdList item = (ConstDefine.RptCmdList)arrayRptList.GetValue(i);
                View.cmbRptList.Items.Add(ReportUpC.RPTCMDLIST[item]);
            }
        }

        /// <summary>
        /// Needs at least one selected grid row, because only the first selected row's date-time is
        /// read. Column 3 holds the date-time string written by UpdateDgvList.
        /// </summary>
        public ReportInfo SetReportInfo()
        {
            ReportInfo rptInfo = new ReportInfo()
            {
                Report = (ConstDefine.RptCmdList)View.cmbRptList.SelectedIndex,
                Type = AppLib_UI.GetReportType(View.cmbRptType.Text),
                DateTime = View.dgvList.SelectedRows[0].Cells[3].Value.ToString()
            };

            return rptInfo;
        }

        // Report Search
        public void SearchReport()
        {
            try
            {
                DataTable dtList = null;
                ConstDefine.RptCmdList _report = (ConstDefine.RptCmdList)View.cmbRptList.SelectedIndex;
                ConstDefine.RptType _type = AppLib_UI.GetReportType(View.cmbRptType.Text);

                // The four branches cover every combination of the two check boxes, so dtList is
                // always assigned before the grid is updated.
                if (View.chkDate.Checked && View.chkTime.Checked)
                {
                    // With both boxes checked, the date and time text are joined with a space into
                    // a single lower bound and a single upper bound.
                    string _from = View.dateFrom.Text + " " + View.TimeFrom.Text;
                    string _to = View.dateTo.Text + " " + View.TimeTo.Text;

                    dtList = ReportSearchM.SelectListWithDateTime(SelectedEcr.StoreId
                                                                , SelectedEcr.RegId
                                                                , _report
                                                                , _type
                                                                , _from
                                                                , _to);
                }
                else if (View.chkDate.Checked && !View.chkTime.Checked)
                {
                    dtList = ReportSearchM.SelectListWithDate(SelectedEcr.StoreId
                                                            , SelectedEcr.RegId
                                                            , _report
                                                            , _type
                                                            , View.dateFrom.Text
                                                            , View.dateTo.Text);
                }
                else if (!View.chkDate.Checked && View.chkTime.Checked)
                {
                    dtList = ReportSearchM.SelectListWithTime(SelectedEcr.StoreId
                                                            , SelectedEcr.RegId
                                                            , _report
                                                            , _type
                                                            , View.TimeFrom.Text
                                                            , View.TimeTo.Text);
                }
                else if (!View.chkDate.Checked && !View.chkTime.Checked)
                {
                    dtList = ReportSearchM.SelectList(SelectedEcr.StoreId
                                                    ,SelectedEcr.RegId
                                                    , _report
                                                    , _type);
                }

                // The report and type names shown in every row come from the combo boxes, not from
                // the query result.
                UpdateDgvList(dtList, _report.ToString(), _type.ToString());
            }
            catch (Exception ex)
            {
                // Errors are shown with their stack trace and are not rethrown.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Written by RemoveReport on the UI thread and then read by removeWorker_DoWork. The
        /// worker uses only this list and never reads the grid.
        /// </summary>
        List<ReportInfo> rptList;
        public void RemoveReport()
        {
            try
            {
                // Report kind and type are taken from the combo boxes for every row, so all
                // selected rows are deleted as the same kind and type. Only the date-time differs
                // from row to row.
                rptList = new List<ReportInfo>();
                for (int iRow = 0; iRow < View.dgvList.SelectedRows.Count; iRow++)
                {
                    ReportInfo rptInfo = new ReportInfo();

                    rptInfo.Report = (ConstDefine.RptCmdList)View.cmbRptList.SelectedIndex;
                    rptInfo.Type = AppLib_UI.GetReportType(View.cmbRptType.Text);
                    rptInfo.DateTime = View.dgvList.SelectedRows[iRow].Cells[3].Value.ToString();
                    
                    rptList.Add(rptInfo);
                }

                #region BackgroundWorker
                BackgroundWorker removeWorker = new BackgroundWorker();
                removeWorker.DoWork += new DoWorkEventHandler(removeWorker_DoWork);
                removeWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(removeWorker_RunWorkerCompleted);

                // The main form stays disabled and the wait dialog stays open until
                // removeWorker_RunWorkerCompleted runs.
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                removeWorker.RunWorkerAsync();
                #endregion
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }
        /// <summary>
        /// Runs on a worker thread and deletes each collected report through the model for its
        /// kind. The best/worst kinds also pass the whole ReportInfo. Kinds without a case are
        /// skipped. An exception escaping here stops the remaining deletes and arrives in
        /// RunWorkerCompleted as e.Error.
        /// </summary>
        void removeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            for (int index = 0; index < rptList.Count; index++)
            {
                switch (rptList[index].Report)
                {
                    case ConstDefine.RptCmdList.Financial:
                        // FinancialReportM.DeleteData shows its own error message and does not
                        // throw, so a failed financial delete never reaches e.Error.
                        FinancialReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.Time:
                        TimeReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.Plu:
                        PluReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.Clerk:
                        ClerkReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.Group:
                        GroupReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.DayReport:
                        DayReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.StockReport:
                        StockReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.TrainingFinancial:
                        TrainFinancialReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.MixMatch:
                        MixMatchReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.MinimumStock:
                        MinimumStockReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.BestByQuantity:
                        BestWorstReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index], rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.WorstByQuantity:
                        BestWorstReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index], rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.BestByValue:
                        BestWorstReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index], rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.WorstByValue:
                        BestWorstReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index], rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.ElectronicJournal:
                        EjReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.VoidTransaction:
                        VoidReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    case ConstDefine.RptCmdList.OpenTable:
                        OpenTableReportM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId, rptList[index].Type.ToString(), rptList[index].DateTime);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Re-enables the main form first on both paths. On error it closes the wait dialog with
        /// the error message and skips the refresh. On success it reruns the current search so the
        /// deleted rows disappear before the confirmation is shown.
        /// </summary>
        void removeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }
            // Search List
            SearchReport();
            
            MainFormV.ClosePlzWait(DescList.MSG_DELETED, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Rebuilds the grid with one row for each row of _dt, in query order. Column 0 holds a
        /// 1-based row number, so the third result row shows "3".
        /// </summary>
        public void UpdateDgvList(DataTable _dt, string _report, string _type)
        {
            try
            {
                DataTable dtList = CreateColumnDgvList();
                for (int idNum = 0; idNum < _dt.Rows.Count; idNum++)
                {
                    // The empty row has to exist before its cells can be set by index below.
                    dtList.Rows.Add("");      // DataTable With Empty Row
                    DataRow dr = _dt.Rows[idNum];

                    //DateTime to string
                    DateTime dateTime = DateTime.Parse(dr["DATE_TIME"].ToString());
                    // Reformatting to the same pattern ReportUp uses when it stamps a report means
                    // that, for rows stored in that pattern, the string read back from column 3
                    // can equal DATE_TIME in later lookups and deletes.
                    string dateTimeStr = dateTime.ToString("yyyy-MM-dd HH:mm:ss");

                    View.dgvList[0, idNum].Value = (_dt.Rows.IndexOf(dr) + 1).ToString();
                    View.dgvList[1, idNum].Value = _report;
                    View.dgvList[2, idNum].Value = _type;
                    View.dgvList[3, idNum].Value = dateTimeStr;
                }
            }
            catch (Exception ex)
            {
                // A DATE_TIME value that cannot be parsed stops the loop. Rows already filled stay
                // in the grid, and a warning is shown.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Builds the viewer from the selected row, so a row must be selected. The viewer is given
        /// the main form and this search view.
        /// </summary>
        public void OpenReportView()
        {
            ReportInfo rptInfo = SetReportInfo();
            Form reprotView = new ReportViewV(View.mainFormV, rptInfo, View);
            View.Hide();

            // A form has to stop being top-level before it can be added to another control's
            // Controls collection. Here it is placed in the main form's second split panel.
            reprotView.TopLevel = false;
            reprotView.AutoScroll = true;
            View.mainFormV.spSub.Panel2.Controls.Add(reprotView);
            reprotView.Dock = DockStyle.Fill;
            reprotView.Show();
        }


        /// <summary>
        /// Reads one report through a CommC opened on _path with the argument 1, and stores it
        /// through the model for the report kind.
        /// </summary>
        public void LoadAndInsertReport(string _path, ReportInfo _rptInfo)
        {            
            try
            {
                CommC comm = new CommC(_path, 1);

                switch (_rptInfo.Report)
                {
                    case ConstDefine.RptCmdList.Financial:  // Financial Report
                        FinancialReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.Time: // Time Report
                        TimeReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.Plu: // PLU Report
                        PluReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.Clerk: // Clerk Report
                        // The Clerk upload is the only one that takes an extra flag, passed here
                        // as true.
                        ClerkReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo, true);
                        break;
                    case ConstDefine.RptCmdList.Group: // Group Report
                        GroupReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.DayReport:    // Day Report
                        DayReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.StockReport:  // Stock Report
                        StockReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.TrainingFinancial:  // Training Mode Financial
                        TrainFinancialReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.MixMatch:  // Mix & Match
                        MixMatchReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.MinimumStock:   // Minimum Order List
                        MinimumStockReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    // The four best/worst kinds share one model, so the kind is passed to it
                    // explicitly.
                    case ConstDefine.RptCmdList.BestByQuantity:   // Best 10
                        BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.RptCmdList.BestByQuantity, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.WorstByQuantity:   // Worst 10
                        BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.RptCmdList.WorstByQuantity, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.BestByValue:   // Best 10 Cost
                        BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.RptCmdList.BestByValue, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.WorstByValue:   // Worst 10 Cost
                        BestWorstReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.RptCmdList.WorstByValue, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.VoidTransaction:   // Void Transaction
                        VoidReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.OpenTable:   // OpenTable
                        OpenTableReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    case ConstDefine.RptCmdList.ElectronicJournal:    //Electric Journal
                        EjReportM.ReportUp(comm, SelectedEcr.StoreId, SelectedEcr.RegId, _rptInfo);
                        break;
                    // Kinds with no case, such as those added to the enum later, are ignored
                    // silently.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Time-out and NACK messages raised by ReportUp end up here and are shown as a
                // warning with the stack trace. The caller is not told of the failure.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }
    }
}
