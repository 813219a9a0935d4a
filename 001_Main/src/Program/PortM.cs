/*
 * Keeps serial port and device settings per store and register in TB_PORT and converts between its
 * rows and CommunicationOption objects. The PortColumns enum fixes the column positions the code
 * relies on. Readers start at the BAUDRATE position and read thirteen setting columns by index,
 * and AddData walks the same positions to pick column names from the table schema. Bulk insert
 * runs in a transaction; update and delete run as single statements and show errors instead of
 * throwing. PgmUpDown either replaces the stored rows with settings uploaded from the device or
 * sends the stored rows back down.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Common;
using Main;
using Main.MainForm;
using Main.Resources.Language;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;

namespace Main.Program
{
    public class PortM
    {
        private static string tableName = "TB_PORT";
        /// <summary>
        /// Shared helper used for reads and for building query text. Writes open their own
        /// connections.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        /// <summary>
        /// Column positions in TB_PORT. The numeric values index DataRow cells and
        /// DataTable.Columns, so this order must match the table's physical column order: ID is 0,
        /// BAUDRATE is 3, PRINT_LINE_ON_HARD_CHECK is 15. Inserting a member shifts every index
        /// after it.
        /// </summary>
        public enum PortColumns
        {
            ID,
            STORE_ID,
            REG_ID,
            BAUDRATE,
            PARITY,
            DATABITS,
            STOPBIT,
            DEVICE,
            PRT_TYPE,
            DSP_TYPE,
            SCALE_TYPE,
            KP_INIT_FEEDLINE,
            KP_END_FEEDLINE,
            INIT_FEEDLINE_SLIP,
            EFT,
            PRINT_LINE_ON_HARD_CHECK
        };

        // 전체 테이블 조회 
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable result;
            string sql = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "'"
                                        + "   AND REG_ID   = '" + _regid + "';";
            // Rows come back in no declared order, since there is no ORDER BY.
            result = db.GetDataTable(sql);
            return result;

        }
        // 자료 모두 읽어 오기
        // 전체 테이블 조회 
        public static EcrData<CommunicationOption> GetAllData(int _storeid, int _regid)
        {
            // Makes one CommunicationOption per row of the store and register, in query order. An
            // empty table gives an empty buffer.
            EcrData<CommunicationOption> result = new EcrData<CommunicationOption>();
            CommunicationOption unit;
            DataTable dt = SelectTable(_storeid, _regid);
            int idx;
            foreach (DataRow row in dt.Rows)
            {
                unit = new CommunicationOption();
                // idx starts at 3 and each read moves it one column right, so the thirteen calls
                // take columns 3 to 15 in enum order. The option types must therefore be listed in
                // the same order as the columns.
                idx = Convert.ToInt16(PortM.PortColumns.BAUDRATE);
                // Each cell goes through ToString and then Convert.ToInt16. A null cell gives
                // empty text, which throws, and so does a value outside -32768 to 32767.
                unit.SetCommOption(CommunicationOption.OptionType.BaudRate, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.Parity, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.DataBit, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.StopBit, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.Device, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.PrtType, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.DspType, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.ScaleType, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.Eft, Convert.ToInt16(row[idx++].ToString()));
                unit.SetCommOption(CommunicationOption.OptionType.PrintLineOnHardCheckError, Convert.ToInt16(row[idx++].ToString()));
                result.AddUnit(unit);
            }
            return result;
        }

        // 자료 읽어오기
        public static CommunicationOption GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable dt;
            CommunicationOption unit = new CommunicationOption();
            string sql = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "'"
                                        + "   AND REG_ID   = '" + _regid + "'"
                                        + "   AND ID       = '" + _id + "';";
            // Selects by store, register and ID, with the values quoted as text in the WHERE
            // clause.
            dt = db.GetDataTable(sql);

            // Throws if no row has this ID; if several match, only the first is used.
            DataRow row = dt.Rows[0];
            // Same column walk as GetAllData, columns 3 to 15.
            int idx = Convert.ToInt16(PortM.PortColumns.BAUDRATE);
            unit.SetCommOption(CommunicationOption.OptionType.BaudRate, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.Parity, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.DataBit, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.StopBit, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.Device, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.PrtType, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.DspType, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.ScaleType, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.Eft, Convert.ToInt16(row[idx++].ToString()));
            unit.SetCommOption(CommunicationOption.OptionType.PrintLineOnHardCheckError, Convert.ToInt16(row[idx++].ToString()));

            return unit;

        }

        // 자료 추가 
        static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType,
                                                  CommunicationOption _unit, 
                                                  int _storeid,
                                                  int _regid,
                                                  int _id)
        {
            // Builds column-name and value pairs, taking the names from the live table's Columns
            // at the PortColumns positions, so the keys follow the schema rather than the enum
            // text. The table is queried here only for its Columns.
            Dictionary<string, string> data = new Dictionary<string, string>();
            DataTable dt = SelectTable(_storeid, _regid);
            int idx;

            /* ID, STORE_ID, REG_ID, device, pr_type, baudrate, .... 으로 COLUMN 구성 */            
            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                // For INSERT, idx runs 0, 1, 2 over ID, STORE_ID and REG_ID and then continues at
                // 3 into the settings.
                idx = Convert.ToInt16(PortM.PortColumns.ID);  
                data.Add(dt.Columns[idx++].ColumnName, _id.ToString());
                data.Add(dt.Columns[idx++].ColumnName, _storeid.ToString());
                data.Add(dt.Columns[idx++].ColumnName, _regid.ToString());
            }
            else
            {
                // For UPDATE, idx starts at 3, so the key columns stay out of the SET list and the
                // row is found through the WHERE clause.
                idx = Convert.ToInt16(PortM.PortColumns.BAUDRATE); 
            }

            // Values are written in the same order GetAllData reads them, so the option at column
            // 3 is BaudRate and the one at column 15 is PrintLineOnHardCheckError.
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.BaudRate).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.Parity).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.DataBit).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.StopBit).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.Device).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.PrtType).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.DspType).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.ScaleType).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.KP_INITIAL_FEEDING_LINE).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.KP_ENDING_FEEDING_LINE).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.INITIAL_FEEDING_LINE_ON_SLIP).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.Eft).ToString());
            data.Add(dt.Columns[idx++].ColumnName, _unit.GetCommOption(CommunicationOption.OptionType.PrintLineOnHardCheckError).ToString());
            return data;
        }

        // 자료 추가 
        public static void InsertData(EcrData<Common.EcrData.Program.CommunicationOption> _dataBuf, int _storeid, int _regid)
        {
            // Inserts every buffer unit in one transaction, each with ID equal to its buffer
            // position. A failure rolls all of them back and rethrows to the caller.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    using (SQLiteTransaction trans = con.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                // Passing i as the ID gives IDs 0 to Count - 1, which PgmUpDown's
                                // download relies on.
                                Dictionary<string, string> dic = AddData(SQLiteDatabase.AddType.INSERT, _dataBuf.DataUnit[i], _storeid, _regid, i);
                                sql_cmd.CommandText = db.GetInsertQuery(tableName, dic);

                                sql_cmd.ExecuteNonQuery();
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

        // 자료 수정.
        public static void UpdateData(CommunicationOption _unit, int _storeid, int _regid, int _id)
        {
            // Rewrites the thirteen setting columns of one row found by store, register and ID. A
            // failure is shown, not thrown, and there is no explicit transaction.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    try
                    {
                        Dictionary<string, string> dic = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);
                        string where = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        sql_cmd.CommandText = db.GetUpdateQuery(tableName, dic, where);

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
            // Removes every port row of the store and register. Errors are only shown, so callers
            // continue as if the delete succeeded.
            using (SQLiteConnection con = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                con.Open();
                using (SQLiteCommand sql_cmd = new SQLiteCommand(con))
                {
                    try
                    {
                        string where = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

                        sql_cmd.CommandText = db.GetDeleteQuery(tableName, where);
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

        // 통신 프로그램 up/down
        public static void PgmUpDown(Communication.CommC comm,
                                     int _storeid, 
                                     int _regid,  
                                     ConstDefine.CommDirection _direct)
        {
            try
            {
                // Upload fills an empty buffer from the device, then deletes and reinserts, so the
                // table ends up holding exactly the uploaded settings.
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<CommunicationOption> dataBuf = new EcrData<CommunicationOption>();
                    comm.pgmUp(dataBuf);
                    DeleteData(_storeid, _regid);
                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<CommunicationOption> dataBuf = new EcrData<CommunicationOption>();
                    // Download reads rows by ID 0 up to row count - 1, matching the IDs InsertData
                    // assigns. A gap in the IDs makes GetOneData throw, and that reaches the
                    // caller as a plain Exception.
                    DataTable dt = SelectTable(_storeid, _regid);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        CommunicationOption unit = GetOneData(_storeid, _regid, i);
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
