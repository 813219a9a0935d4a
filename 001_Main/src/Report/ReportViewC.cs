/*
 * Loads one report for the selected cash register through a per-report model class, binds the
 * resulting table to the view's grid, and then rewrites grid cells in place: counts and totals are
 * reformatted, total and average rows are added, and some rows are hidden depending on the
 * register model. Each instance shares three pieces of state with all its methods: the register
 * (SelectedEcr), the report being shown (rptInfo) and the view whose grid and controls are
 * written. UpdateDgvList is the entry point; it picks one Update method by report kind, and each
 * of those reads DecimalPlace, so DecimalPlace should be assigned first (for example from
 * GetDecimalPlace). For the clerk report, UpdateComboBox fills the clerk list that
 * UpdateClerkReport later reads its selection from. ExportExcel writes whatever the grid currently
 * shows to a CSV file named by GetReportFileName. SetReportInfo works in the other direction,
 * rebuilding a ReportInfo from a saved file's name prefix.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using CodeBureau;
using Common.Define;
using Main.Communication;
using Main.AppLibrary;
using Main.MainForm;
using Main.Report;
using Main.Resources.Language;
using Main.Program;


namespace Main.Report
{
    /// <summary>
    /// Controller for the report view: fetches report tables by register and report kind and fills
    /// View.dgvList with formatted results.
    /// </summary>
    public class ReportViewC
    {
        /// <summary>
        /// Register whose StoreId, RegId, Model and CommType choose the data source, the resource
        /// path and the row-hiding layout.
        /// </summary>
        MainForm.EcrInfo SelectedEcr;
        /// <summary>
        /// Report kind, type and time; its Report value drives both UpdateComboBox and the
        /// UpdateDgvList dispatch.
        /// </summary>
        ReportInfo rptInfo;
        /// <summary>
        /// Form holding dgvList, cmbClerk, txtSymbol and the other controls that every Update
        /// method writes into.
        /// </summary>
        ReportViewV View;
        #region ♠ Property ♠

        /// <summary>
        /// Decimal scale passed to each ConvDecimalTtl call; as an int auto-property it stays 0
        /// until a caller assigns it, for example with the result of GetDecimalPlace.
        /// </summary>
        public int DecimalPlace
        {
            get; set;
        }

        #endregion

        #region ★ Constructor ★

        /// <summary>
        /// Full constructor; every Update method and the export need all three arguments because
        /// they touch View and rptInfo.
        /// </summary>
        public ReportViewC(ReportViewV _view, MainForm.EcrInfo _selectedEcr, ReportInfo _rptInfo)
        {
            View = _view;
            rptInfo = _rptInfo;
            SelectedEcr = _selectedEcr;
        }
        /// <summary>
        /// Register-only constructor: View and rptInfo stay null, so only members that need nothing
        /// but SelectedEcr, such as GetDecimalPlace, can be used on this instance.
        /// </summary>
        public ReportViewC(MainForm.EcrInfo _selectedEcr)
        {
            SelectedEcr = _selectedEcr;
        }

        #endregion

        #region ● Method ●

        /// <summary>
        /// Fills the clerk combo box only when the current report is the clerk report; for any
        /// other report kind it does nothing.
        /// </summary>
        public void UpdateComboBox()
        {
            // Holds the first clerk's text, copied into the combo box's Text so the box shows the
            // chosen clerk.
            string SelectedComboBoxText = string.Empty;

            if (rptInfo.Report == ConstDefine.RptCmdList.Clerk)
            {
                // One row per clerk; the DESC column is the text shown in the list.
                DataTable dt = ClerkReportM.SelectClkDescTable(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

                // Cleared first so repeated calls do not append a second copy of the list.
                View.cmbClerk.Items.Clear();

                foreach (DataRow dr in dt.Rows)
                {
                    View.cmbClerk.Items.Add(dr["DESC"].ToString());
                }

                // A report file that could not be read leaves no clerks to pick.
                if (View.cmbClerk.Items.Count == 0)
                    return;

                // Selecting index 0 makes UpdateClerkReport, which passes cmbClerk.SelectedIndex
                // to the model, start on the first clerk.
                View.cmbClerk.SelectedIndex = 0;
                SelectedComboBoxText = View.cmbClerk.SelectedItem.ToString();
                View.cmbClerk.Text = SelectedComboBoxText;
            }
        }

        /// <summary>
        /// Routes to the Update method for rptInfo.Report; kinds not listed fall through and leave
        /// the grid as it is.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                // The four best/worst kinds share one layout, and BestWorstReportM tells them
                // apart from rptInfo.
                switch (rptInfo.Report)
                {
                    case ConstDefine.RptCmdList.Financial: UpdateFinancialReport(); break;
                    case ConstDefine.RptCmdList.Plu: UpdatePluReport(); break;
                    case ConstDefine.RptCmdList.Time: UpdateTimeReport(); break;
                    case ConstDefine.RptCmdList.DayReport: UpdateDayReport(); break;
                    case ConstDefine.RptCmdList.StockReport: UpdateStockReport(); break;
                    case ConstDefine.RptCmdList.Clerk: UpdateClerkReport(); break;
                    case ConstDefine.RptCmdList.Group: UpdateGroupReport(); break;
                    case ConstDefine.RptCmdList.TrainingFinancial: UpdateTrainFinancialReport(); break;
                    case ConstDefine.RptCmdList.MixMatch: UpdateMnmReport(); break;
                    case ConstDefine.RptCmdList.MinimumStock: UpdateMinStockReport(); break;
                    case ConstDefine.RptCmdList.BestByValue:
                    case ConstDefine.RptCmdList.BestByQuantity:
                    case ConstDefine.RptCmdList.WorstByValue:
                    case ConstDefine.RptCmdList.WorstByQuantity: UpdateBestWorstReport(); break;
                    case ConstDefine.RptCmdList.ElectronicJournal: UpdateEjReport(); break;
                    case ConstDefine.RptCmdList.OpenTable: UpdateOpenTableReport(); break;
                    case ConstDefine.RptCmdList.VoidTransaction: UpdateVoidReport(); break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the chosen Update method ends up here, shown with its stack
                // trace, and the grid may then be left partly formatted.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" +
                                            ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Reads the decimal scale from the register's system options; it returns the value and
        /// does not write it into the DecimalPlace property.
        /// </summary>
        public int GetDecimalPlace()
        {
            int OptionNo = 6;
            // Default used when the register has no options rows stored yet.
            int DecimalPlace = 2;

            DataTable dt = OptionsM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
            // GetOneData is only asked once the options table has rows, so a register without
            // options gets 2.
            if (dt.Rows.Count > 0)
            {
                DecimalPlace = OptionsM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, OptionNo, OptionsM.OptionsColumns.OPT_SYSTEM);
            }
            return DecimalPlace;
        }

        /// <summary>
        /// Financial report: makes sure the financial logo descriptions are present, loads the
        /// report, and formats it with a count and total column plus average and grand-total rows.
        /// </summary>
        public void UpdateFinancialReport()
        {
            // Starts as an empty table so the formatting below still has a table to work on if
            // loading throws.
            DataTable dt = new System.Data.DataTable();
            // Only assigned when the logo upload runs; the finally block disposes it for serial
            // links.
            CommC Comm = null;

            string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);

            try
            {
                dt = LogoDescFinancialM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
                // An empty logo table means the descriptions were never loaded; finlogo.pgm from
                // the model's resource folder is sent with UPLOAD direction to fill them.
                if (dt.Rows.Count == 0)
                {
                    LogoDescFinancialM.PgmUpDown(Comm = new CommC(resourcePath + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                }

                // Replaces the logo table in dt with the actual report rows.
                dt = FinancialReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n" + ex.StackTrace + "\r\n");
            }
            finally
            {
                // 통신객체 Disconnect & Dispose 처리
                // - Serial Port는 Release를 해줘야 프로그램 재실행시 COM Port사용 가능함.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                        Comm.Dispose();
                }
                catch { }
            }

            // Empty Row 삽입
            DataRow row = dt.NewRow();
            // The appended blank row becomes the grand-total row written after the loops.
            dt.Rows.Add(row);

            // Binding creates the grid rows, so every later step edits grid cells rather than the
            // DataTable directly.
            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            // RowCount - 1 stops before the last grid row, so the blank total row is not
            // formatted.
            for (int i = 0; i < View.dgvList.RowCount - 1; i++)
            {
                // Row 42 keeps its raw total value and only gets the NONADD marker added to its
                // description; every other row has its total rescaled by DecimalPlace.
                if (i != 42)
                    View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);
                else
                    View.dgvList[0, i].Value += " / " + DescList.NONADD + " #";

                // Count formatting is applied only to rows 0–2 and 70–76; other counts stay as the
                // model returned them.
                if (i <= 2 || (i >= 70 && i <= 76))
                    View.dgvList[1, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, i].Value.ToString());
            }


            // 합계 표시
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.GRAND_TOTAL;
            // The count cell of the grand-total row is left blank.
            View.dgvList[1, View.dgvList.RowCount - 1].Value = "";
            // Copies the last data row's formatted total before that row is overwritten with
            // averages on the lines below; reversing this order would copy the average instead.
            View.dgvList[2, View.dgvList.RowCount - 1].Value = View.dgvList[2, View.dgvList.RowCount - 2].Value;

            // Average Count, Total
            View.dgvList[0, View.dgvList.RowCount - 2].Value = DescList.AVERAGE;
            // Average count = row 2 count ÷ row 21 count, written into the same row whose total
            // was just moved to the grand-total row.
            View.dgvList[1, View.dgvList.RowCount - 2].Value = GetAverageCountFinRpt(View.dgvList[1, 2].Value.ToString() /* adjust ttl. Count */,
                                                                                     View.dgvList[1, 21].Value.ToString() /* fin '++N-Sales' Count */);

            // Average total = row 21 total ÷ row 21 count.
            View.dgvList[2, View.dgvList.RowCount - 2].Value = GetAverageTotalFinRpt(View.dgvList[2, 21].Value.ToString() /* netsale Total */,
                                                                                     View.dgvList[1, 21].Value.ToString() /* netsale Count */);

            // Binding is suspended while rows are hidden, because WinForms refuses to make
            // invisible the row that sits at the currency manager's current position.
            CurrencyManager currencyManager1 = (CurrencyManager)View.dgvList.BindingContext[View.dgvList.DataSource];
            currencyManager1.SuspendBinding();

            for (int i = 0; i < View.dgvList.RowCount - 1; i++)
            {
                // NR-500 layouts keep rows up to 86 visible, other models keep rows up to 77; in
                // both cases hiding stops at RowCount - 3 so the average and grand-total rows stay
                // visible.
                if (SelectedEcr.Model == "NR-500")
                {
                    if (i >= 87 && i <= View.dgvList.RowCount - 3) View.dgvList.Rows[i].Visible = false;
                }
                else
                {
                    if (i >= 78 && i <= View.dgvList.RowCount - 3) View.dgvList.Rows[i].Visible = false;
                }
            }

            currencyManager1.ResumeBinding();
        }

        /// <summary>
        /// Returns the average count as a display string: both counts lose their dots, are divided,
        /// and the quotient is cut down to two decimals unless it divides exactly.
        /// </summary>
        public string GetAverageCountFinRpt(string _adjstTtlCount, string _netsaleCount)
        {
            Double Average = 0;
            string tempAvg = "";

            // . 제거
            string adjstTtlCount = _adjstTtlCount.Contains(".") ? _adjstTtlCount.Replace(".", "") : _adjstTtlCount;
            string netsaleCount = _netsaleCount.Contains(".") ? _netsaleCount.Replace(".", "") : _netsaleCount;

            // Long으로 변경
            Int64 adjstTtllong = Convert.ToInt64(adjstTtlCount);
            Int64 netsaleLong = Convert.ToInt64(netsaleCount);

            // A zero on either side returns "0", which also avoids dividing by zero.
            if (adjstTtllong == 0 || netsaleLong == 0)
                return "0";

            Average = (double)adjstTtllong / (double)netsaleLong;
            // Taking 0.005 off before "#.00" rounding leaves the value cut down to two decimals:
            // 7/3 = 2.3333 → 2.3283 → "2.33", and 5/3 = 1.6667 → 1.6617 → "1.66" rather than
            // "1.67".
            string AvgStr = string.Format("{0:#.00}", Average - 0.005); // 반올림 오류 처리

            // 소수점 제거
            if (AvgStr.Contains("."))
            {
                tempAvg = AvgStr.Replace(".", "");
            }
            else if (AvgStr.Contains(","))
            {
                tempAvg = AvgStr.Replace(",", "");
            }
            else
            {
                tempAvg = AvgStr.Replace(" ", "");
            }



            // An exact division returns the whole number without decimals, so 6/3 gives "2".
            if (adjstTtllong % netsaleLong == 0)
            {
                return string.Format("{0}", (int)(Average));
            }
            else
                return AppLib_UI.ConvDecimalCnt(tempAvg.ToString());
        }

        /// <summary>
        /// Returns the average net-sale amount: the formatted total and count are turned back into
        /// integers, divided, and the quotient is truncated and reformatted with DecimalPlace.
        /// </summary>
        public string GetAverageTotalFinRpt(string _netsaleTtl, string _netsaleCount)
        {
            Double Average = 0;

            // . 제거
            string netsaleTtl = _netsaleTtl.Contains(".") ? _netsaleTtl.Replace(".", "") : _netsaleTtl;
            string netsaleCount = _netsaleCount.Contains(".") ? _netsaleCount.Replace(".", "") : _netsaleCount;

            // The currency symbol typed in txtSymbol may be part of the displayed text and has to
            // go before Convert.ToInt64 can parse it.
            if (View.txtSymbol.Text != "")
            {
                netsaleTtl = netsaleTtl.Replace(View.txtSymbol.Text, "");
                netsaleCount = netsaleCount.Replace(View.txtSymbol.Text, "");
            }

            // Long으로 변경
            Int64 netsaleLong_Ttl = Convert.ToInt64(netsaleTtl);
            Int64 netsaleLong_Count = Convert.ToInt64(netsaleCount);

            // A zero on either side returns "0", which also avoids dividing by zero.
            if (netsaleLong_Ttl == 0 || netsaleLong_Count == 0)
                return "0";

            // Truncation keeps whole smallest units: 1250 / 3 = 416.67 → 416, which is then
            // rescaled by ConvDecimalTtl like the other totals.
            Average = Math.Truncate((double)netsaleLong_Ttl / (double)netsaleLong_Count);

            return AppLib_UI.ConvDecimalTtl(Average.ToString(), DecimalPlace);
        }

        /// <summary>
        /// Training financial report; it follows the same steps and fixed row layout as
        /// UpdateFinancialReport, reading its rows from TrainFinancialReportM and reporting a load
        /// failure without the stack trace.
        /// </summary>
        public void UpdateTrainFinancialReport()
        {
            DataTable dt = new System.Data.DataTable();
            CommC Comm = null;

            string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);

            try
            {
                dt = LogoDescFinancialM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
                if (dt.Rows.Count == 0)
                {
                    // Uses the same finlogo.pgm upload as the regular financial report when the
                    // logo table is empty.
                    LogoDescFinancialM.PgmUpDown(Comm = new CommC(resourcePath + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                }

                dt = TrainFinancialReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            }
            catch (Exception ex)
            {
                MainFormV.ShowErrorMsg(ex.Message);
            }
            finally
            {
                // 통신객체 Disconnect & Dispose 처리
                // - Serial Port는 Release를 해줘야 프로그램 재실행시 COM Port사용 가능함.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                        Comm.Dispose();
                }
                catch { }
            }

            // Empty Row 삽입
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount - 1; i++)
            {
                // Row 42 gets the NONADD marker instead of total formatting, as in the regular
                // financial report.
                if (i != 42)
                    View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);
                else
                    View.dgvList[0, i].Value += " / " + DescList.NONADD + " #";

                if (i <= 2 || (i >= 70 && i <= 76))
                    View.dgvList[1, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, i].Value.ToString());
            }


            // 합계 표시
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.GRAND_TOTAL;
            View.dgvList[1, View.dgvList.RowCount - 1].Value = "";
            // Must run before the average row overwrites RowCount - 2, otherwise the grand total
            // would copy the average.
            View.dgvList[2, View.dgvList.RowCount - 1].Value = View.dgvList[2, View.dgvList.RowCount - 2].Value;

            // Average Count, Total
            View.dgvList[0, View.dgvList.RowCount - 2].Value = DescList.AVERAGE;
            // The average count and average total use the same rows, 2 and 21, as the regular
            // financial report.
            View.dgvList[1, View.dgvList.RowCount - 2].Value = GetAverageCountFinRpt(View.dgvList[1, 2].Value.ToString() /* adjust ttl. Count */,
                                                                                     View.dgvList[1, 21].Value.ToString() /* fin '++N-Sales' Count */);

            View.dgvList[2, View.dgvList.RowCount - 2].Value = GetAverageTotalFinRpt(View.dgvList[2, 21].Value.ToString() /* netsale Total */,
                                                                                     View.dgvList[1, 21].Value.ToString() /* netsale Count */);

            CurrencyManager currencyManager1 = (CurrencyManager)View.dgvList.BindingContext[View.dgvList.DataSource];
            currencyManager1.SuspendBinding();

            for (int i = 0; i < View.dgvList.RowCount - 1; i++)
            {
                // Hides the same row ranges per model as the regular financial report, keeping the
                // last two rows visible.
                if (SelectedEcr.Model == "NR-500")
                {
                    if (i >= 87 && i <= View.dgvList.RowCount - 3) View.dgvList.Rows[i].Visible = false;
                }
                else
                {
                    if (i >= 78 && i <= View.dgvList.RowCount - 3) View.dgvList.Rows[i].Visible = false;
                }
            }

            currencyManager1.ResumeBinding();
        }

        /// <summary>
        /// Time report: four columns, total rescaled by DecimalPlace, and the rate shown with two
        /// decimals and a percent sign.
        /// </summary>
        public void UpdateTimeReport()
        {
            double rateResult = 0;

            DataTable dt = TimeReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 160, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 130, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.RATE, 130, DataGridViewContentAlignment.MiddleRight);

            // All rows are formatted here because no blank total row is appended; the last row is
            // the model's own row.
            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                // Total 소수점 처리
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);

                // Rate
                if (View.dgvList[3, i].Value.ToString().Contains(","))
                {
                    // A rate containing a comma is parsed as a double under the current culture
                    // and truncated to a whole number before being formatted with 2 decimals.
                    double tempDgv = Convert.ToDouble(View.dgvList[3, i].Value.ToString());
                    rateResult = Math.Truncate(tempDgv);

                    View.dgvList[3, i].Value = AppLib_UI.ConvDecimalTtl(rateResult.ToString(), 2);
                }
                else
                    View.dgvList[3, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, i].Value.ToString(), 2);

                // The "%" is added after formatting so ConvDecimalTtl never sees it.
                View.dgvList[3, i].Value += "%";
            }
            // The last row's rate is cleared, so it ends up empty without a percent sign.
            View.dgvList[3, View.dgvList.RowCount - 1].Value = "";
        }

        /// <summary>
        /// PLU report with description, code, count and total columns plus an appended total row
        /// summed from the raw cell values.
        /// </summary>
        public void UpdatePluReport()
        {
            long cnt = 0;
            long total = 0;

            DataTable dt = PluReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            // Empty Row 삽입
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 170, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            // Raw values are summed before the cells are overwritten with formatted strings,
            // because Convert.ToInt64 could not parse the formatted text.
            for (int i = 0; i < View.dgvList.RowCount - 1; i++)
            {
                cnt += Convert.ToInt64(View.dgvList[3, i].Value);
                total += Convert.ToInt64(View.dgvList[2, i].Value);

                View.dgvList[3, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, i].Value.ToString(), DecimalPlace);
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, i].Value.ToString());
            }

            // 합계 표시
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.TOTAL;
            View.dgvList[2, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalCnt(total.ToString());
            View.dgvList[3, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalTtl(cnt.ToString(), DecimalPlace);
        }

        /// <summary>
        /// Day report; it formats its cells the same way as UpdateTimeReport, with the rate given
        /// two decimals and a percent sign and the last row's rate cleared.
        /// </summary>
        public void UpdateDayReport()
        {
            double rateResult = 0;
            DataTable dt = DayReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 160, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 130, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.RATE, 130, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                // Total 소수점 처리
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);

                // Rate
                if (View.dgvList[3, i].Value.ToString().Contains(","))
                {
                    // Parses the cell object directly; a value containing a comma is truncated to
                    // a whole number before formatting.
                    double tempDgv = Convert.ToDouble(View.dgvList[3, i].Value);
                    rateResult = Math.Truncate(tempDgv);

                    View.dgvList[3, i].Value = AppLib_UI.ConvDecimalTtl(rateResult.ToString(), 2);
                }
                else
                    View.dgvList[3, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, i].Value.ToString(), 2);

                View.dgvList[3, i].Value += "%";
            }

            // Clears the rate of the last row, whose value was given a "%" in the loop.
            View.dgvList[3, View.dgvList.RowCount - 1].Value = "";
        }

        /// <summary>
        /// Stock report: description, code and count; only the count column is reformatted.
        /// </summary>
        public void UpdateStockReport()
        {
            DataTable dt = StockReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CODE, 150, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, i].Value.ToString());
            }
        }

        /// <summary>
        /// Minimum-stock report with the same three-column layout and count formatting as the stock
        /// report.
        /// </summary>
        public void UpdateMinStockReport()
        {
            DataTable dt = MinimumStockReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CODE, 150, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, i].Value.ToString());
            }
        }

        /// <summary>
        /// Clerk report for the clerk selected in cmbClerk, after making sure the clerk logo
        /// descriptions are present.
        /// </summary>
        public void UpdateClerkReport()
        {
            // Read before any model call; the index is passed to ClerkReportM to choose which
            // clerk's rows are returned.
            int SelectedIndex = View.cmbClerk.SelectedIndex;
            DataTable dt = null;

            CommC Comm = null;

            string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);

            try
            {
                //logpgm 파일 다운여부 확인
                dt = LogoDescClerkM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
                // An empty clerk logo table triggers sending clklogo.pgm with UPLOAD direction,
                // and on a serial link the port is disposed right after.
                if (dt.Rows.Count == 0)
                {
                    //logpgm 다운
                    LogoDescClerkM.PgmUpDown(Comm = new CommC(resourcePath + "/clklogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);

                    try
                    {
                        if (SelectedEcr.CommType == "SERIAL")
                            Comm.Dispose();
                    }
                    catch (Exception ex2)
                    {
                        MessageBox.Show(ex2.Message);
                    }
                }

                // Replaces the logo table in dt with the selected clerk's report rows.
                dt = ClerkReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, SelectedIndex, rptInfo);
            }
            catch (Exception ex)
            {
                MainFormV.ShowErrorMsg(ex.Message);
            }

            View.dgvList.DataSource = dt;

            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 265, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);
                // Only rows 58 and 59 get count formatting; every row gets its total rescaled.
                if (i == 58 || i == 59)
                    View.dgvList[1, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, i].Value.ToString());
            }

            // Binding is suspended so rows can be hidden even if one of them is the current row.
            CurrencyManager currencyManager1 = (CurrencyManager)View.dgvList.BindingContext[View.dgvList.DataSource];
            currencyManager1.SuspendBinding();

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                // Rows from 70 (NR-500) or 61 (other models) to the end are hidden; unlike the
                // financial report, no row at the end is kept visible.
                if (SelectedEcr.Model == "NR-500")
                {
                    if (i >= 70 && i <= View.dgvList.RowCount - 1) View.dgvList.Rows[i].Visible = false;
                }
                else
                {
                    if (i >= 61 && i <= View.dgvList.RowCount - 1) View.dgvList.Rows[i].Visible = false;
                }
            }

            currencyManager1.ResumeBinding();
        }

        /// <summary>
        /// Group report: count and total columns, with an appended row holding their sums.
        /// </summary>
        public void UpdateGroupReport()
        {
            long cnt = 0;
            long total = 0;

            DataTable dt = GroupReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);
            // Empty Row 삽입
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            // The loop stops before the appended row, and values are summed before being
            // overwritten with formatted text.
            for (int i = 0; i < View.dgvList.RowCount - 1; i++)
            {
                total += Convert.ToInt64(View.dgvList[2, i].Value);
                cnt += Convert.ToInt64(View.dgvList[1, i].Value);

                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);
                View.dgvList[1, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[1, i].Value.ToString());
            }

            // 합계 표시
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.TOTAL;
            // The summed raw count and total are formatted the same way as the per-row cells.
            View.dgvList[1, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalCnt(cnt.ToString());
            View.dgvList[2, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalTtl(total.ToString(), DecimalPlace);
        }

        /// <summary>
        /// Mix-and-match report: quantity and amount columns, with an appended row holding both
        /// sums.
        /// </summary>
        public void UpdateMnmReport()
        {
            long qty = 0;
            long amt = 0;

            DataTable dt = MixMatchReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            // Empty Row 삽입
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.QUANTITY, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.AMOUNT, 150, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount - 1; i++)
            {
                // Quantities are summed but left unformatted in each row; only the amount is
                // rescaled by DecimalPlace.
                qty += Convert.ToInt64(View.dgvList[1, i].Value);
                amt += Convert.ToInt64(View.dgvList[2, i].Value);

                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);
            }

            // 합계 표시
            View.dgvList[0, View.dgvList.RowCount - 1].Value = DescList.TOTAL;
            // The quantity sum is shown as a plain integer, matching the unformatted quantity
            // cells above it.
            View.dgvList[1, View.dgvList.RowCount - 1].Value = qty.ToString();
            View.dgvList[2, View.dgvList.RowCount - 1].Value = AppLib_UI.ConvDecimalTtl(amt.ToString(), DecimalPlace);
        }

        /// <summary>
        /// Void report: description, count and total; only the total column is rescaled.
        /// </summary>
        public void UpdateVoidReport()
        {
            DataTable dt = VoidReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 270, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[2, i].Value.ToString(), DecimalPlace);
            }
        }

        /// <summary>
        /// Shared layout for the best/worst by value and by quantity reports: description, code,
        /// count and total.
        /// </summary>
        public void UpdateBestWorstReport()
        {
            DataTable dt = BestWorstReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 170, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.COUNT, 80, DataGridViewContentAlignment.MiddleRight);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.TOTAL, 150, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                View.dgvList[3, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, i].Value.ToString(), DecimalPlace);
                View.dgvList[2, i].Value = AppLib_UI.ConvDecimalCnt(View.dgvList[2, i].Value.ToString());
            }
        }

        /// <summary>
        /// Open-table report with clerk number, clerk description, check number and amount; only
        /// the amount is rescaled.
        /// </summary>
        public void UpdateOpenTableReport()
        {
            DataTable dt = OpenTableReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            View.dgvList.DataSource = dt;


            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CLERK + " #", 70, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CLERK + " " + DescList.DESCRIPTION, 210, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CHECK + " #", 70, DataGridViewContentAlignment.MiddleLeft);
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.AMOUNT, 150, DataGridViewContentAlignment.MiddleRight);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                View.dgvList[3, i].Value = AppLib_UI.ConvDecimalTtl(View.dgvList[3, i].Value.ToString(), DecimalPlace);
            }
        }

        /// <summary>
        /// Electronic journal: one wide column of printed lines, shown without the symbol and
        /// zero-skip controls, which do not apply to it.
        /// </summary>
        public void UpdateEjReport()
        {
            DataTable dt = EjReportM.SelectReport(SelectedEcr.StoreId, SelectedEcr.RegId, rptInfo);

            View.dgvList.DataSource = dt;

            View.lblSymbol.Visible = false;
            View.txtSymbol.Visible = false;
            View.chkZeroSkip.Visible = false;

            // Consolas is monospaced, so characters in the journal lines keep their column
            // alignment.
            View.dgvList.Font = new System.Drawing.Font("Consolas", 9);

            int col = 0;
            AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.EJ_PRINTING, 500, DataGridViewContentAlignment.MiddleLeft);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                // Each "~" in a journal line is replaced by a space before display.
                string tempStr = View.dgvList[0, i].Value.ToString().Replace("~", " ");

                View.dgvList[0, i].Value = tempStr;
            }
        }

        /// <summary>
        /// Writes the grid as a CSV file under Documents\eSpresso\&lt;store
        /// description&gt;\&lt;register description&gt;\REPORT, creating that folder if needed.
        /// </summary>
        public void ExportExcel()
        {
            string currFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + "eSpresso" + '\\';
            string storeDesc = View.mainFormV.selectedEcr.StoreDesc;
            string storeDir = View.mainFormV.selectedEcr.RegDesc;

            string filePath = @currFolder + storeDesc + @"\" + storeDir + @"\" + "REPORT" + @"\";

            DirectoryInfo di;

            try
            {
                di = new DirectoryInfo(filePath);
                // Creates the whole folder chain when it is missing; if creation fails the error
                // is shown and the export is still attempted.
                if (di.Exists == false)
                    di.Create();
            }
            catch (Exception ex)
            {
                MainFormV.ShowErrorMsg(ex.Message);
            }

            string fileName = GetReportFileName(rptInfo) + ".csv";

            // Column 0 and the txtSymbol text are passed on to ExportDgvToCsv together with the
            // full target path.
            AppLib_UI.ExportDgvToCsv(View.dgvList, 0, filePath + fileName, View.txtSymbol.Text);
        }

        /// <summary>
        /// Builds a file name as &lt;report string value&gt;_&lt;type&gt;_&lt;time&gt; from the
        /// current rptInfo.
        /// </summary>
        public string GetReportFileName(ReportInfo _rptInfo)
        {
            // RptType, RptCommand, Date, Time
            string fileName = StringEnum.GetStringValue(rptInfo.Report);
            // Colons and dashes are removed and the space becomes "_", so a "yyyy-MM-dd HH:mm:ss"
            // value becomes "yyyyMMdd_HHmmss".
            string dateTime = rptInfo.DateTime.Replace(":", "");
            dateTime = dateTime.Replace("-", "");
            dateTime = dateTime.Replace(" ", "_");

            fileName = fileName + "_" + rptInfo.Type + "_" + dateTime;

            return fileName;
        }
        /// <summary>
        /// Rebuilds a ReportInfo from a saved report's file name and time; static, so no controller
        /// instance is needed.
        /// </summary>
        public static ReportInfo SetReportInfo(string _fileName, string _dataTime)
        {
            ReportInfo rptInfo = new ReportInfo();

            // Only the first three characters choose the report; a name shorter than three
            // characters makes Substring throw ArgumentOutOfRangeException.
            string prefix = _fileName.Substring(0, 3);
            // An unmatched prefix leaves Report and Type at the values of a new ReportInfo, and
            // only DateTime is set.
            switch (prefix)
            {
                case "FIN":
                    rptInfo.Report = ConstDefine.RptCmdList.Financial;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "TIM":
                    rptInfo.Report = ConstDefine.RptCmdList.Time;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "PLU":
                    rptInfo.Report = ConstDefine.RptCmdList.Plu;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "CLK":
                    rptInfo.Report = ConstDefine.RptCmdList.Clerk;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "GRP":
                    rptInfo.Report = ConstDefine.RptCmdList.Group;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "DAY":
                    rptInfo.Report = ConstDefine.RptCmdList.DayReport;
                    // The day report is the only prefix mapped to type Z2; every other prefix gets
                    // X1.
                    rptInfo.Type = ConstDefine.RptType.Z2;
                    break;
                case "STK":
                    rptInfo.Report = ConstDefine.RptCmdList.StockReport;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "TRN":
                    rptInfo.Report = ConstDefine.RptCmdList.TrainingFinancial;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "MNM":
                    rptInfo.Report = ConstDefine.RptCmdList.MixMatch;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "MIN":
                    rptInfo.Report = ConstDefine.RptCmdList.MinimumStock;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "BBV":
                    rptInfo.Report = ConstDefine.RptCmdList.BestByValue;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "BBQ":
                    rptInfo.Report = ConstDefine.RptCmdList.BestByQuantity;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "WBV":
                    rptInfo.Report = ConstDefine.RptCmdList.WorstByValue;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "WBQ":
                    rptInfo.Report = ConstDefine.RptCmdList.WorstByQuantity;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "EJ_":
                    rptInfo.Report = ConstDefine.RptCmdList.ElectronicJournal;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "TBL":
                    rptInfo.Report = ConstDefine.RptCmdList.OpenTable;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
                case "VOD":
                    rptInfo.Report = ConstDefine.RptCmdList.VoidTransaction;
                    rptInfo.Type = ConstDefine.RptType.X1;
                    break;
            }

            // The time is stored exactly as passed, without the reformatting that
            // GetReportFileName applies.
            rptInfo.DateTime = _dataTime;

            return rptInfo;
        }

        #endregion
    }
}
