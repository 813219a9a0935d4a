/*
 * Drives a screen that sends chosen program tables to one or more registers of the selected store.
 * UpdateDownProgramList fills dgvList with one checkbox row per PGMDOWNCMDLIST entry,
 * UpdateRegisterList fills dgvOption with the store's registers, and the header checkboxes tick or
 * clear a whole column. CommPgmUpDown requires at least one checked program and one checked
 * register, then hands off to a BackgroundWorker. The worker starts one thread per checked
 * register running CommTask, joins them all and reports View.commResult. CommTask opens a serial
 * or network connection, seeds empty local tables through CheckNoData, transfers each checked
 * table and raises CommResult once.
 */
namespace Main.Program
{
    using System;
    using System.Windows.Forms;
    using System.Linq;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Data;
    using System.Threading;

    using Main.MainForm;
    using Main.Communication;
    using Main.AppLibrary;
    using Main.Resources.Language;

    using Common.Define;
    using Common.Library;

    /// <summary>
    /// Signature for CommResult: each call carries one message for one register. The message is the
    /// register description followed by either the success text or an exception message.
    /// </summary>
    public delegate void GetCommResult(string s);

    public class PgmDownC
    {
        /// <summary>
        /// Maps each download table to its grid caption. Rows do not follow dictionary order:
        /// UpdateDownProgramList and CommTask cast the row index to the enum, so row i means enum
        /// value i. Every value from 0 to Count-1 must be a key here, or the lookup throws
        /// KeyNotFoundException. Adding a table means adding an enum value, an entry here and a
        /// case in both switches below.
        /// </summary>
        public static Dictionary<ConstDefine.PgmDownCmdList, string> PGMDOWNCMDLIST = new Dictionary<ConstDefine.PgmDownCmdList, string>()
        {
            { ConstDefine.PgmDownCmdList.PLUS, DescList.PLU },
            { ConstDefine.PgmDownCmdList.GROUP, DescList.GROUP },
            { ConstDefine.PgmDownCmdList.TAX, DescList.TAX },
            { ConstDefine.PgmDownCmdList.OPTIONS, DescList.OPTIONS },
            { ConstDefine.PgmDownCmdList.TIME_AND_DATE, DescList.TIME_SCHEDULE },
            { ConstDefine.PgmDownCmdList.FUNCTIONKEY, DescList.FUNCTION_KEY },
            { ConstDefine.PgmDownCmdList.CLERK, DescList.CLERK },
            { ConstDefine.PgmDownCmdList.LOGODESC, DescList.LOGO_DESCRIPTION },
            { ConstDefine.PgmDownCmdList.FINANCIAL_REPORT_LOGO, DescList.FINANCIAL_REPORT_LOGO },
            { ConstDefine.PgmDownCmdList.CLERK_REPORT_LOGO, DescList.CLERK_REPORT_LOGO },
            { ConstDefine.PgmDownCmdList.PRESET, DescList.STOCK },
            { ConstDefine.PgmDownCmdList.NLU, DescList.NLU },
            { ConstDefine.PgmDownCmdList.MACRO, DescList.MACRO },
            { ConstDefine.PgmDownCmdList.PORT, DescList.PORT },
            { ConstDefine.PgmDownCmdList.KEYBOARD_LAYOUT, DescList.KEYBOARD_LAYOUT },
            { ConstDefine.PgmDownCmdList.MIX_AND_MATCH, DescList.MIX_AND_MATCH },
        };

        /// <summary>
        /// Raised once per register from that register's own thread, so handlers run off the UI
        /// thread. It is invoked without a null check, so a handler must be attached before
        /// CommTask runs.
        /// </summary>
        public event GetCommResult CommResult;

        private EcrInfo SelectedEcr;
        private PgmDownV View;

        /// <summary>
        /// Column indexes in dgvOption after UpdateRegisterList inserts the image column at index
        /// 1. Before that insert the port is at 1 and the name at 2, so these values hold only once
        /// UpdateRegisterList has finished.
        /// </summary>
        public int RegCol_CheckBox = 0;
        public int RegCol_CommImg = 1;
        public int RegCol_CommPort = 2;
        public int RegCol_RegName = 3;

        /// <summary>
        /// The header cells are field initializers, which run before this body, so they already
        /// exist when their click events are wired here. The grids are filled later by the Update
        /// methods.
        /// </summary>
        public PgmDownC(PgmDownV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            this.pgmHeader.OnCheckBoxClicked += this.pgmHeader_OnCheckBoxClicked;
            this.regHeader.OnCheckBoxClicked += this.regHeader_OnCheckBoxClicked;
        }

        /// <summary>
        /// Builds the program grid. A DataTable with one blank row per PGMDOWNCMDLIST entry sets
        /// the row count, then each row's cells are replaced by a centered checkbox set to false
        /// and a read-only caption. Any exception is shown as a warning with its stack trace
        /// instead of propagating.
        /// </summary>
        public void UpdateDownProgramList()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(" ", typeof(object));
                dt.Columns.Add(DescList.DOWNLOAD + " " + DescList.PROGRAM_LIST);

                for (int i = 0; i < PGMDOWNCMDLIST.Count; i++)
                {
                    dt.Rows.Add(new object[] { "" });
                }

                View.dgvList.DataSource = dt;
                // Putting pgmHeader in this header makes a click on it fire
                // pgmHeader_OnCheckBoxClicked, which checks or clears every row.
                View.dgvList.Columns[0].HeaderCell = pgmHeader;
                View.dgvList.Columns[0].Width = 20;
                View.dgvList.Columns[1].Width = 350;

                View.dgvList.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].ReadOnly = true;

                //=======================================================================
                string key = string.Empty;
                for (int i = 0; i < PGMDOWNCMDLIST.Count; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (j == 0)
                        {
                            // Replacing the bound cell with a checkbox cell lets column 0 hold a
                            // Boolean, which CommTask later reads with Convert.ToBoolean.
                            DataGridViewCheckBoxCell aaa = new DataGridViewCheckBoxCell();
                            aaa.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvList[0, i] = aaa;
                            View.dgvList[0, i].Value = false;
                        }
                        else
                        {
                            DataGridViewTextBoxCell bbb = new DataGridViewTextBoxCell();
                            View.dgvList[1, i] = bbb;
                            // With 16 entries, rows 0 through 15 get the captions for enum values
                            // 0 through 15. If one of those values is not a key, the lookup throws
                            // here and the error is shown as a warning.
                            View.dgvList[1, i].Value = PGMDOWNCMDLIST[(ConstDefine.PgmDownCmdList)i];
                        }
                    }
                }

                CheckNotUsedProgram();
            }
            catch (Exception ex)
            { 
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n"); 
            }
        }

        private void CheckNotUsedProgram()
        {
        }

        /// <summary>
        /// Header checkbox for column 0 of the program grid; the constructor subscribes
        /// pgmHeader_OnCheckBoxClicked to it.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell pgmHeader = new DatagridViewCheckBoxHeaderCell();

        /// <summary>
        /// Header checkbox for column 0 of the register grid; SetDefaultRegister also sets its
        /// Checked state when only one register exists.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell regHeader = new DatagridViewCheckBoxHeaderCell();

        /// <summary>
        /// Fills the register grid from SetRegisterM.SelectTable for the selected store, one row
        /// per returned register, in table order. Three columns are built first (checkbox, port,
        /// name). An image column is then inserted at RegCol_CommImg, which shifts port and name to
        /// 2 and 3. Exceptions are shown as warnings.
        /// </summary>
        public void UpdateRegisterList()
        {
            try
            {
                View.dgvOption.ColumnCount = 3;
                DataTable dt = Main.Setting.SetRegisterM.SelectTable(SelectedEcr.StoreId);

                // The row count comes straight from the table, so grid row i shows dt.Rows[i]; an
                // empty table leaves a grid with no rows.
                View.dgvOption.RowCount = dt.Rows.Count;

                View.dgvOption.Columns[0].HeaderCell = regHeader;
                View.dgvOption.Columns[0].Name = " ";
                View.dgvOption.Columns[1].Name = DescList.PORT;
                View.dgvOption.Columns[2].Name = DescList.REGISTER_NAME;

                View.dgvOption.Columns[0].Width = 20;
                View.dgvOption.Columns[1].Width = 100;
                View.dgvOption.Columns[2].Width = 200;

                View.dgvOption.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[1].ReadOnly = true;
                View.dgvOption.Columns[2].ReadOnly = true;

                for (int i = 0; i < View.dgvOption.RowCount; i++)
                {
                    for (int j = 0; j < View.dgvOption.ColumnCount; j++)
                    {
                        //checkbox
                        if (j == 0)
                        {
                            DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                            cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvOption[j, i] = cell;
                            View.dgvOption[j, i].Value = false;
                        }
                        //port
                        else if (j == 1)
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i] = cell;

                            // A serial register shows its COM port. Any other COMM_TYPE shows the
                            // IPADDR value, which the image loop below tells apart by the missing
                            // COM prefix.
                            if (dt.Rows[i]["COMM_TYPE"].ToString() == "SERIAL")
                            {
                                View.dgvOption[j, i].Value = dt.Rows[i]["COMM_PORT"].ToString();
                            }
                            else
                            {
                                View.dgvOption[j, i].Value = dt.Rows[i]["IPADDR"].ToString();
                            }
                        }
                        //reg name
                        else if (j == 2)
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i] = cell;
                            View.dgvOption[j, i].Value = dt.Rows[i]["DESC"].ToString();
                        }
                    }
                }

                // Every row starts with the serial image as the column default; only rows found
                // below to be network registers get a different image.
                DataGridViewImageColumn imagecolumn = new DataGridViewImageColumn();

                System.Drawing.Image img = Main.Properties.Resources.serial;
                imagecolumn.Image = img;

                // The column is inserted after the cells are filled, so the fill loop could use
                // indexes 0 to 2. From here on the RegCol_ fields apply.
                View.dgvOption.Columns.Insert(RegCol_CommImg, imagecolumn);

                imagecolumn.HeaderText = "  ";
                imagecolumn.Name = "img";


                for (int i = 0; i < View.dgvOption.RowCount; i++)
                {
                    string commport = View.dgvOption[RegCol_CommPort, i].Value.ToString();

                    // A value such as COM3 keeps the serial image, while an IP address gets the
                    // ethernet image. A port text shorter than three characters makes Substring
                    // throw, which ends the loop in the catch below.
                    if (commport.Substring(0, 3) != "COM")
                    {
                        img = Main.Properties.Resources.ethernet;
                        View.dgvOption[RegCol_CommImg, i].Value = img;
                    }


                    int regid = EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[RegCol_RegName, i].Value.ToString());
                    EcrInfo ecr = EcrInfo.GetRegInfo(SelectedEcr.StoreId, regid);
                    string emrtype = ecr.CommType;
                }

                View.dgvOption.Columns[RegCol_CommImg].Width = 20;

                View.dgvOption.Columns[RegCol_CommImg].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[RegCol_CommImg].ReadOnly = true;
            }
            catch (Exception ex)
            { 
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Checks the first row whose name matches the selected register's RegDesc, if that row is
        /// visible, and makes it the current cell. When the grid has exactly one row, that row and
        /// the header checkbox are checked whatever the row's name or visibility. It uses
        /// RegCol_RegName, so it must run after UpdateRegisterList.
        /// </summary>
        public void SetDefaultRegister()
        {
            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                if (View.dgvOption[RegCol_RegName, i].Value.ToString() == SelectedEcr.RegDesc
                    && View.dgvOption.Rows[i].Visible == true)
                {
                    View.dgvOption[RegCol_CheckBox, i].Value = true;
                    View.dgvOption.CurrentCell = View.dgvOption[RegCol_CheckBox, i];
                    break;
                }
            }

            if (View.dgvOption.RowCount == 1)
            {
                regHeader.Checked = true;
                View.dgvOption[RegCol_CheckBox, 0].Value = true;
                View.dgvOption.CurrentCell = View.dgvOption[RegCol_CheckBox, 0];
            }
        }

        /// <summary>
        /// Sets every writable cell of the clicked column to the header's state. The first
        /// RefreshEdit discards a pending edit in the current cell so it cannot overwrite the new
        /// value. The second makes a cell still in edit mode show the new value.
        /// </summary>
        public void pgmHeader_OnCheckBoxClicked(Int32 columnIndex, Boolean state)
        {
            View.dgvList.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvList.Rows)
            {
                if (row.Cells[columnIndex].ReadOnly == false)
                {
                    row.Cells[columnIndex].Value = state;
                }
            }
            View.dgvList.RefreshEdit();
        }

        /// <summary>
        /// Works like pgmHeader_OnCheckBoxClicked, but on the register grid.
        /// </summary>
        public void regHeader_OnCheckBoxClicked(Int32 columnIndex, Boolean state)
        {
            View.dgvOption.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvOption.Rows)
            {
                if (row.Cells[columnIndex].ReadOnly == false)
                {
                    row.Cells[columnIndex].Value = state;
                }
            }
            View.dgvOption.RefreshEdit();
        }

        /// <summary>
        /// Starts a download run. At least one program and one register must be checked in column
        /// 0; otherwise a warning is shown and nothing starts. A new BackgroundWorker is made for
        /// each call. The main form is disabled and the wait dialog shown until
        /// downloadWorker_RunWorkerCompleted reverses both.
        /// </summary>
        public void CommPgmUpDown(ConstDefine.CommDirection _direct)
        {
            if (AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_PROGRAM);
                return;
            }
            if (AppLib_UI.GetDgvCheckedCount(View.dgvOption, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
                return;
            }

            BackgroundWorker BackgroundWorker = new BackgroundWorker();
            BackgroundWorker.DoWork += new DoWorkEventHandler(downloadWorker_DoWork);
            BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(downloadWorker_RunWorkerCompleted);
            
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            BackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a background thread. Collects the register IDs of the checked rows, looked up by
        /// displayed name. It then starts one thread per register running CommTask with DOWNLOAD
        /// and joins them all, so the worker completes only after every register has finished. With
        /// two checked registers, two threads run in parallel, each with its own connection.
        /// </summary>
        void downloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<int> list = new List<int>();

            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                if (Convert.ToBoolean(View.dgvOption[RegCol_CheckBox, i].Value))
                {
                    list.Add(EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[RegCol_RegName, i].Value.ToString()));
                }
            }

            Thread[] list2 = new Thread[list.Count];


            // Cleared before any thread starts, so the completion message holds only this run's
            // results.
            View.commResult = string.Empty;

            for (int i = 0; i < list.Count; i++)
            {
                // Copied to a local inside the loop so each lambda captures its own ID. Capturing
                // i instead would let a thread read a later or out-of-range value once the loop
                // moves on.
                int regid = list[i];
                list2[i] = new Thread(() => CommTask(regid, ConstDefine.CommDirection.DOWNLOAD));
                list2[i].Start();
            }

            for (int i = 0; i < list.Count; i++)
            {
                // CommTask catches its own exceptions, so a failing register does not show up as
                // e.Error; only a fault in this method itself does.
                list2[i].Join();
            }
        }

        /// <summary>
        /// Runs after DoWork returns, on the thread that called RunWorkerAsync when that thread has
        /// a WinForms synchronization context. Re-enables the form and closes the wait dialog with
        /// either the worker's exception text or the collected View.commResult.
        /// </summary>
        void downloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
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
        /// Runs on its own thread for one register. Opens a serial connection (port, baud rate) or
        /// a network one (IP address, MAC address, password). Then, for each checked and visible
        /// row of dgvList, in row order, it seeds empty local data through CheckNoData and
        /// transfers that table with PgmUpDown. The first exception stops the rest of this
        /// register's tables and is reported through CommResult; other registers' threads carry on.
        /// </summary>
        public void CommTask(int _regid, ConstDefine.CommDirection _direct)
        {
            // Register Information
            EcrInfo regInfo = EcrInfo.GetRegInfo(SelectedEcr.StoreId, _regid);

            CommC commC = null;

            try
            {
                // Create Communication
                if (regInfo.CommType == "SERIAL")
                {
                    commC = new CommC(regInfo.CommPort, regInfo.BaudRate);
                }
                else
                {
                    commC = new CommC(regInfo.IPAddr, regInfo.MacAddr, AcceptServer.password);
                }

                // Turns off the WinForms cross-thread check for the whole process, so this thread
                // can read dgvList cells without an InvalidOperationException.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;

                for (int i = 0; i < View.dgvList.RowCount; i++)
                {
                    if (Convert.ToBoolean(View.dgvList[0, i].Value) &&
                        View.dgvList.Rows[i].Visible == true)
                    {
                        // Runs before the transfer, so an empty local table is first filled from
                        // the model's default file.
                        CheckNoData(SelectedEcr.StoreId, _regid, (ConstDefine.PgmDownCmdList)i);

                        switch ((ConstDefine.PgmDownCmdList)i)
                        {
                            case ConstDefine.PgmDownCmdList.PLUS:
                                PluM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.GROUP:
                                GroupM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.TAX:
                                TaxM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.OPTIONS:
                                OptionsM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.TIME_AND_DATE:
                                TimeAndDateM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.FUNCTIONKEY:
                                FunctionKeyM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.CLERK:
                                ClerkM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.LOGODESC:
                                LogoDescM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.FINANCIAL_REPORT_LOGO:
                                LogoDescFinancialM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.CLERK_REPORT_LOGO:
                                LogoDescClerkM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.PRESET:
                                StockM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.NLU:
                                NluM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.MACRO:
                                MacroM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.PORT:
                                PortM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.KEYBOARD_LAYOUT:
                                KeyboardLayoutM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;

                            case ConstDefine.PgmDownCmdList.MIX_AND_MATCH:
                                MixAndMatchM.PgmUpDown(commC, SelectedEcr.StoreId, _regid, _direct);
                                break;
                        }
                    }
                }
                // Reached only when every selected table has transferred. The message is the
                // register description, a space and the success text.
                CommResult(regInfo.RegDesc + " " + DescList.SUCCESS);
            }
            catch (Exception ex)
            {
                CommResult(regInfo.RegDesc + " " + ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here. If the CommC constructor threw, commC
                // is still null and the NullReferenceException is swallowed by the empty catch, as
                // is any exception from Dispose.
                try
                {
                    if (regInfo.CommType == "SERIAL")
                    {
                        commC.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When the local data for the given table is empty according to the matching IsThereData,
        /// fills it by running UPLOAD through a CommC built on a .pgm file from the model's
        /// resource folder. Tables that depend on others first load those when they are empty too:
        /// PRESET and NLU need PLU, KEYBOARD_LAYOUT needs function keys, and MACRO needs function
        /// keys and keyboard layout. LOGODESC also loads the financial and clerk report logos.
        /// Tables that already hold data are left untouched.
        /// </summary>
        public void CheckNoData(int _storeid, int _regid, ConstDefine.PgmDownCmdList _pgm)
        {
            EcrInfo regInfo = EcrInfo.GetRegInfo(_storeid, _regid);
            string resourcePath = AppLib_UI.GetResourcePath(regInfo.Model);
            // Default keyboard file name; only the NR-500 model replaces it with a 48-key or
            // 90-key file.
            string keyboardfilename = "keyboard.pgm";

            switch (_pgm)
            {
                case ConstDefine.PgmDownCmdList.PLUS:
                    if (!PluC.IsThereData(_storeid, _regid))
                    {
                        //load local
                        CommC comC = new CommC(resourcePath + "/plu.pgm", 1);
                        PluM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.GROUP:
                    if (!GroupC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/group.pgm", 1);
                        GroupM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.TAX:
                    if (!TaxC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/tax.pgm", 1);
                        TaxM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.OPTIONS:
                    if (!OptionsC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/options.pgm", 1);
                        OptionsM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.TIME_AND_DATE:
                    if (!TimeAndDateC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/time.pgm", 1);
                        TimeAndDateM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.FUNCTIONKEY:
                    if (!FunctionKeyC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/function.pgm", 1);
                        FunctionKeyM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.CLERK:
                    if (!ClerkC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/clerk.pgm", 1);
                        ClerkM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.LOGODESC:
                    if (!LogoDescC.IsThereData(_storeid, _regid))
                    {
                        // The printer value 3INCH,1ST selects the 3-inch logo file; any other
                        // value uses logodesc.pgm.
                        CommC comC = new CommC(resourcePath + (regInfo.Printer == "3INCH,1ST" ? "/logodesc_3inch.pgm" : "/logodesc.pgm"), 1);
                        LogoDescM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        CommC comC1 = new CommC(resourcePath + "/finlogo.pgm", 1);
                        LogoDescFinancialM.PgmUpDown(comC1, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        CommC comC2 = new CommC(resourcePath + "/clklogo.pgm", 1);
                        LogoDescClerkM.PgmUpDown(comC2, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.PRESET:
                    if (!StockC.IsThereData(_storeid, _regid))
                    {
                        // PLU data is seeded first when it is also empty, then the stock file is
                        // loaded.
                        if (!PluC.IsThereData(_storeid, _regid))
                        {
                            CommC comC = new CommC(resourcePath + "/plu.pgm", 1);
                            PluM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }
                        CommC comC1 = new CommC(resourcePath + "/stock.pgm", 1);
                        StockM.PgmUpDown(comC1, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case ConstDefine.PgmDownCmdList.MACRO:

                    if (!MacroC.IsThereData(_storeid, _regid))
                    {
                        if (!FunctionKeyC.IsThereData(_storeid, _regid))
                        {
                            CommC comC1 = new CommC(resourcePath + "/function.pgm", 1);
                            FunctionKeyM.PgmUpDown(comC1, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }

                        if (!KeyboardLayoutC.IsThereData(_storeid, _regid))
                        {
                            // For NR-500, a Keyboard value of 48KEY picks keyboard_48key.pgm and
                            // any other value picks keyboard_90key.pgm; other models keep
                            // keyboard.pgm.
                            if (regInfo.Model == "NR-500")
                            {
                                keyboardfilename = regInfo.Keyboard == "48KEY" ? "keyboard_48key.pgm" : "keyboard_90key.pgm";
                            }

                            CommC comC2 = new CommC(resourcePath + "/" + keyboardfilename, 1);
                            KeyboardLayoutM.PgmUpDown(comC2, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }

                        CommC comC = new CommC(resourcePath + "/macro.pgm", 1);
                        MacroM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.PORT:
                    if (!PortC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/port.pgm", 1);
                        PortM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.KEYBOARD_LAYOUT:
                    if (!KeyboardLayoutC.IsThereData(_storeid, _regid))
                    {

                        if (!FunctionKeyC.IsThereData(_storeid, _regid))
                        {
                            CommC comC1 = new CommC(resourcePath + "/function.pgm", 1);
                            FunctionKeyM.PgmUpDown(comC1, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }

                        // Same keyboard file choice as in the MACRO case.
                        if (regInfo.Model == "NR-500")
                        {
                            keyboardfilename = regInfo.Keyboard == "48KEY" ? "keyboard_48key.pgm" : "keyboard_90key.pgm";
                        }

                        CommC comC = new CommC(resourcePath + "/" + keyboardfilename, 1);
                        KeyboardLayoutM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;

                case ConstDefine.PgmDownCmdList.MIX_AND_MATCH:
                    if (!MixAndMatchC.IsThereData(_storeid, _regid))
                    {
                        CommC comC = new CommC(resourcePath + "/mnm.pgm", 1);
                        MixAndMatchM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
                case ConstDefine.PgmDownCmdList.NLU:
                    if (!NluC.IsThereData(_storeid, _regid))
                    {
                        if (!PluC.IsThereData(_storeid, _regid))
                        {
                            CommC comC = new CommC(resourcePath + "/plu.pgm", 1);
                            PluM.PgmUpDown(comC, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                        }

                        CommC comC1 = new CommC(resourcePath + "/nlu.pgm", 1);
                        NluM.PgmUpDown(comC1, _storeid, _regid, ConstDefine.CommDirection.UPLOAD);
                    }
                    break;
            }
        }
    }
}
