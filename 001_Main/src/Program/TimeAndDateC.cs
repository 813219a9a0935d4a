/*
 * Drives the time-and-date schedule screen for the selected register. It loads a TimeAndDate
 * record, lists its schedule types in dgvList and shows the chosen schedule's start time, end time
 * and day flags in dgvOption. Edits flow from the grid into the shared TempBuf through
 * SaveTempBuf, which sets valueChanged. Save and UpDown then run database writes and device
 * transfers on BackgroundWorker threads while the main form is disabled, and each completion
 * handler re-enables it. Transfer messages gather in commResult through the CommResult event, and
 * that text decides whether the result is shown as success or error.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using Main.MainForm;
using Main.Resources.Language;
using Main.AppLibrary;
using Main.Communication;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;

namespace Main.Program
{
    class TimeAndDateC
    {
        private EcrInfo SelectedEcr;
        private TimeAndDateV View;

        /// <summary>
        /// Working copy of the stored schedules; grid edits land here first and reach the database
        /// only through SaveData.
        /// </summary>
        private TimeAndDate TempBuf;
        /// <summary>
        /// Set after a successful SaveTempBuf and cleared by SaveData; CheckValueChanged and UpDown
        /// use it to decide whether to offer a save.
        /// </summary>
        public bool valueChanged = false;

        /// <summary>
        /// Accumulates transfer messages, one per line; UpDownData clears it and the completion
        /// handler compares it with the success texts.
        /// </summary>
        public string commResult { get; set; }
        public event GetCommResult CommResult;

        /// <summary>
        /// Guards the creation of save workers and the appends to commResult, which the event
        /// handler makes from a worker thread.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Subscribes its own GetCommResult to CommResult, so every CommResult call in UpDownData
        /// appends to commResult.
        /// </summary>
        public TimeAndDateC(TimeAndDateV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            this.CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// Labels for dgvList. UpdateDgvList adds one row per entry in enum order, so row i stands
        /// for the type whose value is i. UpdateControls and SaveTempBuf rely on this when they
        /// compare a row index with the enum.
        /// </summary>
        Dictionary<TimeAndDate.Type, string> TYPELIST = new Dictionary<TimeAndDate.Type, string>()
        {
            {TimeAndDate.Type.PriceLevel, DescList.PRICE_LEVEL2},
            {TimeAndDate.Type.Shift1, DescList.KEYBOARD_SHIFT + " 1"},
            {TimeAndDate.Type.Shift2, DescList.KEYBOARD_SHIFT + " 2"},
            {TimeAndDate.Type.Shift3, DescList.KEYBOARD_SHIFT + " 3"},
            {TimeAndDate.Type.PgmBackup, DescList.SD_PGM_BACKUP},
            {TimeAndDate.Type.RepBackup, DescList.SD_REP_BACKUP}
        };

        /// <summary>
        /// Rows of dgvOption: row 0 is the start time, row 1 the end time, then one checkbox per
        /// day and an every-day box. UpdateControls and SaveTempBuf use rows from index 2 on in
        /// TimeSchedule.Week order, so this list must keep that order.
        /// </summary>
        public List<string[]> ControlsTable = new List<string[]>
        {
            new string[] {"", "TXT", DescList.START_TIME, "4"},
            new string[] {"", "TXT", DescList.END_TIME, "4"},
            new string[] {"", "CHK", DescList.SUN},
            new string[] {"", "CHK", DescList.MON},
            new string[] {"", "CHK", DescList.TUE},
            new string[] {"", "CHK", DescList.WED},
            new string[] {"", "CHK", DescList.THU},
            new string[] {"", "CHK", DescList.FRI},
            new string[] {"", "CHK", DescList.SAT},
            new string[] {"", "CHK", DescList.EVERY_DAY}
        };

        /// <summary>
        /// True when at least one row is stored for the store and register.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable dt = TimeAndDateM.SelectTable(_storeid, _regid);
            if (dt.Rows.Count > 0) return true;
            return false;
        }

        /// <summary>
        /// With stored data, shows the detail panel, loads TempBuf and fills the controls. Without
        /// data, hides the panel and starts CreateDefaultData, whose completion handler calls
        /// LoadForm again.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

                TempBuf = TimeAndDateM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

                UpdateDgvList();
                UpdateDgvOption();
                // Shows the schedule for type value 0, which is the first row of dgvList.
                UpdateControls(0);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);

                CreateDefaultData();
            }
        }

        public void UpdateDgvList()
        {
            try
            {
                DataTable dt = new DataTable();
                string _value = string.Empty;

                dt.Columns.Add(DescList.TYPE);

                Array TypeList = Enum.GetValues(typeof(TimeAndDate.Type));
                // TYPELIST.Count bounds the loop, while the enum supplies the key for row i, so
                // only the enum's first TYPELIST.Count values get a row.
                for (int i = 0; i < TYPELIST.Count; i++)
                {
                    TimeAndDate.Type _type = (TimeAndDate.Type)TypeList.GetValue(i);
                    TYPELIST.TryGetValue(_type, out _value);

                    dt.Rows.Add(_value);
                }

                View.dgvList.DataSource = dt;

                int index = 0;
                Main.AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, index++, DescList.TYPE, 370, DataGridViewContentAlignment.MiddleLeft);

                // For the four listed models, rows 1 to 3 (the three shift schedules) are hidden,
                // but their data stays in TempBuf.
                switch (SelectedEcr.Model)
                {                    
                    case "ER-230EJ":
                    case "ER-260EJ":
                    case "NR-300":
                    case "NR-400":
                        View.dgvList.Rows[1].Visible = false;
                        View.dgvList.Rows[2].Visible = false;
                        View.dgvList.Rows[3].Visible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        public void UpdateDgvOption()
        {
            try
            {
                Main.AppLibrary.AppLib_UI.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);
                Main.AppLibrary.AppLib_UI.CreateDataGridView(View.dgvOption, ControlsTable);
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Copies one schedule from TempBuf into dgvOption, treating the dgvList row index _index
        /// as a TimeAndDate.Type value. An index outside the cases shows a new, empty TimeSchedule.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                int i = 0;
                TimeSchedule _temp = new TimeSchedule();
                switch (_index)
                {
                    case (int)TimeAndDate.Type.PriceLevel:
                        _temp = TempBuf.TimeSchedulePriceLevel;
                        break;
                    case (int)TimeAndDate.Type.Shift1:
                        _temp = TempBuf.TimeScheduleShift1;
                        break;
                    case (int)TimeAndDate.Type.Shift2:
                        _temp = TempBuf.TimeScheduleShift2;
                        break;
                    case (int)TimeAndDate.Type.Shift3:
                        _temp = TempBuf.TimeScheduleShift3;
                        break;
                    case (int)TimeAndDate.Type.PgmBackup:
                        _temp = TempBuf.TimeSchedulePgmBackup;
                        // Backup schedules hide row 1, the end time, so only a start time and the
                        // day flags are shown for them.
                        View.dgvOption.Rows[1].Visible = false;
                        break;
                    case (int)TimeAndDate.Type.RepBackup:
                        _temp = TempBuf.TimeScheduleRepBackup;
                        View.dgvOption.Rows[1].Visible = false;
                        break;
                }

                // Pads times to four digits, so 930 is shown as 0930.
                const string printFormat = "0000";

                View.dgvOption[1, i++].Value = _temp.StartTime.ToString(printFormat);
                View.dgvOption[1, i++].Value = _temp.EndTime.ToString(printFormat);

                Array weekItems = Enum.GetValues(typeof(TimeSchedule.Week));
                for (int j = 0; j < weekItems.Length; j++)
                {
                    TimeSchedule.Week _week = (TimeSchedule.Week)weekItems.GetValue(j);
                    // Any nonzero day flag is shown as a checked box.
                    View.dgvOption[1, i++].Value = Convert.ToBoolean(_temp.GetWeek(_week));
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Disables the main form and runs the default-data upload on a worker; the completion
        /// handler re-enables the form.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait(); View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            // Sends an UPLOAD through TimeAndDateM.PgmUpDown with a CommC built from the model's
            // resource folder path joined with time.pgm, instead of a serial or network
            // connection.
            TimeAndDateM.PgmUpDown(new CommC(resourcePath + "/time.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
        }

        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            // On error the panel stays hidden and the message is shown. On success the panel is
            // shown and LoadForm runs again to read the new rows.
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                LoadForm();
                MainFormV.ClosePlzWait();
            }
        }

        /// <summary>
        /// Offers to save pending grid edits. Only a Yes answer calls Save; otherwise the edits
        /// stay in TempBuf unsaved.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged == true)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Reads the options grid back into the schedule of the selected dgvList row, the reverse
        /// of UpdateControls. It needs a selected row; with none, the index access throws and a
        /// warning is shown instead.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                int _index = View.dgvList.SelectedRows[0].Index;
                int i = 0;

                TimeSchedule _temp = new TimeSchedule();
                switch (_index)
                {
                    case (int)TimeAndDate.Type.PriceLevel:
                        _temp = TempBuf.TimeSchedulePriceLevel;
                        break;
                    case (int)TimeAndDate.Type.Shift1:
                        _temp = TempBuf.TimeScheduleShift1;
                        break;
                    case (int)TimeAndDate.Type.Shift2:
                        _temp = TempBuf.TimeScheduleShift2;
                        break;
                    case (int)TimeAndDate.Type.Shift3:
                        _temp = TempBuf.TimeScheduleShift3;
                        break;
                    case (int)TimeAndDate.Type.PgmBackup:
                        _temp = TempBuf.TimeSchedulePgmBackup;
                        break;
                    case (int)TimeAndDate.Type.RepBackup:
                        _temp = TempBuf.TimeScheduleRepBackup;
                        break;
                }
                // Times are parsed as UInt16, so "0930" becomes 930. Text that is not a number, or
                // a value above 65535, throws, and valueChanged stays as it was.
                _temp.StartTime = Convert.ToUInt16(View.dgvOption[1, i++].Value);
                _temp.EndTime = Convert.ToUInt16(View.dgvOption[1, i++].Value);

                Array weekItems = Enum.GetValues(typeof(TimeSchedule.Week));
                for (int j = 0; j < weekItems.Length; j++)
                {
                    TimeSchedule.Week _week = (TimeSchedule.Week)weekItems.GetValue(j);
                    // Each checkbox becomes 1 when checked and 0 otherwise.
                    _temp.SetWeek(_week, Convert.ToInt32(Convert.ToBoolean(View.dgvOption[1, i++].Value)));
                }

                // Writes the schedule back so the edit lands in TempBuf whether TimeSchedule is a
                // class or a struct.
                switch (_index)
                {
                    case (int)TimeAndDate.Type.PriceLevel:
                        TempBuf.TimeSchedulePriceLevel = _temp;
                        break;
                    case (int)TimeAndDate.Type.Shift1:
                        TempBuf.TimeScheduleShift1 = _temp;
                        break;
                    case (int)TimeAndDate.Type.Shift2:
                        TempBuf.TimeScheduleShift2 = _temp;
                        break;
                    case (int)TimeAndDate.Type.Shift3:
                        TempBuf.TimeScheduleShift3 = _temp;
                        break;
                    case (int)TimeAndDate.Type.PgmBackup:
                        TempBuf.TimeSchedulePgmBackup = _temp;
                        break;
                    case (int)TimeAndDate.Type.RepBackup:
                        TempBuf.TimeScheduleRepBackup = _temp;
                        break;
                }

                valueChanged = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Starts SaveData on a worker with the main form disabled; errors from the delete, insert
        /// or reload reach the completion handler as e.Error.
        /// </summary>
        public void Save()
        {
            // 먹통 방지
            lock (lockThis)
            {
                BackgroundWorker saveWorker = new BackgroundWorker();
                saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
                saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait(); View.mainFormV.Enabled = false;
                saveWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Replaces the stored record with TempBuf: delete first, then insert it as a single unit,
        /// then reload so TempBuf matches what the table now holds. Runs on a worker thread and
        /// clears valueChanged only after all steps pass.
        /// </summary>
        private void SaveData()
        {
            TimeAndDateM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            EcrData<TimeAndDate> dataBuf = new EcrData<TimeAndDate>();
            dataBuf.AddUnit(TempBuf);
            TimeAndDateM.InsertData(dataBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
            TempBuf = TimeAndDateM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

            valueChanged = false;
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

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
        /// Handler for CommResult; appends each message followed by a line break.
        /// </summary>
        private void GetCommResult(string s)
        {
            // 먹통 방지
            lock (lockThis)
            {
                commResult += s + "\r\n";
            }
        }

        /// <summary>
        /// For a download with unsaved edits, the user chooses: Yes saves and then transfers in one
        /// worker, No transfers without saving the edits. Every other case transfers directly. All
        /// paths share upDownWorker_RunWorkerCompleted.
        /// </summary>
        public void UpDown()
        {
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && valueChanged == true)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    BackgroundWorker saveDownWorker = new BackgroundWorker();
                    saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                    saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                    MainFormV.ShowPlzWait(); View.mainFormV.Enabled = false;
                    saveDownWorker.RunWorkerAsync();
                }
                else
                {
                    BackgroundWorker upDownWorker = new BackgroundWorker();
                    upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                    upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                    MainFormV.ShowPlzWait(); View.mainFormV.Enabled = false;
                    upDownWorker.RunWorkerAsync();
                }
            }
            else
            {
                BackgroundWorker upDownWorker = new BackgroundWorker();
                upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait(); View.mainFormV.Enabled = false;
                upDownWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saving runs first, so a failure in SaveData ends the worker before any transfer and
        /// arrives as e.Error.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        /// <summary>
        /// Opens a serial connection when CommType is SERIAL and a network connection otherwise,
        /// then transfers in View.CommDirection. Failures are caught and turned into commResult
        /// text, so this method does not raise e.Error itself.
        /// </summary>
        private void UpDownData()
        {
            CommC _comm = null;
            commResult = string.Empty;
            try
            {
                if (SelectedEcr.CommType == "SERIAL")
                {
                    _comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    _comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
                }

                TimeAndDateM.PgmUpDown(_comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    // The success text goes through the event so it lands in commResult with the
                    // same line ending the completion handler checks for.
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception ex)
            {
                CommResult(ex.Message);
            }
            finally
            {
                // Only serial connections are disposed here. If the CommC constructor threw, _comm
                // is null and the empty catch discards the resulting exception.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        _comm.Dispose();
                    }
                }
                catch { }
            }
        }

        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Success means commResult holds exactly one success line, as UpDownData writes it. In
        /// that case the form reloads to show the transferred data, and any other text is shown as
        /// an error.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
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
