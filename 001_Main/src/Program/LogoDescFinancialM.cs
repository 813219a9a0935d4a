/*
 * Keeps the financial-report logo lines for one store and register in the SQLite table
 * TB_FINREP_LOGO, and syncs them with a communication channel. Queries are run by the shared
 * database object, while each write method opens its own connection from
 * SQLiteDatabase.DbConnection. Each row carries store, register and a zero-based ID matching the
 * line's position in the buffer when it was inserted. PgmUpDown uploads by clearing the rows and
 * inserting the received buffer. It downloads by counting the rows and reading them back by ID.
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
    public class LogoDescFinancialM
    {
        private static string tableName = "TB_FINREP_LOGO";
        /// <summary>
        /// Used for SELECT queries and for building the insert, update and delete statements. The
        /// write methods run those statements on their own connections, not through this object.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        private enum AddType
        {
            INSERT,
            UPDATE,
        };

        /// <summary>
        /// Returns all rows for the store and register. PgmUpDown uses only the row count from it,
        /// to decide how many IDs to read.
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
        /// Turns each row's DESC into a FinancialReportLogo. No ORDER BY is given, so the order is
        /// whatever SQLite returns, and no rows gives an empty buffer.
        /// </summary>
        public static EcrData<FinancialReportLogo> GetAllData(int _storeid, int _regid)
        {            
            DataTable tb = SelectTable(_storeid, _regid);            
            EcrData<FinancialReportLogo> dataBuf = new EcrData<FinancialReportLogo>();            
            FinancialReportLogo data;

            foreach (DataRow rs in tb.Rows)
            {
                data = new FinancialReportLogo();
                data.Description = rs["DESC"].ToString();
                dataBuf.AddUnit(data);
            }

            return dataBuf;
        }

        /// <summary>
        /// Reads one line by store, register and zero-based ID. If nothing matches, the returned
        /// FinancialReportLogo is new and its Description is not set by this method.
        /// </summary>
        public static FinancialReportLogo GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable tb;
            FinancialReportLogo data = new FinancialReportLogo();

            string rsQuery = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "' " +
                                                        "  AND REG_ID   = '" + _regid + "' " +
                                                        "  AND ID       = '" + _id + "';";
            tb = db.GetDataTable(rsQuery);
            
            foreach (DataRow rs in tb.Rows)
            {
                data.Description = rs["DESC"].ToString();
            }

            return data;
        }

        /// <summary>
        /// Produces the column/value pairs for the query builders. For INSERT it adds ID, STORE_ID
        /// and REG_ID before DESC, while for UPDATE only DESC is sent, since UpdateData supplies
        /// the WHERE text that picks the row.
        /// </summary>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType,
                                                          FinancialReportLogo _unit,
                                                          int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> addData = new Dictionary<string, string>();

            DataTable tb = SelectTable(_storeid, _regid);

            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                addData.Add("ID", _id.ToString());
                addData.Add("STORE_ID", _storeid.ToString());
                addData.Add("REG_ID", _regid.ToString());
            }

            // Each single quote is doubled to fit inside a quoted SQL literal, for example it's
            // becomes it''s.
            addData.Add("DESC", _unit.Description.ToString().Replace("'", "''"));            

            return addData;
        }

        /// <summary>
        /// Writes every line inside one transaction, with ID set to the line's index in the buffer.
        /// A failure on any row rolls back all rows inserted by this call and rethrows. Existing
        /// rows are not removed here, so PgmUpDown runs DeleteData beforehand.
        /// </summary>
        public static void InsertData(EcrData<FinancialReportLogo> _dataBuf, int _storeid, int _regid)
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
                            for (int index = 0; index < _dataBuf.DataUnit.Count; index++)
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
        /// Updates only DESC for the row matching store, register and ID. A missing ID simply
        /// affects zero rows. Any exception is shown with MainFormV.ShowErrorMsg and swallowed, so
        /// the caller cannot tell from the return whether the write happened.
        /// </summary>
        public static void UpdateData(FinancialReportLogo _unit, int _storeid, int _regid, int _id)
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
        /// Deletes all lines for the store and register. Errors are shown through
        /// MainFormV.ShowErrorMsg and not propagated.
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
        /// Moves the full set of financial logo lines. Exceptions are mapped before leaving: a
        /// timeout becomes DescList.TIME_OUT, the exact message "nack" becomes DescList.NACK, and
        /// anything else becomes a plain Exception with the original message.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<FinancialReportLogo> dataBuf = new EcrData<FinancialReportLogo>();

                    // comm.pgmUp fills the empty buffer. The local rows are deleted only if that
                    // call returns, so a failed transfer keeps the old data.
                    comm.pgmUp(dataBuf);

                    // Clearing first lets InsertData number the new lines from 0 without meeting
                    // old IDs.
                    DeleteData(_storeid, _regid);

                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<FinancialReportLogo> dataBuf = new EcrData<FinancialReportLogo>();

                    DataTable dt = SelectTable(_storeid, _regid);

                    // Fetches IDs 0 to count-1, the contiguous numbering InsertData produces. Two
                    // rows mean GetOneData is called for 0 and 1, in that order.
                    for (int index = 0; index < dt.Rows.Count; index++)
                    {
                        FinancialReportLogo data = GetOneData(_storeid, _regid, index);

                        dataBuf.AddUnit(data);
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
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }
    }
}
