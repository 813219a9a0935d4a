/*
 * Drives a screen that sends selected programming tables to one or more registers of the current
 * store. UpdateUpProgramList and UpdateRegisterList fill two grids: one lists the table types and
 * one lists the store's registers, each with a checkbox column whose header can toggle every row.
 * CommPgmUpDown checks that both grids have a selection and starts a BackgroundWorker. That worker
 * starts one thread per checked register, each running CommTask, and waits for all of them before
 * the wait dialog closes. CommTask opens a serial or network link, runs each checked table's
 * PgmUpDown in grid order, and reports a per-register result through the CommResult event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Common.Define;
using Main.MainForm;
using Main.Communication;
using Main;
using Main.AppLibrary;
using Main.Setting;
using Common.Library;
using Main.Resources.Language;
using Main.Properties;
using System.Drawing;

namespace Main.Program
{
    public class PgmUpC
    {
        /// <summary>
        /// Maps each table type to its display text. Grid rows are filled by casting the row index
        /// to the enum, and CommTask switches on the same index, so the enum values must run 0 to
        /// Count-1 (0 to 16 for these 17 entries). The dictionary's own order does not matter
        /// because every access is a key lookup.
        /// </summary>
        public static Dictionary<ConstDefine.PgmUpCmdList, string> PGMUPCMDLIST =
            new Dictionary<ConstDefine.PgmUpCmdList, string>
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
        /// Raised once per register from CommTask, on that register's worker thread rather than the
        /// UI thread, with the register description followed by either the success text or the
        /// exception message.
        /// </summary>
        public event GetCommResult CommResult;
        
        private EcrInfo SelectedEcr;
        private PgmUpV View;
        /// <summary>
        /// Header checkboxes for the program grid and the register grid; the constructor wires each
        /// to a handler that sets every editable checkbox in column 0 of its grid.
        /// </summary>
        public DatagridViewCheckBoxHeaderCell pgmHeader = new DatagridViewCheckBoxHeaderCell();
        public DatagridViewCheckBoxHeaderCell regHeader = new DatagridViewCheckBoxHeaderCell();

        /// <summary>
        /// Column positions in dgvOption after UpdateRegisterList inserts the image column at index
        /// 1, which shifts port to 2 and register name to 3. Before that insertion the same grid
        /// uses 0, 1 and 2, so these indices are only valid once UpdateRegisterList has completed.
        /// </summary>
        public int RegCol_CheckBox = 0;
        public int RegCol_CommImg = 1;
        public int RegCol_CommPort = 2;
        public int RegCol_RegName = 3;
        public PgmUpC(PgmUpV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            pgmHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(pgmHeader_OnCheckBoxClicked);
            regHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(regHeader_OnCheckBoxClicked);
        }
        /// <summary>
        /// Builds the program grid with one row per PGMUPCMDLIST entry, so row i stands for table
        /// type i. Any exception is shown as a warning with its stack trace rather than being
        /// thrown to the caller.
        /// </summary>
        public void UpdateUpProgramList()
        {
            try
            {
                // 업로드 할 프로그램 list //
                System.Data.DataTable dt = new System.Data.DataTable();
                // Column 0 is typed object so the checkbox cells placed in it later can hold a
                // bool without the binding rejecting the value.
                dt.Columns.Add(" ", typeof(object));
                dt.Columns.Add(DescList.UPLOAD + " " + DescList.PROGRAM_LIST);

                for (int i = 0; i < PGMUPCMDLIST.Count; i++)
                {
                    // Adds empty placeholder rows; the cells are replaced below, so the bound
                    // values are never shown.
                    dt.Rows.Add("");
                }

                View.dgvList.DataSource = dt;

                View.dgvList.Columns[0].HeaderCell = pgmHeader;
                View.dgvList.Columns[0].Width = 20;
                View.dgvList.Columns[1].Width = 350;
                View.dgvList.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

                View.dgvList.Columns[1].ReadOnly = true;

                // Replaces each bound cell with an explicit checkbox cell (column 0, starting
                // unchecked) or text cell (column 1, holding the table's description looked up by
                // casting the row index to the enum).
                for (int i = 0; i < PGMUPCMDLIST.Count; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (j == 0)
                        {
                            DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                            cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvList[j, i] = cell;
                            View.dgvList[j, i].Value = false;
                        }                        
                        else
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvList[j, i] = cell;
                            View.dgvList[j, i].Value = PGMUPCMDLIST[(ConstDefine.PgmUpCmdList)i];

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
        /// Fills the register grid unbound from SetRegisterM.SelectTable for the selected store,
        /// one row per register, then inserts a connection-type icon column. Like the program grid,
        /// it reports failures as a warning.
        /// </summary>
        public void UpdateRegisterList()
        {
            try
            {
                const string IMAGE_COLUMN_HIDDEN_NAME = "img";

                // 업로드 받을 Register list //
                View.dgvOption.ColumnCount = 3;

                // Row count follows the table; an empty table leaves the grid with no rows, and
                // the later loops do nothing.
                System.Data.DataTable dt = SetRegisterM.SelectTable(SelectedEcr.StoreId);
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
                View.dgvOption.Columns[1].ReadOnly = true;

                View.dgvOption.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
                View.dgvOption.Columns[2].ReadOnly = true;


                // Column 0 gets an unchecked checkbox, column 1 the connection address, and column
                // 2 the register's DESC, which later serves as the key for looking up its register
                // id.
                for (int i1 = 0; i1 < View.dgvOption.RowCount; i1++)
                {
                    for (int j = 0; j < View.dgvOption.ColumnCount; j++)
                    {
                        if (j == 0)
                        {
                            DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                            cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            View.dgvOption[j, i1] = cell;
                            View.dgvOption[j, i1].Value = false;
                        }
                        else if (j == 1)
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i1] = cell;
                            // Serial registers show their COMM_PORT value; every other COMM_TYPE
                            // shows IPADDR.
                            if (dt.Rows[i1]["COMM_TYPE"].ToString() == "SERIAL")
                            {
                                View.dgvOption[j, i1].Value = dt.Rows[i1]["COMM_PORT"].ToString();
                            }
                            else
                            {
                                View.dgvOption[j, i1].Value = dt.Rows[i1]["IPADDR"].ToString();
                            }
                        }
                        else if (j == 2)
                        {
                            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                            View.dgvOption[j, i1] = cell;
                            View.dgvOption[j, i1].Value = dt.Rows[i1]["DESC"].ToString();
                        }
                    }
                }

                // The column's default image is the serial icon, so every row shows it unless the
                // loop below swaps it.
                DataGridViewImageColumn img = new DataGridViewImageColumn();
                Image comport = Properties.Resources.serial;
                img.Image = comport;
                View.dgvOption.Columns.Insert(RegCol_CommImg, img);
                img.HeaderText = "  ";
                img.Name = IMAGE_COLUMN_HIDDEN_NAME;
                for (int i1 = 0; i1 < View.dgvOption.RowCount; i1++)
                {
                    if (View.dgvOption[RegCol_CommPort, i1].Value.ToString().Substring(0, 3) != "COM")
                    {
                        comport = Properties.Resources.ethernet;
                        View.dgvOption[RegCol_CommImg, i1].Value = comport;
                    }
                    int _regid = EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId,View.dgvOption[RegCol_RegName, i1].Value.ToString()); //선택된 register의 regid
                    EcrInfo regecr = EcrInfo.GetRegInfo(SelectedEcr.StoreId, _regid);
                }

                // 해당 칼럼 설정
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
        /// Pre-checks the first visible row whose name equals the selected ECR's RegDesc and moves
        /// the current cell there. If the grid has exactly one row, that row and the header
        /// checkbox are checked regardless of name.
        /// </summary>
        public void SetDefaultRegister()
        {            
            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                if (View.dgvOption[RegCol_RegName, i].Value.ToString() == SelectedEcr.RegDesc && View.dgvOption.Rows[i].Visible)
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
        /// RefreshEdit runs before and after the loop. The first call makes a checkbox that is
        /// mid-edit drop its pending value, and the second lets the current cell's editor show the
        /// new state. Read-only cells keep their value.
        /// </summary>
        public void pgmHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvList.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvList.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                {
                    row.Cells[columnIndex].Value = state;
                }
            }
            View.dgvList.RefreshEdit();
        }
        /// <summary>
        /// Same select-all behaviour as the program header, applied to the register grid's checkbox
        /// column.
        /// </summary>
        public void regHeader_OnCheckBoxClicked(int columnIndex, bool state)
        {
            View.dgvOption.RefreshEdit();
            foreach (DataGridViewRow row in View.dgvOption.Rows)
            {
                if (!row.Cells[columnIndex].ReadOnly)
                {
                    row.Cells[columnIndex].Value = state;
                }
            }
            View.dgvOption.RefreshEdit();
        }
        /// <summary>
        /// Starts the transfer only when at least one program row and one register row are checked
        /// in column 0; otherwise it shows a warning naming what is missing and returns.
        /// </summary>
        public void CommPgmUpDown(ConstDefine.CommDirection _direct)
        {
            #region 체크값 검사
            if (AppLib_UI.GetDgvCheckedCount(View.dgvList, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_PROGRAM);
                return;
            }
            else if (AppLib_UI.GetDgvCheckedCount(View.dgvOption, 0) == 0)
            {
                MainFormV.ShowWarningMsg(DescList.MSG_SELECT_REGISTER);
                return;
            }
            #endregion
            // The worker's DoWork runs off the UI thread, so the form stays responsive while
            // registers are contacted. RunWorkerCompleted then returns to the UI thread to
            // re-enable the form.
            System.ComponentModel.BackgroundWorker bgWorker =    //배경 worker생성.
                      new System.ComponentModel.BackgroundWorker();
            bgWorker.DoWork +=      //실행할 작업 연결
                              new System.ComponentModel.DoWorkEventHandler(uploadWorker_DoWork);
            bgWorker.RunWorkerCompleted +=     // 작업완료 이벤트에 연결.
                              new System.ComponentModel.RunWorkerCompletedEventHandler(uploadWorker_RunWorkerCompleted);

            // The wait dialog and the disabled main form remain until
            // uploadWorker_RunWorkerCompleted undoes both.
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            bgWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Collects the register ids of checked rows by looking up each row's name in column
        /// RegCol_RegName, then contacts all of them in parallel.
        /// </summary>
        private void uploadWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            List<int> selectedRegid = new List<int>();
            for (int i = 0; i < View.dgvOption.RowCount; i++)
            {
                if (Convert.ToBoolean(View.dgvOption[RegCol_CheckBox, i].Value))
                {
                    selectedRegid.Add(EcrInfo.GetRegIdwithDesc(SelectedEcr.StoreId, View.dgvOption[RegCol_RegName, i].Value.ToString()));
                }
            }

            Thread[] thread = new Thread[selectedRegid.Count];

            // View.commResult is emptied before the register threads start; RunWorkerCompleted
            // shows whatever it holds once they have all finished.
            View.commResult = string.Empty;

            for (int i = 0; i < selectedRegid.Count; i++)
            {
                // Copying the id into a per-iteration local makes each lambda capture its own
                // register. Capturing i instead would let threads read a later or out-of-range
                // index.
                int regid = selectedRegid[i];
                thread[i] = new Thread(() => CommTask(regid, ConstDefine.CommDirection.UPLOAD));
                thread[i].Start();
            }
            // Joining every thread keeps DoWork running until all registers finish, so the
            // completion handler does not fire early.
            for (int i = 0; i < selectedRegid.Count; i++)
            {
                thread[i].Join();
            }
            

        }
        /// <summary>
        /// e.Error is only set by exceptions thrown in DoWork itself, such as reading the grid.
        /// Failures inside CommTask are caught there and reported through CommResult instead.
        /// </summary>
        private void uploadWorker_RunWorkerCompleted(object sender,
                                 System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }
            
            MainFormV.ClosePlzWait(View.commResult, MessageBoxIcon.None);
        }

        /// <summary>
        /// Runs on a dedicated thread for one register. The checked, visible program rows are
        /// processed in row order over a single connection. An exception in any table stops the
        /// remaining tables for that register, and a single failure message is reported; otherwise
        /// one success message is sent after all tables finish.
        /// </summary>
        public void CommTask(int _regid, ConstDefine.CommDirection _direct)
        {
            EcrInfo selectedReg = EcrInfo.GetRegInfo(SelectedEcr.StoreId, _regid);
            CommC comm = null;
            try
            {
                // Serial registers connect by port and baud rate. Any other CommType connects over
                // the network using IP address, MAC address and the AcceptServer password.
                if (selectedReg.CommType == "SERIAL")
                {
                    comm = new CommC(selectedReg.CommPort, selectedReg.BaudRate);
                }
                else
                {
                    comm = new CommC(selectedReg.IPAddr, selectedReg.MacAddr, AcceptServer.password);
                }
                Control.CheckForIllegalCrossThreadCalls = false;
                for (int i = 0; i < View.dgvList.RowCount; i++)
                {
                    #region PluDownload
                    if ((View.dgvList.Rows[i].Visible) 
                        && (Convert.ToBoolean(View.dgvList[0, i].Value) == true) 
                        && (View.dgvList.Rows[i].Visible))
                    {
                        // The row index chooses the table module, matching the enum-to-row mapping
                        // used when the grid was filled. Each module receives the shared
                        // connection, store id, register id and direction.
                        switch (i)
                        {
                            case (int)ConstDefine.PgmUpCmdList.PLU:
                                PluM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.GROUP:
                                GroupM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.TAX:
                                TaxM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.OPTIONS:
                                OptionsM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.TIME_SCHEDULE:
                                TimeAndDateM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.FUNCTION_KEY:
                                FunctionKeyM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.CLERK:
                                ClerkM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.LOGO_DESCRIPTION:
                                LogoDescM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.FINANCIAL_REPORT_LOGO:
                                LogoDescFinancialM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.CLERK_REPORT_LOGO:
                                LogoDescClerkM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.STOCK:
                                StockM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.MACRO:
                                MacroM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.PORT:
                                PortM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.KEYBOARD_LAYOUT:
                                KeyboardLayoutM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.MIX_AND_MATCH:
                                MixAndMatchM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                            case (int)ConstDefine.PgmUpCmdList.NLU:
                                NluM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;                                                 
                            case (int)ConstDefine.PgmUpCmdList.MEMORY_ALLOCATION:
                                MemoryAllocationM.PgmUpDown(comm, SelectedEcr.StoreId, _regid, _direct);
                                
                                break;
                        }
                    }
                    #endregion
                }
                CommResult(selectedReg.RegDesc + " " + DescList.SUCCESS);
            }            
            catch (Exception ex)
            {
                CommResult(selectedReg.RegDesc + " " + ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here. The empty catch discards any
                // exception from disposing, including the case where comm is still null because
                // construction failed.
                try
                {
                    if (selectedReg.CommType == "SERIAL")
                    {
                        comm.Dispose();
                    }
                }
                catch
                {
                }
            }
        }        
    }
}
