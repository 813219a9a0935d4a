/*
 * Stores memory-allocation settings for one store and register in the TB_MEMALLOC SQLite table and
 * refreshes them from a device. PgmUpDown, in upload mode, reads the units through CommC, then
 * calls DeleteData and InsertData in that order so the table ends up with the newly read rows for
 * that store and register. InsertData turns each unit into a map from column name to text with
 * AddData, which takes its column names from SelectTable. GetData reads one unit back by column
 * position. Reads go through the shared db object, while writes open their own connection.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Common;
using Common.EcrData;
using Common.EcrData.Program;
using Common.Define;
using Main.MainForm;
using Main.Communication;

namespace Main.Program
{
    public class MemoryAllocationM
    {
        /// <summary>
        /// Every query in this class targets this one table, and AddData and GetData both depend on
        /// its column order.
        /// </summary>
        private static string tableName = "TB_MEMALLOC";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Returns every row whose STORE_ID and REG_ID match, with both values written into the
        /// query as quoted text; an empty table means nothing is stored for that pair.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable _dataBuf;
            string _query = "SELECT * FROM " + tableName +
                " WHERE STORE_ID = " + "'" + _storeid + "'" +
                "   AND REG_ID   = " + "'" + _regid + "'" + ";";

            _dataBuf = db.GetDataTable(_query);

            return _dataBuf;
        }

        /// <summary>
        /// Builds a MemoryAllocation from the matching rows by column position rather than by name.
        /// With no matching row, the freshly constructed unit is returned unchanged.
        /// </summary>
        public static MemoryAllocation GetData(int _storeid, int _regid)
        {
            DataTable _dataBuf;
            MemoryAllocation _unit = new MemoryAllocation();

            string _query = "SELECT * FROM " + tableName +
                " WHERE STORE_ID = " + "'" + _storeid + "'" +
                "   AND REG_ID   = " + "'" + _regid + "'" + ";";

            _dataBuf = db.GetDataTable(_query);

            // Index 3 skips the first three columns, which AddData fills with the row id, store id
            // and register id, so the eleven reads below must follow the order AddData writes.
            int _index = 3;
            foreach (DataRow _row in _dataBuf.Rows)
            {
                // Each value goes through its text form into Convert.ToUInt32, so a negative or
                // non-numeric value in the table throws here.
                _unit.PLUNum = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.ClerkNum = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.GroupNum = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.PriceLevel = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.MixAndMatchNum = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.EjLine = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.CheckNum = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.CheckLine = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.CheckType = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.TotalMemory = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
                _unit.UsedMemory = Convert.ToUInt32(_row[_dataBuf.Columns[_index++].ColumnName].ToString());
            }

            return _unit;
        }

        /// <summary>
        /// Maps column names to the text of each value for an insert. The names come from a
        /// SelectTable call that is used only for its columns. For any add type other than INSERT,
        /// the dictionary comes back empty.
        /// </summary>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, MemoryAllocation _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            DataTable dt = SelectTable(_storeid, _regid);
            int col = 0;

            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                // Columns 0 to 13 are filled in order: row id, store id, register id, then the
                // eleven unit fields. For the third unit in a list, the id column gets 2, because
                // InsertData passes the list position.
                dic.Add(dt.Columns[col++].ColumnName, _id.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _storeid.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _regid.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.PLUNum.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.ClerkNum.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.GroupNum.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.PriceLevel.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.MixAndMatchNum.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.EjLine.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.CheckNum.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.CheckLine.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.CheckType.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.TotalMemory.ToString());
                dic.Add(dt.Columns[col++].ColumnName, _unit.UsedMemory.ToString());
            }

            return dic;
        }

        /// <summary>
        /// Writes every unit of the buffer as one row, all inside a single transaction.
        /// </summary>
        public static void InsertData(EcrData<MemoryAllocation> _dataBuf, int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // The loop position i becomes the row id, so ids run 0, 1, 2 and so on
                            // for each store and register.
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                var dic = AddData(SQLiteDatabase.AddType.INSERT, _dataBuf.DataUnit[i], _storeid, _regid, i);
                                cmd.CommandText = db.GetInsertQuery(tableName, dic);
                                cmd.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        catch
                        {
                            // A failing insert rolls back every row written so far and rethrows,
                            // so either the whole buffer is stored or none of it is.
                            tran.Rollback();
                            throw;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes all rows for the store and register. Errors are shown to the user and not
        /// rethrown, so a caller such as PgmUpDown goes on to its insert even when the delete
        /// failed.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        string _where = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, _where);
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
        /// Only the UPLOAD direction does work here; any other direction returns without touching
        /// the device or the table.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<MemoryAllocation> dataBuf = new EcrData<MemoryAllocation>();
                    // The device data is read before the delete, so a failed read leaves the
                    // stored rows in place.
                    comm.pgmUp<MemoryAllocation>(dataBuf);

                    DeleteData(_storeid, _regid);
                    InsertData(dataBuf, _storeid, _regid);
                }
            }
            catch (TimeoutException)
            {
                // Errors are rethrown as plain exceptions with user-facing text. A timeout becomes
                // the localized time-out message, a message of exactly "nack" becomes the
                // localized NACK text, and any other error keeps its message but loses its
                // original type.
                throw new Exception(Resources.Language.DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                if (e.Message == "nack")
                {
                    throw new Exception(Resources.Language.DescList.NACK);
                }
                else
                {
                    throw new Exception(e.Message);
                }
            }
        }
    }
}
