/*
 * Edits the clerk records of one selected register: rows are read from a store into an in-memory
 * buffer, shown in a list grid and an option grid, edited back into the buffer, saved to the
 * store, and transferred to or from the device. The buffer TempBuf, the valueChanged flag and the
 * commResult text are shared by the UI-thread handlers and the background workers. LoadForm must
 * run first, because TempBuf is only set there. When the store has no rows, a background upload
 * from a resource file runs, and LoadForm is called again afterwards. Every long task runs on a
 * BackgroundWorker while a wait dialog shows and the main form is disabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Threading;
using Main.Resources.Language;
using Main.Communication;
using Common.EcrData;
using Common.EcrData.Program;
using Common.Define;

namespace Main.Program
{
    public class ClerkC
    {
        Main.MainForm.EcrInfo SelectedEcr;
        ClerkV View;
        /// <summary>
        /// Working copy of the clerk units. It stays null until LoadForm finds rows, and it is
        /// replaced after each save or reload.
        /// </summary>
        EcrData<Clerk> TempBuf;
        /// <summary>
        /// Set by SaveTempBuf and cleared by SaveData; the save prompts in CheckValueChanged and
        /// UpDown only appear while it is true.
        /// </summary>
        public bool valueChanged = false;

        /// <summary>
        /// Subscribed to GetCommResult in the constructor, so UpDownData can raise it without a
        /// null check and every message ends up in commResult.
        /// </summary>
        public event GetCommResult CommResult = null;
        /// <summary>
        /// Collects the messages of one transfer, one per line ending in "\r\n". UpDownData empties
        /// it before each run, and upDownWorker_RunWorkerCompleted reads it.
        /// </summary>
        public string commResult { get; set; }

        /// <summary>
        /// Each row describes one option-grid row: an empty first value, the control kind (TXT text
        /// or CHK check box), the label, and a number string on the text rows. The row order must
        /// match ClkOptIdx, because that enum is used as the row index.
        /// </summary>
        public List<string[]> ControlsTable = new List<string[]>()
        {
            new string[]{               "", "TXT", DescList.DESCRIPTION               , "16"},
            new string[]{               "", "TXT", DescList.PASSWORD                  , "6" },
            new string[]{               "", "CHK", DescList.TRAIN_CLERK               ,     },
            new string[]{               "", "CHK", DescList.ALLOW_X_REPORTS           ,     },
            new string[]{               "", "CHK", DescList.ALLOW_Z_MODE              ,     },
            new string[]{               "", "CHK", DescList.ALLOW_P_MODE              ,     },
            new string[]{               "", "CHK", DescList.ALLOW_S_MODE              ,     },
            new string[]{               "", "CHK", DescList.ALLOW_VOID_MODE           ,     }
        };

        /// <summary>
        /// Row indexes into dgvOption, in ControlsTable order; the CODE row is the one labelled
        /// PASSWORD.
        /// </summary>
        public enum ClkOptIdx
        {
            DESCRIPTION = 0,
            CODE = 1,
            TRAIN_CLERK = 2,
            ALLOW_X_REPORTS = 3,
            ALLOW_Z_MODE = 4,
            ALLOW_PGM_MODE = 5,
            ALLOW_S_MODE = 6,
            ALLOW_VOID_MODE = 7
        }

        /// <summary>
        /// Guards the appends to commResult made from the worker thread.
        /// </summary>
        object lockThis = new object();

        public ClerkC(ClerkV _view, Main.MainForm.EcrInfo _selectedEcr)
        {
            this.View = _view;
            this.SelectedEcr = _selectedEcr;
            this.CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// Returns true when the store holds at least one clerk row for this store and register
        /// pair.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable dt = ClerkM.SelectTable(_storeid, _regid);
            if (dt.Rows.Count > 0) return true;

            return false;
        }

        #region Load

        /// <summary>
        /// With data, shows the edit panel, reloads the buffer, rebuilds both grids and shows
        /// record 0. Without data, hides the panel and starts the default creation, whose
        /// completion calls LoadForm again.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                TempBuf = ClerkM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                UpdateDgvList();
                UpdateDgvOption();
                UpdateControls(0);
            }
            else
            {
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }
        }

        public void UpdateDgvList()
        {
            try
            {
                // The grid is unbound from here on: WinForms rejects setting RowCount on a
                // data-bound DataGridView, so the old columns and the DataSource are removed
                // first.
                View.dgvList.Columns.Clear();
                View.dgvList.DataSource = null;
                View.dgvList.Update();

                // Row i of the list stands for TempBuf.DataUnit[i]; CheckCodeExist and SaveTempBuf
                // depend on this one-to-one mapping.
                View.dgvList.RowCount = TempBuf.UnitCount;

                View.dgvList.ColumnCount = 2;
                int col = 0;
                AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.NO_, 50, DataGridViewContentAlignment.MiddleLeft);
                AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 320, DataGridViewContentAlignment.MiddleLeft);

                for (int i = 0; i < TempBuf.UnitCount; i++)
                {
                    col = 0;
                    // The number shown is 1-based, so buffer index 0 appears as "1".
                    View.dgvList.Rows[i].Cells[col++].Value = (i + 1).ToString();
                    View.dgvList.Rows[i].Cells[col++].Value = TempBuf.DataUnit[i].Description.ToString();
                }
            }
            catch (Exception e)
            {
                // Failures are shown as a warning with the stack trace and are not rethrown, so
                // the caller carries on with a partly built grid.
                MainForm.MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n"
                                                            + e.StackTrace + "\r\n");
            }
        }

        public void UpdateDgvOption()
        {
            try
            {
                AppLibrary.AppLib_UI.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);
                // Builds the option rows from ControlsTable; the values are filled in later by
                // UpdateControls.
                AppLibrary.AppLib_UI.CreateDataGridView(View.dgvOption, ControlsTable); //create dgvOption
            }
            catch (Exception e)
            {
                MainForm.MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n"
                                                            + e.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Copies record _index into column 1 of the option grid, one row per ClkOptIdx value. The
        /// status flags pass through Convert.ToBoolean for the check-box cells, and SaveTempBuf
        /// writes them back as 0 or 1.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                View.dgvOption[1, (int)ClkOptIdx.DESCRIPTION].Value = TempBuf.DataUnit[_index].Description;
                View.dgvOption[1, (int)ClkOptIdx.CODE].Value = TempBuf.DataUnit[_index].Code;
                View.dgvOption[1, (int)ClkOptIdx.TRAIN_CLERK].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.TRAIN_CLERK));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_X_REPORTS].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_X_REPORTS));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_Z_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_Z_MODE));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_PGM_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_PGM_MODE));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_S_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_S_MODE));
                View.dgvOption[1, (int)ClkOptIdx.ALLOW_VOID_MODE].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Clerk.Status.ALLOW_VOID_MODE));
            }
            catch (Exception e)
            {
                MainForm.MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n"
                                                            + e.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Reports whether the code typed in the option grid is already used by another clerk. The
        /// selected row is skipped, so a clerk never clashes with itself. Example: with codes 11,
        /// 22 and 33, row 1 selected and 33 typed, the loop returns true at i = 2. At least one
        /// list row must be selected.
        /// </summary>
        public bool CheckCodeExist()
        {
            bool isExist = false;
            int curIdx = View.dgvList.SelectedRows[0].Index;
            // Convert.ToUInt64 turns a null cell into 0, so an empty code is compared as 0.
            ulong curCode = Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.CODE].Value);
            for (int i = 0; i < TempBuf.UnitCount; i++)
            {
                if (curIdx != i)
                {
                    if (curCode == TempBuf.DataUnit[i].Code)
                    {
                        isExist = true;
                        break;
                    }
                }   
            }
            return isExist;
        }

        /// <summary>
        /// Runs the default creation off the UI thread. The main form stays disabled until
        /// createWorker_RunWorkerCompleted enables it again.
        /// </summary>
        public void CreateDefaultData()
        {
            //load data and update DGV
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            worker.RunWorkerAsync();
        }

        void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and touches no controls. The resource folder depends on
            // the register model, and the clerk.pgm file there is passed to PgmUpDown with the
            // UPLOAD direction, ahead of the LoadForm that follows.
            string resPath = AppLibrary.AppLib_UI.GetResourcePath(this.SelectedEcr.Model);   

            CommC cm = new CommC(resPath + "/clerk.pgm", 1);
            ClerkM.PgmUpDown(cm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
        }

        void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The form is enabled again before the result is checked, so it is usable after both
            // success and failure.
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                LoadForm();
                MainForm.MainFormV.ClosePlzWait();
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Prompts only when there are unsaved edits. Yes starts the asynchronous Save; No leaves
        /// the edits in TempBuf and the flag still set.
        /// </summary>
        public void CheckValueChanged()
        {
            if (this.valueChanged == true)
            {
                if (MainForm.MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Writes the option grid back into the buffer for every selected list row. Description and
        /// code are written only when exactly one row is selected. Only the flag in the option row
        /// under the cursor is written. Example: three clerks selected and the cursor on the
        /// ALLOW_Z_MODE row gives all three that flag, while their descriptions stay unchanged.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                for (int k = 0; k < View.dgvList.SelectedRows.Count; k++)
                {
                    int curIdx = View.dgvList.SelectedRows[k].Index;
                    // The option cursor is the same on every pass, so each selected clerk receives
                    // the same flag.
                    int curOpt = View.dgvOption.CurrentRow.Index;

                    if (View.dgvList.SelectedRows.Count == 1)
                    {
                        TempBuf.DataUnit[curIdx].Description = View.dgvOption[1, (int)ClkOptIdx.DESCRIPTION].Value.ToString();
                        // Text that is not a number throws here. The catch below then stops the
                        // loop: rows handled earlier stay changed, and valueChanged is not set.
                        TempBuf.DataUnit[curIdx].Code = Convert.ToUInt64(View.dgvOption[1, (int)ClkOptIdx.CODE].Value.ToString());
                    }

                    // DESCRIPTION and CODE have no case here; they are handled above.
                    switch (curOpt)
                    {
                        case (int)ClkOptIdx.TRAIN_CLERK:
                            TempBuf.DataUnit[curIdx].SetStatus(Clerk.Status.TRAIN_CLERK, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.TRAIN_CLERK].Value)));
                            break;
                        case (int)ClkOptIdx.ALLOW_X_REPORTS:
                            TempBuf.DataUnit[curIdx].SetStatus(Clerk.Status.ALLOW_X_REPORTS, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_X_REPORTS].Value)));
                            break;
                        case (int)ClkOptIdx.ALLOW_Z_MODE:
                            TempBuf.DataUnit[curIdx].SetStatus(Clerk.Status.ALLOW_Z_MODE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_Z_MODE].Value)));
                            break;
                        case (int)ClkOptIdx.ALLOW_PGM_MODE:
                            TempBuf.DataUnit[curIdx].SetStatus(Clerk.Status.ALLOW_PGM_MODE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_PGM_MODE].Value)));
                            break;
                        case (int)ClkOptIdx.ALLOW_S_MODE:
                            TempBuf.DataUnit[curIdx].SetStatus(Clerk.Status.ALLOW_S_MODE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_S_MODE].Value)));
                            break;
                        case (int)ClkOptIdx.ALLOW_VOID_MODE:
                            TempBuf.DataUnit[curIdx].SetStatus(Clerk.Status.ALLOW_VOID_MODE, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)ClkOptIdx.ALLOW_VOID_MODE].Value)));
                            break;
                    }
                    // Keeps the list text in step with the buffer after each edit.
                    View.dgvList[1, curIdx].Value = TempBuf.DataUnit[curIdx].Description;
                }
                valueChanged = true;
            }
            catch (Exception e)
            {
                MainForm.MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n"
                                                            + e.StackTrace + "\r\n");
            }
        }

        public void Save()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

            MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Replaces the stored rows, first by deleting them and then by inserting the buffer, and
        /// then reloads TempBuf from the store. Runs on a worker thread. If any step throws,
        /// valueChanged stays set, so the prompt appears again.
        /// </summary>
        void SaveData()
        {
            ClerkM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            ClerkM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
            TempBuf = ClerkM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
            valueChanged = false;
        }

        void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// Re-enables the form, then shows either the worker's error or the saved message in the
        /// wait dialog.
        /// </summary>
        void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
            }
        }

        #endregion

        /// <summary>
        /// Raised from the worker thread through the CommResult event. The lock keeps two appends
        /// from overlapping, and each message gets its own line.
        /// </summary>
        private void GetCommResult(string data)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lockThis = this.lockThis, ref lockTaken);
                commResult += data + "\r\n";
            }
            finally { if (lockTaken) Monitor.Exit(lockThis); }

        }

        /// <summary>
        /// Picks a serial or a network link from the register settings and runs PgmUpDown in the
        /// direction the view selects. Success raises the matching message, and any exception
        /// raises its message instead, so transfer errors reach the completion handler through
        /// commResult and not through e.Error. Only the serial link is disposed, and disposal
        /// failures are ignored.
        /// </summary>
        void UpDownData()
        {
            CommC comm = null;
            commResult = string.Empty;

            try
            {
                if (SelectedEcr.CommType == "SERIAL")
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                else
                    comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);

                ClerkM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                    CommResult(DescList.MSG_UPLOADED);
                else
                    CommResult(DescList.MSG_DOWNLOADED);
            }
            catch (Exception e)
            {
                CommResult(e.Message);
            }
            finally
            {
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch { }
            }
        }
        /// <summary>
        /// Asks about unsaved edits only when downloading. On Yes, one worker saves and then
        /// transfers. Otherwise, No included, only the transfer runs, and the unsaved edits stay in
        /// the buffer. Both paths share the same completion handler.
        /// </summary>
        public void UpDown()
        {
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD
                && valueChanged
                && MainForm.MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainForm.MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                worker.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainForm.MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saving comes first, so the transfer runs after the buffer is in the store. An exception
        /// from SaveData is not caught and arrives as e.Error.
        /// </summary>
        void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// A transfer counts as successful only when commResult is exactly one success line, for
        /// example MSG_UPLOADED plus "\r\n". In that case the text is shown as information and the
        /// form reloads from the store. Any other text, such as an exception message, is shown as
        /// an error and nothing is reloaded.
        /// </summary>
        void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else if (commResult == DescList.MSG_UPLOADED + "\r\n"
                || commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                LoadForm();
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }
    }
}
