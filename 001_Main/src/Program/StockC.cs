/*
 * Loads a register's stock list into a view and lets quantities be edited, saved to the local
 * store, and transferred to or from the register. LoadForm fills TempBuf and the two grids from
 * the local tables; when the register has no rows, it first loads the stock program from the
 * model's resource folder in a background worker and then reloads. Edits go into TempBuf through
 * SaveTempBuf and set valueChanged, which Save, CheckValueChanged and UpDown check. Each transfer
 * builds its result text through the CommResult event into commResult, which the completion
 * handler compares to decide how it ended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.AppLibrary;
using Main.Communication;
using Main.MainForm;

namespace Main.Program
{
	public class StockC
	{
		/// <summary>
		/// Each value matches the row of the same position in the option grid, so a row index can
		/// be cast straight to this enum.
		/// </summary>
		public enum StockOptIdx
		{
			CODE,
			DESCRIPTION,
			QUANTITY
		}

		private EcrInfo SelectedEcr;

		private StockV View;

		/// <summary>
		/// Working copy of the stock records. Its entries are indexed by the same row index as
		/// dgvList, and it is replaced on every load and save.
		/// </summary>
		private EcrData<Stock> TempBuf;

		public bool valueChanged;

		public string commResult { get; set; }

		/// <summary>
		/// One row per option-grid line, in StockOptIdx order, passed as-is to
		/// AppLib_UI.CreateDataGridView.
		/// </summary>
		public List<string[]> ControlsTable = new List<string[]>
		{
			new string[4] { "", "TXT", Resources.Language.DescList.CODE, "14" },
			new string[4] { "", "TXT", Resources.Language.DescList.DESCRIPTION, "24" },
			new string[4] { "", "TXT", Resources.Language.DescList.QUANTITY, "6" }
		};

		private object lockThis = new object();

		public event GetCommResult CommResult;

		public StockC(StockV _view, EcrInfo _selectedEcr)
		{
			View = _view;
			SelectedEcr = _selectedEcr;
			// Hooks the private handler so every CommResult(...) call in UpDownData appends its
			// text to commResult.
			CommResult = (GetCommResult)Delegate.Combine(CommResult, new GetCommResult(GetCommResult));
		}

		/// <summary>
		/// Looks only at whether the stored list for this store and register has any row.
		/// </summary>
		public static bool IsThereData(int _storeid, int _regid)
		{
			if (StockM.SelectList(_storeid, _regid).Rows.Count > 0)
			{
				return true;
			}
			return false;
		}

		public void LoadForm()
		{
			// With rows present, the grids are filled from them. Otherwise the panel is hidden and
			// the stock program is loaded first, and its completion handler calls this method
			// again.
			if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
			{
				ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, value: true);
				TempBuf = StockM.GetAllDataFromPluTable(SelectedEcr.StoreId, SelectedEcr.RegId);
				UpdateDgvList();
				UpdateDgvOption();
				// Shows the first record, so an empty TempBuf would raise an error here, which
				// UpdateControls catches and shows as a warning.
				UpdateControls(0);
			}
			else
			{
				ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, value: false);
				CreateDefaultData();
			}
		}

		public void UpdateDgvList()
		{
			try
			{
				DataTable dataSource = StockM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);
				View.dgvList.DataSource = dataSource;
				int num = 0;
				AppLib_UI.CreateDgvColumn(View.dgvList, num++, Resources.Language.DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
				AppLib_UI.CreateDgvColumn(View.dgvList, num++, Resources.Language.DescList.DESCRIPTION, 200, DataGridViewContentAlignment.MiddleLeft);
				AppLib_UI.CreateDgvColumn(View.dgvList, num++, Resources.Language.DescList.QUANTITY, 70, DataGridViewContentAlignment.MiddleRight);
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
				AppLib_UI.InitializeDataGridView(View.dgvOption, ControlsTable.Count, 275, 120);
				AppLib_UI.CreateDataGridView(View.dgvOption, ControlsTable);
				// Code and description stay read-only, leaving only the quantity row editable.
				View.dgvOption.Rows[0].ReadOnly = true;
				View.dgvOption.Rows[1].ReadOnly = true;
			}
			catch (Exception ex)
			{
				MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
			}
		}

		public void UpdateControls(int _index)
		{
			try
			{
				View.dgvOption[1, 0].Value = TempBuf.DataUnit[_index].Code.ToString();
				// The description is not kept in TempBuf. It is looked up in the PLU table by the
				// record's code.
				View.dgvOption[1, 1].Value = StockM.GetPluDesc(SelectedEcr.StoreId, SelectedEcr.RegId, Convert.ToUInt64(TempBuf.DataUnit[_index].Code));
				View.dgvOption[1, 2].Value = TempBuf.DataUnit[_index].Total.ToString();
			}
			catch (Exception ex)
			{
				MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
			}
		}

		public void CreateDefaultData()
		{
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += createWorker_DoWork;
			backgroundWorker.RunWorkerCompleted += createWorker_RunWorkerCompleted;
			MainFormV.ShowPlzWait();
			View.mainFormV.Enabled = false;
			backgroundWorker.RunWorkerAsync();
		}

		private void createWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
			// Uses the program file in the model's resource folder as the transfer source, instead
			// of a serial or network link.
			CommC cComm = new CommC(resourcePath + "/stock.pgm", 1);
			StockM.PgmUpDown(cComm, SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
		}

		private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Hand);
			}
			else if (!IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
			{
				MainFormV.ClosePlzWait();
				MainFormV.ShowWarningMsg(Resources.Language.DescList.MSG_NO_INVENTORY_ITEM);
			}
			else
			{
				ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, value: true);
				LoadForm();
				MainFormV.ClosePlzWait();
			}
			// Runs after every branch, so the form is re-enabled whether loading failed, found
			// nothing, or succeeded.
			View.mainFormV.Enabled = true;
		}

		public void CheckValueChanged()
		{
			if (valueChanged && MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == DialogResult.Yes)
			{
				Save();
			}
		}

		public void SaveTempBuf()
		{
			try
			{
				// Applies the edited quantity to every selected list row, using each row index as
				// the TempBuf index.
				int num = View.dgvList.SelectedRows.Count - 1;
				for (int i = 0; i <= num; i++)
				{
					int index = View.dgvList.SelectedRows[i].Index;
					int index2 = View.dgvOption.CurrentRow.Index;
					StockOptIdx stockOptIdx = (StockOptIdx)index2;
					if (stockOptIdx == StockOptIdx.QUANTITY)
					{
						// Dots are removed before parsing, so "1.000" becomes 1000 and "1.5"
						// becomes 15.
						TempBuf.DataUnit[index].Total = Convert.ToInt32(View.dgvOption[1, 2].Value.ToString().Replace(".", ""));
					}
					View.dgvList[2, index].Value = TempBuf.DataUnit[index].Total;
				}
				// Set even when the current option row is not QUANTITY, so any edit counts as a
				// change.
				valueChanged = true;
			}
			catch (Exception ex)
			{
				MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
			}
		}

		public void Save()
		{
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += saveWorker_DoWork;
			backgroundWorker.RunWorkerCompleted += saveWorker_RunWorkerCompleted;
			MainFormV.ShowPlzWait();
			View.mainFormV.Enabled = false;
			backgroundWorker.RunWorkerAsync();
		}

		private void SaveData()
		{
			// Replaces all stored rows for this register, then reloads TempBuf from the store so
			// it matches what was written. This runs on the worker thread.
			StockM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
			StockM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
			TempBuf = StockM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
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
				MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Hand);
			}
			else
			{
				MainFormV.ClosePlzWait(Resources.Language.DescList.MSG_SAVED, MessageBoxIcon.Asterisk);
			}
		}

		private void GetCommResult(string s)
		{
			bool lockTaken = false;
			try
			{
				// Appends happen under a lock because the event is raised from background workers.
				Monitor.Enter(lockThis, ref lockTaken);
				commResult = commResult + s + "\r\n";
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(lockThis);
				}
			}
		}

		public void UpDown()
		{
			// A download with unsaved edits saves first only if the user agrees. If the user
			// declines, the transfer runs without writing those edits.
			if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && valueChanged && MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == DialogResult.Yes)
			{
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += saveDownWorker_DoWork;
				backgroundWorker.RunWorkerCompleted += upDownWorker_RunWorkerCompleted;
				MainFormV.ShowPlzWait();
				View.mainFormV.Enabled = false;
				backgroundWorker.RunWorkerAsync();
			}
			else
			{
				BackgroundWorker backgroundWorker2 = new BackgroundWorker();
				backgroundWorker2.DoWork += upDownWorker_DoWork;
				backgroundWorker2.RunWorkerCompleted += upDownWorker_RunWorkerCompleted;
				MainFormV.ShowPlzWait();
				View.mainFormV.Enabled = false;
				backgroundWorker2.RunWorkerAsync();
			}
		}

		private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			SaveData();
			UpDownData();
		}

		private void UpDownData()
		{
			CommC cComm = null;
			// Cleared before each transfer so the completion handler sees only this run's
			// messages.
			commResult = string.Empty;
			try
			{
				if (SelectedEcr.CommType == "SERIAL")
				{
					cComm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
				}
				else
				{
					cComm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
				}
				StockM.PgmUpDown(cComm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
				if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
				{
					CommResult(Resources.Language.DescList.MSG_UPLOADED);
				}
				else
				{
					CommResult(Resources.Language.DescList.MSG_DOWNLOADED);
				}
			}
			catch (Exception ex)
			{
				// Transfer errors are reported as text instead of being rethrown, so they reach
				// the completion handler through commResult, not e.Error.
				CommResult(ex.Message);
			}
			finally
			{
				try
				{
					// Only the serial link is disposed here, and any error from disposing is
					// ignored.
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

		private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			View.mainFormV.Enabled = true;
			if (e.Error != null)
			{
				MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Hand);
			}
			else if (commResult == Resources.Language.DescList.MSG_UPLOADED + "\r\n" || commResult == Resources.Language.DescList.MSG_DOWNLOADED + "\r\n")
			{
				if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
				{
					MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Asterisk);
					// Reloads the grids from the stored data after a successful transfer.
					LoadForm();
				}
				else
				{
					MainFormV.ClosePlzWait(Resources.Language.DescList.MSG_NO_INVENTORY_ITEM, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Hand);
			}
		}
	}
}
