/*
 * Drives a two-grid editor for the tax entries of one selected register. LoadForm reads all
 * entries into TempBuf, lists their descriptions in dgvList and shows one entry in dgvOption as a
 * description, a rate, a tax-type combo and three GST check boxes. SaveTempBuf copies the option
 * grid back into the first selected entry and sets valueChanged; Save then writes TempBuf to the
 * database on a BackgroundWorker. An empty table triggers CreateDefaultData, which runs a transfer
 * on the model's tax.pgm resource path and reloads. UpDown transfers with the register and reports
 * through commResult, which the CommResult event fills.
 */
using Common.EcrData;
using Common.EcrData.Program;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Main.AppLibrary;
using Main.MainForm;
using Main.Resources.Language;
using System.Data;
using Common.Define;
using Main.Communication;

namespace Main.Program
{
    /// <summary>
    /// One instance serves one register: every database and transfer call uses SelectedEcr.StoreId
    /// and RegId.
    /// </summary>
    public class TaxC
    {
        private EcrInfo SelectedEcr;
        private TaxV View;

        /// <summary>
        /// Working copy of the register's tax entries. LoadForm loads it, SaveTempBuf edits it, and
        /// SaveData reloads it. It is null until data has been loaded.
        /// </summary>
        private EcrData<Tax> TempBuf;

        /// <summary>
        /// True after SaveTempBuf succeeds and false after SaveData; it gates the save questions in
        /// CheckValueChanged and UpDown.
        /// </summary>
        public bool valueChanged;
        /// <summary>
        /// Lines collected from CommResult during UpDownData, each ending in CRLF.
        /// </summary>
        public string commResult { get; set; }
        public event GetCommResult CommResult;

        // ControlsTable: Description, DataType, DataFormat, MaxLength

        public List<string[]> ControlsTable = new List<string[]>
        {
            new string[] {"", "TXT", DescList.DESCRIPTION                   , "24"},   // 설명
            new string[] {"", "TXT", DescList.RATE                          , "5"},    // 세율
            new string[] {"", "CMB", DescList.TAX_TYPE, DescList.ADD_ON, DescList.VAT},// 세금종류
            new string[] {"", "CHK", DescList.GST_TAX1                      },         // GST 1
            new string[] {"", "CHK", DescList.GST_TAX2                      },         // GST 2
            new string[] {"", "CHK", DescList.GST_TAX3                      },         // GST 3
        };

        /// <summary>
        /// Subscribes GetCommResult, so raising CommResult in UpDownData appends to commResult
        /// instead of meeting an empty event.
        /// </summary>
        public TaxC(TaxV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;

            CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// True when TaxM.SelectTable returns at least one row for the store and register.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable table = TaxM.SelectTable(_storeid, _regid);
            if (table.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        #region List               
        /// <summary>
        /// If rows exist, fills both grids and shows entry 0. Otherwise hides the option panel and
        /// starts CreateDefaultData, whose completion calls LoadForm again.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                TempBuf = TaxM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

                UpdateDgvList();
                UpdateDgvOption();
                UpdateControls(0);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);

                CreateDefaultData();
            }
        }

        /// <summary>
        /// Rebuilds dgvList in unbound mode: RowCount cannot be set while a DataSource is bound, so
        /// the grid is unbound first. Row r shows r + 1 and entry r's description.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                View.dgvList.Columns.Clear();
                View.dgvList.DataSource = null;
                View.dgvList.Update();

                View.dgvList.RowCount = TempBuf.UnitCount;
                View.dgvList.ColumnCount = 2;

                int i = 0;
                AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.NO_, 50, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, i++, DescList.DESCRIPTION, 320, DataGridViewContentAlignment.MiddleLeft);

                for (int r = 0; r < TempBuf.UnitCount; r++)
                {
                    i = 0;
                    View.dgvList.Rows[r].Cells[i++].Value = (r + 1).ToString();
                    View.dgvList.Rows[r].Cells[i++].Value = TempBuf.DataUnit[r].Description.ToString();
                }
            }
            catch (Exception err)
            {
                MainFormV.ShowWarningMsg(err.Message + "\r\n\r\n" + err.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Recreates dgvOption with one row per ControlsTable entry, six in all, in ControlsTable's
        /// order: description, rate, tax type, then GST 1 to 3.
        /// </summary>
        public void UpdateDgvOption()
        {
            try
            {
                AppLib_UI.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);
                AppLib_UI.CreateDataGridView(View.dgvOption, ControlsTable);
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Writes entry _index into column 1 of dgvOption, walking the rows in ControlsTable order
        /// with j.
        /// </summary>
        public void UpdateControls(int _index)
        {
            try
            {
                int j = 0;
                View.dgvOption[1, j++].Value = TempBuf.DataUnit[_index].Description;
                View.dgvOption[1, j++].Value = TempBuf.DataUnit[_index].TaxRate;

                // Row 2 of ControlsTable is the combo definition. Its items begin at array
                // position 3, after the empty text, "CMB" and the label.
                string[] ComboList = ControlsTable[j];
                // Kind 0 picks position 3 (ADD_ON) and kind 1 picks position 4 (VAT).
                View.dgvOption[1, j++].Value = ComboList[(int)(TempBuf.DataUnit[_index].TaxKind) + 3];

                // GetGst results are converted to bool for the three GST check-box rows.
                View.dgvOption[1, j++].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetGst(Tax.Gst.GST_1));
                View.dgvOption[1, j++].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetGst(Tax.Gst.GST_2));
                View.dgvOption[1, j++].Value = Convert.ToBoolean(TempBuf.DataUnit[_index].GetGst(Tax.Gst.GST_3));

                // For entry 0 the three GST rows (3 to 5) are hidden; for other entries this
                // method leaves their visibility unchanged.
                if (_index == 0)
                {
                    View.dgvOption.Rows[3].Visible = false;
                    View.dgvOption.Rows[4].Visible = false;
                    View.dgvOption.Rows[5].Visible = false;
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        #endregion

        #region CreateDefaultData

        /// <summary>
        /// Disables the main form behind the wait dialog until createWorker_RunWorkerCompleted
        /// runs.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;

            createWorker.RunWorkerAsync();
        }


        // Answer Default Data

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Makes the same PgmUpDown call as a register upload, but over a CommC built on the
            // model's tax.pgm resource path with argument 1, not a port or address.
            string path = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            CommC comm = new CommC(path + "/tax.pgm", 1);
            TaxM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
        }
        /// <summary>
        /// On e.Error it shows the message and stops. Otherwise it shows the panel and calls
        /// LoadForm, which starts CreateDefaultData again if the table is still empty.
        /// </summary>
        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
            LoadForm();

            MainFormV.ClosePlzWait();
        }
        #endregion

        #region SaveData
        /// <summary>
        /// Offers to save only when there are unsaved edits; a No answer keeps valueChanged set.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged && MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                Save();
            }
        }

        /// <summary>
        /// Copies all six option rows back into the first selected list row only, in ControlsTable
        /// order, then refreshes that row's description in dgvList. With no row selected,
        /// SelectedRows[0] throws and the warning box shows the error. Any failure leaves
        /// valueChanged unchanged.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                int rowIndex = View.dgvList.SelectedRows[0].Index;
                int j = 0;

                TempBuf.DataUnit[rowIndex].Description = View.dgvOption[1, j++].Value.ToString();

                // The dot is stripped, not parsed: "10.000" becomes 10000 and "8.5" becomes 85, so
                // the number of digits typed after the dot matters.
                TempBuf.DataUnit[rowIndex].TaxRate = Convert.ToInt32(View.dgvOption[1, j++].Value.ToString().Replace(".", ""));

                // C# evaluates arguments left to right, so ControlsTable[j] is read with j = 2
                // before the j++ in the same call advances it. GetComboItemIndex receives the
                // whole combo definition and the shown text.
                TempBuf.DataUnit[rowIndex].TaxKind = AppLib_UI.GetComboItemIndex(ControlsTable[j], View.dgvOption[1, j++].Value.ToString());

                // Each check-box state is stored through SetGst as 1 for checked and 0 for
                // unchecked.
                TempBuf.DataUnit[rowIndex].SetGst(Tax.Gst.GST_1, Convert.ToInt16(Convert.ToBoolean(View.dgvOption[1, j++].Value)));
                TempBuf.DataUnit[rowIndex].SetGst(Tax.Gst.GST_2, Convert.ToInt16(Convert.ToBoolean(View.dgvOption[1, j++].Value)));
                TempBuf.DataUnit[rowIndex].SetGst(Tax.Gst.GST_3, Convert.ToInt16(Convert.ToBoolean(View.dgvOption[1, j++].Value)));

                // DGV Refresh
                View.dgvList[1, rowIndex].Value = TempBuf.DataUnit[rowIndex].Description;

                valueChanged = true;
            }
            catch (Exception err)
            {
                MainFormV.ShowWarningMsg(err.Message + "\r\n\r\n" + err.StackTrace + "\r\n");
            }
        }        

        /// <summary>
        /// Runs SaveData on a BackgroundWorker with the main form disabled;
        /// saveWorker_RunWorkerCompleted re-enables it and reports the result.
        /// </summary>
        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;

            saveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Delete-then-insert replaces all of the register's rows with TempBuf, then TempBuf is
        /// reloaded from the database. An exception skips clearing valueChanged and reaches the
        /// completion handler as e.Error.
        /// </summary>
        private void SaveData()
        {
            TaxM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            TaxM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
            TempBuf = TaxM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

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
                return;
            }

            MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
        }


        #endregion

        #region Communication
        /// <summary>
        /// Formats a value as whole thousands and a three-digit remainder: 12345 gives "12.345" and
        /// 5 gives "0.005".
        /// </summary>
        public string Int2String(int l)
        {
            string t;
            int High = l / 1000;
            int Low = l % 1000;

            t = string.Format("{0}.{1:D3}", High, Low);

            return t;
        }

		/// <summary>
		/// ADDON, VAT and TAXTABLE take the values 0, 1 and 2.
		/// </summary>
		public enum TaxKind
        {
            ADDON,
            VAT,
            TAXTABLE
        }

        /// <summary>
        /// Serializes appends to commResult made from worker threads.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Handler for CommResult; appends commStr plus CRLF to commResult.
        /// </summary>
        private void GetCommResult(string commStr)
        {
            lock (lockThis)
            {
                commResult += commStr + "\r\n";
            }
        }

        /// <summary>
        /// The save question is asked only for a download with unsaved edits. A Yes runs SaveData
        /// and UpDownData on one worker; anything else runs UpDownData alone. Both finish in
        /// upDownWorker_RunWorkerCompleted.
        /// </summary>
        public void UpDown()
        {
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && valueChanged &&
                MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                BackgroundWorker saveDownWorker = new BackgroundWorker();
                saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;

                saveDownWorker.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker upDownWorker = new BackgroundWorker();
                upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;

                upDownWorker.RunWorkerAsync();
            }
        }

        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        /// <summary>
        /// Resets commResult, then connects by serial port when CommType equals "SERIAL" and by IP
        /// and MAC address otherwise. It runs TaxM.PgmUpDown in View.CommDirection and reports one
        /// success line. Its own exceptions become a commResult line rather than e.Error.
        /// </summary>
        private void UpDownData()
        {
            CommC comm = null;
            commResult = string.Empty;

            try
            {
                if(SelectedEcr.CommType == "SERIAL")
                {
                    comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
                }
                TaxM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception err)
            {
                CommResult(err.Message);
            }
            finally
            {
                // Only serial connections are disposed. The empty catch also absorbs the call when
                // comm stayed null because construction failed.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        comm.Dispose();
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
        /// Counts the run as successful only when commResult is exactly one success line. It then
        /// reloads the form and, after a download, hides GST rows 3 to 5 of the rebuilt option
        /// grid. Otherwise the collected text is shown with the error icon.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            if (commResult == DescList.MSG_UPLOADED + "\r\n" || commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                LoadForm();
                if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD)
                {
                    View.dgvOption.Rows[3].Visible = false;
                    View.dgvOption.Rows[4].Visible = false;
                    View.dgvOption.Rows[5].Visible = false;
                }
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
