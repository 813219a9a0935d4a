/*
 * Controller for an NLU editing screen tied to one selected ECR. It fills a list grid with NLU
 * rows and an option grid with PLU rows, creates default data from resource .pgm files when the
 * NLU table is empty, lets the user copy a PLU into an NLU row, and saves or transfers the data to
 * or from the register. Slow work runs on BackgroundWorkers: the caller shows a wait dialog and
 * disables the main form, and each completion handler enables the form again and reports the
 * outcome. Transfer messages collect in commResult through the CommResult event, and doneEvent
 * lets CheckValueChanged wait for a save to finish.
 */
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.MainForm;
using Main.AppLibrary;
using Main.Resources.Language;
using Main.Communication;
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;

namespace Main.Program
{
    class NluC
    {
        EcrInfo SelectedEcr;
        NluV View;
        public string commResult { get; set; }
        /// <summary>
        /// Set by ChangeValue and cleared after a successful save; while true, CheckValueChanged
        /// and UpDown ask the user whether to save first.
        /// </summary>
        public bool valueChanged;

        /// <summary>
        /// Guards commResult, because GetCommResult appends to it from the worker thread.
        /// </summary>
        private object lockThis = new object();
        public event GetCommResult CommResult;    // create called method as event.
        /// <summary>
        /// Starts unsignaled and is set in the finally block of SaveData, so a waiter is released
        /// even when the save throws.
        /// </summary>
        private AutoResetEvent doneEvent = new AutoResetEvent(false);

        public NluC(NluV _view, EcrInfo _selectedEcr)
        {
            this.View = _view;
            this.SelectedEcr = _selectedEcr;

            // With this handler attached, every raise of CommResult in UpDownData appends its
            // message to commResult; with no subscriber, raising the event would throw
            // NullReferenceException.
            this.CommResult += GetCommResult;
        }

        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable dt = NluM.SelectTable(_storeid, _regid);
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// When NLU rows exist, this shows the editing panel and fills both grids; otherwise it
        /// hides the panel and starts default creation, whose completion handler calls LoadForm
        /// again.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                UpdateDgvList();
                UpdateDgvOption();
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
                DataTable dt = NluM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
                View.dgvList.DataSource = dt;

                // j is the column index, so columns 0, 1 and 2 get the NLU code, PLU code and
                // description; SaveData and ChangeValue read column 1 as the PLU code and write
                // column 2 as the description.
                int j = 0;
                AppLib_UI.CreateDgvColumn(View.dgvList, j++, DescList.NLU_CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, j++, DescList.PLU_CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, j++, DescList.PLU_DESCRIPTION, 170, DataGridViewContentAlignment.MiddleLeft);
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
                DataTable dt = PluM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId, 1);
                View.dgvOption.DataSource = dt;

                int j = 0;
                AppLib_UI.CreateDgvColumn(View.dgvOption, j++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvOption, j++, DescList.DESCRIPTION, 295, DataGridViewContentAlignment.MiddleLeft);
                // ChangeValue reads only the first two cells of the option grid, so this third
                // column is never used there.
                View.dgvOption.Columns[2].Visible = false;
            }
            catch (Exception e)
            {
                MainFormV.ShowWarningMsg(e.Message + "\r\n\r\n" + e.StackTrace + "\r\n");
            }
        }

        public void CreateDefaultData()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            // The completion handler enables the form again on both the success path and the error
            // path.
            View.mainFormV.Enabled = false;

            worker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            string filename = string.Empty;

            // The PLU program is loaded from plu.pgm only when the PLU table is empty; the NLU
            // program from nlu.pgm is always loaded.
            if (!PluC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                filename = path + "/plu.pgm";
                PluM.PgmUpDown(new CommC(filename, (int)ConstDefine.CommDirection.DOWNLOAD), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
            }

            filename = path + "/nlu.pgm";
            NluM.PgmUpDown(new CommC(filename, (int)ConstDefine.CommDirection.DOWNLOAD), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
        }

        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            // On error the wait dialog shows the message, and the panel stays hidden because
            // LoadForm is not called.
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
            LoadForm();
            MainFormV.ClosePlzWait();
        }

        public void CheckValueChanged()
        {
            // With unsaved edits and a Yes answer, this starts Save and blocks the calling thread
            // until SaveData sets doneEvent.
            if (valueChanged == true)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    // Clears any signal left by an earlier save, so WaitOne cannot return before
                    // this save ends.
                    doneEvent.Reset();
                    Save();
                    doneEvent.WaitOne();
                }
            }
        }

        public void Save()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;

            worker.RunWorkerAsync();
        }

        private void SaveData()
        {
            try
            {
                // Replaces all stored NLU rows for the register: it deletes them first and then
                // inserts one Nlu per grid row. If a conversion below throws, the rows stay
                // deleted.
                NluM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);

                EcrData<Nlu> ecrData = new EcrData<Nlu>();
                for (int i = 0; i < View.dgvList.RowCount; i++)
                {
                    Nlu unit = new Nlu();
                    // Only PluCode is set. Convert.ToUInt64 turns the cell "120" into 120 and a
                    // null cell into 0; text that is not a number throws FormatException, which
                    // reaches the worker as e.Error.
                    unit.PluCode = Convert.ToUInt64(View.dgvList[1, i].Value);

                    ecrData.AddUnit(unit);
                }

                NluM.InsertData(ecrData, SelectedEcr.StoreId, SelectedEcr.RegId);
                this.valueChanged = false;
            }
            finally
            {
                doneEvent.Set();
            }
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

            // Reloads the grid from the database so it shows what was stored.
            UpdateDgvList();
            this.valueChanged = false;
            MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Copies the shown code and description of the selected option row into columns 1 and 2 of
        /// the selected list row. Each grid needs a selected row, or SelectedRows[0] throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void ChangeValue()
        {
            string plucode = View.dgvOption.SelectedRows[0].Cells[0].FormattedValue.ToString();
            string pludesc = View.dgvOption.SelectedRows[0].Cells[1].FormattedValue.ToString();

            int row_num = View.dgvList.SelectedRows[0].Index;

            View.dgvList[1, row_num].Value = plucode;
            View.dgvList[2, row_num].Value = pludesc;

            this.valueChanged = true;
        }

        /// <summary>
        /// Adds each message as its own line; after one successful upload, commResult is
        /// MSG_UPLOADED followed by "\r\n".
        /// </summary>
        private void GetCommResult(string s)
        {
            lock (lockThis)
            {
                commResult = commResult + s + "\r\n";
            }
        }

        public void UpDown()
        {
            // The save runs first only for a download with unsaved edits and a Yes answer; an
            // upload, or a No answer, goes straight to the transfer, and both paths share one
            // completion handler.
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && this.valueChanged == true
                && MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;

                worker.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;

                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saving on the same worker before the transfer means the download sends the rows just
        /// stored; if SaveData throws, UpDownData is skipped and the error arrives as e.Error.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        private void UpDownData()
        {
            CommC commC = null;
            // Cleared here so the completion check sees only the messages from this run.
            commResult = string.Empty;

            try
            {
                // A "SERIAL" type connects by port and baud rate; any other value connects over
                // the network with the IP, MAC and password.
                if (SelectedEcr.CommType == "SERIAL")
                    commC = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                else
                    commC = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);

                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                {
                    // On upload, PLU data is fetched first only when the PLU table has no rows.
                    if (PluC.IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId) == false)
                        PluM.PgmUpDown(commC, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                }

                NluM.PgmUpDown(commC, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                    this.CommResult(DescList.MSG_UPLOADED);
                else
                    this.CommResult(DescList.MSG_DOWNLOADED);
            }
            catch (Exception e)
            {
                // Exceptions become a message in commResult rather than e.Error, so the completion
                // handler shows them with the error icon.
                CommResult(e.Message);
            }
            finally
            {
                // Only serial connections are disposed here; the empty catch also absorbs the
                // NullReferenceException raised when commC was never created.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                        commC.Dispose();
                }
                catch { }
            }
        }

        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
                return;
            }

            // Success needs commResult to be exactly one success line; any other text, such as an
            // exception message, is shown with the error icon and the grids are not reloaded.
            if (commResult == DescList.MSG_UPLOADED + "\r\n" || commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                LoadForm();
            }
            else
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
        }
    }
}
