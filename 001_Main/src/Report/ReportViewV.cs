/*
 * A report viewer form that shows one report in a grid and lets the user print it, export it or go
 * back to the search form it came from. It runs in one of two modes: type 0 has ReportViewC fill
 * the grid from a ReportInfo and adds clerk filtering, a currency symbol and hiding of zero rows,
 * while type 1 just binds a DataTable it is given. The report kind is always read from
 * reportSearchV.cmbRptList.SelectedIndex cast to RptCmdList, so that combo must stay open and
 * unchanged while this form is up. In type 0, the Shown handler must set Controller.DecimalPlace
 * before the first fill and zero-row pass, and symbol, checkbox and clerk changes rerun that pass.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Common.Define;
using Main.AppLibrary;
using Main.BaseForm;
using Main.MainForm;
using Main.Properties;

using PrintDataGrid;

namespace Main.Report
{
    public partial class ReportViewV : BaseSplitPanelForm
    {
        /// <summary>
        /// set up by either constructor, it holds the grid data, decimal places, clerk list and
        /// Excel export for this view.
        /// </summary>
        ReportViewC Controller;

        public MainFormV mainFormV;
        /// <summary>
        /// the search form that opened this view; it is shown again on Back and Ctrl+Backspace, and
        /// its cmbRptList index picks the value columns.
        /// </summary>
        private ReportSearchV reportSearchV;

        /// <summary>
        /// 0 when the controller loads the report, 1 when a DataTable was passed in; Shown and
        /// CellFormatting act only for 0.
        /// </summary>
        public int type;

        /// <summary>
        /// the button fields are set only by the first constructor, which is also the only one that
        /// wires the hover handlers that swap their images.
        /// </summary>
        private Button Back;
        private Button Excel;
        private Button Print;
        private Button Help;
        private Button Home;

        /// <summary>
        /// builds a view whose grid the controller fills when the form is shown, not here.
        /// </summary>
        public ReportViewV(MainFormV _mainFormV, ReportInfo _rptInfo, ReportSearchV _reportSearchV)
        {
            InitializeComponent();
            mainFormV = _mainFormV;
            reportSearchV = _reportSearchV;
            // Controller and reportSearchV are assigned before txtSymbol.Text is set below,
            // because that assignment can fire txtSymbol_TextChanged, which reads both.
            Controller = new ReportViewC(this, mainFormV.selectedEcr, _rptInfo);

            type = 0;

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvList);
            ThemeInfo.SetDataGridViewStyle(dgvList);

            // x is passed post-incremented for the first three buttons and y for the last two, so
            // the positions passed are Back (0,0), Excel (1,0), Print (2,0), Help (3,0) and Home
            // (3,1).
            int x = 0;
            int y = 0;
            Back = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Back, this.btnBack_Click, btnBack_MouseEnter, btnBack_MouseLeave);
            Excel = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Excel, this.btnExcel_Click, btnExcel_MouseEnter, btnExcel_MouseLeave);
            Print = AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.IPrint, this.btnPrint_Click, btnPrint_MouseEnter, btnPrint_MouseLeave);
            Help = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Help, this.btnHelp_Click, btnHelp_MouseEnter, btnHelp_MouseLeave);
            Home = AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Home, this.btnHome_Click, btnHome_MouseEnter, btnHome_MouseLeave);

            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.BorderStyle = BorderStyle.None;

            // the clerk picker is shown only for the Clerk report.
            grpClerk.Visible = _rptInfo.Report == ConstDefine.RptCmdList.Clerk;

            // the default print title strips colons and hyphens from the report time and turns
            // spaces into underscores, so "a-b c:d" becomes "ab_cd", and it is joined to the
            // report and type as Report_Type_ab_cd.
            string strFileName = _rptInfo.DateTime.Replace(":", "");
            strFileName = strFileName.Replace("-", "");
            strFileName = strFileName.Replace(" ", "_");
            txtPrintTitle.Text = _rptInfo.Report + "_" + _rptInfo.Type + "_" + strFileName;
            // the symbol box starts with the home currency of the selected register's store and
            // register id.
            txtSymbol.Text = Program.OptionsM.GetHomeCurrency(mainFormV.selectedEcr.StoreId, mainFormV.selectedEcr.RegId);
        }
        /// <summary>
        /// builds a view over a ready-made table; it shows no Excel button, has no clerk picker and
        /// does no symbol or zero-row handling.
        /// </summary>
        public ReportViewV(MainFormV _mainFormV, ReportInfo _rptInfo, DataTable _dt, ReportSearchV _reportSearchV)
        {
            InitializeComponent();
            mainFormV = _mainFormV;
            reportSearchV = _reportSearchV;
            Controller = new ReportViewC(this, mainFormV.selectedEcr, _rptInfo);

            type = 1;

            ThemeInfo.SetThemeAllControls(pnlMain);
            ThemeInfo.SetThemeDataGridView(dgvList);
            ThemeInfo.SetDataGridViewStyle(dgvList);

            int x = 0;
            int y = 0;
            // the positions passed are Back (0,0), Print (1,0), Help (2,0) and Home (2,1), and no
            // hover handlers are attached.
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.Back, this.btnBack_Click);
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x++, y, ConstDefine.BtnList.IPrint, this.btnPrint_Click);
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Help, this.btnHelp_Click);
            AppLib_UI.CreateButtons(splitContainer1.Panel1, x, y++, ConstDefine.BtnList.Home, this.btnHome_Click);

            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.AllowUserToDeleteRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.AllowUserToResizeColumns = false;
            dgvList.AllowUserToResizeRows = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvList.BorderStyle = BorderStyle.None;
            // the table is bound as it is; in type 1 CellFormatting changes nothing.
            dgvList.DataSource = _dt;

            grpClerk.Visible = false;
        }

        /// <summary>
        /// decimal places are fetched first because RptSymbolZeroSkip compares values against a
        /// zero string built from them.
        /// </summary>
        private void ReportViewV_Shown(object sender, EventArgs e)
        {
            Controller.DecimalPlace = Controller.GetDecimalPlace();

            if (type == 0)
            {
                Controller.UpdateComboBox();
                Controller.UpdateDgvList();

                // setting Checked to true fires chkZeroSkip_CheckedChanged when the box was
                // unchecked; the direct call after it makes sure the zero-row pass runs even if
                // the box was already checked.
                chkZeroSkip.Checked = true;
                RptSymbolZeroSkip();
            }
            this.Focus();
        }

        /// <summary>
        /// opens help for the main form's current view, placed at the centre of the main form's
        /// last known bounds.
        /// </summary>
        private void HelpV_Show()
        {
            // for example, a main form at X 100 that is 800 wide gives x = 100 + 400 = 500.
            int x = MainFormV.CurrentLocationX + MainFormV.CurrentWidth / 2;
            int y = MainFormV.CurrentLocationY + MainFormV.CurrentHeight / 2;

            HelpV helpV = new HelpV((mainFormV.CurrentView).ToString(), x, y);
            helpV.Show();
        }

        #region Function Button
        /// <summary>
        /// hover handlers swap each button between its plain image on enter and its Col_ image on
        /// leave.
        /// </summary>
        private void btnBack_MouseEnter(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.back;
        }
        private void btnBack_MouseLeave(object sender, EventArgs e)
        {
            Back.Image = Properties.Resources.Col_back;
        }

        private void btnExcel_MouseEnter(object sender, EventArgs e)
        {
            Excel.Image = Properties.Resources.excel;
        }
        private void btnExcel_MouseLeave(object sender, EventArgs e)
        {
            Excel.Image = Properties.Resources.Col_excel;
        }

        private void btnPrint_MouseEnter(object sender, EventArgs e)
        {
            Print.Image = Properties.Resources.print;
        }
        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            Print.Image = Properties.Resources.Col_print;
        }

        private void btnHelp_MouseEnter(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.help;
        }
        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            Help.Image = Properties.Resources.Col_help;
        }

        private void btnHome_MouseEnter(object sender, EventArgs e)
        {
            Home.Image = Properties.Resources.home;
        }
        private void btnHome_MouseLeave(object sender, EventArgs e)
        {
            Home.Image = Properties.Resources.Col_home;
        }
        #endregion

        #region Function Button Event
        /// <summary>
        /// closes this view and brings the search form back; Ctrl+Backspace in ProcessCmdKey does
        /// the same.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
            reportSearchV.Show();
        }
        /// <summary>
        /// before printing, this writes the currency symbol into the value column of each visible
        /// row, so the grid keeps the changed text after printing.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // the value column is 3 for the PLU, best, worst and open-table reports and 2 for all
            // others.
            ConstDefine.RptCmdList m_Type = (ConstDefine.RptCmdList)reportSearchV.cmbRptList.SelectedIndex;
            int intCol = 0;

            switch (m_Type)
            {
                case ConstDefine.RptCmdList.Plu:
                case ConstDefine.RptCmdList.BestByValue:
                case ConstDefine.RptCmdList.BestByQuantity:
                case ConstDefine.RptCmdList.WorstByValue:
                case ConstDefine.RptCmdList.WorstByQuantity:
                case ConstDefine.RptCmdList.OpenTable:
                    intCol = 3;
                    break;
                case ConstDefine.RptCmdList.ElectronicJournal:
                default:
                    intCol = 2;
                    break;
            }
            // the journal and the two stock reports are printed with no symbol changes.
            if ((m_Type != ConstDefine.RptCmdList.ElectronicJournal) && (m_Type != ConstDefine.RptCmdList.StockReport) && (m_Type != ConstDefine.RptCmdList.MinimumStock))
            {
                for (int i = 0; i < dgvList.RowCount; i++)
                {
                    if (dgvList[intCol, i].Visible)
                    {
                        // the cell is made current before it is changed; only visible rows get
                        // here.
                        dgvList.CurrentCell = dgvList[intCol, i];
                        // values holding "-" keep their text as it is; others have any existing
                        // symbol removed before it is added again, so "$5.00" with symbol "$"
                        // prints as "$5.00", not "$$5.00".
                        if (dgvList[intCol, i].Value.ToString().Contains("-"))
                        {
                            dgvList[intCol, i].Value = String.Format("{0}", dgvList[intCol, i].Value);
                        }
                        else
                        {
                            if (txtSymbol.Text != "")
                            {
                                dgvList[intCol, i].Value = dgvList[intCol, i].Value.ToString().Replace(txtSymbol.Text, "");
                            }
                            else
                            {
                                dgvList[intCol, i].Value = dgvList[intCol, i].Value.ToString();
                            }

                            // in Financial and TrainingFinancial reports, row index 42 keeps its
                            // stripped value and gets no symbol.
                            if ((m_Type == ConstDefine.RptCmdList.Financial) || (m_Type == ConstDefine.RptCmdList.TrainingFinancial))
                            {
                                if (i == 42)
                                {
                                    dgvList[intCol, i].Value = String.Format("{0}", dgvList[intCol, i].Value);
                                    continue;
                                }
                            }
                            dgvList[intCol, i].Value = String.Format("{0}{1}", txtSymbol.Text, dgvList[intCol, i].Value);
                        }
                    }
                }
            }
            // the grid is printed with the text in txtPrintTitle as its title.
            PrintDataGrid.PrintDGV.Print_DataGridView(dgvList, txtPrintTitle.Text);
        }
        private void btnExcel_Click(object sender, EventArgs e)
        {
            Controller.ExportExcel();
        }
        private void btnHome_Click(object sender, EventArgs e)
        {
            mainFormV.ShowChildForm(MainFormV.FormList.Home);
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpV_Show();
        }
        private void chkZeroSkip_CheckedChanged(object sender, EventArgs e)
        {
            RptSymbolZeroSkip();
        }
        private void txtSymbol_TextChanged(object sender, EventArgs e)
        {
            RptSymbolZeroSkip();
        }
        /// <summary>
        /// applies the zero-row filter. It builds the zero string for the current decimal places,
        /// picks the quantity (T1) and value (T2) columns for the report kind, calls
        /// Controller.UpdateDgvList and then, if the checkbox is ticked, hides rows whose T1 and T2
        /// are both zero.
        /// </summary>
        private void RptSymbolZeroSkip()
        {
            ConstDefine.RptCmdList m_Type = (ConstDefine.RptCmdList)reportSearchV.cmbRptList.SelectedIndex;
            int T1 = 0;
            int T2 = 0;
            string ZeroValue = "";

            // DecimalPlace 2 gives "0.00"; anything other than 1, 2 or 3, zero included, gives
            // "0".
            if (Controller.DecimalPlace == 1)
            {
                ZeroValue = "0.0";
            }
            else if (Controller.DecimalPlace == 2)
            {
                ZeroValue = "0.00";
            }
            else if (Controller.DecimalPlace == 3)
            {
                ZeroValue = "0.000";
            }
            else
            {
                ZeroValue = "0";
            }

            // PLU, best, worst and open-table reports use columns 2 and 3, others use 1 and 2, and
            // the journal is left as it is with no refresh.
            switch (m_Type)
            {
                case ConstDefine.RptCmdList.Plu:
                case ConstDefine.RptCmdList.BestByValue:
                case ConstDefine.RptCmdList.BestByQuantity:
                case ConstDefine.RptCmdList.WorstByValue:
                case ConstDefine.RptCmdList.WorstByQuantity:
                case ConstDefine.RptCmdList.OpenTable:
                    T1 = 2;
                    T2 = 3;
                    break;
                case ConstDefine.RptCmdList.ElectronicJournal:
                    return;
                default:
                    T1 = 1;
                    T2 = 2;
                    break;
            }
            Controller.UpdateDgvList();

            // a row is hidden only when T1 is "0" or "0.00" and T2 is the zero string or "0"; with
            // two decimals, T1 "0" and T2 "0.00" hides the row, but T2 "0.0" does not.
            if (chkZeroSkip.Checked)
            {
                CurrencyManager currencyManager1 = (CurrencyManager)dgvList.BindingContext[dgvList.DataSource];
                for (int i = 0; i < dgvList.Rows.Count; i++)
                {
                    if ((dgvList[T1, i].Value.ToString() == "0") || (dgvList[T1, i].Value.ToString() == "0.00"))
                    {
                        if ((dgvList[T2, i].Value.ToString() == ZeroValue) || (dgvList[T2, i].Value.ToString() == "0"))
                        {
                            // the row at the binding position can't be hidden: the position moves on to the next row
                            if (i == currencyManager1.Position && i < dgvList.Rows.Count - 1)
                            {
                                currencyManager1.Position = i + 1;
                            }
                            // the current cell is cleared before each row's visibility is set.
                            dgvList.CurrentCell = null;
                            // a matching row at the binding position stays visible only when it is
                            // the last row, as the position has no later row to move to.
                            dgvList.Rows[i].Visible = i == currencyManager1.Position;
                        }
                    }
                }
            }
            else
            {
                Controller.UpdateDgvList();
            }
        }
        /// <summary>
        /// reloads the report for the picked clerk, then applies the symbol and zero-row rules
        /// again.
        /// </summary>
        private void cmbClerk_SelectedIndexChanged(object sender, EventArgs e)
        {
            Controller.UpdateClerkReport();
            RptSymbolZeroSkip();
        }
        /// <summary>
        /// adds the currency symbol to the value column at display time only; the cell values stay
        /// as they are.
        /// </summary>
        private void dgvList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (type == 0)
            {
                ConstDefine.RptCmdList m_Type = (ConstDefine.RptCmdList)reportSearchV.cmbRptList.SelectedIndex;
                int intCol = 0;

                // this mapping differs from btnPrint_Click only in that StockReport and
                // MinimumStock leave intCol at 0, and the second switch then skips them.
                switch (m_Type)
                {
                    case ConstDefine.RptCmdList.Plu:
                        intCol = 3;
                        break;
                    case ConstDefine.RptCmdList.Financial:
                        intCol = 2;
                        break;
                    case ConstDefine.RptCmdList.OpenTable:
                        intCol = 3;
                        break;
                    case ConstDefine.RptCmdList.BestByValue:
                        intCol = 3;
                        break;
                    case ConstDefine.RptCmdList.BestByQuantity:
                        intCol = 3;
                        break;
                    case ConstDefine.RptCmdList.WorstByValue:
                        intCol = 3;
                        break;
                    case ConstDefine.RptCmdList.WorstByQuantity:
                        intCol = 3;
                        break;
                    case ConstDefine.RptCmdList.StockReport:
                        break;
                    case ConstDefine.RptCmdList.MinimumStock:
                        break;
                    default:
                        intCol = 2;
                        break;
                }
                // for all other reports only the value column is touched.
                switch (m_Type)
                {
                    case ConstDefine.RptCmdList.StockReport:
                        break;
                    case ConstDefine.RptCmdList.MinimumStock:
                        break;
                    default:
                        if (e.ColumnIndex == intCol)
                        {
                            // with an empty symbol, or at row index 42 of a Financial or
                            // TrainingFinancial report, the value is shown as plain text.
                            if (txtSymbol.Text == "" || (e.RowIndex == 42 && (m_Type == ConstDefine.RptCmdList.Financial || m_Type == ConstDefine.RptCmdList.TrainingFinancial)))
                            {
                                e.Value = String.Format("{0}", e.Value);
                            }
                            else
                            {
                                if (e.Value.ToString().Contains("-"))
                                {
                                    e.Value = e.Value.ToString().Replace(txtSymbol.Text, "");
                                }
                                else
                                {
                                    e.Value = e.Value.ToString().Replace(txtSymbol.Text, "");
                                    // the D0 specifier has no effect on a string argument, so
                                    // "12.50" with symbol "$" shows as "$12.50"; a value holding
                                    // "-" takes the other branch and only loses the symbol, so
                                    // "-$3.00" shows as "-3.00".
                                    e.Value = String.Format("{0}{1:D0}", txtSymbol.Text, e.Value);
                                }
                            }
                        }
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// F1 opens help but still passes the key on; Ctrl+Backspace returns to the search form and
        /// is handled here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                HelpV_Show();
            }
            // only Control is masked out, so Ctrl+Backspace gives Keys.Back, while
            // Ctrl+Shift+Backspace keeps Shift and does not match.
            Keys keycode = keyData & ~Keys.Control;

            switch (keycode)
            {
                case Keys.Back:
                    // a plain Backspace falls through to the base class so text boxes still get
                    // it.
                    if ((keyData & Keys.Control) != 0)
                    {
                        this.Close();
                        reportSearchV.Show();
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
