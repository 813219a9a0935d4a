/*
 * Drives a memory-allocation screen that lists how the selected register's memory is divided. If
 * the local table has no data for the register's store and register IDs, a background worker first
 * loads the model's info.pgm resource through MemoryAllocationM.PgmUpDown and then reloads.
 * Otherwise a two-column grid is filled with resource labels and the stored values. UploadData
 * runs a second worker that opens a serial or network connection and transfers data in the
 * direction the view selects. Messages from that worker are collected in commResult through the
 * CommResult event. While either worker runs, the main form is disabled and a wait dialog is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Main.Program
{
    public class MemoryAllocationC
    {
        /// <summary>
        /// Supplies the store ID, register ID, model and connection settings that every query and
        /// connection in this class uses.
        /// </summary>
        private MainForm.EcrInfo SelectedEcr;
        private MemoryAllocationV View;
        /// <summary>
        /// The constructor subscribes GetCommResult, so each time the worker raises this event a
        /// line is appended to commResult.
        /// </summary>
        public event GetCommResult CommResult;
        /// <summary>
        /// Holds accumulated worker messages, each ending in "\r\n". It is cleared at the start of
        /// every upload run and compared in upDownWorker_RunWorkerCompleted.
        /// </summary>
        public string commResult { get; set; }
        /// <summary>
        /// Holds the row labels for the grid. UpdateDgvList reads these by enum position, so the
        /// dictionary must hold exactly one entry per MemAllocList member. The labels are built
        /// once from resource strings when the type is first used.
        /// </summary>
        public static Dictionary<MemAllocList, string> TYPELIST = new Dictionary<MemAllocList, string>()
        {
                {MemAllocList.PLU, Resources.Language.DescList.PLU + " #"},
                {MemAllocList.CLERK, Resources.Language.DescList.CLERK + " #"},
                {MemAllocList.GROUP, Resources.Language.DescList.GROUP + " #"},
                {MemAllocList.PRICELV, Resources.Language.DescList.PRICE_LEVEL + " #"},
                {MemAllocList.MNM, Resources.Language.DescList.MIX_AND_MATCH + " #"},
                {MemAllocList.EJLINE, Resources.Language.DescList.EJ + " " + Resources.Language.DescList.LINE + " #"},
                {MemAllocList.CHECK, Resources.Language.DescList.CHECK + " #"},
                {MemAllocList.CHECKLINE, Resources.Language.DescList.CHECK + " " + Resources.Language.DescList.LINE + " #"},
                {MemAllocList.CHECKTYPE, Resources.Language.DescList.CHECK + " " + Resources.Language.DescList.TYPE},
                {MemAllocList.TOTALSIZE, Resources.Language.DescList.TOTAL_SIZE},
                {MemAllocList.TOTALUSED, Resources.Language.DescList.TOTAL_USED},
            };

        /// <summary>
        /// The numeric values 0 to 10 are also grid row indexes: CHECK, CHECKLINE and CHECKTYPE are
        /// rows 6, 7 and 8.
        /// </summary>
        public enum MemAllocList
        {
            PLU = 0, CLERK, GROUP, PRICELV, MNM, EJLINE, CHECK, CHECKLINE, CHECKTYPE, TOTALSIZE, TOTALUSED
        }

        /// <summary>
        /// Serialises appends to commResult, because GetCommResult runs on the worker thread.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// constructor
        /// </summary>
        public MemoryAllocationC(MemoryAllocationV _view, MainForm.EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            // Without this subscription the event would be null, and raising it in
            // upDownWorker_DoWork would throw.
            this.CommResult += new GetCommResult(this.GetCommResult);
        }

        /// <summary>
        /// Check There is Data
        /// </summary>
        public bool IsThereData()
        {
            System.Data.DataTable dt = MemoryAllocationM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            // Data counts as present when at least one row exists for this store and register.
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Load Form
        /// </summary>
        public void LoadForm()
        {
            // If there is no data, CreateDefaultData's completion handler calls LoadForm again
            // once the default program has been stored.
            if (IsThereData())
            {
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                UpdateDgvList();
            }
            else
            {
                // Hides the value panel while there is nothing to show.
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }

        }

        /// <summary>
        /// Create Default Data
        /// </summary>
        public void CreateDefaultData()
        {
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(createWorker_DoWork);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

            // The wait dialog and the disabled main form stay in place until
            // createWorker_RunWorkerCompleted runs on the UI thread.
            MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            worker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Resource Path
            string resourcePath = Main.AppLibrary.AppLib_UI.GetResourcePath(SelectedEcr.Model);
            // Reads the model-specific default program file rather than talking to a register.
            string filePath = resourcePath + "/info.pgm";
            Communication.CommC comm = new Communication.CommC(filePath, 1);

            // UPLOAD direction with a file-backed CommC fills the local table for this store and
            // register.
            MemoryAllocationM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, Common.Define.ConstDefine.CommDirection.UPLOAD);
        }

        private void createWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Re-enables the form first, so it is usable whether or not the load failed.
            View.mainFormV.Enabled = true;

            // e.Error holds any exception thrown in createWorker_DoWork.
            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                Main.MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                LoadForm();
                MainForm.MainFormV.ClosePlzWait();
            }
        }

        /// <summary>
        /// Update Dgv List
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                System.Data.DataTable dt = new System.Data.DataTable();
                string strType = string.Empty;

                dt.Columns.Add(Main.Resources.Language.DescList.TYPE);
                dt.Columns.Add(Main.Resources.Language.DescList.MEMORY);



                // Enum.GetValues returns members sorted by value, so GetValue(i) maps index 0 to
                // PLU and index 10 to TOTALUSED.
                Array enums = Enum.GetValues(typeof(MemAllocList));

                for (int i = 0; i < TYPELIST.Count; i++)
                {
                    MemAllocList type = (MemAllocList)enums.GetValue(i);
                    // Overwrites strType with the label for this member.
                    TYPELIST.TryGetValue(type, out strType);

                    // With English resources, this label would read like "Check Type /
                    // Soft(0),Hard(1)", showing what the stored value means.
                    if (type == MemAllocList.CHECKTYPE)
                    {
                        string softHard = " / " + Main.Resources.Language.DescList.SOFT + "(0)," + Main.Resources.Language.DescList.HARD + "(1)";
                        strType += softHard;
                    }

                    // Only the type cell is set here. The memory column is filled after the table
                    // is bound to the grid.
                    dt.Rows.Add(new object[] { strType });
                }

                View.dgvList.DataSource = dt;

                int gridIndex = 0;
                // Sets the type column to 250 pixels, left-aligned, and the memory column to 130
                // pixels, right-aligned.
                Main.AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, gridIndex++, Main.Resources.Language.DescList.TYPE, 250, DataGridViewContentAlignment.MiddleLeft);
                Main.AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, gridIndex++, Main.Resources.Language.DescList.MEMORY, 130, DataGridViewContentAlignment.MiddleRight);

                Common.EcrData.Program.MemoryAllocation dataBuf = MemoryAllocationM.GetData(SelectedEcr.StoreId, SelectedEcr.RegId);

                // i2 walks rows 0 to 10 in the same order as MemAllocList, so these assignments
                // must follow the enum order.
                int i2 = 0;

                View.dgvList[1, i2++].Value = dataBuf.PLUNum.ToString();
                View.dgvList[1, i2++].Value = dataBuf.ClerkNum.ToString();
                View.dgvList[1, i2++].Value = dataBuf.GroupNum.ToString();
                View.dgvList[1, i2++].Value = dataBuf.PriceLevel.ToString();
                View.dgvList[1, i2++].Value = dataBuf.MixAndMatchNum.ToString();
                View.dgvList[1, i2++].Value = dataBuf.EjLine.ToString();
                View.dgvList[1, i2++].Value = dataBuf.CheckNum.ToString();
                View.dgvList[1, i2++].Value = dataBuf.CheckLine.ToString();
                View.dgvList[1, i2++].Value = dataBuf.CheckType.ToString();
                View.dgvList[1, i2++].Value = dataBuf.TotalMemory.ToString();
                View.dgvList[1, i2++].Value = dataBuf.UsedMemory.ToString();

                // For these four models, the rows for check number, check line and check type are
                // hidden.
                switch (SelectedEcr.Model)
                {
                    case "ER-230EJ":
                    case "ER-260EJ":
                    case "NR-300":
                    case "NR-400":
                        View.dgvList.Rows[6].Visible = false;
                        View.dgvList.Rows[7].Visible = false;
                        View.dgvList.Rows[8].Visible = false;
                        break;
                }
            }
            catch (System.Exception err)
            {
                // Any failure while building the grid is reported as a warning that includes the
                // stack trace, and it is not rethrown.
                Main.MainForm.MainFormV.ShowWarningMsg(err.Message + "\r\n\r\n" + err.StackTrace + "\r\n");
            }
        }

        private void GetCommResult(string s)
        {
            lock (lockThis)
            {
                // After a successful run commResult is exactly MSG_UPLOADED + "\r\n". After a
                // failure it is the exception message + "\r\n".
                commResult = commResult + s + "\r\n";
            }
        }

        /// <summary>
        /// Upload Data
        /// </summary>
        public void UploadData()
        {
            System.ComponentModel.BackgroundWorker upDownWorker = new System.ComponentModel.BackgroundWorker();

            upDownWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(upDownWorker_DoWork);
            upDownWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

            MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            upDownWorker.RunWorkerAsync();
        }

        /// <summary>
        /// UpDown Worker: DoWork
        /// </summary>
        private void upDownWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Communication.CommC comm = null;
            // Clears any message left from the previous run, so the completion check sees only
            // this run's messages.
            commResult = string.Empty;

            try
            {
                // "SERIAL" connects with COM port and baud rate. Any other value connects with IP,
                // MAC and the AcceptServer password.
                if (SelectedEcr.CommType == "SERIAL")
                {
                    comm = new Communication.CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    comm = new Communication.CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, Main.Communication.AcceptServer.password);
                }

                // The direction comes from View.CommDirection, so the same worker handles both
                // sending and receiving.
                MemoryAllocationM.PgmUpDown(comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
                CommResult(Main.Resources.Language.DescList.MSG_UPLOADED);

            }
            catch (System.Exception err)
            {
                // Appends the error text instead of the success message.
                CommResult(err.Message);
            }
            finally
            {
                try
                {
                    // Disposes the connection only for serial links. Any exception from disposal
                    // is ignored.
                    if (SelectedEcr.CommType == "SERIAL")
                        comm.Dispose();
                }
                catch { }

            }

        }

        /// <summary>
        /// UpDown Worker: RunWorkerCompleted
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            // Success requires an exact match. Any extra or different message makes the result an
            // error.
            if (commResult == Main.Resources.Language.DescList.MSG_UPLOADED + "\r\n")
            {
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                // Reloads the grid so it shows the newly transferred values.
                LoadForm();
            }
            else
            {
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }
    }
}
