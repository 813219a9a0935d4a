/*
 * Drives the logo and report-message editing screen for the selected register. LoadForm reads
 * preamble, postamble and endorsement lines plus financial and clerk report messages into
 * temporary buffers and shows them in two grids. If any group is missing, it first builds defaults
 * from .pgm resource files on a background worker. Edits go into the buffers through SaveTempBuf;
 * Save and SaveData write all groups back and reload them. UpDown moves the selected group to or
 * from the register on a worker and gathers result text through the CommResult event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;
using Main.AppLibrary;
using System.Threading;

namespace Main.Program
{
	public class LogoDescC
	{
		#region 초기화
		/// <summary>
		/// Form whose grids, split panel and main window this controller reads and changes.
		/// </summary>
		private LogoDescV View;
		/// <summary>
		/// Supplies store id, register id, model, printer and communication settings; almost every
		/// method branches on these values.
		/// </summary>
		MainForm.EcrInfo SelectedEcr;

		/// <summary>
		/// Only one of TempLogoBuf and TempLogoBuf3Inch is filled, chosen by the exact printer
		/// string "3INCH,1ST". The other stays null, so every access repeats that same printer
		/// test.
		/// </summary>
		private LogoDescription TempLogoBuf = null;
		private LogoDescription3Inch TempLogoBuf3Inch = null;
		/// <summary>
		/// Filled by LoadForm and replaced with freshly read data after each SaveData.
		/// </summary>
		private EcrData<FinancialReportLogo> TempFinLogoBuf = null;
		private EcrData<ClerkReportLogo> TempClkLogoBuf = null;

		/// <summary>
		/// Set by SaveTempBuf and cleared by SaveData; CheckValueChanged and UpDown ask the user to
		/// save only while it is true.
		/// </summary>
		public bool valueChanged = false;

		/// <summary>
		/// The order matters: UpdateDgvList adds one list row per value in this order, and other
		/// methods cast the selected row index back to LogoList, so row 3 means FINANCIAL_MESSAGE.
		/// </summary>
		public enum LogoList
		{
			PREAMBLE = 0,
			POSTAMBLE,
			ENDORSEMENT,
			FINANCIAL_MESSAGE,
			CLERK_MESSAGE
		};

		/// <summary>
		/// Display text for each list row; its Count bounds the loop in UpdateDgvList, so it needs
		/// exactly one entry per LogoList value.
		/// </summary>
		public  Dictionary<LogoList, string> TYPELIST = new Dictionary<LogoList, string>()
		{
			{LogoList.PREAMBLE, DescList.PREAMBLE},
			{LogoList.POSTAMBLE, DescList.POSTAMBLE},
			{LogoList.ENDORSEMENT, DescList.ENDORSEMENT},
			{LogoList.FINANCIAL_MESSAGE, DescList.FINANCIAL_REPORT},
			{LogoList.CLERK_MESSAGE, DescList.CLERK_REPORT},
		};

		public enum FinOptIdx
		{
			PLUS_PLU_TTL			= 0,
			MINUS_PLU_TTL			,
			ADJST_TTL				,
			NON_TAX					,
			TAX1_SALES				,
			TAX2_SALES				,
			TAX3_SALES				,
			TAX4_SALES				,
			TAX1_AMT				,
			TAX2_AMT				,
			TAX3_AMT				,
			TAX4_AMT				,
			XMPT1_SALES				,
			XMPT2_SALES				,
			XMPT3_SALES				,
			XMPT4_SALES				,
			PERCENT1				,
			PERCENT2				,
			PERCENT3				,
			PERCENT4				,
			PERCENT5				,
			NET_SALE				,
			CREDIT_TAX1				,
			CREDIT_TAX2				,
			CREDIT_TAX3				,
			CREDIT_TAX4				,
			RETURN					,
			ERR_CRR					,
			PREVIOUS_VD				,
			VOID_MODE				,
			CANCEL					,
			GROSS_SALES				,
			CASH_SALES				,
			CHECK_SALES				,
			RA1						,
			RA2						,
			RA3						,
			PO1						,
			PO2						,
			PO3						,
			HASH_TTL				,
			AUDACTION				,
			NOSALE					,
			CASH_IN_D				,
			CHECK_IN_D				,
			CHG1_IN_D				,
			CHG2_IN_D				,
			CHG3_IN_D				,
			CHG4_IN_D				,
			CHG5_IN_D				,
			CHG6_IN_D				,
			CHG7_IN_D				,
			CHG8_IN_D				,
			CHG1_SALES				,
			CHG2_SALES				,
			CHG3_SALES				,
			CHG4_SALES				,
			CHG5_SALES				,
			CHG6_SALES				,
			CHG7_SALES				,
			CHG8_SALES				,
			FOREIGN1				,
			FOREIGN2				,
			FOREIGN3				,
			FOREIGN4				,
			DRWR_TTL				,
			PROMO					,
			WASTE					,
			TRAIN_TTL				,
			MIX_MATCH				,
			PLU_LEVEL1_TTL			,
			PLU_LEVEL2_TTL			,
			MOD1					,
			MOD2					,
			MOD3					,
			MOD4					,
			MOD5					,
			ROUND					,
			EATIN_TTL				,
			TAKEOUT_TTL				,
			DRVTHRU_TTL				,
			TIP						,
			BAL_FORWARD				,
			GUESTS					,
			PBAL					,
			CHECK_PAID				,
			SERVICE					,
			RESERVED				,
		};

		public enum ClkOptIdx
		{
			NET_SALE				= 0,
			NON_TAX					,
			TAX1_SALES				,
			TAX2_SALES				,
			TAX3_SALES				,
			TAX4_SALES				,
			TAX1					,
			TAX2					,
			TAX3					,
			TAX4					,
			XMPT1_SALES				,
			XMPT2_SALES				,
			XMPT3_SALES				,
			XMPT4_SALES				,
			PERCENT1				,
			PERCENT2				,
			PERCENT3				,
			PERCENT4				,
			PERCENT5				,
			CREDIT_TAX1				,
			CREDIT_TAX2				,
			CREDIT_TAX3				,
			CREDIT_TAX4				,
			RETURN					,
			ERR_CRR					,
			PREVIOUS_VD				,
			VOID_MODE				,
			CANCEL					,
			GROSS_SALE				,
			CASH_SALE				,
			CHECK_SALE				,
			RA1						,
			RA2						,
			RA3						,
			PO1						,
			PO2						,
			PO3						,
			HASH_TTL				,
			CASH_IN_D				,
			CHECK_IN_D				,
			CHG1_SALES				,
			CHG2_SALES				,
			CHG3_SALES				,
			CHG4_SALES				,
			CHG5_SALES				,
			CHG6_SALES				,
			CHG7_SALES				,
			CHG8_SALES				,
			FOREIGN1				,
			FOREIGN2				,
			FOREIGN3				,
			FOREIGN4				,
			DRWR_TTL				,
			PROMO					,
			WASTE					,
			TRAIN_TTL				,
			NOSALE					,
			MIX_MATCH				,
			PLU_LEVEL1_TTL			,
			PLU_LEVEL2_TTL			,
			ROUND					,
			EATIN_TTL				,
			TAKEOUT_TTL				,
			DRVTHRU_TTL				,
			TIP						,
			BAL_FORWARD				,
			GUESTS					,
			PBAL					,
			CHECKS_PAID				,
			SERVICE					,
			RESERVED				,
		};
		#endregion

		#region 함수
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="_view"></param>
		/// <param name="_selectedEcr"></param>
		public LogoDescC(LogoDescV _view, MainForm.EcrInfo _selectedEcr)
		{
			View = _view;
			SelectedEcr = _selectedEcr;
			// Subscribing here makes commResultHandler non-null; UpDownData invokes it directly
			// without a null check.
			this.CommResult += new GetCommResult(GetCommResult);  
		}

		
		/// <summary>
		/// Returns true only when all three tables have at least one row for this store and
		/// register; the logo table is probed with the PREAMBLE type only.
		/// </summary>
		public static bool IsThereData(int _storeid, int _regid)
		{
			DataTable logoDescTable = LogoDescM.SelectTable(_storeid, _regid, LogoDescription.LogoType.PREAMBLE);
			DataTable logoDescFinancialTable = LogoDescFinancialM.SelectTable(_storeid, _regid);
			DataTable logoDescClerkTable = LogoDescClerkM.SelectTable(_storeid, _regid);

			if (logoDescTable.Rows.Count > 0 && logoDescFinancialTable.Rows.Count > 0 && logoDescClerkTable.Rows.Count > 0)
				return true;
			else
				return false;
		}
	

		/// <summary>
		/// 화면을 출력한다.(데이터가 없을 경우 Default로 생성함)
		/// </summary>
		public void LoadForm()
		{
			if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
			{
				ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

				// A 3-inch printer uses the wider LogoDescription3Inch layout; every other printer
				// value uses LogoDescription.
				if (SelectedEcr.Printer == "3INCH,1ST")
					TempLogoBuf3Inch = LogoDescM.GetAllData3Inch(SelectedEcr.StoreId, SelectedEcr.RegId); 
				else
					TempLogoBuf = LogoDescM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

				TempFinLogoBuf = LogoDescFinancialM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
				TempClkLogoBuf = LogoDescClerkM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

				// The list grid is built first, then the preamble lines are shown as the default
				// selection.
				UpdateDgvList();
				UpdateDgvOption(LogoList.PREAMBLE);
			}
			else
			{
				// The edit panel stays hidden until default data exists;
				// createWorker_RunWorkerCompleted shows it again and reloads.
				ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
				CreateDefaultData();
			}
		}

		/// <summary>
		/// View.dgvList를 갱신한다.
		/// </summary>
		public void UpdateDgvList()
		{
			try
			{
				DataTable list = new DataTable();
				string type = string.Empty;

				list.Columns.Add(DescList.TYPE);

				// Row i takes the i-th enum value, so list row indexes match LogoList values; if a
				// value has no TYPELIST entry, TryGetValue returns null and the row is added
				// empty.
				Array items = Enum.GetValues(typeof(LogoList));
				for (int i = 0; i < TYPELIST.Count; i++)
				{
					LogoList types = (LogoList)items.GetValue(i);
					TYPELIST.TryGetValue(types, out type);
					list.Rows.Add(type);
				}
				View.dgvList.DataSource = list;

                int j = 0;
				// The column is styled after the DataSource is set, so it applies to the column
				// created by binding.
				AppLib_UI.CreateDgvColumn(View.dgvList, j++, DescList.TYPE, 370, DataGridViewContentAlignment.MiddleLeft);
			}
			catch (Exception ex)
			{
				MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
			}
		}

		public void UpdateDgvOption(LogoList _type)
		{
			try
			{
				int col = 0;
				int row = 0;

				View.dgvOption.CurrentCell = null;	// ends the edit first: Mono fails to leave a cell whose columns are gone
				// The grid is unbound before RowCount and ColumnCount are set, because
				// DataGridView does not allow setting RowCount while a DataSource is bound.
				View.dgvOption.Columns.Clear();
				View.dgvOption.DataSource = null;
				View.dgvOption.Update();

				// Logo groups have fixed counts of 6 or 10 lines. Report groups show UnitCount
				// minus a model-dependent count: an NR-500 with UnitCount 100 shows 88 financial
				// lines. Units past that count are neither shown nor edited.
				switch (_type)
				{
					case LogoList.PREAMBLE:
					case LogoList.POSTAMBLE:
						row = 6;
						break;
					case LogoList.ENDORSEMENT:
						row = 10;
						break;
					case LogoList.FINANCIAL_MESSAGE:
						if (SelectedEcr.Model == "NR-500")
							row = TempFinLogoBuf.UnitCount - 12;
						else if (SelectedEcr.Model == "ER-260EJ")
							row = TempFinLogoBuf.UnitCount - 22;
						else if (SelectedEcr.Model == "NR-300" || SelectedEcr.Model == "NR-400" || SelectedEcr.Model == "ER-230EJ")
							row = TempFinLogoBuf.UnitCount - 22;
						else
							row = TempFinLogoBuf.UnitCount - 20;

						break;
					case LogoList.CLERK_MESSAGE:
						if (SelectedEcr.Model == "NR-500")
							row = TempClkLogoBuf.UnitCount - 4;
						else if (SelectedEcr.Model == "ER-260EJ")
							row = TempClkLogoBuf.UnitCount - 14;
						else if (SelectedEcr.Model == "NR-300" || SelectedEcr.Model == "NR-400" || SelectedEcr.Model == "ER-230EJ")
							row = TempClkLogoBuf.UnitCount - 14;
						else
							row = TempClkLogoBuf.UnitCount - 14;
						break;
				}
				// In unbound mode, setting ColumnCount creates text box columns, which is why the
				// casts to DataGridViewTextBoxColumn below succeed.
				View.dgvOption.RowCount = row;
				View.dgvOption.ColumnCount = 2;

				if (_type == LogoList.FINANCIAL_MESSAGE || _type == LogoList.CLERK_MESSAGE)
					((DataGridViewTextBoxColumn)View.dgvOption.Columns[1]).MaxInputLength
					= Convert.ToInt32("24");
				else if (SelectedEcr.Printer == "3INCH,1ST")
					((DataGridViewTextBoxColumn)View.dgvOption.Columns[1]).MaxInputLength
					= Convert.ToInt32("48");
				else
					((DataGridViewTextBoxColumn)View.dgvOption.Columns[1]).MaxInputLength
					= Convert.ToInt32("32");

				View.dgvOption.Columns[0].HeaderText = DescList.LINE;
				View.dgvOption.Columns[1].HeaderText = DescList.DESCRIPTION;		
		
				View.dgvOption.Columns[col].Width = 50;
				View.dgvOption.Columns[1].Width = 345;

				View.dgvOption.Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
				View.dgvOption.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

				// Column 0 holds only the generated line number, so it is read-only and only
				// column 1 is editable.
				View.dgvOption.Columns[col].ReadOnly = true;
				View.dgvOption.MultiSelect = false;

				//List의 type에 해당하는 리스트를 출력
				for (int i = 0; i < row; i++)
				{
					//Line No.을 출력
					View.dgvOption[col, i].Value = (i + 1).ToString();
					//Line 문자열을 출력
					switch (_type)
					{
						case LogoList.PREAMBLE:
							if (SelectedEcr.Printer == "3INCH,1ST")
								View.dgvOption[1, i].Value = TempLogoBuf3Inch.GetLogoDesc(LogoDescription3Inch.LogoType.PREAMBLE, i);
							else
								View.dgvOption[1, i].Value = TempLogoBuf.GetLogoDesc(LogoDescription.LogoType.PREAMBLE, i);
							break;
						case LogoList.POSTAMBLE:
							if (SelectedEcr.Printer == "3INCH,1ST")
								View.dgvOption[1, i].Value = TempLogoBuf3Inch.GetLogoDesc(LogoDescription3Inch.LogoType.POSTAMBLE, i);
							else
								View.dgvOption[1, i].Value = TempLogoBuf.GetLogoDesc(LogoDescription.LogoType.POSTAMBLE, i);
							break;
						case LogoList.ENDORSEMENT:
							if (SelectedEcr.Printer == "3INCH,1ST")
								View.dgvOption[1, i].Value = TempLogoBuf3Inch.GetLogoDesc(LogoDescription3Inch.LogoType.ENDORSEMENT, i);
							else
								View.dgvOption[1, i].Value = TempLogoBuf.GetLogoDesc(LogoDescription.LogoType.ENDORSEMENT, i);
							break;
						case LogoList.FINANCIAL_MESSAGE:
							// Grid row i maps straight to DataUnit[i]; SaveTempBuf relies on this
							// index match when writing edits back.
							View.dgvOption[1, i].Value = TempFinLogoBuf.DataUnit[i].Description;
							break;
						case LogoList.CLERK_MESSAGE:
							View.dgvOption[1, i].Value = TempClkLogoBuf.DataUnit[i].Description;
							break;
					}
				}
				View.dgvOption.Update();
			}
			catch (Exception ex)
			{
				MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
			}
		}

		/// <summary>
		/// 데이터가 없을 경우 Default로 생성
		/// </summary>
		public void CreateDefaultData()
		{
			// The form is disabled and a wait dialog shown before the worker starts; the
			// completion handler re-enables the form on both the success and the error path.
			BackgroundWorker createWorker = new BackgroundWorker();

			createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
			createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);

			MainFormV.ShowPlzWait();
			View.mainFormV.Enabled = false;
			createWorker.RunWorkerAsync();
		}

		private void createWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The default .pgm files are taken from a folder chosen by the register model.
			string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);

			DataTable logoDescTable = LogoDescM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId, LogoDescription.LogoType.PREAMBLE);
			DataTable logoDescFinancialTable = LogoDescFinancialM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);
			DataTable logoDescClerkTable = LogoDescClerkM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);


			// Each group is filled only when its own table is empty, so groups that already hold
			// rows are left untouched.
			if (logoDescTable.Rows.Count == 0)
			{
				if (SelectedEcr.Printer == "3INCH,1ST")
					LogoDescM.PgmUpDown(new CommC(resourcePath + "/logodesc_3inch.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
				else
					LogoDescM.PgmUpDown(new CommC(resourcePath + "/logodesc.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
			}
			if (logoDescFinancialTable.Rows.Count == 0)
			{
				// The same PgmUpDown call used for real transfers is run here with a CommC built
				// on a file path instead of a port or address.
				LogoDescFinancialM.PgmUpDown(new CommC(resourcePath + "/finlogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
			}
			if (logoDescClerkTable.Rows.Count == 0)
			{
				LogoDescClerkM.PgmUpDown(new CommC(resourcePath + "/clklogo.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
			}
		}

		/// <summary>
		/// On error the edit panel stays hidden and no reload happens; only the error text is
		/// shown.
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
			// LoadForm checks IsThereData again, so the grids fill only if all three tables now
			// have rows; otherwise default creation starts again.
			LoadForm();
			MainFormV.ClosePlzWait();
		}
		#endregion

		#region 종료시에 텍스트가 변경되었을 경우...
		/// <summary>
		/// 종료시에 텍스트가 변경되었을 경우...
		/// </summary>
		public void CheckValueChanged()
		{
			// Only a Yes answer saves; any other answer leaves the edits in the buffers unsaved.
			if (valueChanged)
			{
				DialogResult result = MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED);
				if (result == DialogResult.Yes)
				{
					this.Save();
				}
			}
		}
		#endregion


		#region 저장
		/// <summary>
		/// 변경 사항을 TempBuf에 저장한다.
		/// </summary>
		public void SaveTempBuf()
		{
			try
			{
				// Needs a selected list row; without one, the indexer throws and the catch below
				// shows a warning.
				LogoList type = (LogoList)View.dgvList.SelectedRows[0].Index;
				// The grid row index is the buffer index, since UpdateDgvOption fills row i from
				// buffer position i.
				int line = View.dgvOption.CurrentRow.Index;

				if (type == LogoList.FINANCIAL_MESSAGE)
					TempFinLogoBuf.DataUnit[line].Description = View.dgvOption.CurrentRow.Cells[1].Value.ToString();
				else if (type == LogoList.CLERK_MESSAGE)
					TempClkLogoBuf.DataUnit[line].Description = View.dgvOption.CurrentRow.Cells[1].Value.ToString();
				else
				{
					switch (type)
					{
						case LogoList.PREAMBLE:
							if (SelectedEcr.Printer == "3INCH,1ST")
								TempLogoBuf3Inch.SetLogoDesc(LogoDescription3Inch.LogoType.PREAMBLE, line,
									View.dgvOption.CurrentRow.Cells[1].Value.ToString());
							else										
								TempLogoBuf.SetLogoDesc(LogoDescription.LogoType.PREAMBLE, line,
									View.dgvOption.CurrentRow.Cells[1].Value.ToString());
							break;
						case LogoList.POSTAMBLE:
							if (SelectedEcr.Printer == "3INCH,1ST")
								TempLogoBuf3Inch.SetLogoDesc(LogoDescription3Inch.LogoType.POSTAMBLE, line,
									View.dgvOption.CurrentRow.Cells[1].Value.ToString());
							else
								TempLogoBuf.SetLogoDesc(LogoDescription.LogoType.POSTAMBLE, line,
									View.dgvOption.CurrentRow.Cells[1].Value.ToString());
							break;
						case LogoList.ENDORSEMENT:
							if (SelectedEcr.Printer == "3INCH,1ST")
								TempLogoBuf3Inch.SetLogoDesc(LogoDescription3Inch.LogoType.ENDORSEMENT, line,
									View.dgvOption.CurrentRow.Cells[1].Value.ToString());
							else
								TempLogoBuf.SetLogoDesc(LogoDescription.LogoType.ENDORSEMENT, line,
									View.dgvOption.CurrentRow.Cells[1].Value.ToString());
							break;
					}
				}
				// Reached only after the buffer write succeeded.
				valueChanged = true;
			}
			catch (Exception ex)
			{
				MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
			}
		}

		/// <summary>
		/// TempBuf를 실제 파일에 저장한다.
		/// </summary>
		public void Save()
		{
			// Runs SaveData off the UI thread; errors surface through e.Error in
			// saveWorker_RunWorkerCompleted.
			BackgroundWorker saveWorker = new BackgroundWorker();

			saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
			saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);

			MainFormV.ShowPlzWait();
			View.mainFormV.Enabled = false;
			saveWorker.RunWorkerAsync();
		}

		private void SaveData()
		{
			LogoList type = (LogoList)View.dgvList.SelectedRows[0].Index;

			// All three groups are written whatever row is selected. Each group is deleted,
			// reinserted from its buffer, then read back so the buffer matches what is stored.
			LogoDescFinancialM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
			LogoDescFinancialM.InsertData(TempFinLogoBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
			TempFinLogoBuf = LogoDescFinancialM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

			LogoDescClerkM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
			LogoDescClerkM.InsertData(TempClkLogoBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
			TempClkLogoBuf = LogoDescClerkM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

			LogoDescM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
			if (SelectedEcr.Printer == "3INCH,1ST")
			{
				// The single buffer object is wrapped in an EcrData collection, because that is
				// the type InsertData3Inch takes.
				EcrData<LogoDescription3Inch> insertDesc = new EcrData<LogoDescription3Inch>();
				insertDesc.AddUnit(TempLogoBuf3Inch);
				LogoDescM.InsertData3Inch(insertDesc, SelectedEcr.StoreId, SelectedEcr.RegId);
				TempLogoBuf3Inch = LogoDescM.GetAllData3Inch(SelectedEcr.StoreId, SelectedEcr.RegId);
			}
			else
			{
				EcrData<LogoDescription> insertDesc = new EcrData<LogoDescription>();
				insertDesc.AddUnit(TempLogoBuf);
				LogoDescM.InsertData(insertDesc, SelectedEcr.StoreId, SelectedEcr.RegId);
				TempLogoBuf = LogoDescM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
			}
			// Cleared only when every delete, insert and read above finished; an exception leaves
			// it true and arrives in the completion handler as e.Error.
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

		#region 버튼이벤트
		/// <summary>
		/// Reads one line straight from storage, not from the unsaved buffers.
		/// </summary>
		public string GetLogoSelectedLine(LogoDescription.LogoType _type, int _line)
		{
			return LogoDescM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, _line, _type);
		}
		#endregion

		#region Communication(UpDown) / 통신성공시 성공Text, 통신실패시 에러문구
		/// <summary>
		/// Collects transfer messages, each ending with "\r\n"; UpDownData clears it before every
		/// transfer.
		/// </summary>
		public string commResult { get; set; }

		private GetCommResult commResultHandler;

		/// <summary>
		/// Add and remove retry a compare-exchange loop until no other thread changed
		/// commResultHandler between reading it and swapping in the combined or reduced delegate.
		/// </summary>
		public event GetCommResult CommResult
		{
			add
			{
				GetCommResult cr = commResultHandler;
				GetCommResult comparand;
				do
				{
					comparand = cr;
					GetCommResult value2 = (GetCommResult)Delegate.Combine(comparand, value);
					cr = Interlocked.CompareExchange(ref commResultHandler, value2, comparand);
				}
				while (cr != comparand);
			}
			remove
			{
				GetCommResult cr = commResultHandler;
				GetCommResult comparand;
				do
				{
					comparand = cr;
					GetCommResult value2 = (GetCommResult)Delegate.Remove(comparand, value);
					cr = Interlocked.CompareExchange(ref commResultHandler, value2, comparand);
				}
				while (cr != comparand);
			}
		}

		object lockThis = new object();
		/// <summary>
		/// Appends under a lock so messages raised from different threads do not overwrite each
		/// other.
		/// </summary>
		private void GetCommResult(string _message)
		{
			lock (lockThis)
			{
				commResult += _message + "\r\n";
			}
		}

		/// <summary>
		/// UPLOAD인지, DOWNLOAD인지에 따라 Backgroundworker 실행.
		/// </summary>
		public void UpDown()
		{
			// On a download with unsaved edits and a Yes answer, saving and the transfer run in
			// one worker. Any other case skips the save, and unsaved edits stay in the buffers.
			if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD)
			{
				if (this.valueChanged)
				{
					DialogResult result = MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED);
					if (result == DialogResult.Yes)
					{
						BackgroundWorker saveDownWorker = new BackgroundWorker();

						saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
						saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

						MainFormV.ShowPlzWait();
						View.mainFormV.Enabled = false;
						saveDownWorker.RunWorkerAsync();
						return;
					}
				}
			}
			BackgroundWorker upDownWorker = new BackgroundWorker();

			upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
			upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);

			MainFormV.ShowPlzWait();
			View.mainFormV.Enabled = false;
			upDownWorker.RunWorkerAsync();

		}

		private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			SaveData();
			UpDownData();
		}

		private void UpDownData()
		{
			LogoList type;

			// When any table is empty, the list grid may not have been filled, so the logo group
			// is used instead of the selected row.
			if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
				type = (LogoList)View.dgvList.SelectedRows[0].Index;
			else
				type = LogoList.PREAMBLE;

			CommC commC = null;
			commResult = string.Empty;

			try
			{
				// A serial link uses port and baud rate; any other comm type uses network address
				// data.
				if (SelectedEcr.CommType == "SERIAL")
					commC = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
				else
					commC = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);

				// Only the group selected in the list is transferred; the two other groups are not
				// sent or received.
				if (type == LogoList.FINANCIAL_MESSAGE)
					LogoDescFinancialM.PgmUpDown(commC, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
				else if (type == LogoList.CLERK_MESSAGE)
					LogoDescClerkM.PgmUpDown(commC, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);
				else
					LogoDescM.PgmUpDown(commC, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

				// Exceptions become message text here, so communication failures never reach the
				// worker's e.Error.
				if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
					commResultHandler(DescList.MSG_UPLOADED);
				else
					commResultHandler(DescList.MSG_DOWNLOADED);
			}
			catch (Exception ex)
			{
				commResultHandler(ex.Message);
			}
			finally
			{
				// Only a serial CommC is disposed, and any error while disposing is ignored. If
				// construction failed, commC is null and the resulting exception is swallowed too.
				try
				{
					if (SelectedEcr.CommType == "SERIAL")
						commC.Dispose();
				}
				catch
				{ }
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
			// Success means commResult holds exactly one success message; any other text, such as
			// a caught exception message, is shown as an error and the form is not reloaded.
			if (commResult == DescList.MSG_UPLOADED + "\r\n" ||
				commResult == DescList.MSG_DOWNLOADED + "\r\n")
			{
				MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
				this.LoadForm();
			}
			else
				MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
		}
		#endregion
	}
}
