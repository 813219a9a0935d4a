/*
 * Moves PLU report records from a register into the SQLite table TB_REP_PLU and back out. ReportUp
 * picks the record type from the report type, uploads it over the supplied CommC, and hands the
 * buffer to InsertData. InsertData writes every unit in one transaction, tagged with store,
 * register, type and a date-time string. SelectTable, SelectReport and DeleteData address the same
 * rows by those four values, so the type name and date-time string passed later must equal the
 * ones stored. Communication errors leave ReportUp as plain Exceptions carrying a message text.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;
using Main.Communication;
using Main.Resources.Language;
using Main.MainForm;

namespace Main.Report
{
    /// <summary>
    /// PluReportModel 클래스
    /// </summary>
    internal class PluReportM
    {
        private static string tableName = "TB_REP_PLU";
        /// <summary>
        /// db only builds query text; each method opens its own connection from
        /// SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        #region Communication

        /// <summary>
        /// PLU report 수행
        /// </summary>
        /// <param name="_comm">Communication 클래스 변수</param>
        /// <param name="_storeid">스토어 ID</param>
        /// <param name="_regid">리지스터 ID</param>
        /// <param name="_rptInfo">Report 정보</param>
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime now = DateTime.Now;
                string after_9 = string.Empty;
                // When _rptInfo has no date-time, the current local time is used in 24-hour form;
                // for example, 2:05:09 PM gives a time part of 14:05:09. Rows are later matched by
                // this exact string.
                if (_rptInfo.DateTime == null)
                {
                    after_9 = now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    after_9 = _rptInfo.DateTime;
                }

                #region report receive 하는 곳
                // The cases differ only in the record type the buffer is built for, which decides
                // how pgmUp reads the reply. A report type outside these four cases uploads and
                // stores nothing, without error.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        {
                            EcrData<PluReportX1> dataBuf = new EcrData<PluReportX1>();
                            _comm.pgmUp(dataBuf);
                            InsertData(dataBuf, _storeid, _regid, _rptInfo.Type, after_9);
                            break;
                        }
                    case ConstDefine.RptType.X2:
                        {
                            EcrData<PluReportX2> dataBuf = new EcrData<PluReportX2>();
                            _comm.pgmUp(dataBuf);
                            InsertData(dataBuf, _storeid, _regid, _rptInfo.Type, after_9);
                            break;
                        }
                    case ConstDefine.RptType.Z1:
                        {
                            EcrData<PluReportZ1> dataBuf = new EcrData<PluReportZ1>();
                            _comm.pgmUp(dataBuf);
                            InsertData(dataBuf, _storeid, _regid, _rptInfo.Type, after_9);
                            break;
                        }
                    case ConstDefine.RptType.Z2:
                        {
                            EcrData<PluReportZ2> dataBuf = new EcrData<PluReportZ2>();
                            _comm.pgmUp(dataBuf);
                            InsertData(dataBuf, _storeid, _regid, _rptInfo.Type, after_9);
                            break;
                        }
                    
                }
                #endregion report receive 하는 곳

            }
            catch (TimeoutException)
            {
                // Timeouts become a plain Exception carrying the timeout text, so callers catch
                // Exception and show its message.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // A failure whose message is exactly "nack" gets the NACK text. Any other error is
                // re-thrown as a new Exception with the same message, dropping its original type
                // and stack.
                if (ex.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Buffer에 있는 Data를 DataBase에 Insert하는 함수
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime)
            where T : PluReport, new()
        {
            // One connection and one transaction cover the whole buffer, so a report is stored
            // fully or not at all.
            using (SQLiteConnection cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();
                using (SQLiteCommand sqlCmd = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction Trans = cnn.BeginTransaction())
                    {
                        try
                        {
                            for (int idx = 0; idx < _dataBuf.DataUnit.Count; idx++)
                            {
                                var vars = new System.Collections.Generic.Dictionary<string, string>();
                                // ID is the unit's position within this upload and starts at 0 for
                                // each report, so it is unique only together with store, register,
                                // type and date-time.
                                vars.Add("ID", idx.ToString());
                                vars.Add("STORE_ID", _storeid.ToString());
                                vars.Add("REG_ID", _regid.ToString());
                                vars.Add("DATE_TIME", _datetime);
                                vars.Add("TYPE", _type.ToString());
                                // Only the description has single quotes doubled, because
                                // GetInsertQuery writes the values into the query text instead of
                                // binding them as parameters; the other values are numbers or come
                                // from this program.
                                vars.Add("DESC", _dataBuf.DataUnit[idx].Description.Replace("'", "''"));
                                vars.Add("CODE", _dataBuf.DataUnit[idx].PluCode.ToString());
                                vars.Add("COUNT", _dataBuf.DataUnit[idx].Count.ToString());
                                vars.Add("TOTAL", _dataBuf.DataUnit[idx].Total.ToString());
                                sqlCmd.CommandText = db.GetInsertQuery(tableName, vars);
                                sqlCmd.ExecuteNonQuery();
                            }
                            Trans.Commit();
                        }
                        catch
                        {
                            // Any failing insert undoes every row of this batch, and the original
                            // exception is re-thrown to ReportUp.
                            Trans.Rollback();
                            throw;
                        }
                        finally
                        {
                            cnn.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// DataBase로부터 Data를 Select하여 Table에 저장
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable dt;
            // Both selects filter on the same four values through GetReportTable; this one returns
            // every column, while SelectReport returns only the four columns shown in a report.
            string sql = "SELECT * FROM " + tableName +
                " WHERE STORE_ID = @storeId" +
                "   AND REG_ID   = @regId" +
                "   AND TYPE = @type" +
                "   AND DATE_TIME = @dateTime;";
            dt = GetReportTable(sql, _storeid, _regid, _repInfo);
            return dt;

        }
        /// <summary>
        /// DataBase로부터 Data를 Select하여 Table에 저장
        /// </summary>
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable dt;
            string sql = "SELECT DESC, CODE, COUNT, TOTAL "
                + "FROM " + tableName
                + " WHERE STORE_ID = @storeId"
                + "   AND REG_ID   = @regId"
                + "   AND TYPE     = @type"
                + "   AND DATE_TIME = @dateTime";
            dt = GetReportTable(sql, _storeid, _regid, _repInfo);
            return dt;
        }

        /// <summary>
        /// 조건 값을 파라미터로 넣어 Select 수행
        /// </summary>
        private static DataTable GetReportTable(string _sql, int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();
                using (SQLiteCommand sqlCmd = new SQLiteCommand(_sql, cnn))
                {
                    sqlCmd.Parameters.AddWithValue("@storeId", _storeid);
                    sqlCmd.Parameters.AddWithValue("@regId", _regid);
                    // Type is bound by its enum name, which matches how InsertData stores it. A
                    // null DateTime is bound as an empty string instead of a null parameter.
                    sqlCmd.Parameters.AddWithValue("@type", _repInfo.Type.ToString());
                    sqlCmd.Parameters.AddWithValue("@dateTime", _repInfo.DateTime ?? string.Empty);
                    using (SQLiteDataReader reader = sqlCmd.ExecuteReader())
                    {
                        dt.Load(reader);
                    }
                }
                cnn.Close();
            }
            return dt;
        }

        /// <summary>
        /// DataBase로부터 Data를 Delete
        /// </summary>
        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();
                using (SQLiteCommand sqlCmd = new SQLiteCommand(cnn))
                {
                    try
                    {
                        // Deletes all rows of one stored report; _type must be the enum name text
                        // as InsertData stored it.
                        string condition = "STORE_ID=@storeId AND REG_ID=@regId AND TYPE=@type AND DATE_TIME=@dateTime";
                        sqlCmd.CommandText = db.GetDeleteQuery(tableName, condition);
                        sqlCmd.Parameters.AddWithValue("@storeId", _storeid);
                        sqlCmd.Parameters.AddWithValue("@regId", _regid);
                        sqlCmd.Parameters.AddWithValue("@type", _type ?? string.Empty);
                        sqlCmd.Parameters.AddWithValue("@dateTime", _datetime ?? string.Empty);
                        sqlCmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // Errors are shown in a message box and not re-thrown, so callers cannot
                        // tell a failed delete from a successful one. Finding no matching rows is
                        // not an error.
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        cnn.Close();
                    }
                }
            }
        }
        #endregion
    }
}
