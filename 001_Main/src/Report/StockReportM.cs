/*
 * Fetches stock reports from the device and stores, reads and deletes them in TB_REP_STOCK, one
 * row per item with its description, code and count. ReportUp fetches an X1 or Z1 report into a
 * buffer through CommC and passes it to InsertData along with a date-time string. That string,
 * together with store, register and type, identifies the report. SelectReport and DeleteData find
 * a report by that exact text, so a caller must pass it back unchanged. Single quotes in text
 * values are doubled before the values go into query strings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;
using Common.Library;
using Common.protocolLow;
using Common;
using Main.Communication;
using Main.Resources.Language;
using System.Data.SQLite;
using System;
namespace Main.Report
{
    class StockReportM
    {
        private static string tableName = "TB_REP_STOCK";

        /// <summary>
        /// Shared helper that builds query text and reads tables; writes open their own connection
        /// from SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        /// <summary> Stock reporting.
        /// </summary>
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                string sDateTime = string.Empty;

                // Without a caller-supplied date-time, the current local time is used, formatted
                // as yyyy-MM-dd HH:mm:ss; later lookups must match this exact text.
                if(_rptInfo.DateTime == null)
                {
                    sDateTime = dtNow.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    sDateTime = _rptInfo.DateTime;
                }
                
                // Only X1 and Z1 are handled; any other type fetches and stores nothing and
                // returns without error.
                switch ( _rptInfo.Type )
                {
                    case ConstDefine.RptType.X1:
                        #region ★ X1.
                        EcrData<StockReportX1> dataBufX1 = new EcrData<StockReportX1>();
                        _comm.pgmUp( dataBufX1 );
                        InsertData(dataBufX1, _storeid, _regid, _rptInfo.Type, sDateTime);
                        break;
                        #endregion

                    case ConstDefine.RptType.Z1:
                        #region ★ Z1.
                        EcrData<StockReportZ1> dataBufZ1 = new EcrData<StockReportZ1>();
                        _comm.pgmUp( dataBufZ1 );
                        InsertData(dataBufZ1, _storeid, _regid, _rptInfo.Type, sDateTime);
                        break;
                        #endregion
                }
            }
            catch ( System.TimeoutException err )
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch ( Exception err )
            {
                // A message of exactly "nack" becomes DescList.NACK, and a timeout was already
                // turned into DescList.TIME_OUT above. Other errors are rethrown as a plain
                // Exception that keeps only the message.
                if (err.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    throw new Exception(err.Message);
                }
            }
        }

        /// <summary> Escape quotes of a text value used in a query.
        /// </summary>
        private static string EscapeText(string _text)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, for example
            // it's becomes it''s; null passes through as null.
            return _text == null ? null : _text.Replace("'", "''");
        }

        /// <summary> Add data to databse.
        /// </summary>
        /// <param name="_storeid"></param>
        /// <param name="_regid"></param>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : StockReport, new()
        {
            // All items go in one transaction; on any failure every insert is rolled back and the
            // exception is rethrown.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0 ; i < _dataBuf.DataUnit.Count ; i++)
                            {
                                Dictionary<string, string> value = new Dictionary<string, string>();
                                // ID is the item's position in the buffer, so a report's rows are
                                // numbered from 0 under each date-time.
                                value.Add("ID", i.ToString());
                                value.Add("STORE_ID", _storeid.ToString());
                                value.Add("REG_ID", _regid.ToString());
                                value.Add("DATE_TIME", EscapeText(_datetime));
                                // The type is stored as its enum name, such as X1, which
                                // SelectTable, SelectReport and DeleteData compare against as
                                // text.
                                value.Add("TYPE", _type.ToString());
                                // The description is escaped inline, the same way EscapeText does
                                // it.
                                value.Add("DESC", _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                                value.Add("CODE", _dataBuf.DataUnit[i].PluCode.ToString());
                                value.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());

                                cmd.CommandText = db.GetInsertQuery(tableName, value);
                                cmd.ExecuteNonQuery();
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
                            conn.Close();
                        }
                    }
                }
            }
        }

        /// <summary> Load data from table.
        /// </summary>
         public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            // Returns every stored report of this type for the store and register, across all
            // date-times.
            DataTable table;
            string command =
                "SELECT * FROM " + tableName + " " + "WHERE STORE_ID = '" + _storeid + "'   "
                + "AND REG_ID   = '" + _regid + "'   "
                + "AND TYPE = '" + _repInfo.Type.ToString() + "';";
            table = db.GetDataTable(command);
            return table;
        }

        /// <summary> Load report data from database.
        /// </summary>
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable table;
            // Returns just the description, code and count for one report, identified by its type
            // and by the exact date-time text it was stored with.
            string command =
                "SELECT DESC, CODE, COUNT FROM " + tableName + " " + "WHERE STORE_ID = "
                + _storeid + "   "
                + "AND REG_ID   = " + _regid + "   "
                + "AND TYPE     = '" + _repInfo.Type.ToString() + "'   "
                + "AND DATE_TIME = '" + EscapeText(_repInfo.DateTime) + "'";

            table = db.GetDataTable(command);
            return table;
        }

        /// <summary> Delete data.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // The type arrives as a string and must equal the stored enum name, such
                        // as "Z1", for any row to match.
                        string whereParam = string.Format(
                            "STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'",
                            _storeid,
                            _regid,
                            EscapeText(_type),
                            EscapeText(_datetime));

                        cmd.CommandText = db.GetDeleteQuery(tableName, whereParam);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception err)
                    {
                        MainForm.MainFormV.ShowErrorMsg(err.Message);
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
