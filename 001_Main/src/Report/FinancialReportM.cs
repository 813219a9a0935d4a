/*
 * Moves financial report data from a register into the local SQLite table, and reads or removes it
 * again. ReportUp picks a buffer type from the report type, hands the buffer to the communication
 * object and passes the result to InsertData, which writes one row per data unit inside a single
 * transaction. SelectTable lists the stored rows for a store, register and type. SelectReport
 * joins one saved report with its descriptions, and DeleteData removes one saved report. Rows of
 * one saved report share STORE_ID, REG_ID, TYPE and DATE_TIME, which is the key that the later
 * query and the delete match on.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Common.EcrData;
using Common.EcrData.Report;
using Common.Define;

using Main.Communication;
using Main.Resources.Language;
using Main.MainForm;


namespace Main.Report
{
    class FinancialReportM
    {
        /// <summary>
        /// Shared by every call and used only to build INSERT and DELETE statement text. Each
        /// method opens its own connection from Common.SQLiteDatabase.DbConnection.
        /// </summary>
        static Common.SQLiteDatabase db = Common.SQLiteDatabase.getObject();
        static String tableName = "TB_REP_FINANCIAL";

        #region upload data
        /// <summary>
        /// Fetches one financial report of the type in _rptInfo and stores it under the given store
        /// and register. Failures come back as plain Exception objects carrying a message, so
        /// callers only ever see a message string.
        /// </summary>
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime saveTime = DateTime.Now;
                string saveTimeStr = string.Empty;
                // A report without a timestamp is stamped with the current local time in the
                // year-month-day hour:minute:second pattern. Otherwise the caller's string is
                // stored unchanged, so later lookups must pass exactly that string.
                if (_rptInfo.DateTime == null)
                {
                    saveTimeStr = saveTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    saveTimeStr = _rptInfo.DateTime;
                }

                switch (_rptInfo.Type)
                {
                    // Each case uses its own buffer type, but they all end in the same InsertData
                    // call. Whatever DataUnit holds after pgmUp returns is what gets saved.
                    case ConstDefine.RptType.X1:
                        EcrData<FinancialReportX1> financialReportX1 = new EcrData<FinancialReportX1>();
                        _comm.pgmUp<FinancialReportX1>(financialReportX1);
                        InsertData<FinancialReportX1>(financialReportX1, _storeid, _regid, _rptInfo.Type, saveTimeStr);
                        break;
                    case ConstDefine.RptType.X2:
                        EcrData<FinancialReportX2> financialReportX2 = new EcrData<FinancialReportX2>();
                        _comm.pgmUp<FinancialReportX2>(financialReportX2);
                        InsertData<FinancialReportX2>(financialReportX2, _storeid, _regid, _rptInfo.Type, saveTimeStr);
                        break;
                    case ConstDefine.RptType.Z1:
                        EcrData<FinancialReportZ1> FinancialReportZ1 = new EcrData<FinancialReportZ1>();
                        _comm.pgmUp<FinancialReportZ1>(FinancialReportZ1);
                        InsertData<FinancialReportZ1>(FinancialReportZ1, _storeid, _regid, _rptInfo.Type, saveTimeStr);
                        break;
                    case ConstDefine.RptType.Z2:
                        EcrData<FinancialReportZ2> FinancialReportZ2 = new EcrData<FinancialReportZ2>();
                        _comm.pgmUp<FinancialReportZ2>(FinancialReportZ2);
                        InsertData<FinancialReportZ2>(FinancialReportZ2, _storeid, _regid, _rptInfo.Type, saveTimeStr);
                        break;
                    // A report type outside X1, X2, Z1 and Z2 fetches and stores nothing and
                    // raises no error.
                    default:
                        break;
                }
            }
            catch (System.TimeoutException)
            {
                // A timeout is replaced by the localized time-out text.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // A message of exactly "nack" is turned into the localized NACK text. Any other
                // message is rethrown as is, without the original exception type.
                if (ex.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Writes every entry of _dataBuf.DataUnit as one row. All rows commit together, or none
        /// are kept if any insert fails.
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : Common.EcrData.Report.BasicReport, new()
        {
            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    using (System.Data.SQLite.SQLiteTransaction rollbackFunc = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int index = 0; index < _dataBuf.DataUnit.Count; index++)
                            {
                                Dictionary<string, string> dicTrans = new Dictionary<string, string>();
                                // ID is the entry's position in the buffer, starting at 0 for each
                                // report. SelectReport joins on this ID to find each row's
                                // description in TB_FINREP_LOGO, so the position has to match the
                                // logo entry.
                                dicTrans.Add("ID", index.ToString());
                                dicTrans.Add("STORE_ID", _storeid.ToString());
                                dicTrans.Add("REG_ID", _regid.ToString());
                                dicTrans.Add("DATE_TIME", _datetime);
                                dicTrans.Add("TYPE", _type.ToString());
                                dicTrans.Add("COUNT", _dataBuf.DataUnit[index].Count.ToString());
                                dicTrans.Add("TOTAL", _dataBuf.DataUnit[index].Total.ToString());

                                // The same command object is reused, and only its text changes for
                                // each row.
                                command.CommandText = db.GetInsertQuery(tableName, dicTrans);
                                command.ExecuteNonQuery();
                            }
                            // The commit runs only after every row has been inserted. An empty
                            // DataUnit commits an empty transaction.
                            rollbackFunc.Commit();
                        }
                        catch
                        {
                            // The rollback discards rows already inserted for this report, and the
                            // exception then reaches ReportUp's handlers.
                            rollbackFunc.Rollback();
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
        #endregion

        #region select table
        /// <summary>
        /// Returns every stored row for the store, register and report type, across all dates. The
        /// parameters are bound as strings.
        /// </summary>
        public static DataTable SelectTable(int _storeid,int _regid,ReportInfo _repInfo)
        {
            DataTable _dt = new DataTable();

            string sQuery = "SELECT * FROM "+tableName+
                            " WHERE STORE_ID = @storeId"+
                            "   AND REG_ID   = @regId"+
                            "   AND TYPE = @type;";

            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sQuery, conn))
            using (System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter(command))
            {
                command.Parameters.AddWithValue("@storeId", _storeid.ToString());
                command.Parameters.AddWithValue("@regId", _regid.ToString());
                command.Parameters.AddWithValue("@type", _repInfo.Type.ToString());
                adapter.Fill(_dt);
            }

            return _dt;
        }
        #endregion

        #region select report
        /// <summary>
        /// Returns a description, count and total for each row of the one report saved at
        /// _repInfo.DateTime.
        /// </summary>
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable _dt = new DataTable();

            // LEFT JOIN keeps report rows that have no matching logo entry. Their DESC column
            // comes back null.
            string sQuery = "SELECT FINLOGO.DESC, FINRPT.COUNT, FINRPT.TOTAL " +
                            "FROM TB_REP_FINANCIAL AS FINRPT " +
                            "LEFT JOIN TB_FINREP_LOGO AS FINLOGO " +
                            "ON FINRPT.ID = FINLOGO.ID " +
                            "AND FINRPT.STORE_ID = FINLOGO.STORE_ID " +
                            "AND FINRPT.REG_ID = FINLOGO.REG_ID " +
                            "WHERE FINRPT.TYPE = @type" +
                            " AND FINRPT.DATE_TIME = @dateTime" +
                            " AND FINRPT.STORE_ID = @storeId" +
                            " AND FINRPT.REG_ID = @regId;";

            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sQuery, conn))
            using (System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter(command))
            {
                command.Parameters.AddWithValue("@type", _repInfo.Type.ToString());
                // A null DateTime is bound as an empty string, so it matches only rows whose
                // DATE_TIME is empty.
                command.Parameters.AddWithValue("@dateTime", _repInfo.DateTime ?? string.Empty);
                command.Parameters.AddWithValue("@storeId", _storeid);
                command.Parameters.AddWithValue("@regId", _regid);
                adapter.Fill(_dt);
            }

            return _dt;
        }
        #endregion


        #region delete data
        /// <summary>
        /// Deletes all rows of one saved report. The same four key values are used that InsertData
        /// wrote for that report.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            // This local connection is named db and hides the static db field inside this method.
            // The static helper therefore has to be reached by its full name below.
            using (System.Data.SQLite.SQLiteConnection db = new System.Data.SQLite.SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                db.Open();
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(db))
                {
                    try
                    {
                        string _condition = "STORE_ID=@storeId AND REG_ID=@regId AND TYPE=@type AND DATE_TIME=@dateTime";

                        command.CommandText = Main.Report.FinancialReportM.db.GetDeleteQuery(tableName, _condition);
                        command.Parameters.AddWithValue("@storeId", _storeid);
                        command.Parameters.AddWithValue("@regId", _regid);
                        command.Parameters.AddWithValue("@type", _type ?? string.Empty);
                        command.Parameters.AddWithValue("@dateTime", _datetime ?? string.Empty);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Errors are shown here and not rethrown, so callers carry on as if the
                        // delete had succeeded.
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        db.Close();
                    }
                }
            }
        }
        #endregion
    }
}
