/*
 * Stores macros for one store and register in SQLite: TB_MACRO holds one description row per macro
 * ID, and TB_MACRO_KEY holds the ordered relative codes of each macro, linked by MACRO_ID. Readers
 * build query text from the store, register and macro IDs and return DataTables or a Macro filled
 * from both tables. Each writer opens its own connection; the bulk insert and the single-macro key
 * insert run inside a transaction, while update and delete do not. PgmUpDown uses the
 * communication object to copy device data into the tables on upload, or to rebuild a buffer from
 * the tables and send it on download.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Common;
using Main;
using Main.MainForm;
using Main.Resources.Language;
using Common.EcrData;
using Common.EcrData.Program;
using Common.Define;

namespace Main.Program
{
    public class MacroM
    {
        private static string macroTableName = "TB_MACRO";
        private static string macroKeyTableName = "TB_MACRO_KEY";
        /// <summary>
        /// Shared helper used for reads and for building INSERT, UPDATE and DELETE text. Writes run
        /// on separate connections opened from SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        // 전체 테이블 조회 
        public static DataTable SelectMacroTable(int _storeid, int _regid)
        {
            DataTable result;
            // No ORDER BY is given, so callers get the rows in whatever order SQLite returns them.
            string sql = "SELECT * FROM " + macroTableName + " WHERE STORE_ID = '" + _storeid + "'"
                                                           + "   AND REG_ID   = '" + _regid + "';";
            result = db.GetDataTable(sql);
            return result;

        }

        // 전체 테이블 조회 
        public static DataTable SelectMacroKeyTable(int _storeid, int _regid, int _macroid)
        {
            DataTable result;
            // Key rows of one macro. GetData and PgmUpDown rely on this row order as the order of
            // the macro's codes.
            string sql = "SELECT * FROM " + macroKeyTableName + " WHERE STORE_ID = '" + _storeid + "'"
                                                              + "   AND REG_ID   = '" + _regid + "'"
                                                              + "   AND MACRO_ID   = '" + _macroid + "';";
            result = db.GetDataTable(sql);
            return result;

        }

        /// <summary>
        /// Pairs each key row of one macro with its function key through REL_CODE = CODE, giving
        /// ID, the function's DESC and REL_CODE. The WHERE clause tests FUNC.STORE_ID and
        /// FUNC.REG_ID, which are null for unmatched rows, so key rows whose code has no function
        /// key in the same store and register are left out.
        /// </summary>
        public static DataTable SelectList(int _storeid, int _regid, int _macroid)
        {
            DataTable result;
            string sql = "SELECT MACROKEY.ID, FUNC.DESC, MACROKEY.REL_CODE " 
                       + "FROM " + macroKeyTableName + " AS MACROKEY "
                       + "LEFT JOIN TB_FUNCKEY AS FUNC "
                       + "ON MACROKEY.REL_CODE = FUNC.CODE "
                       + "WHERE MACROKEY.MACRO_ID = '" + _macroid 
                       + "' AND MACROKEY.STORE_ID = '" + _storeid 
                       + "' AND MACROKEY.STORE_ID = FUNC.STORE_ID  AND MACROKEY.REG_ID = '" + _regid + "' AND MACROKEY.REG_ID = FUNC.REG_ID;";

            result = db.GetDataTable(sql);
            return result;

        }

        /// <summary>
        /// Returns the position of the first key row whose REL_CODE text is "0". Example: codes 12,
        /// 7, 0, 0 give 2. With no rows, or no such code, the result stays 0, the same value as a
        /// match on the first row.
        /// </summary>
        public static int GetMacroKeyIndex(int _storeid, int _regid, int _macroid)
        {
            int result = 0;
            DataTable dt = SelectMacroKeyTable(_storeid, _regid, _macroid);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                if (row["REL_CODE"].ToString() == "0")
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        // 자료 읽어오기
        public static Macro GetData(int _storeid, 
                                    int _regid,
                                    int _macroid)
        {
            DataTable dt;
            Macro unit = new Macro();
            // Reads the description from TB_MACRO and the codes from TB_MACRO_KEY. The two reads
            // are separate queries, not one join.
            string sql = "SELECT * FROM " + macroTableName + " WHERE STORE_ID = '" + _storeid + "'"
                                         + "   AND REG_ID   = '" + _regid + "'"
                                         + "   AND ID       = '" + _macroid + "';";
            dt = db.GetDataTable(sql);

            // If several rows match, the last DESC wins. If none match, Description keeps the
            // value new Macro() gave it.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                unit.Description = row["DESC"].ToString();
            }

            dt = SelectMacroKeyTable(_storeid, _regid, _macroid);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                // Codes are appended in query order. Convert.ToUInt16 throws on a null cell, on
                // non-numeric text, or on a value outside 0 to 65535.
                unit.RelCode.Add(Convert.ToUInt16(row["REL_CODE"]));
            }

            return unit;
        }

        // 자료 추가 
        static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType,
                                                  Macro _unit,
                                                  int _storeid,
                                                  int _regid,
                                                  int _id)
        {
            // Builds column-to-value pairs for the query builders. The key columns are added only
            // for INSERT, because an update finds its row through the WHERE clause instead.
            Dictionary<string, string> data = new Dictionary<string, string>();
            
            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                data.Add("ID", _id.ToString());
                data.Add("STORE_ID", _storeid.ToString());
                data.Add("REG_ID", _regid.ToString());
            }

            // Single quotes are doubled so the text stays inside a quoted SQL literal when the
            // query is built by concatenation.
            data.Add("DESC", _unit.Description.ToString().Replace("'", "''"));

            return data;
        }

        // 자료 추가 
        public static void InsertData(EcrData<Common.EcrData.Program.Macro> _dataBuf, int _storeid, int _regid)
        {
            // Writes the whole buffer in one transaction on a new connection. If any statement
            // fails, every row already inserted is rolled back and the exception goes on to the
            // caller.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    using (SQLiteTransaction trans = con.BeginTransaction())
                    {
                        try
                        {
                            // Macro insert
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dic = new Dictionary<string, string>();
                                // Macro IDs are the buffer positions 0, 1, 2 and so on.
                                // PgmUpDown's download reads macros back by these same numbers.
                                dic.Add("ID", i.ToString());
                                dic.Add("STORE_ID", _storeid.ToString());
                                dic.Add("REG_ID", _regid.ToString());
                                dic.Add("DESC", _dataBuf.DataUnit[i].Description.ToString().Replace("'", "''"));
                                
                                // One command object serves every statement; only its CommandText
                                // changes.
                                sql_cmd.CommandText = db.GetInsertQuery(macroTableName, dic);
                                
                                sql_cmd.ExecuteNonQuery();

                                // macroKey Insert
                                for (int j = 0; j < _dataBuf.DataUnit[i].RelCode.Count - 1; j++)
                                {
                                    Dictionary<string, string> dic_macroKey = new Dictionary<string, string>();
                                    // Key IDs count from 0 within each macro, and ABS_CODE is
                                    // always written as 0.
                                    dic_macroKey.Add("ID", j.ToString());
                                    dic_macroKey.Add("STORE_ID", _storeid.ToString());
                                    dic_macroKey.Add("REG_ID", _regid.ToString());
                                    dic_macroKey.Add("MACRO_ID", i.ToString());
                                    dic_macroKey.Add("ABS_CODE", "0");
                                    dic_macroKey.Add("REL_CODE", _dataBuf.DataUnit[i].RelCode[j].ToString());

                                    sql_cmd.CommandText = db.GetInsertQuery(macroKeyTableName, dic_macroKey);

                                    sql_cmd.ExecuteNonQuery();
                                }
                            }
                            // Commits only after every macro and key row has been written.
                            trans.Commit();
                        }
                        catch
                        {
                            trans.Rollback();
                            throw;
                        }
                        finally
                        {
                            // Runs on success and on rethrow alike; the using blocks then dispose
                            // the transaction, command and connection.
                            con.Close();
                        }
                    }
                }
            }
        }

        // 한개의 매크로 자료 추가 
        public static void InsertOneData(Macro _unit, int _storeid, int _regid, int _macroid)
        {
            // Adds key rows for one macro ID, IDs 0 to RelCode.Count - 1, and does not touch
            // TB_MACRO. Existing key rows of that MACRO_ID are not removed here; DeleteOneData
            // does that.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    using (SQLiteTransaction trans = con.BeginTransaction())
                    {
                        try
                        {
                            // macroKey Insert
                            for (int j = 0; j < _unit.RelCode.Count; j++)
                            {
                                Dictionary<string, string> dic_macroKey = new Dictionary<string, string>();
                                dic_macroKey.Add("ID", j.ToString());
                                dic_macroKey.Add("STORE_ID", _storeid.ToString());
                                dic_macroKey.Add("REG_ID", _regid.ToString());
                                dic_macroKey.Add("MACRO_ID", _macroid.ToString());
                                dic_macroKey.Add("ABS_CODE", "0");
                                dic_macroKey.Add("REL_CODE", _unit.RelCode[j].ToString());

                                sql_cmd.CommandText = db.GetInsertQuery(macroKeyTableName, dic_macroKey);

                                sql_cmd.ExecuteNonQuery();
                            }
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            trans.Rollback();
                            MainFormV.ShowErrorMsg(ex.Message);
                        }
                        finally
                        {
                            con.Close();
                        }
                    }
                }
            }
        }

        // 자료 수정.
        public static void UpdateData(Macro _unit, int _storeid, int _regid, int _id)
        {
            // Changes only the DESC column of one TB_MACRO row and leaves its keys alone. It runs
            // as a single statement with no explicit transaction, and errors are shown rather than
            // thrown.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    try
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("DESC", _unit.Description.ToString().Replace("'", "''"));
                        string where = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        sql_cmd.CommandText = db.GetUpdateQuery(macroTableName, dic, where);
                        sql_cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }



        // 자료 삭제
        public static void DeleteData(int _storeid, int _regid)
        {
            // Removes every macro and every macro key of the store and register. The two deletes
            // are separate statements with no transaction, so if the second fails the macro rows
            // are already gone. The error is only shown.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    try
                    {
                        // macro table 삭제
                        string where = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

                        sql_cmd.CommandText = db.GetDeleteQuery(macroTableName, where);
                        sql_cmd.ExecuteNonQuery();

                        // macro key table 삭제
                        where = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

                        sql_cmd.CommandText = db.GetDeleteQuery(macroKeyTableName, where);
                        sql_cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }

        // 자료 삭제
        public static void DeleteOneData(int _storeid, int _regid, int _macroid)
        {
            // Deletes only the key rows of one macro. Its TB_MACRO row with the description stays.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    try
                    {
                        // macro key table 삭제
                        string where = string.Format("STORE_ID={0} AND REG_ID={1} AND MACRO_ID={2}", _storeid, _regid, _macroid);

                        sql_cmd.CommandText = db.GetDeleteQuery(macroKeyTableName, where);
                        sql_cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
        }


        // id 순으로 정렬
        public static void OrderById()
        {
            string sql = "SELECT * FROM " + macroTableName + " ORDER BY ID;";
            DataTable dt = db.GetDataTable(sql);
        }

        // 통신 프로그램 up/down
        public static void PgmUpDown(Communication.CommC comm,
                                     int _storeid, 
                                     int _regid,  
                                     ConstDefine.CommDirection _direct)
        {
            try
            {
                // Upload fills an empty buffer from the device, deletes the local rows, then
                // inserts the buffer, so the tables hold exactly what was uploaded. DeleteData
                // only shows its errors, so InsertData still runs after a failed delete.
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<Common.EcrData.Program.Macro> dataBuf = new EcrData<Common.EcrData.Program.Macro>();
                    comm.pgmUp(dataBuf);
                    DeleteData(_storeid, _regid);
                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<Common.EcrData.Program.Macro> dataBuf = new EcrData<Common.EcrData.Program.Macro>();
                    // Download reads macros by ID 0 up to row count - 1. This matches the
                    // contiguous IDs InsertData assigns.
                    DataTable dt = SelectMacroTable(_storeid, _regid);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Common.EcrData.Program.Macro unit = GetData(_storeid, _regid, i);
                        
                        DataTable dtMacro = SelectMacroKeyTable(_storeid, _regid, i);
                        for (int j = 0; j < dtMacro.Rows.Count; j++)
                        {
                            DataRow row = dtMacro.Rows[j];
                            // Each key row is stored at its position j in query order.
                            unit.SetRelCode(j, Convert.ToUInt16(row["REL_CODE"]));
                        }

                        dataBuf.AddUnit(unit);
                    }
                    comm.pgmDown(dataBuf);
                }
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                if (ex.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                throw new Exception(ex.Message);
            }
        }


    }
}
