/*
 * Loads, saves and transfers programmable keyboard layouts for one store and register pair, kept
 * as rows of TB_KBDLAYOUT where SHIFT separates main keys (0) from shift keys (1) and ID is the
 * key's slot. The read methods query through the shared db helper and treat the order of the
 * returned rows as slot order. InsertData replaces every row of a pair inside one transaction,
 * while UpdateKbdLayout and UpdateData only rewrite rows that already exist, matched by ID and
 * SHIFT. PgmUpDown links this storage to the terminal through CommC: an upload fetches keys and
 * replaces the local rows, and a download rebuilds a ProgramKeyBoard from the rows and sends it.
 * InsertData and PgmUpDown pass errors to the caller, while the single-statement writers show them
 * on the main form and return normally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;

using Main.Communication;
using Main;
using Main.Resources.Language;

namespace Main.Program
{
    public class KeyboardLayoutM
    {
        /// <summary>
        /// Values stored in the SHIFT column: PGM_KEY marks main program keys and SHIFT_KEY marks
        /// shift program keys, matching the 0 and 1 in the parameter docs below.
        /// </summary>
        public static int PGM_KEY = 0;
        public static int SHIFT_KEY = 1;

        private static string tableName = "TB_KBDLAYOUT";
        /// <summary>
        /// Shared helper, fetched once when the class loads, used for SELECTs and for building
        /// query text; the write methods open their own connections from
        /// SQLiteDatabase.DbConnection so that they can run statements in sequence on one
        /// connection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        #region Get Data Methods
        /// <summary>
        /// 특정 스토어, 특정 레지스터에 해당하는 데이터를 읽어옴
        /// </summary>
        /// <param name="_storeid">
        /// 스토어 식별자 번호
        /// </param>
        /// <param name="_regid">
        /// 레지스터 식별자 번호
        /// </param>
        /// <returns>
        /// 특정 스토어, 특정 레지스터에 해당하는 데이터(System.Data.DataTable)
        /// </returns>
        public static DataTable SelectTable(int _storeid, int _regid, int _shiftType)
        {
            DataTable dt;
            // There is no ORDER BY, so rows come back in whatever order SQLite returns them;
            // GetAllData and the Get* list readers use that position as the key slot.
            string selectQuery = "SELECT * FROM " + tableName +
                                  " WHERE STORE_ID = '"  + _storeid +
                                  "'   AND REG_ID   = '" + _regid +
                                  "'   AND SHIFT    = '" + _shiftType + "';";

            // A pair with nothing stored for this shift type gives an empty table, so callers just
            // loop zero times.
            dt = db.GetDataTable(selectQuery);
            return dt;
        }

        public static ProgramKeyBoard GetAllData(int _storeid, int _regid)
        {
            ProgramKeyBoard progKbd = new ProgramKeyBoard();
            // Main keys are loaded first and shift keys second; in each pass row i fills slot i
            // whatever its ID column holds.
            DataTable dt = SelectTable(_storeid, _regid, PGM_KEY);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // Convert.ToUInt16 throws if CODE is not a number in 0..65535, and the exception
                // leaves this method unhandled.
                progKbd.SetProgramKey(i, Convert.ToUInt16(row["CODE"]));
            }
            dt = SelectTable(_storeid, _regid, SHIFT_KEY);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                progKbd.SetShiftPgmKey(i, Convert.ToUInt16(row["CODE"]));
            }
            return progKbd;
        }

        /// <summary>
        /// 특정 스토어, 특정 레지스터에 해당하는 특정 ID에 일치되는 프로그램 키보드 
        /// 키값을 읽어옴
        /// </summary>
        /// <param name="_storeid">
        /// 스토어 식별자 번호
        /// </param>
        /// <param name="_regid">
        /// 레지스터 식별자 번호
        /// </param>
        /// <param name="_id">
        /// ID 번호
        /// </param>
        /// <param name="_shiftType">
        /// 쉬프트 타입(0 : 일반 프로그램 키보드, 1 : 인터페이스 프로그램 키보드)
        /// </param>
        /// <returns>
        /// 특정 스토어, 특정 레지스터에 해당하는 특정 ID에 일치되는 프로그램 키보드 키값
        /// </returns>
        public static ushort GetOneData(int _storeid, int _regid, int _id, int _shiftType)
        {
            DataTable dt;
            string selectQuery = "SELECT * FROM " + tableName +
                                  " WHERE STORE_ID = '"  + _storeid +
                                  "'   AND REG_ID   = '" + _regid +
                                  "'   AND ID       = '" + _id +
                                  "'   AND SHIFT       = '" + _shiftType + "';";

            dt = db.GetDataTable(selectQuery);
            // Rows[0] throws IndexOutOfRangeException when no row matches the four keys; when
            // several match, only the first is used.
            DataRow row = dt.Rows[0];

            // CODE is parsed from its string form, so the value works whether the column holds it
            // as an integer or as text.
            return Convert.ToUInt16(row["CODE"].ToString());
        }
        #endregion

        #region Add and Insert, Update and Delete Methods
        /// <summary>
        /// DB에 키값을 Insert, Update 하기 위해 Query문을 위한 값을 
        /// 만들어주는 메소드
        /// </summary>
        /// <param name="_storeid">
        /// 스토어 식별자 번호
        /// </param>
        /// <param name="_regid">
        /// 레지스터 식별자 번호
        /// </param>
        /// <param name="_key">
        /// 키값
        /// </param>
        /// <returns>
        /// INSERT, UPDATE Query문을 만들기 위한 Dictionary
        /// </returns>
        private static Dictionary<string, string> AddData(
                                                    SQLiteDatabase.AddType _addType,
                                                    int _storeid,
                                                    int _regid,
                                                    int _id,
                                                    int _type,
                                                    ushort _key)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Only INSERT needs the key columns, because UPDATE callers put them in the WHERE
            // clause; e.g. INSERT with store 1, register 2, id 5, type 0, key 300 gives ID=5,
            // STORE_ID=1, REG_ID=2, SHIFT=0, CODE=300, while UPDATE gives just CODE=300.
            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                data.Add("ID", _id.ToString());
                data.Add("STORE_ID", _storeid.ToString());
                data.Add("REG_ID", _regid.ToString());
                data.Add("SHIFT", _type.ToString());
            }
            data.Add("CODE", _key.ToString());

            return data;
        }

        /// <summary>
        /// 특정 스토어, 특정 레지스터에 해당하는 기존 데이터를 삭제하고 데이터를 테이블에 INSERT 해주는 메소드
        /// </summary>
        /// <param name="_dataBuf">
        /// 프로그램 키보드 키 정보를 가지고 있는 Data List
        /// </param>
        /// <param name="_storeid">
        /// 스토어 식별자 번호
        /// </param>
        /// <param name="_regid">
        /// 레지스터 식별자 번호
        /// </param>
        public static void InsertData(EcrData<ProgramKeyBoard> _dataBuf, int _storeid, int _regid)
        {
            // A dedicated connection lets the delete and all inserts share one transaction, which
            // the shared helper's calls do not join.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                using (SQLiteTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        // DB Local 데이터 삭제
                        cmd.CommandText = db.GetDeleteQuery(tableName, string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid));
                        // The delete runs first inside the transaction, so if any later insert
                        // fails the rollback also restores the old rows and the previous layout
                        // survives.
                        cmd.ExecuteNonQuery();

                        // 프로그램 키보드 키값
                        for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                        {
                            // IDs restart at 0 for every unit in DataUnit, so each row's ID is its
                            // position within that unit's ProgramKey or ShiftPgmKey list.
                            List<ushort> progKeys = _dataBuf.DataUnit[i].ProgramKey;
                            for (int j = 0; j < progKeys.Count; j++)
                            {
                                Dictionary<string, string> data = AddData(SQLiteDatabase.AddType.INSERT,
                                                                          _storeid,
                                                                          _regid,
                                                                          j,
                                                                          PGM_KEY,
                                                                          progKeys[j]);
                                cmd.CommandText = db.GetInsertQuery(tableName, data);
                                cmd.ExecuteNonQuery();
                            }

                            // 인터페이스 프로그램 키보드 키값
                            List<ushort> shiftProgKeys = _dataBuf.DataUnit[i].ShiftPgmKey;
                            for (int j = 0; j < shiftProgKeys.Count; j++)
                            {
                                Dictionary<string, string> data_shift = AddData(SQLiteDatabase.AddType.INSERT,
                                                                                _storeid,
                                                                                _regid,
                                                                                j,
                                                                                SHIFT_KEY,
                                                                                shiftProgKeys[j]);
                                cmd.CommandText = db.GetInsertQuery(tableName, data_shift);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Commit happens only after every insert succeeds; the catch rolls back
                        // and rethrows so PgmUpDown can report the failure.
                        trans.Commit();
                    }
                    catch
                    {
                        trans.Rollback();
                        throw;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

		/// <summary>
		/// Rewrites existing rows only: an UPDATE that matches no row changes nothing and raises no
		/// error. There is no transaction, so if one statement throws, the updates already run stay
		/// applied; the message is then shown on the main form and the method returns normally.
		/// </summary>
		public static void UpdateKbdLayout(List<string> _desc, List<string> _font, List<string> _fontColor,
                                            List<string> _backColor, List<string> _textAlign,
                                            int _storeid, int _regid, ProgramKeyBoard _kbd) 
        {
			using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection)) {
				conn.Open();
				using (SQLiteCommand cmd = new SQLiteCommand(conn)) 
                {
					try 
                    {
                        // The shift pass always covers slots 0 to 89, so _kbd.ShiftPgmKey needs at
                        // least 90 entries or the index exception ends the method through the
                        // catch below.
                        for (int i = 0; i < 90; i++)
                        {
							Dictionary<string, string> data = new Dictionary<string, string>();
							data.Add("CODE", _kbd.ShiftPgmKey[i].ToString());
							// Shift-key descriptions are not taken from the caller's lists; each
							// one is looked up from the key code through FunctionKeyM for this
							// store and register.
							data.Add("DESC", FunctionKeyM.GetFunctionKeyDesc(_storeid, _regid, _kbd.ShiftPgmKey[i]));
							// The literal 1 here is the SHIFT_KEY value.
							string where = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2} AND SHIFT={3}", _storeid, _regid, i, 1);
							cmd.CommandText = db.GetUpdateQuery(tableName, data, where);
							cmd.ExecuteNonQuery();
						}

						// _font.Count sets how many main-key rows are written, so _desc,
						// _fontColor, _backColor, _textAlign and _kbd.ProgramKey must each be at
						// least that long; e.g. three fonts update IDs 0, 1 and 2 with SHIFT 0.
						for (int i = 0; i < _font.Count; i++)
						{
							Dictionary<string, string> data = new Dictionary<string, string>();
							data.Add("CODE", _kbd.ProgramKey[i].ToString());
							data.Add("DESC", _desc[i]);
							data.Add("FONT", _font[i]);
							data.Add("FONT_COLOR", _fontColor[i]);
							data.Add("BACK_COLOR", _backColor[i]);
							data.Add("TEXT_ALIGN", _textAlign[i]);
							string where = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2} AND SHIFT={3}", _storeid, _regid, i , 0);
							cmd.CommandText = db.GetUpdateQuery(tableName, data, where);
							cmd.ExecuteNonQuery();
						}
					}
					catch(Exception ex) {
						// Errors are only displayed and not rethrown, so callers cannot tell
						// whether all rows were written.
						MainForm.MainFormV.ShowErrorMsg(ex.Message);
					}
					finally 
                    {
						conn.Close();
					}
				}
			}
		}

        /// <summary>
        /// Items come in row order, the same order GetAllData uses for key slots, so description i
        /// goes with key i for the chosen shift type.
        /// </summary>
        public static List<string> GetDesc(int _storeid, int _regid, int _shiftType)
        {
            List<string> data = new List<string>();
            DataTable dt = SelectTable(_storeid, _regid, _shiftType);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                data.Add(row["Desc"].ToString());
            }
            return data;
        }

        /// <summary>
        /// Fixed to SHIFT 0 because font and the other style columns are written only to main-key
        /// rows by UpdateKbdLayout; GetFontColor, GetBackColor and GetTextAlign follow the same
        /// pattern.
        /// </summary>
        public static List<string> GetFont(int _storeid, int _regid)
        {
            List<string> data = new List<string>();
            DataTable dt = SelectTable(_storeid, _regid, 0);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                data.Add(row["FONT"].ToString());
            }
            return data;
        }

        public static List<string> GetFontColor(int _storeid, int _regid)
        {
            List<string> data = new List<string>();
            DataTable dt = SelectTable(_storeid, _regid, 0);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                data.Add(row["FONT_COLOR"].ToString());
            }
            return data;
        }

        public static List<string> GetBackColor(int _storeid, int _regid)
        {
            List<string> data = new List<string>();
            DataTable dt = SelectTable(_storeid, _regid, 0);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                data.Add(row["BACK_COLOR"].ToString());
            }
            return data;
        }

        public static List<string> GetTextAlign(int _storeid, int _regid)
        {
            List<string> data = new List<string>();
            DataTable dt = SelectTable(_storeid, _regid, 0);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                data.Add(row["TEXT_ALIGN"].ToString());
            }
            return data;
        }

        /// <summary>
        /// 특정 스토어, 특정 레지스터에 해당하는 데이터를 UPDATE 하는 메소드
        /// </summary>
        /// <param name="_storeid">
        /// 스토어 식별자 번호
        /// </param>
        /// <param name="_regid">
        /// 레지스터 식별자 번호
        /// </param>
        /// <param name="_id">
        /// ID 번호
        /// </param>
        /// <param name="_type">
        /// 쉬프트 타입(0 : 일반 프로그램 키보드, 1 : 인터페이스 프로그램 키보드)
        /// </param>
        /// <param name="_key">
        /// 프로그램 키보드 키값
        /// </param>
        public static void UpdateData(int _storeid, int _regid, int _id, int _type, ushort _key)
        {
            // Only CODE is changed; the row is found by all four key columns, and if none exists
            // the update silently affects nothing.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string>  data = AddData(SQLiteDatabase.AddType.UPDATE,
                                                                   _storeid,
                                                                   _regid,
                                                                   _id,
                                                                   _type,
                                                                   _key);
                        string where = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2} AND SHIFT={3}", _storeid, _regid, _id, _type);
                        cmd.CommandText = db.GetUpdateQuery(tableName, data, where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex) {
                        // A failure is shown on the main form and swallowed, unlike InsertData,
                        // which rethrows.
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 특정 스토어, 특정 레지스터에 해당하는 데이터를 삭제하는 메소드
        /// </summary>
        /// <param name="_storeid">
        /// 스토어 식별자 번호
        /// </param>
        /// <param name="_regid">
        /// 레지스터 식별자 번호
        /// </param>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // The filter has no SHIFT condition, so both main and shift rows of the
                        // pair are removed.
                        string where = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex) {
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                // UPLOAD moves keys from the terminal into the local table; any other direction
                // sends the locally stored layout to the terminal.
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    // 단말기로부터 프로그램 키보드 정보 가져오기
                    EcrData<ProgramKeyBoard> dataBuf = new EcrData<ProgramKeyBoard>();
                    // pgmUp fills dataBuf from the terminal before InsertData replaces the stored
                    // rows with its units.
                    comm.pgmUp(dataBuf);
                    // DB Local 데이터 삭제 및 단말기로부터 가져온 데이터 Insert (하나의 트랜잭션)
                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<ProgramKeyBoard> dataBuf = new EcrData<ProgramKeyBoard>();
                    // The row count only sets how many slots to fill; each key is then read again
                    // by ID through GetOneData, so stored IDs must run 0..count-1 without gaps or
                    // GetOneData throws for the missing ID.
                    DataTable dt = SelectTable(_storeid, _regid, 0);
                    ProgramKeyBoard kbd = new ProgramKeyBoard();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        kbd.SetProgramKey(i, GetOneData(_storeid, _regid, i, PGM_KEY));
                    }
                    dt = SelectTable(_storeid, _regid, 1);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        kbd.SetShiftPgmKey(i, GetOneData(_storeid, _regid, i, SHIFT_KEY));
                    }
                    // The whole layout goes to the terminal as a single unit holding both the main
                    // and the shift keys.
                    dataBuf.AddUnit(kbd);
                    comm.pgmDown(dataBuf);
                }
            }
			catch(System.TimeoutException) {
				// A timeout is turned into an exception carrying the localized timeout text, so
				// callers can show it directly.
				throw new Exception(DescList.TIME_OUT);
			}
            catch (Exception ex)
            {
                // A "nack" message becomes the localized NACK text; any other exception is
                // rethrown as a plain Exception with only its message, so its original type and
                // stack trace do not reach the caller.
                if (ex.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }
        #endregion
    }
}
