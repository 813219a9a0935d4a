/*
 * Reads and writes register rows of the TB_ECR table in SQLite. The select methods build query
 * text and run it through the shared SQLiteDatabase singleton. The write methods open their own
 * connection from SQLiteDatabase.DbConnection and pass column values as named parameters through
 * BindData. They report errors with MainFormV.ShowErrorMsg instead of throwing, so callers get no
 * signal of failure. The delete methods turn a list position into an id through EcrInfo lookups
 * and run inside a transaction that is rolled back on error.
 */
using Common;
using Main.MainForm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Main.Setting
{
    class SetRegisterM
    {
        const string tableName = "TB_ECR";
        /// <summary>
        /// This is initialised on first use of the class and shared by the select methods and by
        /// the delete query builder.
        /// </summary>
        static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Returns the rows matching both store and register id; each number is written into the
        /// SQL as a quoted literal.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable table;

            string selectQuery = 
                "SELECT * FROM "+ tableName +" " +
                    "WHERE " +
                        "STORE_ID = '" + _storeid + "' " +
                        "  AND " +
                        "ID       = '" + _regid + "';";
            
            table = db.GetDataTable(selectQuery);

            return table;
        }

        /// <summary>
        /// Returns every register row of one store.
        /// </summary>
        public static DataTable SelectTable(int _storeid)
        {
            DataTable table;

            string query = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "';";
            table = db.GetDataTable(query);

            return table;
        }

        public static DataTable SelectTable()
        {
            DataTable table;

            string query = "SELECT * FROM " + tableName + ";";
            table = db.GetDataTable(query);

            return table;
        }

        /// <summary>
        /// Adds one row from the EcrInfo fields. ID is not in the column list, so its value comes
        /// from the table definition.
        /// </summary>
        public static void InsertData(EcrInfo _ecr)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> data = new Dictionary<string, string>();
                        data.Add("STORE_ID", _ecr.StoreId.ToString());
                        data.Add("DESC", _ecr.RegDesc);
                        data.Add("MODEL", _ecr.Model);
                        data.Add("KEYBOARD", _ecr.Keyboard);
                        data.Add("PRINTER", _ecr.Printer);
                        data.Add("VERSION", _ecr.Version);
                        data.Add("CHECKSUM", _ecr.CheckSum);
                        data.Add("COMM_TYPE", _ecr.CommType);
                        data.Add("COMM_PORT", _ecr.CommPort);
                        data.Add("BAUDRATE",_ecr.BaudRate);
                        data.Add("IPADDR", _ecr.IPAddr);
                        data.Add("MACADDR", _ecr.MacAddr);
                        data.Add("PROTOCOL_VER", _ecr.ProtoVer);
                        data.Add("SERIAL_PORT_COUNT", _ecr.SerialPortCount);

                        List<string> columns = new List<string>();
                        List<string> names = new List<string>();
                        BindData(cmd, data, columns, names);
                        // BindData fills columns and names in the same loop, so their positions
                        // stay paired whatever the dictionary's order. The 14 entries give "INSERT
                        // INTO TB_ECR ([STORE_ID], [DESC], …) VALUES (@p0, @p1, … @p13);".
                        cmd.CommandText = String.Format("INSERT INTO {0} ({1}) VALUES ({2});",
                            tableName, String.Join(", ", columns.ToArray()), String.Join(", ", names.ToArray()));
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        public static void UpdateData(EcrInfo _ecr)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> data = new Dictionary<string, string>();
                        
                        // STORE_ID is left out of the SET list because store and register id only
                        // pick the row in the WHERE clause.
                        data.Add("DESC", _ecr.RegDesc);
                        data.Add("MODEL", _ecr.Model);
                        data.Add("KEYBOARD", _ecr.Keyboard);
                        data.Add("PRINTER", _ecr.Printer);
                        // For a null Version, CheckSum or ProtoVer, the string form of
                        // DBNull.Value is bound instead of a .NET null, which avoids calling
                        // ToString on null.
                        data.Add("VERSION", _ecr.Version == null ? System.DBNull.Value.ToString() : _ecr.Version.ToString());
                        data.Add("CHECKSUM", _ecr.CheckSum == null ? System.DBNull.Value.ToString() : _ecr.CheckSum.ToString());
                        data.Add("COMM_TYPE", _ecr.CommType);
                        data.Add("COMM_PORT", _ecr.CommPort);
                        data.Add("BAUDRATE", _ecr.BaudRate);
                        data.Add("IPADDR", _ecr.IPAddr);
                        data.Add("MACADDR", _ecr.MacAddr);
                        data.Add("PROTOCOL_VER", _ecr.ProtoVer == null ? System.DBNull.Value.ToString() : _ecr.ProtoVer.ToString());
                        data.Add("SERIAL_PORT_COUNT", _ecr.SerialPortCount);

                        // The ids go straight into the condition text rather than into parameters;
                        // StoreId 3 and RegId 7 give "STORE_ID=3 AND ID=7".
                        string updateCondition = String.Format("STORE_ID={0} AND ID={1}", _ecr.StoreId, _ecr.RegId);
                        cmd.CommandText = GetUpdateCommandText(cmd, data, updateCondition);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        
        public static void RenameReg(int _storeid, int _regid, string _desc)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> data = new Dictionary<string, string>();

                        data.Add("DESC", _desc);

                        string updateCondition = String.Format("STORE_ID={0} AND ID={1}", _storeid, _regid);

                        cmd.CommandText = GetUpdateCommandText(cmd, data, updateCondition);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// _selectedIndex is a position in the array from EcrInfo.GetAllRegId for this store, not a
        /// register id. For example, ids {4, 9, 12} with index 1 delete the row with ID=9. The
        /// condition filters by ID alone. An index outside the array throws, which rolls back the
        /// transaction and shows the message.
        /// </summary>
        public static void DeleteOneData(int _storeid, int _selectedIndex)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                using (SQLiteTransaction sql_trans = conn.BeginTransaction())
                {
                    try
                    {
                        int[] regIdList = EcrInfo.GetAllRegId(_storeid);
                        String deleteCondition = String.Format("ID={0}", regIdList[_selectedIndex]);
                        cmd.CommandText = db.GetDeleteQuery(tableName, deleteCondition);
                        cmd.ExecuteNonQuery();
                        sql_trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        sql_trans.Rollback();
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        private static void BindData(SQLiteCommand cmd, Dictionary<string, string> data, List<string> columns, List<string> names)
        {
            foreach (KeyValuePair<string, string> item in data)
            {
                string name = "@p" + names.Count;
                columns.Add("[" + item.Key + "]");
                names.Add(name);
                cmd.Parameters.AddWithValue(name, item.Value);
            }
        }

        private static string GetUpdateCommandText(SQLiteCommand cmd, Dictionary<string, string> data, string updateCondition)
        {
            List<string> columns = new List<string>();
            List<string> names = new List<string>();
            BindData(cmd, data, columns, names);
            List<string> sets = new List<string>();
            for (int i = 0; i < columns.Count; i++)
            {
                sets.Add(columns[i] + " = " + names[i]);
            }
            return String.Format("UPDATE {0} SET {1} WHERE {2};", tableName, String.Join(", ", sets.ToArray()), updateCondition);
        }

        /// <summary>
        /// _selectedIndex is a position in the array from EcrInfo.GetAllStoreId, and every register
        /// row of that store is deleted. For example, store ids {1, 3} with index 1 delete all rows
        /// with STORE_ID=3. An out-of-range index rolls back and shows the error.
        /// </summary>
        public static void DeleteAllData(int _selectedIndex)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                using (SQLiteTransaction sql_trans = conn.BeginTransaction())
                {
                    try
                    {
                        int[] storeIdList = EcrInfo.GetAllStoreId();
                        String deleteCondition = String.Format("STORE_ID={0}", storeIdList[_selectedIndex]);
                        cmd.CommandText = db.GetDeleteQuery(tableName, deleteCondition);
                        cmd.ExecuteNonQuery();
                        sql_trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        sql_trans.Rollback();
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
    }
}
