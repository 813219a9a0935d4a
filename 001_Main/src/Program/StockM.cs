/*
 * Reads and writes the TB_STOCK SQLite table, where each row holds a product code and a stock
 * total for one store and register. Reads turn rows into an EcrData<Stock> buffer, either from
 * TB_STOCK alone or from a join with TB_PLU. Writes insert the buffer in a single transaction,
 * update or delete rows. PgmUpDown moves the data between the database and a register through
 * CommC. Several methods pick columns by position using StockColumns, so the table's column order
 * must match that enum.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.EcrData;
using Common.EcrData.Program;
using Main.MainForm;
using Main.Communication;
using Main.AppLibrary;
using Common.Define;

namespace Main.Program
{
    public class StockM
    {
        /// <summary>
        /// Every query in this class uses this table name, except the PLU lookups, which read
        /// TB_PLU.
        /// </summary>
        private static string tableName = "TB_STOCK";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Positions of the TB_STOCK columns in a SELECT * result; AddData and the readers turn
        /// these values into column indexes.
        /// </summary>
        public enum StockColumns
        {
            ID = 0,
            STORE_ID,
            REG_ID,
            CODE,
            TOTAL
        }

        /// <summary>
        /// Returns every TB_STOCK row for the store and register; the ids are inserted into the SQL
        /// text as quoted literals.
        /// </summary>
        public static DataTable SelectTable(
                                            int _storeid,
                                            int _regid)
        {
            DataTable table;

            string sql = "SELECT * FROM " + tableName + " " +
                         "WHERE STORE_ID = '" + _storeid + "' " +
                         "  AND REG_ID   = '" + _regid + "';";

            table = db.GetDataTable(sql);

            return table;
        }

        /// <summary>
        /// Lists every PLU marked as an inventory item, with its code, description and stock total.
        /// The LEFT JOIN keeps PLUs that have no stock row, and coalesce gives them a total of 0.
        /// </summary>
        public static DataTable SelectList(
                                            int _storeid,
                                            int _regid)
        {
            DataTable table;

            string sql = "SELECT PLU.CODE, PLU.DESC, coalesce(STOCK.TOTAL, 0) TOTAL " +
                         "FROM TB_PLU AS PLU " +
                         "LEFT JOIN TB_STOCK AS STOCK " +
                             "ON PLU.CODE = STOCK.CODE " +
                             "AND PLU.STORE_ID = STOCK.STORE_ID " + 
                             "AND PLU.REG_ID = STOCK.REG_ID " + 
                         "WHERE PLU.STORE_ID = " + _storeid + " " +
                         "  AND PLU.REG_ID = " + _regid + " " +
                         "  AND PLU.INVENTORY_ITEM = 1;";

            table = db.GetDataTable(sql);

            return table;
        }

        
        /// <summary>
        /// Gets all the data from the table.
        /// </summary>
        public static EcrData<Stock> GetAllData(
                                                   int _storeid,
                                                   int _regid)
        {
            // Only CODE and TOTAL are copied into each Stock; the id and the store/register
            // columns are not.
            DataTable table = SelectTable(_storeid, _regid);

            EcrData<Stock> temp = new EcrData<Stock>();

            foreach (DataRow dr in table.Rows)
            {
                // Starts at column 3 (CODE), so the two reads take column 3 for Code and column 4
                // for Total.
                int numIndex = Convert.ToInt16(StockColumns.CODE);
                Stock unit = new Stock();
                unit.Code = Convert.ToUInt64(dr[table.Columns[numIndex++].ColumnName]);
                unit.Total = Convert.ToInt32(dr[table.Columns[numIndex++].ColumnName]);
                
                temp.AddUnit(unit);
            }

            return temp;
        }

        /// <summary>
        /// Builds a buffer from SelectList, so it holds one unit for each inventory PLU, with total
        /// 0 where no stock row exists.
        /// </summary>
        public static EcrData<Stock> GetAllDataFromPluTable(
                                                                int _storeid,
                                                                int _regid)
        {
            DataTable table = SelectList(_storeid, _regid);

            EcrData<Stock> temp = new EcrData<Stock>();

            foreach (DataRow dr in table.Rows)
            {
                Stock unit = new Stock();
                // Position 0 is PLU.CODE and position 2 is TOTAL; position 1, the description, is
                // skipped.
                unit.Code = Convert.ToUInt64((dr[0]).ToString());
                unit.Total = Convert.ToInt32((dr[2]).ToString());
                
                temp.AddUnit(unit);
            }

            return temp;
        }
        

        /// <summary>
        /// Looks up one row by ID within the store and register. If no row matches, the result is a
        /// new Stock with its default values.
        /// </summary>
        public static Stock GetOneData(
                                                     int _storeid,
                                                     int _regid,
                                                     int _id)
        {
            DataTable table;
            Stock unit = new Stock();

            string sql = "SELECT * FROM " + tableName + " " +
                         "WHERE STORE_ID = '" + _storeid + "' " +
                         "  AND REG_ID   = '" + _regid + "' " +
                         "  AND ID       = '" + _id + "';";

            table = db.GetDataTable(sql);

            int numIndex = Convert.ToInt16(StockColumns.CODE);

            foreach (DataRow dr in table.Rows)
            {
                unit.Code = Convert.ToUInt64(dr[table.Columns[numIndex++].ColumnName].ToString());
                unit.Total = Convert.ToInt32(dr[table.Columns[numIndex++].ColumnName].ToString());
            }
            return unit;
        }

        /// <summary>
        /// Returns the description of the PLU with this code, or an empty string when none matches;
        /// if several rows match, the last one read wins.
        /// </summary>
        public static string GetPluDesc(
                                           int _storeid,
                                           int _regid,
                                           ulong _code)
        {
            DataTable table;
            string pluDesc = string.Empty;

            string sql = "SELECT DESC FROM TB_PLU " +
                         "WHERE STORE_ID = '" + _storeid + "' " +
                         "  AND REG_ID   = '" + _regid + "' " +
                         "  AND CODE     = '" + _code + "';";

            table = db.GetDataTable(sql);

            foreach (DataRow dr in table.Rows)
            {
                pluDesc = dr["DESC"].ToString();
            }
            return pluDesc;
        }

        /// <summary>
        /// Builds a column-name-to-value map for GetInsertQuery or GetUpdateQuery. It reads
        /// TB_STOCK only to get the column names by position. INSERT starts at column 0 and fills
        /// all five columns. UPDATE starts at column 3 and fills only CODE and TOTAL, so an update
        /// never changes the id or the keys.
        /// </summary>
        private static Dictionary<string, string> AddData(
                                                           SQLiteDatabase.AddType _addType,        
                                                           Stock _unit,
                                                           int _storeid,
                                                           int _regid,
                                                           int _id)
        {
            Dictionary<string, string> sqlParam = new Dictionary<string, string>();
            DataTable table = StockM.SelectTable(_storeid, _regid);
            int numIndex = _addType == SQLiteDatabase.AddType.INSERT ?
                            Convert.ToInt16(StockColumns.ID) : Convert.ToInt16(StockColumns.CODE);

            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                sqlParam.Add(table.Columns[numIndex++].ColumnName, _id.ToString());
                sqlParam.Add(table.Columns[numIndex++].ColumnName, _storeid.ToString());
                sqlParam.Add(table.Columns[numIndex++].ColumnName, _regid.ToString());
            }

            sqlParam.Add(table.Columns[numIndex++].ColumnName, _unit.Code.ToString());
            sqlParam.Add(table.Columns[numIndex++].ColumnName, _unit.Total.ToString());

            return sqlParam;
        }

        /// <summary>
        /// Inserts the whole buffer in one transaction, and each row's ID is its index in the
        /// buffer. For example, three units get ids 0, 1 and 2. Callers remove old rows first with
        /// DeleteData to avoid clashing with existing ids. Any failure rolls back every insert and
        /// rethrows the exception.
        /// </summary>
        public static void InsertData(
                                               EcrData<Stock> _dataBuf,
                                               int _storeid,
                                               int _regid)
        {
            using (SQLiteConnection db_connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                db_connection.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(db_connection))
                {
                    using (SQLiteTransaction dbTrans = db_connection.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                // AddData runs its own SelectTable for every row, through db,
                                // outside this connection and transaction.
                                Dictionary<string, string> sqlParam = AddData(SQLiteDatabase.AddType.INSERT,
                                                                              _dataBuf.DataUnit[i],
                                                                              _storeid,
                                                                              _regid,
                                                                              i);
                                cmd.CommandText = db.GetInsertQuery(tableName, sqlParam);
                                cmd.ExecuteNonQuery();
                            }
                            dbTrans.Commit();
                        }
                        catch
                        {
                            dbTrans.Rollback();
                            throw;
                        }
                        finally
                        {
                            db_connection.Close();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Updates CODE and TOTAL of the row with this id; errors are shown in a message box and
        /// are not passed to the caller.
        /// </summary>
        public static void UpdateData(
                                                   Stock _unit,
                                                   int _storeid,
                                                   int _regid,
                                                   int _id)
        {
            using (SQLiteConnection db_connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                db_connection.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(db_connection))
                {
                    try
                    {
                        Dictionary<string, string> sqlParam = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);
                        string where = String.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        cmd.CommandText = db.GetUpdateQuery(tableName, sqlParam, where);
                        cmd.ExecuteNonQuery();


                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        db_connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every stock row for the store and register. Errors are shown in a message box
        /// but not thrown, so a caller such as PgmUpDown goes on even when the delete failed.
        /// </summary>
        public static void DeleteData(
                                            int _storeid,
                                            int _regid)
        {
            using (SQLiteConnection db_connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                db_connection.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(db_connection))
                {
                    try
                    {
                        string where = String.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, where);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception ex)
                    {
                       MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        db_connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// For UPLOAD, the register's stock is read into a fresh buffer and replaces the stored
        /// rows. Otherwise, the stored rows are sent to the register. Failures are rethrown as
        /// plain exceptions with a text meant for display, which callers such as PortC show to the
        /// user.
        /// </summary>
        public static void PgmUpDown(
                                         CommC comm,
                                         int _storeid,
                                         int _regid,
                                         ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<Stock> dataBuf = new EcrData<Stock>();

                    comm.pgmUp<Stock>(dataBuf);

                    DeleteData(_storeid, _regid);

                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<Stock> dataBuf = GetAllData(_storeid, _regid);

                    comm.pgmDown<Stock>(dataBuf);
                }
            }
            catch (TimeoutException)
            {
                // A timeout becomes the localized time-out text; this clause comes first, so the
                // general clause below does not rewrap it.
                throw new Exception(Resources.Language.DescList.TIME_OUT);
            }
            catch (Exception Msg)
            {
                // A failure whose message is exactly "nack" becomes the localized NACK text. Any
                // other failure is rethrown with the same message but without its original type or
                // stack.
                if (Msg.Message == "nack")
                {
                    throw new Exception(Resources.Language.DescList.NACK);
                }
                else
                {
                    throw new Exception(Msg.Message);
                }
            }
        }
    }
}
