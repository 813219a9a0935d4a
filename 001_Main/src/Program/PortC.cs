/*
 * Drives the serial-port settings screen for the selected register: it keeps an editable copy of
 * the port units in TempBuf and shows them in two grids, a list of ports and an option grid built
 * from ControlsTable. LoadForm fills the grids from PortM when rows exist; otherwise it hides the
 * panel and seeds the table in the background, then calls LoadForm again. Edits move from the
 * option grid into TempBuf through SaveTempBuf, which sets valueChanged. Save, CheckValueChanged
 * and UpDown write TempBuf to the database on worker threads. UpDown can also send or fetch the
 * program through CommC, collecting status lines in commResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using Common;
using Common.EcrData;
using Common.EcrData.Program;
using Common.Define;

using Main.Resources.Language;
using Main.MainForm;
using Main.Communication;
using Main.AppLibrary;

namespace Main.Program
{
    class PortC
    {
        /// <summary>
        /// Raised by UpDownData with a status line. The constructor subscribes GetCommResult, so
        /// each raise appends to commResult.
        /// </summary>
        public event GetCommResult CommResult;
        private MainForm.EcrInfo SelectedEcr;
        /// <summary>
        /// Holds the status lines from the last transfer, each followed by "\r\n". UpDownData
        /// empties it before each transfer, and upDownWorker_RunWorkerCompleted compares it with
        /// the success texts.
        /// </summary>
        public string commResult { get; set; }
        private PortV View;
        /// <summary>
        /// Working copy of every port unit for this register; its DataUnit list is indexed by the
        /// dgvList row.
        /// </summary>
        private EcrData<CommunicationOption> TempBuf;
        /// <summary>
        /// Set by SaveTempBuf and cleared by SaveData; CheckValueChanged and UpDown read it to
        /// decide whether to offer a save.
        /// </summary>
        public bool valueChanged;
        /// <summary>
        /// Each row describes one option-grid line: index 1 is the control type, index 2 the label,
        /// and from index 3 on come the combo choices (or, for "TXT" rows, the default text). A
        /// stored combo value n is shown as entry n+3; for example, baud-rate value 3 shows
        /// "19200". Rows are paired with CommunicationOption.OptionType values by position.
        /// </summary>
        public List<string[]> ControlsTable = new List<string[]>() { 
            new string[]{"", ConstDefine.CONTROL_TYPE.CMB.ToString(), DescList.BAUDRATE, "9600", "1200", "2400", "4800", "19200", "38400", "57600", "115200"},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.PARITY_CHECK, DescList.NONE, "ODD", "EVEN"},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.DATA_BITS, "8 BIT", "7 BIT"},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.STOP_BITS, "1 BIT", "2 BIT"},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.DEVICE_FUNCTION, DescList.NONE,DescList.PC, DescList.PRINTER, DescList.SCANNER, DescList.POLE, DescList.SCALE, DescList.EFT, DescList.REMOTE_JOURNAL},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.PRINTER_TYPE, DescList.NONE, "GallaLia 3 INCH", "GallaLia 2 INCH", "CITIZEN 3550", "CITIZEN 810SLIP", "EPSON TM-T88II", "EPSON TM-U295SLIP", "STAR SP-200", "STAR SP-298SLIP"},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.DISPLAY_TYPE, "EPSON", "ICD", "GallaLia", "CITIZEN"},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.SCALE_TYPE, "NCI", "CAS", "SOLO"},
            new string[]{"","TXT", DescList.KP_INITIAL_FEEDING_LINE +" (0-20)","2"},
            new string[]{"","TXT", DescList.KP_ENDING_FEEDING_LINE +" (0-20)", "2"},
            new string[]{"","TXT", DescList.INITIAL_FEEDING_LINE_ON_SLIP +" (0-20)", "2"},
            new string[]{"",ConstDefine.CONTROL_TYPE.CMB.ToString(),DescList.EFT_TYPE, "NONE", "INGE", "INGE_NZ"},
            new string[]{"","TXT", DescList.PRINT_LINE_ON_HARD_CHECK +" (0-100)", "3"}};

        public PortC(PortV _view, MainForm.EcrInfo _selectedEcr)
        {
            this.View = _view;
            this.SelectedEcr = _selectedEcr;
            // Keeps CommResult non-null so UpDownData can raise it without a null check.
            this.CommResult += new GetCommResult(this.GetCommResult);
        }


        /// <summary>
        /// Returns true when PortM.SelectTable returns at least one row for this store and
        /// register.
        /// </summary>
        public static bool IsThereData(int _storeid,
                                         int _regid)
        {
            DataTable table = PortM.SelectTable(_storeid, _regid);
            if (table.Rows.Count > 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Both branches end with the grids filled, but the empty-table branch does it later, when
        /// the background seed finishes and calls back into this method.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(this.View.splitContainer1.Panel2, true);
                TempBuf = PortM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                UpdateDgvList();
                UpdateDgvOption();
                // Shows the first port unit's options until the user picks another row.
                UpdateControls(0);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(this.View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }

        }

        #region Window Event

        /// <summary>
        /// Rebuilds the port list with one row per unit in TempBuf, so LoadForm must set TempBuf
        /// before calling it.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                this.View.dgvList.Columns.Clear();
                this.View.dgvList.DataSource = null;
                this.View.dgvList.Update();

                this.View.dgvList.RowCount = TempBuf.UnitCount;
                this.View.dgvList.ColumnCount = 1;
                int numIndex = 0;

                AppLib_UI.CreateDgvColumn(this.View.dgvList, numIndex++, DescList.PORT, 370,
                              DataGridViewContentAlignment.MiddleLeft);

               
                // The row at this index is labelled USB instead of a port number: index 2 when the
                // register reports "2 PORT", otherwise index 3. For example, with "2 PORT" and
                // four units the rows read PORT# 1, PORT# 2, USB, PORT# 4.
                int usbport = SelectedEcr.SerialPortCount == "2 PORT" ? 2 : 3;
                
                for(int i =0; i < TempBuf.UnitCount; i++)
                {
                    numIndex = 0;
                    if (i == usbport)
                    
                        this.View.dgvList.Rows[i].Cells[numIndex++].Value = "USB";
                    
                    else
                    
                        this.View.dgvList.Rows[i].Cells[numIndex++].Value = DescList.PORT + "# " + ( i+1 ) .ToString();
                }

            }
            catch (Exception Msg)
            {
                MainFormV.ShowWarningMsg(Msg.Message + "\r\n\r\n" + Msg.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Sizes the option grid to one row per ControlsTable entry and builds its controls from
        /// that table; values are filled in later by UpdateControls.
        /// </summary>
        public void UpdateDgvOption()
        {
            try
            {
                AppLib_UI.InitializeDataGridView(this.View.dgvOption, ControlsTable.Count, 275, 120);
                AppLib_UI.CreateDataGridView(this.View.dgvOption, ControlsTable);
            }
            catch (Exception Msg)
            {
                MainFormV.ShowWarningMsg(Msg.Message + "\r\n\r\n" + Msg.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Copies the options of unit _index into column 1 of the option grid. Enum values are
        /// walked in declaration order and formIndex moves one row per value, so grid row i shows
        /// option i. If the two lists differ in length or order, the wrong text appears or an index
        /// exception ends in the warning dialog.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                string[] ctrlNames = null;
                int formIndex = 0;
                Array enums = Enum.GetValues(typeof(CommunicationOption.OptionType));
                for (int i = 0; i < enums.Length; i++)
                {
                    ctrlNames = ControlsTable[formIndex];
                    CommunicationOption.OptionType type = (CommunicationOption.OptionType)enums.GetValue(i);

                    switch (type)
                    {
                        case CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE:
                        case CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE:
                        case CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP:
                        case CommunicationOption.OptionType.PrintLineOnHardCheckError:
                            // These four options are plain numbers (the "TXT" rows), so the stored
                            // value is shown as is.
                            this.View.dgvOption[1, formIndex++].Value = TempBuf.DataUnit[_index].GetCommOption(type).ToString();
                            break;
                        default:
                            // Combo options store a zero-based choice index; the +3 skips the
                            // empty cell, the type and the label. For example, parity value 2
                            // shows "EVEN".
                            this.View.dgvOption[1, formIndex++].Value = ctrlNames[TempBuf.DataUnit[_index].GetCommOption(type) + 3];
                            break;
                    }
                }
            }
            catch (Exception Msg)
            {
                MainFormV.ShowWarningMsg(Msg.Message + "\r\n\r\n" + Msg.StackTrace + "\r\n");
            }
        }

        #endregion

        #region Create

        /// <summary>
        /// Shows the wait dialog and disables the main form before the worker starts;
        /// createWorker_RunWorkerCompleted undoes both.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

            MainForm.MainFormV.ShowPlzWait();
            this.View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }

        void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The seed program is read from the model's resource folder and is passed to PortM
            // with the UPLOAD direction, which fills the table for this store and register.
            string path = AppLib_UI.GetResourcePath(this.SelectedEcr.Model);

            PortM.PgmUpDown(new CommC( path + "/port.pgm", 1),
                                            SelectedEcr.StoreId,
                                            SelectedEcr.RegId,
                                            ConstDefine.CommDirection.UPLOAD);
            
        }

        /// <summary>
        /// Runs after createWorker_DoWork ends. The main form is enabled again before any message
        /// appears. On success, LoadForm is called again, and this time it finds rows.
        /// </summary>
        void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            this.View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(this.View.splitContainer1.Panel2, true);
                LoadForm();
                MainForm.MainFormV.ClosePlzWait();
            }
        }

        #endregion Create

        #region Save

        /// <summary>
        /// Offers to save only when there are unsaved edits; Save runs in the background, so this
        /// returns before the data is written.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged)
            {
                if (MainForm.MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Reads column 1 of the option grid back into the TempBuf unit of the selected list row,
        /// using the same position pairing as UpdateControls. If no row is selected, or a number
        /// cell does not convert to Int16, the exception shows a warning and valueChanged is not
        /// set. Options written before the failing row stay changed in TempBuf.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                string[] ctrlNames = null;

                int selectedIndex = this.View.dgvList.SelectedRows[0].Index;

                Array enums = Enum.GetValues(typeof(CommunicationOption.OptionType));
                for (int i = 0; i < enums.Length; i++)
                {
                    CommunicationOption.OptionType type = (CommunicationOption.OptionType)enums.GetValue(i);

                    switch (type)
                    {
                        case CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE:
                        case CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE:
                        case CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP:
                        case CommunicationOption.OptionType.PrintLineOnHardCheckError:
                            TempBuf.DataUnit[selectedIndex].SetCommOption(type, Convert.ToInt16(this.View.dgvOption[1, i].Value));
                            break;
                        default:
                            ctrlNames = ControlsTable[i];
                            // Finds the combo text among the choices and stores its offset from
                            // index 3. For example, "EVEN" at index 5 stores 2. If the text
                            // matches no choice, the option keeps its previous value.
                            for (int j = 3; j < ctrlNames.Length; j++)
                            {
                                if (this.View.dgvOption[1, i].Value.ToString() == ctrlNames[j])
                                {
                                    TempBuf.DataUnit[selectedIndex].SetCommOption(type, j - 3);
                                }
                            }
                            break;
                    }
                }

                this.valueChanged = true;
            }
            catch (Exception Msg)
            {
                MainFormV.ShowWarningMsg(Msg.Message + "\r\n\r\n" + Msg.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Same wait-dialog and disabled-form pattern as CreateDefaultData; SaveData runs on the
        /// worker thread.
        /// </summary>
        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

            MainForm.MainFormV.ShowPlzWait();
            this.View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Replaces all stored rows for this register with TempBuf, then reloads TempBuf from the
        /// database so it matches what was written. An exception here goes to the worker's
        /// completed handler as e.Error.
        /// </summary>
        private void SaveData()
        {
            PortM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);

            PortM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);

            TempBuf = PortM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

            this.valueChanged = false;
        }

        void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            this.View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Asterisk);
            }
        }

        #endregion Save

        #region Pgm Up/Down load
        /// <summary>
        /// Guards commResult, because CommResult can be raised from worker threads.
        /// </summary>
        private object lockThis = new object();

        private void GetCommResult(string s)
        {
            lock (lockThis)
            {
                commResult += s + "\r\n";
            }
        }

        /// <summary>
        /// For a download with unsaved edits, the user may choose to save first. Then TempBuf is
        /// written before it is sent, so the register receives the edits. Every other case
        /// transfers whatever is already in the database. Both paths end in
        /// upDownWorker_RunWorkerCompleted.
        /// </summary>
        public void UpDown()
        {
            if (this.View.CommDirection == ConstDefine.CommDirection.DOWNLOAD &&
                valueChanged &&
                MainForm.MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                BackgroundWorker saveDownWorker = new BackgroundWorker();
                saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainForm.MainFormV.ShowPlzWait();
                this.View.mainFormV.Enabled = false;
                saveDownWorker.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker upDownWorker = new BackgroundWorker();
                upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainForm.MainFormV.ShowPlzWait();
                this.View.mainFormV.Enabled = false;
                upDownWorker.RunWorkerAsync();
            }
        }

        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();

            UpDownData();
        }

        /// <summary>
        /// Builds a serial CommC from port and baud rate, or a network CommC from IP and MAC, and
        /// runs the transfer in View.CommDirection. Success and failure are both reported through
        /// CommResult, not thrown, so they end up as text in commResult.
        /// </summary>
        private void UpDownData()
        {
            CommC comm = null;
            commResult = string.Empty;

            try
            {
                if (SelectedEcr.CommType == ConstDefine.CommType.SERIAL.ToString())
                {
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
                }

                PortM.PgmUpDown(comm,
                                                 SelectedEcr.StoreId,
                                                 SelectedEcr.RegId,
                                                 this.View.CommDirection);

                if (this.View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                    this.CommResult(DescList.MSG_UPLOADED);
                else
                    this.CommResult(DescList.MSG_DOWNLOADED);
            }
            catch (Exception Msg)
            {
                this.CommResult(Msg.Message);
            }
            finally
            {
                // Only serial connections are disposed here. If the CommC constructor threw, comm
                // is still null, and the empty catch absorbs the resulting exception.
                try
                {
                    if (SelectedEcr.CommType == ConstDefine.CommType.SERIAL.ToString())
                    {
                        comm.Dispose();
                    }
                }
                catch { }
            }
        }

        void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();

        }

        /// <summary>
        /// e.Error is set only by exceptions that escape the DoWork method, such as a failing
        /// SaveData in the save-then-download path. The transfer counts as successful only when
        /// commResult is exactly one success line plus "\r\n"; any other text, including an extra
        /// line, is shown as an error. After success, LoadForm refreshes the grids from the
        /// database.
        /// </summary>
        void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            this.View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else if (commResult == DescList.MSG_UPLOADED + "\r\n" | commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Asterisk);
                LoadForm();
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }

        #endregion pgm Up/down load
    }
}
