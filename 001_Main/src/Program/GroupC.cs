/*
 * Controller for the group settings screen of the selected register. It loads that register's
 * group rows into a working buffer and shows them as a numbered list and an option grid. Edits are
 * written back to the buffer, then saved to the table or transferred on background workers.
 * LoadForm is the entry point: when the table is empty, it first transfers a default group.pgm
 * file and then calls LoadForm again. SaveTempBuf sets valueChanged, which CheckValueChanged and
 * UpDown check before asking to save. Transfer messages are collected in commResult through the
 * CommResult event, and the completion handler uses that text to decide whether the transfer
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Main.Resources.Language;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.AppLibrary;
using Main.MainForm;
using Main.Communication;

namespace Main.Program
{
    public class GroupC
    {
        /// <summary>
        /// Register whose StoreId and RegId key every query and transfer; its SerialPortCount
        /// decides whether the KP_PORT3 row is hidden or filled.
        /// </summary>
        Main.MainForm.EcrInfo SelectedEcr;
		private GroupV View;
        /// <summary>
        /// Working copy of the group rows, filled by LoadForm and reloaded by SaveData. Edits land
        /// here first and reach the table only through SaveData.
        /// </summary>
        private EcrData<Group> TempBuf;
        /// <summary>
        /// Set by SaveTempBuf and cleared by SaveData; CheckValueChanged and UpDown use it to
        /// decide whether to ask about saving.
        /// </summary>
        public bool valueChanged = false;

        /// <summary>
        /// One entry per option grid row, in the same order as GrpOptIdx, because rows are
        /// addressed by casting that enum. Only the description entry has a fourth element.
        /// </summary>
        public List<string[]> ControlsTable = new List<string[]>()
        {new string[]{"", "TXT", DescList.DESCRIPTION, "24"},
         new string[]{"", "CHK", DescList.ADD_TO_GROUP_TTL},
         new string[]{"", "CHK", DescList.SEND_TO_KP},
         new string[]{"", "CHK", DescList.KP_PORT_NUM_RCPT},
         new string[]{"", "CHK", DescList.KP_PORT1},
         new string[]{"", "CHK", DescList.KP_PORT2},
         new string[]{"", "CHK", DescList.KP_PORT3},
         new string[]{"", "CHK", DescList.PRINT_RED_ON_KP}};

         /// <summary>
         /// Row indexes 0 to 7 of dgvOption, matching ControlsTable positions; a new option needs
         /// an entry at the same position in both.
         /// </summary>
         public enum GrpOptIdx
         {
             DESCRIPTION = 0,
             ADD_TO_GROUP_TTL,
             SEND_TO_KP,
             KP_PORT_NUM_RCPT,
             KP_PORT1,
             KP_PORT2,
             KP_PORT3,
             PRINT_RED_ON_KP,
         };

        /// <summary>
        /// Collects one line per message for the current transfer; UpDownData clears it before each
        /// run.
        /// </summary>
        public string commResult { get; set; }
        /// <summary>
        /// Bound to GetCommResult in the constructor, so raising it appends to commResult.
        /// </summary>
        public event GetCommResult CommResult;
        /// <summary>
        /// Guards the appends to commResult and the worker setup in Save.
        /// </summary>
        private object lockThis = new object();


        public GroupC(GroupV _view, Main.MainForm.EcrInfo _selectedEcr)
        {
			View = _view;
            SelectedEcr = _selectedEcr;
            // Subscribing here means the event already has a handler when UpDownData raises it.
            CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// True when the group table has at least one row for this store and register.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable db = GroupM.SelectTable(_storeid, _regid);

            if (db.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                // Rows exist: show the panel, load the buffer, rebuild both grids and show the
                // first group, index 0.
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                TempBuf = GroupM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                UpdateDgvList();
                UpdateDgvOption();
                UpdateControls(0);
            }
            else
            {
                // No rows: hide the panel and build defaults. The create worker's completion
                // handler calls LoadForm again to show them.
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }
        }

        public void UpdateDgvList()
        {
            try
            {
                // Clearing the columns and DataSource before setting RowCount and ColumnCount
                // leaves an unbound grid whose cells are written directly below.
                View.dgvList.Columns.Clear();
                View.dgvList.DataSource = null;
                View.dgvList.Update();
                View.dgvList.RowCount = TempBuf.UnitCount;
                View.dgvList.ColumnCount = 2;
                int Cols = 0;

                AppLib_UI.CreateDgvColumn(View.dgvList, Cols++, DescList.NO_, 50, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, Cols++, DescList.DESCRIPTION, 320, DataGridViewContentAlignment.MiddleLeft);

                // The number column is 1-based, so buffer entry 0 shows as "1".
                for (int i = 0; i < TempBuf.UnitCount; ++i)
                {
                    Cols = 0;
                    View.dgvList.Rows[i].Cells[Cols++].Value = (i + 1).ToString();
                    View.dgvList.Rows[i].Cells[Cols++].Value = TempBuf.DataUnit[i].Description.ToString();
                }
            }
            catch (Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        public void UpdateDgvOption()
        {
            try
            {
                // One grid row is created per ControlsTable entry.
                AppLib_UI.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);
                AppLib_UI.CreateDataGridView(View.dgvOption, ControlsTable);
                // On a "2 PORT" register the third kitchen port row is hidden; UpdateControls
                // fills that row only for "3 PORT".
                if (SelectedEcr.SerialPortCount == "2 PORT")
                {
                    View.dgvOption.Rows[(int)GrpOptIdx.KP_PORT3].Visible = false;
                }
            }
            catch (Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Copies the description and status flags of group _index into column 1 of the option
        /// grid. Each flag goes through Convert.ToBoolean to feed a check cell.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                View.dgvOption[1, (int)GrpOptIdx.DESCRIPTION].Value = TempBuf.DataUnit[_index].Description;
                View.dgvOption[1, (int)GrpOptIdx.ADD_TO_GROUP_TTL].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Group.Status.ADD_TO_GROUP_TTL));
                View.dgvOption[1, (int)GrpOptIdx.SEND_TO_KP].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Group.Status.SEND_TO_KP));
                View.dgvOption[1, (int)GrpOptIdx.KP_PORT_NUM_RCPT].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Group.Status.KP_PORT_NUM_RCPT));
                View.dgvOption[1, (int)GrpOptIdx.KP_PORT1].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Group.Status.KP_PORT1));
                View.dgvOption[1, (int)GrpOptIdx.KP_PORT2].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Group.Status.KP_PORT2));
                if (SelectedEcr.SerialPortCount == "3 PORT")
                {
                    View.dgvOption[1, (int)GrpOptIdx.KP_PORT3].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Group.Status.KP_PORT3));
                }
                View.dgvOption[1, (int)GrpOptIdx.PRINT_RED_ON_KP].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetStatus(Group.Status.PRINT_RED_ON_KP));
            }
            catch (Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        public void CreateDefaultData()
        {
            // Each call uses a new worker. The main form stays disabled until
            // createWorker_RunWorkerCompleted runs.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            bw.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The default program file is group.pgm under the model's resource path, transferred
            // with the UPLOAD direction.
            string SelectedModel = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            GroupM.PgmUpDown(new CommC(SelectedModel + @"/group.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
        }

        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-enabled before branching, so both the error and success paths restore input.
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                LoadForm();
                MainFormV.ClosePlzWait();
            }
        }

        /// <summary>
        /// Asks about saving only when there are unsaved edits. Answering No leaves valueChanged
        /// set, so the question comes back later.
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
        /// Applies the option row being edited (dgvOption.CurrentRow) to every group selected in
        /// the list, then marks the buffer changed.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                for (int sel = 0; sel < View.dgvList.SelectedRows.Count; ++sel)
                {
                    int index = View.dgvList.SelectedRows[sel].Index;
                    int rowindex = View.dgvOption.CurrentRow.Index;
                    // The description is copied only when exactly one group is selected, so a
                    // multi-selection does not give every group the same name. For example, with
                    // three groups selected and SEND_TO_KP checked, all three get SEND_TO_KP set
                    // to 1 and keep their own descriptions.
                    if (View.dgvList.SelectedRows.Count == 1)
                    {
                        TempBuf.DataUnit[index].Description = View.dgvOption[1, (int)GrpOptIdx.DESCRIPTION].Value.ToString();
                    }
                    // Only the flag on the current option row is written. DESCRIPTION has no case
                    // here because it is handled above.
                    switch ((GrpOptIdx)rowindex)
                    {
                        case GrpOptIdx.ADD_TO_GROUP_TTL:
                            // A checked cell becomes 1 and an unchecked one 0 through
                            // Convert.ToInt32 on the boolean.
                            TempBuf.DataUnit[index].SetStatus(Group.Status.ADD_TO_GROUP_TTL, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)GrpOptIdx.ADD_TO_GROUP_TTL].Value)));
                            break;
                        case GrpOptIdx.SEND_TO_KP:
                            TempBuf.DataUnit[index].SetStatus(Group.Status.SEND_TO_KP, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)GrpOptIdx.SEND_TO_KP].Value)));
                            break;
                        case GrpOptIdx.KP_PORT_NUM_RCPT:
                            TempBuf.DataUnit[index].SetStatus(Group.Status.KP_PORT_NUM_RCPT, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)GrpOptIdx.KP_PORT_NUM_RCPT].Value)));
                            break;
                        case GrpOptIdx.KP_PORT1:
                            TempBuf.DataUnit[index].SetStatus(Group.Status.KP_PORT1, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)GrpOptIdx.KP_PORT1].Value)));
                            break;
                        case GrpOptIdx.KP_PORT2:
                            TempBuf.DataUnit[index].SetStatus(Group.Status.KP_PORT2, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)GrpOptIdx.KP_PORT2].Value)));
                            break;
                        case GrpOptIdx.KP_PORT3:
                            TempBuf.DataUnit[index].SetStatus(Group.Status.KP_PORT3, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)GrpOptIdx.KP_PORT3].Value)));
                            break;
                        case GrpOptIdx.PRINT_RED_ON_KP:
                            TempBuf.DataUnit[index].SetStatus(Group.Status.PRINT_RED_ON_KP, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, (int)GrpOptIdx.PRINT_RED_ON_KP].Value)));
                            break;
                    }
                    // Keeps the list's description column in step with the buffer.
                    View.dgvList[1, index].Value = TempBuf.DataUnit[index].Description;
                    
                }
                // Set after the loop, so an exception inside the loop leaves the flag unchanged.
                valueChanged = true;
            }
            catch (Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }
  
        /// <summary>
        /// The lock covers only creating and starting the worker. SaveData runs later on the worker
        /// thread, after Save has returned.
        /// </summary>
        public void Save()
        {
            lock (lockThis)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Replaces all stored rows for this register with the buffer: delete, then insert, then
        /// reload the buffer from the table. Runs on a worker thread.
        /// </summary>
        private void SaveData()
        {
            GroupM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            GroupM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
            TempBuf = GroupM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
            valueChanged = false;
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// On success, the saved message is shown in place of the wait box.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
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

        /// <summary>
        /// Raised from worker threads, so each append is made under the lock; every message ends
        /// with a CRLF.
        /// </summary>
        private void GetCommResult(string _string)
        {
            lock (lockThis)
            {
                commResult = commResult + _string + "\r\n";
            }
        }
  
        /// <summary>
        /// Both branches set up the UI and completion handler the same way. Only the download path
        /// with unsaved edits and a Yes answer saves before transferring. Upload, no edits, or No
        /// all transfer without saving.
        /// </summary>
        public void UpDown()
        {
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD        // Download일 경우 
                && valueChanged                                                 // 변경된 변수가 있을때
                && MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)   // 그룹값 저장 QBOX
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                bw.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saving and transfer run one after the other on the same worker, so the save completes
        /// before the transfer starts.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        private void UpDownData()
        {
            CommC cComm = null;             // 통신
            commResult = string.Empty;      // 결과 클리어

            try
            {
                // A "SERIAL" register connects by port and baud rate; any other type connects by
                // IP, MAC and AcceptServer.password.
                if (SelectedEcr.CommType == "SERIAL")
                {
                    cComm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    cComm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
                }
                // The success message is added only if PgmUpDown returns without throwing.
                // Exceptions are caught below and become commResult text instead of reaching
                // e.Error.
                GroupM.PgmUpDown(cComm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception e)
            {
                CommResult(e.Message);
            }
            finally
            {
                // Only serial connections are disposed. Any exception here, including on a null
                // cComm after a failed constructor, is swallowed so the finally block cannot
                // replace the result.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        cComm.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Success requires commResult to equal exactly one success message plus CRLF. Any other
        /// text, such as an appended error message, is shown with the error icon. On success,
        /// LoadForm reloads the buffer and grids from the table.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                // UpDownData catches its own errors, so e.Error comes from other code in the
                // worker, such as SaveData in the save-then-transfer path.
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
    }
}
