/*
 * Lets the user tick kinds of program data in a checkbox grid and moves them, for the selected
 * store and register, between the model classes and fixed-name .pgm files in a chosen folder.
 * UpdateProgramList fills the grid with one row per PgmUpCmdList value, labelled from PGMCMDLIST,
 * and the checkbox header cell sets or clears the ticks all at once. Export and import first
 * require at least one ticked row, then run the transfer on a BackgroundWorker while the main form
 * is disabled and a please-wait box shows; the completion handler re-enables the form and reports
 * success or the error. Export passes DOWNLOAD and import passes UPLOAD to each model's PgmUpDown,
 * and import first stops at the first ticked file that is missing. The grid row index is read back
 * as the enum value, so UpdateProgramList must have filled the grid before either transfer runs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Common.Define;
using Common.Library;

using Main.Resources.Language;
using Main.AppLibrary;
using Main.MainForm;
using Main.Program;
using Main.Communication;

namespace Main.Program
{
    public class PgmIoC
    {
        /// <summary>
        /// Display text for each program kind, read by UpdateProgramList to label the grid rows; a
        /// kind missing from this table gets a null label, because TryGetValue leaves its out
        /// string null when the key is absent.
        /// </summary>
        public static Dictionary<ConstDefine.PgmUpCmdList, string> PGMCMDLIST = new Dictionary<ConstDefine.PgmUpCmdList, string>()
        {
            { ConstDefine.PgmUpCmdList.PLU, DescList.PLU },
            { ConstDefine.PgmUpCmdList.GROUP, DescList.GROUP },
            { ConstDefine.PgmUpCmdList.TAX, DescList.TAX },
            { ConstDefine.PgmUpCmdList.OPTIONS, DescList.OPTIONS },
            { ConstDefine.PgmUpCmdList.TIME_SCHEDULE, DescList.TIME_SCHEDULE },
            { ConstDefine.PgmUpCmdList.FUNCTION_KEY, DescList.FUNCTION_KEY },
            { ConstDefine.PgmUpCmdList.CLERK, DescList.CLERK },
            { ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION, DescList.LOGO_DESCRIPTION },
            { ConstDefine.PgmUpCmdList.FINANCIAL_REPORT_LOGO, DescList.FINANCIAL_REPORT_LOGO },
            { ConstDefine.PgmUpCmdList.CLERK_REPORT_LOGO, DescList.CLERK_REPORT_LOGO },
            { ConstDefine.PgmUpCmdList.STOCK, DescList.STOCK },
            { ConstDefine.PgmUpCmdList.NLU, DescList.NLU },
            { ConstDefine.PgmUpCmdList.MACRO, DescList.MACRO },
            { ConstDefine.PgmUpCmdList.PORT, DescList.PORT },
            { ConstDefine.PgmUpCmdList.KEYBOARD_LAYOUT, DescList.KEYBOARD_LAYOUT },
            { ConstDefine.PgmUpCmdList.MIX_AND_MATCH, DescList.MIX_AND_MATCH },
            { ConstDefine.PgmUpCmdList.MEMORY_ALLOCATION, DescList.MEMORY_ALLOCATION },
        };

        /// <summary>
        /// Form whose grid (dgvList), path box (txtPath) and main form this controller reads and
        /// drives, both on the UI thread and from the worker threads.
        /// </summary>
        private PgmIoV View;
        /// <summary>
        /// Register whose StoreId and RegId are passed to every PgmUpDown call in both transfers;
        /// it is set once in the constructor and never replaced.
        /// </summary>
        private Main.MainForm.EcrInfo SelectedEcr;

        public PgmIoC(PgmIoV _view, Main.MainForm.EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            // pgmHeader is set by a field initializer, which runs before the constructor body, so
            // it is not null when this subscription is made; header clicks then reach
            // pgmHeader_OnCheckBoxClicked.
            pgmHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(pgmHeader_OnCheckBoxClicked);
        }

        /// <summary>
        /// Header cell put on grid column 0 by UpdateProgramList; the same instance is kept for the
        /// controller's lifetime, so refilling the list reuses the single event subscription made
        /// in the constructor.
        /// </summary>
        public Common.Library.DatagridViewCheckBoxHeaderCell pgmHeader = new Common.Library.DatagridViewCheckBoxHeaderCell();

        /// <summary>
        /// Rebuilds the grid from scratch: a bound DataTable supplies one row per enum value, then
        /// each row's cells are replaced by a cleared checkbox cell and a text cell holding the
        /// label. Any exception is shown as a warning with its stack trace and is not rethrown, so
        /// the grid stays however far the fill got.
        /// </summary>
        public void UpdateProgramList()
        {
            try
            {
                // List---------------------------------------------------------------------------
                DataTable dt = new DataTable();
                // Column 0 carries the tick and is typed object; column 1 takes the localized
                // program-list title as its header text.
                dt.Columns.Add(" ", typeof(object));
                dt.Columns.Add(DescList.PROGRAM_LIST);

                // Enum.GetValues returns the values sorted by their underlying numbers, so row r
                // below holds the r-th smallest enum value.
                Array ary = Enum.GetValues(typeof(ConstDefine.PgmUpCmdList));

                for (int i = 0; i < ary.Length; i++)
                {
                    // Placeholder rows only; every cell is replaced and given a new value in the
                    // loop below.
                    dt.Rows.Add("");
                }

                View.dgvList.DataSource = dt;
                View.dgvList.Columns[0].HeaderCell = (DataGridViewColumnHeaderCell)pgmHeader;
                View.dgvList.Columns[0].Width = 20;
                View.dgvList.Columns[1].Width = 350;
                // Sorting is turned off on both columns so the row order keeps matching enum
                // order, which the transfer loops rely on when they cast a row index to
                // PgmUpCmdList.
                View.dgvList.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                
                // Only the label column is read-only; the header handler skips read-only cells, so
                // a header click never writes into labels.
                View.dgvList.Columns[1].ReadOnly = true;

                string sTmp = string.Empty;

                for (int r = 0; r < ary.Length; r++)
                {
                    for (int c = 0; c < 2; c++)
                    {
                        if (c == 0)
                        {
                            // A column typed object would show as text, so each row gets its own
                            // checkbox cell, centred and set to false.
                            DataGridViewCheckBoxCell CheckBoxCell = new DataGridViewCheckBoxCell();
                            CheckBoxCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                            View.dgvList[c, r] = CheckBoxCell;
                            View.dgvList[c, r].Value = false;

                        }
                        else
                        {
                            // Example: for r = 1 this looks up the second enum value; if
                            // PGMCMDLIST has no entry for it, sTmp becomes null and that row shows
                            // an empty label.
                            ConstDefine.PgmUpCmdList type = (ConstDefine.PgmUpCmdList)ary.GetValue(r);
                            PGMCMDLIST.TryGetValue(type, out sTmp);

                            DataGridViewTextBoxCell TextBoxCell = new DataGridViewTextBoxCell();

                            View.dgvList[c, r] = TextBoxCell;
                            View.dgvList[c, r].Value = sTmp;
                        }
                    }
                }

                CheckNotUsedProgram();

            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                return;
            }
        }

        private void CheckNotUsedProgram()
        {
        }

        /// <summary>
        /// Writes the header's state into every non-read-only cell of the clicked column, hidden
        /// rows included. The first RefreshEdit drops any edit pending in the current cell so it
        /// cannot override the new value, and the second makes the current cell show the value just
        /// written.
        /// </summary>
        public void pgmHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvList.RefreshEdit();
            foreach (DataGridViewRow dr in View.dgvList.Rows)
            {
                if (dr.Cells[columnIndex].ReadOnly != true)
                {
                    dr.Cells[columnIndex].Value = state;
                }
            }
            View.dgvList.RefreshEdit();
        }

        /// <summary>
        /// Ensures the folder exists and returns the same path string unchanged. If creation throws
        /// (bad characters, no access), the error is only shown and the path is still returned, so
        /// the caller carries on without knowing the folder is missing.
        /// </summary>
        public static string CreateDirectory(string path)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(path);

                if (d.Exists == false)
                {
                    d.Create();
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowErrorMsg(ex.Message);
            }

            return path;
        }

        public static string GetDefaultDirectoryPath(string _storeName, string _regName, string _lastFolderName)
        {
            string tmp1, tmp2;
            // SpecialFolder.Personal is the user's Documents folder; a fixed application folder
            // name is appended under it.
            tmp1 = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + '\\' + "eSpresso" + '\\';

            // Example: store "S1", register "R2" and last folder "Pgm" give <Documents>\<app
            // folder>\S1\R2\Pgm, with no trailing separator; the folder is not created here.
            tmp2 = tmp1 + _storeName + '\\' + _regName + '\\' + _lastFolderName;

            return tmp2;
        }

        /// <summary>
        /// Export Pgm File
        /// </summary>
        public void ExportPgmFile()
        {
            try
            {
                // At least one row must be ticked in column 0; otherwise the user is warned and no
                // worker starts.
                if (AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_SELECT_PROGRAM);
                    return;
                }

                // A fresh worker is made for each run, and both handlers are attached before
                // RunWorkerAsync so the completion handler fires for this run.
                BackgroundWorker exportWorker = new BackgroundWorker();

                exportWorker.DoWork += new DoWorkEventHandler(exportWorker_DoWork);
                exportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(exportWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();

                // Stays disabled until exportWorker_RunWorkerCompleted, so the user cannot change
                // ticks or the path while DoWork reads them from the grid and text box.
                View.mainFormV.Enabled = false;

                exportWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Only setup errors land here; an exception thrown during the transfer reaches
                // exportWorker_RunWorkerCompleted as e.Error instead.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                return;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Walks the rows in order and, for each ticked, visible row,
        /// hands a CommC built on that kind's fixed file name to the matching model's PgmUpDown
        /// with DOWNLOAD. An exception ends the loop, so rows after it are not processed.
        /// </summary>
        private void exportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Called again here so the folder is made if it is missing when the worker starts; the
            // path string from the text box is used unchanged.
            string path = CreateDirectory(View.txtPath.Text);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                // Hidden rows are skipped even when ticked, because the header checkbox ticks
                // hidden rows too.
                if (Convert.ToBoolean(View.dgvList[0, i].Value) && View.dgvList.Rows[i].Visible)
                {
                    // The row index is cast straight to the enum, so row i is taken as the kind
                    // whose value is i; this lines up with UpdateProgramList's rows only while the
                    // enum values run 0, 1, 2 and so on without gaps.
                    switch ((ConstDefine.PgmUpCmdList)i)
                    {
                        case ConstDefine.PgmUpCmdList.PLU:
                            // Each file name here must match the one ImportPgmFile checks and
                            // importWorker_DoWork reads; PLU, for example, always uses plu.pgm in
                            // the chosen folder.
                            PluM.PgmUpDown(new CommC(path + "/plu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.GROUP:
                            GroupM.PgmUpDown(new CommC(path + "/group.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.TAX:
                            TaxM.PgmUpDown(new CommC(path + "/tax.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.OPTIONS:
                            OptionsM.PgmUpDown(new CommC(path + "/options.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.TIME_SCHEDULE:
                            TimeAndDateM.PgmUpDown(new CommC(path + "/time.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                            FunctionKeyM.PgmUpDown(new CommC(path + "/function.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.CLERK:
                            ClerkM.PgmUpDown(new CommC(path + "/clerk.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                            LogoDescM.PgmUpDown(new CommC(path + "/logodesc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.FINANCIAL_REPORT_LOGO:
                            LogoDescFinancialM.PgmUpDown(new CommC(path + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.CLERK_REPORT_LOGO:
                            LogoDescClerkM.PgmUpDown(new CommC(path + "/clklogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.STOCK:
                            StockM.PgmUpDown(new CommC(path + "/stock.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.NLU:
                            NluM.PgmUpDown(new CommC(path + "/nlu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;  
                        case ConstDefine.PgmUpCmdList.PORT:
                            PortM.PgmUpDown(new CommC(path + "/port.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.KEYBOARD_LAYOUT:
                            KeyboardLayoutM.PgmUpDown(new CommC(path + "/keyboard.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                            MixAndMatchM.PgmUpDown(new CommC(path + "/mnm.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.MACRO:
                            MacroM.PgmUpDown(new CommC(path + "/macro.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.MEMORY_ALLOCATION:
                            // MEMORY_ALLOCATION is written here as info.pgm; the import methods
                            // have no case for it, so a ticked memory row is passed over on
                            // import.
                            MemoryAllocationM.PgmUpDown(new CommC(path + "/info.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.DOWNLOAD);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after DoWork ends, whether normally or by exception. The form is re-enabled first
        /// so it comes back on both paths, then the please-wait box is closed with the error text
        /// or the success message.
        /// </summary>
        private void exportWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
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
        /// Import Pgm File
        /// </summary>
        public void ImportPgmFile()
        {
            try
            {
                // Same rule as export: with nothing ticked the user is warned and nothing runs.
                if (AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
                {
                    MainFormV.ShowWarningMsg(DescList.MSG_SELECT_PROGRAM);
                    return;
                }

                // Turns false at the first ticked file that is missing; the test after the switch
                // then returns, so only that one file is reported and no worker starts.
                bool check = true;

                // Import also creates the folder if it is missing; a newly made empty folder then
                // fails the first file check below.
                string path = CreateDirectory(View.txtPath.Text);

                for (int i = 0; i < View.dgvList.RowCount; i++)
                {
                    if (Convert.ToBoolean(View.dgvList[0, i].Value) && View.dgvList.Rows[i].Visible)
                    {
                        // Same row-to-enum cast as export; a kind with no case here, such as
                        // MEMORY_ALLOCATION, passes without any file test.
                        switch ((ConstDefine.PgmUpCmdList)i)
                        {
                            case ConstDefine.PgmUpCmdList.PLU:
                                if (!File.Exists(path + "/plu.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("plu.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.GROUP:
                                if (!File.Exists(path + "/group.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("group.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.TAX:
                                if (!File.Exists(path + "/tax.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("tax.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.OPTIONS:
                                if (!File.Exists(path + "/options.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("options.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.TIME_SCHEDULE:
                                if (!File.Exists(path + "/time.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("time.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                                if (!File.Exists(path + "/function.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("function.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.CLERK:
                                if (!File.Exists(path + "/clerk.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("clerk.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                                if (!File.Exists(path + "/logodesc.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("logodesc.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.FINANCIAL_REPORT_LOGO:
                                if (!File.Exists(path + "/finlogo.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("finlogo.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.CLERK_REPORT_LOGO:
                                if (!File.Exists(path + "/clklogo.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("clklogo.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.STOCK:
                                if (!File.Exists(path + "/stock.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("stock.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.PORT:
                                if (!File.Exists(path + "/port.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("port.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.KEYBOARD_LAYOUT:
                                if (!File.Exists(path + "/keyboard.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("keyboard.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                                if (!File.Exists(path + "/mnm.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("mnm.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.MACRO:
                                if (!File.Exists(path + "/macro.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("macro.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                            case ConstDefine.PgmUpCmdList.NLU:
                                if (!File.Exists(path + "/nlu.pgm"))
                                {
                                    check = false;
                                    MainFormV.ShowWarningMsg("nlu.pgm " + DescList.MSG_FILE_IS_NOT_EXIST);
                                }
                                break;
                        }

                        // Example: with PLU and GROUP ticked, plu.pgm present and group.pgm
                        // absent, the PLU row passes, the GROUP row warns, and the method returns
                        // here before any later row is examined.
                        if (!check) return;
                    }
                }

                // Reached only when every ticked file with a case above was found.
                BackgroundWorker importWorker = new BackgroundWorker();

                importWorker.DoWork += new DoWorkEventHandler(importWorker_DoWork);
                importWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(importWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();

                // Stays disabled until importWorker_RunWorkerCompleted re-enables it, so the ticks
                // and path cannot change while the worker reads them.
                View.mainFormV.Enabled = false;

                importWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Only setup and file-check errors land here; transfer errors arrive in
                // importWorker_RunWorkerCompleted as e.Error.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                return;
            }

        }

        /// <summary>
        /// Mirror of exportWorker_DoWork that passes UPLOAD and uses the same fixed file names; the
        /// same ticked-and-visible filter and row-to-enum cast apply, and an exception stops the
        /// loop and reaches importWorker_RunWorkerCompleted.
        /// </summary>
        private void importWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // ImportPgmFile already made the folder; this call re-reads the path from the text box
            // when the worker runs and returns it as is.
            string path = CreateDirectory(View.txtPath.Text);

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                if (Convert.ToBoolean(View.dgvList[0, i].Value) && View.dgvList.Rows[i].Visible)
                {
                    switch ((ConstDefine.PgmUpCmdList)i)
                    {
                        case ConstDefine.PgmUpCmdList.PLU:
                            PluM.PgmUpDown(new CommC(path + "/plu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.GROUP:
                            GroupM.PgmUpDown(new CommC(path + "/group.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.TAX:
                            TaxM.PgmUpDown(new CommC(path + "/tax.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.OPTIONS:
                            OptionsM.PgmUpDown(new CommC(path + "/options.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.TIME_SCHEDULE:
                            TimeAndDateM.PgmUpDown(new CommC(path + "/time.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                            FunctionKeyM.PgmUpDown(new CommC(path + "/function.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.CLERK:
                            ClerkM.PgmUpDown(new CommC(path + "/clerk.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                            LogoDescM.PgmUpDown(new CommC(path + "/logodesc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.FINANCIAL_REPORT_LOGO:
                            LogoDescFinancialM.PgmUpDown(new CommC(path + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.CLERK_REPORT_LOGO:
                            LogoDescClerkM.PgmUpDown(new CommC(path + "/clklogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.STOCK:
                            StockM.PgmUpDown(new CommC(path + "/stock.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.PORT:
                            PortM.PgmUpDown(new CommC(path + "/port.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.KEYBOARD_LAYOUT:
                            KeyboardLayoutM.PgmUpDown(new CommC(path + "/keyboard.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                            MixAndMatchM.PgmUpDown(new CommC(path + "/mnm.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.MACRO:
                            MacroM.PgmUpDown(new CommC(path + "/macro.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                        case ConstDefine.PgmUpCmdList.NLU:
                            NluM.PgmUpDown(new CommC(path + "/nlu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same completion steps as export: re-enable the main form on both paths, then close the
        /// please-wait box with the error text or the success message.
        /// </summary>
        private void importWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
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
    }
}
