/*
 * Moves one store and register's program settings between a SQLite database and a device reached
 * through CommC. The settings are NLU codes, port communication options and program and shifted
 * program keys. Uploading fills a Miscellaneous buffer with pgmUp, deletes the stored rows chosen
 * by a data-type selector, then inserts the new rows in one transaction. Downloading does the
 * reverse: it builds one Miscellaneous from the NLU, port and keyboard layout tables and sends it
 * with pgmDown. The Add*Data helpers turn one slot of a unit into column-name/value dictionaries,
 * and db.GetInsertQuery turns each dictionary into SQL. Reads go through the shared db object,
 * while each write method opens its own connection.
 */
namespace Main.Program
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SQLite;
	using System.Windows.Forms;

	using Common;
	using Common.Define;
	using Common.EcrData;
	using Common.EcrData.Program;
	using Main.Communication;
	using Main.Resources.Language;

	/// <summary>
	/// Every member is static, so callers share the one db object and the selector and limit values
	/// below.
	/// </summary>
	public class MiscM
	{
		/// <summary>
		/// These selectors go in PgmUpDown's _dataType and pick which delete/insert pair runs on
		/// upload. Downloading ignores them and always sends every part.
		/// </summary>
		public static int ALL_MISC			= 0;
		public static int ONLY_NLU			= 1;
		public static int ONLY_PORT			= 2;
		public static int ONLY_KBD			= 3;

		/// <summary>
		/// Number of NLU rows written for each unit, with IDs 0 to 299.
		/// </summary>
		public static int		MAX_NLU					= 300;
		/// <summary>
		/// Number of port rows written for each unit and read back on download, with IDs 0 to 2.
		/// </summary>
		public static int		MAX_PORT				= 3;

		/// <summary>
		/// Holds the same text as TB_PORT, so SelectTable and GetPortOneData read the table that
		/// the port insert and delete methods write.
		/// </summary>
		static string			tableName				= "TB_PORT";
		static string			TB_NLU					= "TB_NLU";
		static string			TB_PORT					= "TB_PORT";
		static string			TB_KBDLAYOUT			= "TB_KBDLAYOUT";

		/// <summary>
		/// Fetched once when the class is first used. It runs the SELECTs here and builds the
		/// INSERT and DELETE text that the per-call connections execute.
		/// </summary>
		static SQLiteDatabase	db						= SQLiteDatabase.getObject();
		
		public static DataTable SelectTable(int _storeid, int _regid)
		{
			DataTable dataTable;

			// Both filter values are placed in the SQL text as quoted literals.
			string query = 
				"SELECT * FROM "	+	tableName	+	" WHERE " +
				"STORE_ID = '"		+	_storeid	+	"' "	+
				"  AND REG_ID   = '" +	_regid		+	"';" ;

			dataTable = db.GetDataTable(query);

			return dataTable;
		}


		public static EcrData<CommunicationOption> GetAllData(int _storeid, int _regid)
		{
			CommunicationOption unit;

			EcrData<CommunicationOption> dataBuf = new EcrData<CommunicationOption>();

			DataTable dataTable = SelectTable(_storeid, _regid);
			int fieldIndex;

			// Each matching port row gives one CommunicationOption. If no rows match, the method
			// returns an empty buffer.
			foreach (DataRow row in dataTable.Rows)
			{
				unit = new CommunicationOption();

				// The numeric value of PortColumns.BAUDRATE is used as a column position, and the
				// 13 reads below step through consecutive columns in this fixed order. Each cell
				// is parsed with ToInt16, so non-numeric text throws FormatException and values
				// outside -32768..32767 throw OverflowException.
				fieldIndex = Convert.ToInt16(PortM.PortColumns.BAUDRATE);

				unit.SetCommOption(CommunicationOption.OptionType.BaudRate,  Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.Parity,     Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.DataBit,       Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.StopBit,   Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.Device, Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.PrtType,   Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.DspType,      Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.ScaleType,        Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE,        Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE,   Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP,		  Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.Eft,		  Convert.ToInt16(row[fieldIndex++].ToString()));
				unit.SetCommOption(CommunicationOption.OptionType.PrintLineOnHardCheckError, Convert.ToInt16(row[fieldIndex++].ToString()));

				dataBuf.AddUnit(unit);
			}

			return dataBuf;
		}


		/// <summary>
		/// Reads one port row, chosen by ID, into a CommunicationOption with the same column walk
		/// as GetAllData. PgmUpDown calls it for each port on download.
		/// </summary>
		public static CommunicationOption GetPortOneData(int _storeid, int _regid, int _id)
		{
			DataTable dataTable;

			CommunicationOption unit = new CommunicationOption();

			string query = 
				"SELECT * FROM " + tableName + " WHERE " +
				"STORE_ID = '" + _storeid + "'   "	+
				"AND REG_ID   = '" + _regid   + "'   " +
				"AND ID       = '" + _id      + "';" ;

			dataTable = db.GetDataTable(query);

			// Only the first matching row is used. If nothing matches, Rows[0] throws, and inside
			// PgmUpDown that reaches the caller as a plain Exception carrying the same message.
			DataRow row = dataTable.Rows[0];

			int fieldIndex = Convert.ToInt16(PortM.PortColumns.BAUDRATE);

			unit.SetCommOption(CommunicationOption.OptionType.BaudRate,  Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.Parity,     Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.DataBit,       Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.StopBit,   Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.Device, Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.PrtType,   Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.DspType,      Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.ScaleType,        Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE,        Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE,   Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP,		   Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.Eft,		   Convert.ToInt16(row[fieldIndex++].ToString()));
			unit.SetCommOption(CommunicationOption.OptionType.PrintLineOnHardCheckError, Convert.ToInt16(row[fieldIndex++].ToString()));

			return unit;
		}


		/// <summary>
		/// Builds the column/value pairs for one NLU slot. Column names come from the schema that
		/// NluM.SelectTable returns, so the table is queried each time the method is called.
		/// </summary>
		private static Dictionary<string, string> AddNluData(SQLiteDatabase.AddType _addType,
													   Miscellaneous _unit,
													   int _storeid,
													   int _regid,
													   int _id)
		{

			Dictionary<string, string> sqlData = new  Dictionary<string, string>();

			DataTable dataTable = NluM.SelectTable(_storeid, _regid);
			// For INSERT the walk starts at the ID column and gives four entries: ID, store,
			// register and code. For any other type it starts at the CODE column and gives the
			// code alone.
			int fieldIndex = (_addType == SQLiteDatabase.AddType.INSERT) ? 
								Convert.ToInt16(NluM.NluColumns.ID) : Convert.ToInt16(NluM.NluColumns.CODE) ;

			if (_addType == SQLiteDatabase.AddType.INSERT)
			{
				sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _id.ToString());
				sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _storeid.ToString());
				sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _regid.ToString());
			}

			// The code for slot _id is stored as its decimal text.
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetNluCode(_id).ToString());

			return sqlData;
		}

		/// <summary>
		/// Builds the column/value pairs for one port slot of the unit. Column names come from the
		/// port table's schema, read by position.
		/// </summary>
		private static Dictionary<string, string> AddPortData(SQLiteDatabase.AddType _addType,
													   Miscellaneous _unit,
													   int _storeid,
													   int _regid,
													   int _id)
		{

			Dictionary<string, string>  sqlData = new  Dictionary<string, string>();

			DataTable dataTable = PortM.SelectTable(_storeid, _regid);
			// For INSERT this gives 16 entries: the ID, store and register columns followed by the
			// 13 option columns. For any other type it gives only the 13 options, starting at the
			// BAUDRATE column.
			int fieldIndex = (_addType == SQLiteDatabase.AddType.INSERT) ? 
								Convert.ToInt16(PortM.PortColumns.ID) : Convert.ToInt16(PortM.PortColumns.BAUDRATE) ;

			if (_addType == SQLiteDatabase.AddType.INSERT)
			{
				sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _id.ToString());
				sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _storeid.ToString());
				sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _regid.ToString());
			}

			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.BaudRate).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.Parity).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.DataBit).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.StopBit).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.Device).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.PrtType).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.DspType).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.ScaleType).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.Eft).ToString());
			sqlData.Add(dataTable.Columns[fieldIndex++].ColumnName, _unit.GetCommOption(_id, CommunicationOption.OptionType.PrintLineOnHardCheckError).ToString());

			return sqlData;
		}


		/// <summary>
		/// Unlike the NLU and port helpers, this one uses fixed column names. The SHIFT value,
		/// which separates program keys from shifted keys, is written only on INSERT.
		/// </summary>
		private static Dictionary<string, string> AddKeyboardData(SQLiteDatabase.AddType _addType,
													   int _storeid,
													   int _regid,
													   int _id,
													   int _type,
													   ushort _key)
		{

			Dictionary<string, string>  sqlData = new  Dictionary<string, string>();

			if (_addType == SQLiteDatabase.AddType.INSERT)
			{
				sqlData.Add("ID", _id.ToString());
				sqlData.Add("STORE_ID", _storeid.ToString());
				sqlData.Add("REG_ID", _regid.ToString());
				sqlData.Add("SHIFT", _type.ToString());
			}

			sqlData.Add("CODE", _key.ToString());

			return sqlData;
		}

		/// <summary>
		/// Writes every part of each unit in one transaction: NLU slots, ports, program keys and
		/// shift program keys. Either all of these rows are stored or none are.
		/// </summary>
		public static void InsertData(EcrData<Miscellaneous> _dataBuf, int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					using (SQLiteTransaction trans = con.BeginTransaction())
					{
						try
						{
							// For each unit this runs 300 NLU inserts and 3 port inserts, plus one
							// insert per key. For example, a unit with 40 program keys and 40
							// shift keys gives 300 + 3 + 40 + 40 = 383 inserts. IDs are list
							// positions, so they restart at 0 for each unit.
							for (int idx1 = 0; idx1 < _dataBuf.DataUnit.Count; idx1++)
							{
								for (int idx2 = 0; idx2 < MiscM.MAX_NLU; idx2++)
								{
									Dictionary<string, string>  newData1 = AddNluData(SQLiteDatabase.AddType.INSERT,
																			 _dataBuf.DataUnit[idx1],
																			 _storeid,
																			 _regid,
																			 idx2);

									// The same command object is reused for each row, and only its
									// text changes.
									cmd.CommandText = db.GetInsertQuery(MiscM.TB_NLU, newData1);
									cmd.ExecuteNonQuery();
								}

								for (int idx2 = 0; idx2 < MiscM.MAX_PORT; idx2++)
								{
									Dictionary<string, string>  newData2 = AddPortData(SQLiteDatabase.AddType.INSERT,
																			 _dataBuf.DataUnit[idx1],
																			 _storeid,
																			 _regid,
																			 idx2);

									cmd.CommandText = db.GetInsertQuery(MiscM.TB_PORT, newData2);
									cmd.ExecuteNonQuery();
								}

								// Program key
								List<ushort>  keyList = _dataBuf.DataUnit[idx1].ProgramKey;

								for (int idx2 = 0; idx2 < keyList.Count; idx2++)
								{
									// The literal 0 marks program keys here, and the shift loop
									// below passes 1.
									Dictionary<string, string>  newData3 = AddKeyboardData(SQLiteDatabase.AddType.INSERT,
																			 _storeid,
																			 _regid,
																			 idx2,
																			 0,
																			 keyList[idx2]);

									cmd.CommandText = db.GetInsertQuery(MiscM.TB_KBDLAYOUT, newData3);
									cmd.ExecuteNonQuery();
								}

								// Shift program key
								List<ushort>  shiftList = _dataBuf.DataUnit[idx1].ShiftPgmKey;

								for (int idx2 = 0; idx2 < shiftList.Count; idx2++)
								{
									Dictionary<string, string>  newData4 = AddKeyboardData(SQLiteDatabase.AddType.INSERT,
																			 _storeid,
																			 _regid,
																			 idx2,
																			 1,
																			 shiftList[idx2]);

									cmd.CommandText = db.GetInsertQuery(MiscM.TB_KBDLAYOUT, newData4);
									cmd.ExecuteNonQuery();
								}


							}

							// The commit runs only after every loop finishes. Any exception rolls
							// back all rows from this call and is rethrown to the caller.
							trans.Commit();
						}
						catch
						{
							trans.Rollback();
							throw;
						}
						finally
						{
							con.Close();
						}
					}
				}
			}
		}


		/// <summary>
		/// Inserts only the 300 NLU rows of each unit, with the same transaction and rollback rule
		/// as InsertData.
		/// </summary>
		public static void InsertNluData(EcrData<Miscellaneous> _dataBuf, int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					using (SQLiteTransaction trans = con.BeginTransaction())
					{
						try
						{
							for (int idx1 = 0; idx1 < _dataBuf.DataUnit.Count; idx1++)
							{
								for (int idx2 = 0; idx2 < MiscM.MAX_NLU; idx2++)
								{
									Dictionary<string, string>  newData1 = AddNluData(SQLiteDatabase.AddType.INSERT,
																			 _dataBuf.DataUnit[idx1],
																			 _storeid,
																			 _regid,
																			 idx2);

									cmd.CommandText = db.GetInsertQuery(MiscM.TB_NLU, newData1);
									cmd.ExecuteNonQuery();
								}
							}

							trans.Commit();
						}
						catch
						{
							trans.Rollback();
							throw;
						}
						finally
						{
							con.Close();
						}
					}
				}
			}
		}


		/// <summary>
		/// Inserts only the 3 port rows of each unit, with the same transaction and rollback rule
		/// as InsertData.
		/// </summary>
		public static void InsertPortData(EcrData<Miscellaneous> _dataBuf, int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					using (SQLiteTransaction trans = con.BeginTransaction())
					{
						try
						{
							for (int idx1 = 0; idx1 < _dataBuf.DataUnit.Count; idx1++)
							{
								for (int idx2 = 0; idx2 < MiscM.MAX_PORT; idx2++)
								{
									Dictionary<string, string>  newData2 = AddPortData(SQLiteDatabase.AddType.INSERT,
																			 _dataBuf.DataUnit[idx1],
																			 _storeid,
																			 _regid,
																			 idx2);

									cmd.CommandText = db.GetInsertQuery(MiscM.TB_PORT, newData2);
									cmd.ExecuteNonQuery();
								}
							}

							trans.Commit();
						}
						catch
						{
							trans.Rollback();
							throw;
						}
						finally
						{
							con.Close();
						}
					}
				}
			}
		}


		/// <summary>
		/// Inserts only the keyboard layout rows. The SHIFT value comes from
		/// KeyboardLayoutM.PGM_KEY and SHIFT_KEY rather than the literals used in InsertData.
		/// </summary>
		public static void InsertKeyboardData(EcrData<Miscellaneous> _dataBuf, int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					using (SQLiteTransaction trans = con.BeginTransaction())
					{
						try
						{
							for (int idx1 = 0; idx1 < _dataBuf.DataUnit.Count; idx1++)
							{
								// Program key
								List<ushort>  keyList = _dataBuf.DataUnit[idx1].ProgramKey;

								for (int idx2 = 0; idx2 < keyList.Count; idx2++)
								{
									Dictionary<string, string>  newData3 = AddKeyboardData(SQLiteDatabase.AddType.INSERT,
																			 _storeid,
																			 _regid,
																			 idx2,
																			 KeyboardLayoutM.PGM_KEY,
																			 keyList[idx2]);

									cmd.CommandText = db.GetInsertQuery(MiscM.TB_KBDLAYOUT, newData3);
									cmd.ExecuteNonQuery();
								}

								// Shift program key
								List<ushort>  shiftList = _dataBuf.DataUnit[idx1].ShiftPgmKey;

								for (int idx2 = 0; idx2 < shiftList.Count; idx2++)
								{
									Dictionary<string, string>  newData4 = AddKeyboardData(SQLiteDatabase.AddType.INSERT,
																			 _storeid,
																			 _regid,
																			 idx2,
																			 KeyboardLayoutM.SHIFT_KEY,
																			 shiftList[idx2]);

									cmd.CommandText = db.GetInsertQuery(MiscM.TB_KBDLAYOUT, newData4);
									cmd.ExecuteNonQuery();
								}
							}

							trans.Commit();
						}
						catch
						{
							trans.Rollback();
							throw;
						}
						finally
						{
							con.Close();
						}
					}
				}
			}
		}


		public static void UpdateData(CommunicationOption _unit, int _storeid, int _regid, int _id)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					try
					{
					}
					finally
					{
						con.Close();
					}
				}
			}
		}


		/// <summary>
		/// Runs three deletes on one connection with no transaction, so each delete takes effect on
		/// its own. The first failure skips the remaining deletes, and its message is shown instead
		/// of being thrown, so the caller carries on.
		/// </summary>
		public static void DeleteData(int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					try
					{
						// The same store and register condition is rebuilt before each of the
						// three deletes.
						string condition = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

						cmd.CommandText = db.GetDeleteQuery(MiscM.TB_NLU, condition);
						cmd.ExecuteNonQuery();

						condition = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

						cmd.CommandText = db.GetDeleteQuery(MiscM.TB_PORT, condition);
						cmd.ExecuteNonQuery();

						condition = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

						cmd.CommandText = db.GetDeleteQuery(MiscM.TB_KBDLAYOUT, condition);
						cmd.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						MainForm.MainFormV.ShowErrorMsg(ex.Message);
					}
					finally
					{
						con.Close();
					}
				}
			}
		}


		/// <summary>
		/// Deletes only the NLU rows for the store and register. Errors are shown to the user, not
		/// thrown.
		/// </summary>
		public static void DeleteNluData(int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					try
					{
						string condition;

						condition = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

						cmd.CommandText = db.GetDeleteQuery(MiscM.TB_NLU, condition);
						cmd.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						MainForm.MainFormV.ShowErrorMsg(ex.Message);
					}
					finally
					{
						con.Close();
					}
				}
			}
		}


		/// <summary>
		/// Deletes only the port rows for the store and register. Errors are shown to the user, not
		/// thrown.
		/// </summary>
		public static void DeletePortData(int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					try
					{
						string condition;

						condition = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

						cmd.CommandText = db.GetDeleteQuery(MiscM.TB_PORT, condition);
						cmd.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						MainForm.MainFormV.ShowErrorMsg(ex.Message);
					}
					finally
					{
						con.Close();
					}
				}
			}
		}


		/// <summary>
		/// Deletes both program and shift key rows for the store and register, because the
		/// condition has no SHIFT filter.
		/// </summary>
		public static void DeleteKeyboardData(int _storeid, int _regid)
		{
			using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
			{
				con.Open();

				using(SQLiteCommand cmd = new SQLiteCommand(con))
				{
					try
					{
						string condition;

						condition = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

						cmd.CommandText = db.GetDeleteQuery(MiscM.TB_KBDLAYOUT, condition);
						cmd.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						MainForm.MainFormV.ShowErrorMsg(ex.Message);
					}
					finally
					{
						con.Close();
					}
				}
			}
		}


		/// <summary>
		/// Entry point for moving miscellaneous data between device and database in either
		/// direction. It also turns exceptions into user-facing messages.
		/// </summary>
		public static void PgmUpDown(CommC comm, 
									int _storeid,
									int _regid,
									ConstDefine.CommDirection _direct,
									int _dataType)
		{
			try
			{
				if (_direct == ConstDefine.CommDirection.UPLOAD)
				{
					EcrData<Miscellaneous> dataBuf = new EcrData<Miscellaneous>();

					// Data is read from the device before the database is touched. If pgmUp
					// throws, the stored rows stay as they were.
					comm.pgmUp<Miscellaneous>(dataBuf);

					// Each branch deletes and then inserts. The delete takes effect first and only
					// shows its errors, so the insert still runs. If the insert then rolls back,
					// the deleted rows are not restored. A selector outside 0 to 3 receives the
					// data but stores nothing.
					if (_dataType == MiscM.ALL_MISC)
					{
						DeleteData(_storeid, _regid);
						InsertData(dataBuf, _storeid, _regid);
					}
					else if (_dataType == MiscM.ONLY_NLU)
					{
						DeleteNluData(_storeid, _regid);
						InsertNluData(dataBuf, _storeid, _regid);
					}
					else if (_dataType == MiscM.ONLY_PORT)
					{
						DeletePortData(_storeid, _regid);
						InsertPortData(dataBuf, _storeid, _regid);
					}
					else if (_dataType == MiscM.ONLY_KBD)
					{
						DeleteKeyboardData(_storeid, _regid);
						InsertKeyboardData(dataBuf, _storeid, _regid);
					}
				}
				else
				{
					// A download always sends a single unit, built at DataUnit[0].
					EcrData<Miscellaneous> dataBuf = new EcrData<Miscellaneous>();
					Miscellaneous e_misc = new Miscellaneous();

					dataBuf.AddUnit(e_misc);

					DataTable dataTable = NluM.SelectTable(_storeid, _regid);

					// Each NLU row goes into the slot matching its position in the returned rows.
					// The row count is not limited by MAX_NLU here.
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						DataRow row = dataTable.Rows[i];
						dataBuf.DataUnit[0].SetNluCode(i, Convert.ToUInt64(row["CODE"].ToString()));
					}


					// Port IDs 0 to 2 are read one at a time. Every value defined in OptionType is
					// then copied into port slot i of the unit.
					for (int i = 0; i < MiscM.MAX_PORT; i++)
					{
						CommunicationOption   unit = GetPortOneData(_storeid, _regid, i);
						
						Array  enumArray = Enum.GetValues(typeof(CommunicationOption.OptionType));

						for (int j = 0; j < enumArray.Length; j++)
						{
							CommunicationOption.OptionType  optType = (CommunicationOption.OptionType)enumArray.GetValue(j);

							dataBuf.DataUnit[0].SetCommOption(i, optType, unit.GetCommOption(optType));
						}
					}

		
					// PGM
					dataTable = KeyboardLayoutM.SelectTable(_storeid, _regid, KeyboardLayoutM.PGM_KEY);

					// Program key rows are those selected with PGM_KEY. Each key goes into the
					// slot matching its row position and is parsed as a UInt16, so negative or
					// too-large values throw.
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						DataRow row = dataTable.Rows[i];
						dataBuf.DataUnit[0].SetProgramKey(i, Convert.ToUInt16(row["CODE"].ToString()));
					}


					// Shift PGM
					dataTable = KeyboardLayoutM.SelectTable(_storeid, _regid, KeyboardLayoutM.SHIFT_KEY);

					// Shifted key rows are selected with SHIFT_KEY and loaded the same way into
					// the shift program key list.
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						DataRow row = dataTable.Rows[i];
						dataBuf.DataUnit[0].SetShiftPgmKey(i, Convert.ToUInt16(row["CODE"].ToString()));
					}

					// The buffer is sent only after every table has loaded. Any parse or read
					// failure above stops the download before anything is sent.
					comm.pgmDown<Miscellaneous>(dataBuf);
				}
			}
			catch(TimeoutException)
			{
				// A timeout becomes an Exception carrying DescList.TIME_OUT. Because it is thrown
				// from inside a catch clause, the general catch below does not see it again.
				throw new Exception(DescList.TIME_OUT);
			}
			catch(Exception ex)
			{
				// A message of exactly "nack" is mapped to DescList.NACK. Any other exception is
				// rethrown as a plain Exception with the same message, so its original type and
				// stack trace are lost.
				if (ex.Message == "nack")
				{
					throw new Exception(DescList.NACK);
				}
				else
					throw new Exception(ex.Message);
			}
		}
	}
}
