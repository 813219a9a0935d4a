/*
 * Pulls an open-table report from the register over a communication link and stores its rows in
 * the SQLite table TB_REP_OPEN_TABLE. It then reads or deletes those rows by store, register,
 * report type and timestamp. ReportUp passes an X1 or Z1 EcrData buffer to pgmUp, then InsertData
 * writes the buffer's rows in one transaction, all stamped with one date-time string. SelectReport
 * and DeleteData match on that exact DATE_TIME text, so callers must pass back the value used at
 * insert time. Every member is static and shares the one database helper fetched when the type
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;
using System.Windows.Forms;
using Main.Resources.Language;

namespace Main.Report
{
    class OpenTableReportM
    {
        private static String tableName = "TB_REP_OPEN_TABLE";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        public static void ReportUp(Communication.CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime current = System.DateTime.Now;
                String formatDateTime = String.Empty;
                // With no DateTime in the report info, the current local time is formatted to the
                // second, and every row of this upload gets that same value.
                if (_rptInfo.DateTime == null)
                {
                    formatDateTime = current.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    formatDateTime = _rptInfo.DateTime;
                }
                // Only X1 and Z1 are handled. Any other type falls through, so nothing is fetched
                // and nothing is stored.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        EcrData<OpenTableReportX1> dataBufX = new EcrData<OpenTableReportX1>();
                        // InsertData reads the buffer's DataUnit rows only after pgmUp has been
                        // called with the buffer.
                        _comm.pgmUp(dataBufX);
                        InsertData(dataBufX, _storeid, _regid, _rptInfo.Type, formatDateTime);
                        break;
                    case ConstDefine.RptType.Z1:
                        EcrData<OpenTableReportZ1> dataBufZ = new EcrData<OpenTableReportZ1>();
                        _comm.pgmUp(dataBufZ);
                        InsertData(dataBufZ, _storeid, _regid, _rptInfo.Type, formatDateTime);
                        break;
                }
            }
            catch (TimeoutException)
            {
                // Callers get a plain Exception carrying the localized timeout text instead of the
                // TimeoutException.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A message of exactly "nack" is mapped to the localized NACK text. Any other
                // failure is rethrown as a plain Exception with the same message.
                if (e.Message == ("nack"))
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    throw new Exception(e.Message);
                }
            }
        }
        
        /// <summary>
        /// One insert runs per buffer row, and ID is the row's index. IDs therefore restart at 0
        /// for each upload, and uniqueness comes from the other key columns. An empty buffer
        /// commits an empty transaction.
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, String _datetime) where T : OpenTableReport, new()
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                        {
                            Dictionary<String, String> insertValue = new Dictionary<string, string>();
                            insertValue.Add("ID", i.ToString());
                            insertValue.Add("STORE_ID", _storeid.ToString());
                            insertValue.Add("REG_ID", _regid.ToString());
                            insertValue.Add("DATE_TIME", _datetime);
                            insertValue.Add("TYPE", _type.ToString());
                            // Single quotes are doubled so the description stays a single SQL
                            // string literal, e.g. O'Neil becomes O''Neil. A null description
                            // throws here, which rolls back the batch.
                            insertValue.Add("DESC", _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                            insertValue.Add("CHECK_NO", _dataBuf.DataUnit[i].CheckNo.ToString());
                            insertValue.Add("CLERK_NO", _dataBuf.DataUnit[i].ClerkNum.ToString());
                            insertValue.Add("AMOUNT", _dataBuf.DataUnit[i].Amount.ToString());
                            cmd.CommandText = db.GetInsertQuery(tableName, insertValue);
                            cmd.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }
                    catch
                    {
                        // If any row fails, the rows inserted before it are undone and the
                        // original exception propagates.
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        // Close connection
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// DATE_TIME is not filtered, so rows from every upload of this type are returned together.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            string sql = "SELECT * FROM " + tableName
                        + " WHERE STORE_ID = '" + _storeid + "'"
                        + "   AND REG_ID   = '" + _regid + "'"
                        + "   AND TYPE = '" + _repInfo.Type + "';";
            return db.GetDataTable(sql);
        }

        /// <summary>
        /// Adding DATE_TIME to the filter narrows the result to a single upload, in column order
        /// clerk, description, check, amount.
        /// </summary>
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            string sql = "SELECT CLERK_NO, DESC, CHECK_NO, AMOUNT FROM " + tableName
                        + " WHERE STORE_ID = " + _storeid
                        + "   AND REG_ID   = " + _regid
                        + "   AND TYPE     = '" + _repInfo.Type + "'"
                        + "   AND DATE_TIME = '" + EscapeSql(_repInfo.DateTime) + "'";
            return db.GetDataTable(sql);
        }

        public static void DeleteData(int _storeid, int _regid, String _type, String _datetime)
        {

            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {        
                        String whereQuery = String.Format("STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'",
                                                    _storeid, _regid, EscapeSql(_type), EscapeSql(_datetime));
                        cmd.CommandText = db.GetDeleteQuery(tableName, whereQuery);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Errors are only shown to the user and not rethrown, so callers cannot
                        // tell whether anything was deleted.
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        // Close connection
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Doubles each single quote, e.g. a'b becomes a''b, so the value can sit inside a quoted
        /// SQL literal. Null is returned unchanged.
        /// </summary>
        private static String EscapeSql(String _value)
        {
            return _value == null ? _value : _value.Replace("'", "''");
        }
    }
}
