/*
 * Drives the macro editing screen by loading each macro's description and key codes from database
 * tables into the view's TempDesc and TempBuf buffers, then filling the combo box, list view and
 * keyboard grid from them. Edits are written back from those buffers. Default data creation,
 * saving and transfers to or from the register run on BackgroundWorker threads while the main form
 * is disabled and a wait window is shown. The completion handlers re-enable the form and refresh
 * the view. Transfer outcomes collect as text in commResult through the CommResult event, and that
 * text decides the icon of the closing message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Main.MainForm;
using Main.Communication;
using Common.Define;
using Common.EcrData.Program;
using Main.Resources.Language;
using Main.AppLibrary;

namespace Main.Program
{
    class MacroC
    {
        /// <summary>
        /// Register whose StoreId and RegId key every database query and whose model and
        /// communication settings choose files and ports.
        /// </summary>
        MainForm.EcrInfo SelectedEcr;
        MacroV View;

        /// <summary>
        /// Accumulated transfer result lines. UpDownData clears it before each transfer, and
        /// saveDownWorker_DoWork overwrites it when saving fails.
        /// </summary>
        public string commResult { get; set; }
        /// <summary>
        /// Subscribed to GetCommResult in the constructor, so raising it from a worker thread
        /// appends a line to commResult.
        /// </summary>
        public event GetCommResult CommResult;
        /// <summary>
        /// Guards the appends to commResult made through GetCommResult.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Macro whose description is shown in txtDesc; also reselected after a save. This class
        /// reads it but never changes it from 0.
        /// </summary>
        public int selectedMacroIndex = 0;

        public MacroC(MacroV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            this.CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// Returns true when at least one macro row exists for the register; UpDownData uses this
        /// to decide whether an upload also brings the function keys and keyboard layout.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable table = MacroM.SelectMacroTable(_storeid, _regid);

            if (table.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// With macro rows present, fills the buffers and all controls; with none, hides the panel
        /// and starts CreateDefaultData, whose completion calls this method again.
        /// </summary>
        public void LoadForm()
        {
            DataTable macroTable = MacroM.SelectMacroTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            if (macroTable.Rows.Count > 0)
            {
                // The panel stays hidden while the buffers and controls are being filled, and is
                // shown again only after all of them are updated.
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                                    
                // Each macro has 51 key slots; slots with no key row stay 0, which SaveData treats
                // as the end of the macro. A macro with more than 51 key rows would throw
                // IndexOutOfRangeException.
                View.TempBuf = new int[macroTable.Rows.Count, 51];
                View.TempDesc = new string[macroTable.Rows.Count];

                for (int i = 0; i < macroTable.Rows.Count; i++)
                {
                    DataRow row = macroTable.Rows[i];
                    View.TempDesc[i] = row["DESC"].ToString();                    
                }
                                    
                for (int i = 0; i < macroTable.Rows.Count; i++)
                {
                    // The loop counter is passed as the macro index, so key rows are looked up by
                    // the macro's position in the macro table.
                    DataTable macroKeyTable = MacroM.SelectMacroKeyTable(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                    for (int j = 0; j < macroKeyTable.Rows.Count; j++)
                    {
                        DataRow macoKeyRow = macroKeyTable.Rows[j];
                        // REL_CODE is converted to int; a null or non-numeric value makes Convert
                        // throw, and nothing in this method catches it.
                        View.TempBuf[i, j] = Convert.ToInt32(macoKeyRow["REL_CODE"]);                        
                    }
                }

                // 지금은 Initial 때문에 앞에서. 그렇지 않으면 마지막에 하게 된다.
                UpdateMacroComboBox();

                // Selecting index 0 needs the items that UpdateMacroComboBox just added from the
                // same table, which is known to be non-empty here.
                View.cmbMacroList.SelectedIndex = 0;
                string selectedtext = View.cmbMacroList.SelectedItem.ToString();
                View.cmbMacroList.Text = selectedtext;

                UpdateKbdLayout();
                UpdateControls();

                View.txtDesc.Text = View.TempDesc[selectedMacroIndex];

                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                return;
            }
            
            ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
        
            CreateDefaultData();
        }

        /// <summary>
        /// The third column holds the raw key code at width 0, so it is hidden from view but still
        /// stored in each item.
        /// </summary>
        public void CreateListViewColumn()
        {
            View.lvMacro.Columns.Add(DescList.NO_);
            View.lvMacro.Columns.Add(DescList.KEY_LIST);
            View.lvMacro.Columns.Add(DescList.CODE);

            View.lvMacro.Columns[0].Width = 30;
            View.lvMacro.Columns[1].Width = 123;
            View.lvMacro.Columns[2].Width = 0;
        }
        
        /// <summary>
        /// Items are added in table row order, so a combo index equals the macro index used in
        /// TempBuf and TempDesc. Errors are shown as a warning and not rethrown.
        /// </summary>
        public void UpdateMacroComboBox()
        {
            try
            {
                DataTable macroTable = MacroM.SelectMacroTable(SelectedEcr.StoreId, SelectedEcr.RegId);
                
                // Clearing also drops the current selection, so callers set SelectedIndex again
                // afterwards.
                View.cmbMacroList.Items.Clear();
                
                View.cmbMacroList.BeginUpdate(); // List Update가 완료될 때 까지 UI에 표시하지 않는다. 이미지 리스트가 클 때 최적화
                               
                foreach (DataRow row in macroTable.Rows)
                {
                    View.cmbMacroList.Items.Add(row["DESC"].ToString());
                }

                View.cmbMacroList.EndUpdate(); // Update 끝났으므로 UI에 표시
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Builds one row per slot (all 51, including empty ones) for the macro selected in the
        /// combo box: slot number, function key description and raw code.
        /// </summary>
        public void UpdateMacroListView()
        {
            try
            {
                // With no selection this is -1 and the TempBuf read throws; the catch below
                // reports it as a warning and the list is left unchanged.
                int index = View.cmbMacroList.SelectedIndex;

                ListViewItem[] items = new ListViewItem[51];
               
                for (int i = 0; i < 51; i++)
                {
                    items[i] = new ListViewItem((i + 1).ToString());
                    int value = View.TempBuf[index, i];
                    // One description lookup is made per slot, so each refresh performs 51
                    // lookups.
                    items[i].SubItems.Add(FunctionKeyM.GetFunctionKeyDesc(SelectedEcr.StoreId, SelectedEcr.RegId, value));
                    items[i].SubItems.Add(value.ToString());
                }

                View.lvMacro.Items.Clear();
                View.lvMacro.BeginUpdate(); // List Update가 완료될 때 까지 UI에 표시하지 않는다. 이미지 리스트가 클 때 최적화
                View.lvMacro.Items.AddRange(items);
                View.lvMacro.EndUpdate(); // Update 끝났으므로 UI에 표시

                // The description comes from selectedMacroIndex, not from the combo index read
                // above.
                View.txtDesc.Text = View.TempDesc[selectedMacroIndex];
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        public void UpdateKbdLayout()
        {
            // Rebuilds the keyboard grid for the register's model and layout.
            KeyboardLayoutC.CreateKeyboard(SelectedEcr, View.dgvMacro);	           
        }
        
        public void UpdateControls()
        {                       
            // Refreshes the grid keys for the MACRO keyboard type.
            KeyboardLayoutC.UpdateKeyboard(SelectedEcr, View.dgvMacro, (int)ConstDefine.EcrKbType.MACRO, true);
        }

        /// <summary>
        /// Fills an empty register with defaults from the model's bundled .pgm files on a worker
        /// thread; the completion handler reloads the form.
        /// </summary>
        public void CreateDefaultData()
        {           
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork +=new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

            // 대기창 호출
            MainFormV.ShowPlzWait();

            // 메인창 비활성화 (Lock)
            View.mainFormV.Enabled = false;

            // 작업 시작
            createWorker.RunWorkerAsync();       
         }    
        /// <summary>
        /// Each CommC here is built from a resource file path with DOWNLOAD, then read into the
        /// database with UPLOAD direction. Function keys and the keyboard layout are loaded only
        /// when missing, while macro.pgm is loaded every time.
        /// </summary>
        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = AppLib_UI.GetResourcePath(this.SelectedEcr.Model);
            string keyboardPath = string.Empty;

            // Function Key
            if (!FunctionKeyC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
                FunctionKeyM.PgmUpDown(new CommC(path + "/function.pgm", (int)ConstDefine.CommDirection.DOWNLOAD), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);

            // Keyboard
            if (SelectedEcr.Model == "NR-500")
            {
                // to NR-500 with 48 or 90 keys
                keyboardPath = this.SelectedEcr.Keyboard == "48KEY" ? "keyboard_48key.pgm" : "keyboard_90key.pgm";
            }
            else
            {
                // to TP-100
                keyboardPath = "keyboard.pgm";
            }

            // 데이터가 없을 때만, Keyboard 파일을 업로드한다.
            if (!KeyboardLayoutC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                // The file name comes from the branch above: an NR-500 with Keyboard "48KEY" uses
                // keyboard_48key.pgm, any other NR-500 uses keyboard_90key.pgm, and every other
                // model uses keyboard.pgm.
                KeyboardLayoutM.PgmUpDown(new CommC(path + "/" + keyboardPath, (int)ConstDefine.CommDirection.DOWNLOAD), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
            }

            // Macro
            MacroM.PgmUpDown(new CommC(path + "/macro.pgm", (int)ConstDefine.CommDirection.DOWNLOAD), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);            
        }
        /// <summary>
        /// On error it reports the message and returns before LoadForm, so the panel stays hidden.
        /// </summary>
        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true; // 메인창 활성화

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }
            

            ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

            LoadForm();      
            // The wait window closes only after LoadForm has refreshed the controls.
            MainFormV.ClosePlzWait();            
        }

        /// <summary>
        /// Save runs asynchronously, so this returns before the data is written.
        /// </summary>
        public void CheckValueChanged()
        {
            if (View.valueChanged == true)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                    Save();
            }
        }

        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

            // 대기창 호출
            MainFormV.ShowPlzWait();

            // 메인창 비활성화 (Lock)
            View.mainFormV.Enabled = false;

            // 작업 시작
            saveWorker.RunWorkerAsync();   
         }
        /// <summary>
        /// Runs on a worker thread. For each macro index, it updates the description and then
        /// deletes and reinserts the macro built from its buffer row.
        /// </summary>
        private void SaveData()
        {
            try
            {
                // This turns off WinForms cross-thread checks for the whole process, so control
                // access from this worker thread (such as the warning below) does not raise
                // InvalidOperationException.
                Control.CheckForIllegalCrossThreadCalls = false;
                                
                for (int i = 0; i < View.TempDesc.Length; i++)
                {
                    Macro macro = new Macro();

                    macro.Description = View.TempDesc[i];

                    MacroM.UpdateData(macro, SelectedEcr.StoreId, SelectedEcr.RegId, i);

                    for (int j = 0; j < 51; j++)
                    {
                        // The first zero ends the macro: codes 12, 40, 0, 7 set only slots 0 and
                        // 1, and the 7 is dropped.
                        if (View.TempBuf[i, j] == 0) break;
                        macro.SetRelCode(j, (ushort)View.TempBuf[i, j]);
                    }

                    MacroM.DeleteOneData(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                    MacroM.InsertOneData(macro, SelectedEcr.StoreId, SelectedEcr.RegId, i);
                }

                // This is reached only if every macro was written without an exception.
                View.valueChanged = false; // 값 변화 없음
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                // The exception is rethrown so that saveWorker's e.Error is set and the completion
                // handler shows the error; saveDownWorker_DoWork catches it instead.
                throw;
            }             
        }
        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }
        /// <summary>
        /// It refreshes the combo box even after a failed save, so the list shows what the database
        /// now holds.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true; // 메인창 활성화

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
            }

            UpdateMacroComboBox(); // 변경된 값을 Update 한다.          
            
            // The selection is restored because UpdateMacroComboBox cleared the items.
            View.cmbMacroList.SelectedIndex = selectedMacroIndex;
            string selectedtext = View.cmbMacroList.SelectedItem.ToString();
            View.cmbMacroList.Text = selectedtext;
                   
            View.macroIndex = MacroM.GetMacroKeyIndex(SelectedEcr.StoreId, SelectedEcr.RegId, View.cmbMacroList.SelectedIndex);    
        }

        /// <summary>
        /// Raised from worker threads, so the append is done under the lock.
        /// </summary>
        private void GetCommResult(string s)
        {
            lock (lockThis)
            {
                commResult += s + "\r\n";
            }
        }

        /// <summary>
        /// Before a download with unsaved edits, the user may save first, and then saving and
        /// transfer run in one worker. Otherwise (an upload, no edits, or a No answer) the transfer
        /// starts directly and unsaved edits are not written.
        /// </summary>
        public void UpDown()
        {
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && View.valueChanged == true)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    // 디비 저장
                    BackgroundWorker saveDownWorker = new BackgroundWorker();
                    saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                    // Both paths share upDownWorker_RunWorkerCompleted, which judges the outcome
                    // from commResult alone.
                    saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                    // 대기창 호출
                    MainFormV.ShowPlzWait();

                    // 메인창 비활성화 (Lock)
                    View.mainFormV.Enabled = false;

                    // 작업 시작
                    saveDownWorker.RunWorkerAsync();
                    // Returning here keeps the direct transfer below from starting a second
                    // worker.
                    return;
                }
            }

            BackgroundWorker upDownWorker = new BackgroundWorker();
            upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
            upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

            // 대기창 호출
            MainFormV.ShowPlzWait();

            // 메인창 비활성화 (Lock)
            View.mainFormV.Enabled = false;

            // 작업 시작
            upDownWorker.RunWorkerAsync();
        }
        /// <summary>
        /// If saving fails, its message becomes the result and the transfer is skipped, so the
        /// completion handler shows an error icon.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SaveData();
            }
            catch (Exception ex)
            {
                commResult = ex.Message + "\r\n";
                return;
            }
            UpDownData();
        }
        private void UpDownData()
        {
            CommC comm = null;
            // It is cleared so the success check afterwards sees only this run's lines.
            commResult = string.Empty;

            // A serial register uses port and baud rate; any other CommType uses IP and MAC
            // address with the server password.
            try
            {
                // Comm객체 만들기
                if (SelectedEcr.CommType == "SERIAL")
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                else
                    comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);

                // UPLOAD일 때, Macro 파일이 DB에 없으면 Function Key & KeyboardLayout도 함께 UPLOAD한다.
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD && !IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
                {
                    // When uploading into an empty macro table, the function keys and keyboard
                    // layout are pulled over the same connection before the macros.
                    FunctionKeyM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                    KeyboardLayoutM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                }

                // PGM 파일 UPDOWNLOAD
                MacroM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                // 결과를 표시한다.
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                    CommResult(DescList.MSG_UPLOADED);
                else
                    CommResult(DescList.MSG_DOWNLOADED);
            }
            catch (Exception ex)
            {
                // Any failure message replaces the success line, so the completion handler chooses
                // the error icon.
                CommResult(ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here. If CommC construction threw, comm is
                // null and the resulting exception is swallowed by the empty catch.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch { }
            }
        }
        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }      
        /// <summary>
        /// Success means commResult is exactly one success line; an error line, or any extra line
        /// besides the success line, gives the error icon.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true; // 메인창 활성화

            if (commResult == DescList.MSG_UPLOADED + "\r\n" || commResult == DescList.MSG_DOWNLOADED + "\r\n")
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
            else
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);

            #region Load LED

            // The buffers are refilled from the database in place, since a transfer may have
            // changed the stored macros.
            DataTable macroTable = MacroM.SelectMacroTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            for (int i = 0; i < macroTable.Rows.Count; i++)
            {
                DataRow row = macroTable.Rows[i];
                View.TempDesc[i] = row["DESC"].ToString();
            }

            for (int i = 0; i < macroTable.Rows.Count; i++)
            {
                DataTable macroKeyTable = MacroM.SelectMacroKeyTable(SelectedEcr.StoreId, SelectedEcr.RegId, i);
                for (int j = 0; j < macroKeyTable.Rows.Count; j++)
                {
                    DataRow macoKeyRow = macroKeyTable.Rows[j];
                    View.TempBuf[i, j] = Convert.ToInt32(macoKeyRow["REL_CODE"]);
                }
            }

            UpdateMacroComboBox();

            // After a transfer the view returns to the first macro, and macroIndex and the list
            // view are refreshed for it.
            View.cmbMacroList.SelectedIndex = 0;
            string selectedtext = View.cmbMacroList.SelectedItem.ToString();
            View.cmbMacroList.Text = selectedtext;
            
            View.macroIndex = MacroM.GetMacroKeyIndex(SelectedEcr.StoreId, SelectedEcr.RegId, 0);

            UpdateMacroListView();

            #endregion            
        }
    }
}
