/*
 * Stores NLU entries for one store and register in the SQLite table TB_NLU, each entry being a PLU
 * code at a zero-based ID, and syncs them with a communication channel. Columns are reached by
 * position: NluColumns gives each column's index in the SELECT * result, and column names are
 * taken from that DataTable. Because of that, the table's column order must stay ID, STORE_ID,
 * REG_ID, CODE. SelectList joins each entry to TB_PLU to show its description. Upload replaces all
 * rows, while download reads IDs 0 to count-1, the numbering InsertData writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;

using Common;
using Common.EcrData;

using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;
using Common.EcrData.Program;
using Common.Define;

namespace Main.Program
{
    public class NluM
    {
        private static string tableName = "TB_NLU";
        /// <summary>
        /// Runs the SELECT queries and builds the insert, update and delete text. The write methods
        /// execute that text on their own connections.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        // Columns
        public enum NluColumns
        {
            /// <summary>
            /// Zero-based positions of the TB_NLU columns in a SELECT * result. AddData and both
            /// readers index tb.Columns with these values, so they must match the table's real
            /// column order.
            /// </summary>
            ID = 0,
            STORE_ID,
            REG_ID,
            CODE,
        };

        /// <summary>
        /// Returns all rows for the store and register. Besides feeding GetAllData and the row
        /// count in PgmUpDown, AddData uses its Columns to get the real column names.
        /// </summary>
        public static System.Data.DataTable SelectTable(int _storeid, int _regid)
        { 
            DataTable tb;

            string rsQuery = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "' " +
                                                        "  AND REG_ID   = '" + _regid + "';";
            tb = db.GetDataTable(rsQuery);
            return tb;
        }

        /// <summary>
        /// Builds a display list of the 1-based number (ID + 1, so ID 0 shows as 1), the code, and
        /// the description of the PLU with the same code, store and register. The LEFT JOIN keeps
        /// NLU entries that have no matching PLU, and their DESC comes back null.
        /// </summary>
        public static System.Data.DataTable SelectList(int _storeid, int _regid)
        {
            DataTable tb;

            string rsQuery = "SELECT (NLU.ID + 1), NLU.CODE, PLU.DESC " +
                             "FROM TB_NLU AS NLU LEFT JOIN TB_PLU AS PLU ON NLU.CODE = PLU.CODE " +
                                                                      "AND NLU.STORE_ID = PLU.STORE_ID " +
                                                                      "AND NLU.REG_ID = PLU.REG_ID " +
                             "WHERE NLU.STORE_ID = " + _storeid + " " +
                             " AND NLU.REG_ID = " + _regid + ";";
            
            tb = db.GetDataTable(rsQuery);
            return tb;
        }

        /// <summary>
        /// Reads the CODE column of every row into an Nlu, in the order SQLite returns, since there
        /// is no ORDER BY. An empty table yields an empty buffer.
        /// </summary>
        public static EcrData<Nlu> GetAllData(int _storeid, int _regid)
        {
            Nlu data;
            EcrData<Nlu> dataBuf = new EcrData<Nlu>();
            DataTable tb = SelectTable(_storeid, _regid);

            int i;
            int colNum;

            foreach (DataRow rs in tb.Rows)
            {
                data = new Nlu();
                // colNum is reset to the CODE position 3 for each row, and i takes that value
                // before the increment. The read therefore always uses column 3 by its name.
                colNum = Convert.ToInt16(NluColumns.CODE);
                i = colNum++;
                // Convert.ToUInt64 throws FormatException for empty or non-numeric text and
                // OverflowException for negative values or values above UInt64.MaxValue.
                data.PluCode = Convert.ToUInt64(rs[tb.Columns[i].ColumnName].ToString());
                dataBuf.AddUnit(data);
            }

            return dataBuf;
        }

        /// <summary>
        /// Reads the entry with the given zero-based ID. If no row matches, the loop never runs and
        /// a new Nlu is returned with PluCode not set here.
        /// </summary>
        public static Nlu GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable tb;
            Nlu data = new Nlu();

            string rsQuery = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "' " +
                                                        "  AND REG_ID   = '" + _regid + "' " +
                                                        "  AND ID       = '" + _id + "';";
            tb = db.GetDataTable(rsQuery);


            int i;
            // Starts at the CODE position 3, so the row read takes its code from column 3.
            int colNum = Convert.ToInt16(NluColumns.CODE);

            foreach (DataRow rs in tb.Rows)
            {
                i = colNum++;
                data.PluCode = Convert.ToUInt64(rs[tb.Columns[i].ColumnName].ToString());
            }

            return data;
        }

        /// <summary>
        /// Builds the column-name-to-value map for the query builders, taking names from the
        /// SelectTable result so they follow the table itself. INSERT starts colNum at 0 and walks
        /// ID, STORE_ID and REG_ID (0, 1, 2), then reaches CODE at 3. UPDATE starts at 3 and adds
        /// CODE alone, since UpdateData's WHERE text picks the row.
        /// </summary>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType,
                                                          Nlu _unit,
                                                          int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> addData = new Dictionary<string, string>();

            DataTable tb = SelectTable(_storeid, _regid);
            int colNum = _addType == SQLiteDatabase.AddType.INSERT ?
                                     Convert.ToInt16(NluColumns.ID) : Convert.ToInt16(NluColumns.CODE);

            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                addData.Add(tb.Columns[colNum++].ColumnName, _id.ToString());
                addData.Add(tb.Columns[colNum++].ColumnName, _storeid.ToString());
                addData.Add(tb.Columns[colNum++].ColumnName, _regid.ToString());
            }

            // The code is written as decimal digits, for example 4901234 becomes "4901234".
            addData.Add(tb.Columns[colNum++].ColumnName, _unit.PluCode.ToString());  

            return addData;
        }

        /// <summary>
        /// Inserts every entry inside one transaction, using the loop index as ID, so entries get
        /// 0, 1, 2, ... up to UnitCount-1. Any failed insert rolls back all inserts of this call
        /// and rethrows. Old rows are not cleared here, so PgmUpDown calls DeleteData first.
        /// </summary>
        public static void InsertData(EcrData<Nlu> _dataBuf, int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {

                    using (SQLiteTransaction tranX = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int index = 0; index < _dataBuf.UnitCount; index++)
                            {
                                Dictionary<string, string> addData = AddData(SQLiteDatabase.AddType.INSERT,
                                                                             _dataBuf.DataUnit[index],
                                                                             _storeid, _regid, index);

                                comm.CommandText = db.GetInsertQuery(tableName, addData);
                                comm.ExecuteNonQuery();
                            }
                            tranX.Commit();
                        }
                        catch
                        {
                            tranX.Rollback();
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
        /// Changes only the CODE of the row with the given store, register and ID. A missing ID
        /// affects zero rows. Exceptions are shown via MainFormV.ShowErrorMsg and not rethrown, so
        /// the method returns normally either way.
        /// </summary>
        public static void UpdateData(Nlu _unit, int _storeid, int _regid, int _id)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> addData = AddData(SQLiteDatabase.AddType.UPDATE, _unit,
                                                                     _storeid, _regid, _id);
                        string whereStr = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}",
                                                        _storeid, _regid, _id);


                        comm.CommandText = db.GetUpdateQuery(tableName, addData, whereStr);
                        comm.ExecuteNonQuery();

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
        /// Removes every NLU row for the store and register. Errors are shown with
        /// MainFormV.ShowErrorMsg and not passed on to the caller.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    try
                    {
                        string whereStr = string.Format("STORE_ID={0} AND REG_ID={1}",
                                                        _storeid, _regid);

                        comm.CommandText = db.GetDeleteQuery(tableName, whereStr);
                        comm.ExecuteNonQuery();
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
        /// Moves the whole NLU list in one direction. A TimeoutException becomes an Exception with
        /// DescList.TIME_OUT. The exact message "nack" becomes DescList.NACK. Any other exception
        /// is thrown again as a plain Exception carrying the same message.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<Nlu> dataBuf = new EcrData<Nlu>();

                    // comm.pgmUp fills the empty buffer. The local rows are deleted only after it
                    // returns, so a failed transfer leaves them in place.
                    comm.pgmUp(dataBuf);

                    // Clearing first lets the inserted entries take IDs starting again at 0.
                    DeleteData(_storeid, _regid);

                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<Nlu> dataBuf = new EcrData<Nlu>();

                    DataTable dt = SelectTable(_storeid, _regid);

                    // Only the row count is used. Entries are then fetched by IDs 0 to count-1, so
                    // with 4 rows GetOneData is called for 0, 1, 2 and 3, and pgmDown receives
                    // them in ID order.
                    for (int index = 0; index < dt.Rows.Count; index++)
                    {
                        Nlu data = GetOneData(_storeid, _regid, index);

                        dataBuf.AddUnit(data);
                    }

                    comm.pgmDown<Nlu>(dataBuf);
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
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }
    }
}
