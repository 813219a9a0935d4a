/*
 * Fetches training financial reports from the device and stores, reads and deletes them in
 * TB_REP_TRAIN_FINANCIAL, one row per report line with its count and total. ReportUp handles X1,
 * X2, Z1 and Z2, passing the fetched buffer and a date-time string to InsertData. That string,
 * together with store, register and type, identifies a report for later reads and deletes. The
 * rows carry no description; SelectReport takes it from TB_FINREP_LOGO by joining on the row ID,
 * which InsertData sets to the line's position in the buffer. Single quotes in text values are
 * doubled before they go into the SQL.
 */
using System.Collections.Generic;
using System.Data;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;
using Common.Library;
using Common.protocolLow;
using Common;
using Main.Communication;
using Main.Resources.Language;
using System;
using System.Data.SQLite;

namespace Main.Report
{
    class TrainFinancialReportM
    {
        private static string tableName = "TB_REP_TRAIN_FINANCIAL";

        /// <summary>
        /// Shared helper that builds query text and reads tables; writes open their own connection
        /// from SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary> Train financial reporting.
        /// </summary>
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                
                string sDateTime = string.Empty;

                // Without a caller-supplied date-time, the current local time is used, formatted
                // as yyyy-MM-dd HH:mm:ss; SelectReport and DeleteData must later be given this
                // exact text.
                if(_rptInfo.DateTime == null)
                {
                    sDateTime = dtNow.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    sDateTime = _rptInfo.DateTime;
                }
                
                // Each case uses its own report type to decode the fetched data, but all four
                // store the same count and total columns. Any other type does nothing.
                switch ( _rptInfo.Type )
                {
                    case ConstDefine.RptType.X1:
                        #region ★ X1.
                        EcrData<TrainFinancialReportX1> dataBufX1 = new EcrData<TrainFinancialReportX1>();
                        _comm.pgmUp( dataBufX1 );
                        InsertData(dataBufX1, _storeid, _regid, _rptInfo.Type, sDateTime);
                        break;
                        #endregion

                    case ConstDefine.RptType.X2:
                        #region ★ X2.
                        EcrData<TrainFinancialReportX2> dataBufX2 = new EcrData<TrainFinancialReportX2>();
                        _comm.pgmUp( dataBufX2 );
                        InsertData(dataBufX2, _storeid, _regid, _rptInfo.Type, sDateTime);
                        break;
                        #endregion

                    case ConstDefine.RptType.Z1:
                        #region ★ Z1.
                        EcrData<TrainFinancialReportZ1> dataBufZ1 = new EcrData<TrainFinancialReportZ1>();
                        _comm.pgmUp( dataBufZ1 );
                        InsertData(dataBufZ1, _storeid, _regid, _rptInfo.Type, sDateTime);
                        break;
                        #endregion

                    case ConstDefine.RptType.Z2:
                        #region ★ Z2.
                        EcrData<TrainFinancialReportZ2> dataBufZ2 = new EcrData<TrainFinancialReportZ2>();
                        _comm.pgmUp( dataBufZ2 );
                        InsertData(dataBufZ2, _storeid, _regid, _rptInfo.Type, sDateTime);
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
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : BasicReport, new()
        {
            // All lines go in one transaction; on any failure every insert is rolled back and the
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
                                // ID is the line's position in the buffer, and SelectReport
                                // matches it against TB_FINREP_LOGO IDs, so the order of lines
                                // decides which description each one gets.
                                value.Add("ID", i.ToString());
                                value.Add("STORE_ID", _storeid.ToString());
                                value.Add("REG_ID", _regid.ToString());
                                value.Add("DATE_TIME", EscapeText(_datetime));
                                // The type is stored as its enum name, such as X2, which the
                                // select and delete methods compare against as text.
                                value.Add("TYPE", _type.ToString());
                                value.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());
                                value.Add("TOTAL", _dataBuf.DataUnit[i].Total.ToString());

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
            // The LEFT JOIN keeps every report line even when no logo row has the same ID, store
            // and register, and DESC is then null. For example, the line stored at position 3
            // takes the description of logo row 3 for the same store and register.
            string command =
                "SELECT FINLOGO.DESC, FINRPT.COUNT, FINRPT.TOTAL FROM TB_REP_TRAIN_FINANCIAL AS FINRPT "
                + "LEFT JOIN TB_FINREP_LOGO AS FINLOGO "
                + "ON FINRPT.ID = FINLOGO.ID "
                + "AND FINRPT.STORE_ID = FINLOGO.STORE_ID "
                + "AND FINRPT.REG_ID = FINLOGO.REG_ID "
                + "WHERE FINRPT.TYPE = '" + _repInfo.Type.ToString() + "' "
                + "AND FINRPT.DATE_TIME = '" + EscapeText(_repInfo.DateTime) + "' "
                + "AND FINRPT.STORE_ID = " + _storeid + " "
                + "AND FINRPT.REG_ID = " + _regid + ";";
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
                        // as "X1", for any row to match. Errors are shown through ShowErrorMsg and
                        // are not rethrown.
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
