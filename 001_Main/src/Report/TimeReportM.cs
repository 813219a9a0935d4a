/*
 * Reads an hourly sales report from a register and stores it in table TB_REP_TIME, with one row
 * per hour slot plus a final Total row. All rows of one upload share the same store, register,
 * type and date-time string. That group is the key SelectTable, SelectReport and DeleteData use to
 * find or remove the report again. Each row also keeps its share of the Total row in hundredths of
 * a percent.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Common;
using System.Data;
using Common.EcrData;
using Common.EcrData.Report;
using Common.Define;
using Main.Resources.Language;
using Main.Communication;

namespace Main.Report
{
    class TimeReportM
    {
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime dt = DateTime.Now;
                string sDateTime = String.Empty;
                // A report with no DateTime is stamped with the current local time. That string
                // then becomes part of the key for all its rows.
                if (_rptInfo.DateTime == null)
                {
                    sDateTime = dt.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    sDateTime = _rptInfo.DateTime;
                }

                // Each report type has its own record class. The buffer given to pgmUp is then the
                // one inserted. Types without a case here do nothing.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        {
                            EcrData<TimeReportX1> _ackBuf = new EcrData<TimeReportX1>();
                            _comm.pgmUp<TimeReportX1>(_ackBuf);
                            InsertData<TimeReportX1>(_ackBuf, _storeid, _regid, _rptInfo.Type, sDateTime);
                        } break;
                    case ConstDefine.RptType.X2:
                        {
                            EcrData<TimeReportX2> _ackBuf = new EcrData<TimeReportX2>();
                            _comm.pgmUp<TimeReportX2>(_ackBuf);
                            InsertData<TimeReportX2>(_ackBuf, _storeid, _regid, _rptInfo.Type, sDateTime);
                        } break;
                    case ConstDefine.RptType.Z1:
                        {
                            EcrData<TimeReportZ1> _ackBuf = new EcrData<TimeReportZ1>();
                            _comm.pgmUp<TimeReportZ1>(_ackBuf);
                            InsertData<TimeReportZ1>(_ackBuf, _storeid, _regid, _rptInfo.Type, sDateTime);
                        } break;
                    case ConstDefine.RptType.Z2:
                        {
                            EcrData<TimeReportZ2> _ackBuf = new EcrData<TimeReportZ2>();
                            _comm.pgmUp<TimeReportZ2>(_ackBuf);
                            InsertData<TimeReportZ2>(_ackBuf, _storeid, _regid, _rptInfo.Type, sDateTime);
                        } break;
                }
            }
            catch (TimeoutException)
            {
                // A timeout reaches the caller as a plain Exception carrying the DescList.TIME_OUT
                // text.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // The message "nack" is swapped for the DescList.NACK text. Any other failure is
                // thrown again as a plain Exception with the same message.
                if (e.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                throw new Exception(e.Message);
            }
        }

        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : BasicReport, new()
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                // The last unit is labelled Total. The others get an hour range,
                                // for example i = 0 gives "0 - 1 Time".
                                string desc = (i == _dataBuf.UnitCount - 1) ? "Total" : i.ToString() + " - " + (i + 1).ToString() + " Time";
                                Dictionary<string, string> column = new Dictionary<string, string>();
                                // ID is the unit's index in this report, so every upload uses IDs
                                // starting at 0.
                                column.Add("ID", i.ToString());
                                column.Add("STORE_ID", _storeid.ToString());
                                column.Add("REG_ID", _regid.ToString());
                                column.Add("DATE_TIME", _datetime);
                                column.Add("TYPE", _type.ToString());
                                column.Add("DESC", desc);
                                column.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());
                                column.Add("TOTAL", _dataBuf.DataUnit[i].Total.ToString());

                                T data = _dataBuf.DataUnit[i];
                                double buf1 = data.Total;
                                // The divisor is always the last unit, the Total row.
                                double buf2 = _dataBuf.DataUnit[_dataBuf.DataUnit.Count - 1].Total;


                                // The rate is the share of the total times 10000, rounded half
                                // away from zero. The fraction is then cut off at the '.'. For
                                // example, 50 of 200 gives 2500.5, stored as "2500", meaning
                                // 25.00%. With -50 it gives "-2500". A zero total gives "0".
                                if (buf2 != 0)
                                {
                                    double ret = 0;
                                    if ((buf1 / buf2) > 0)
                                        ret = (double)(((double)buf1 / (double)buf2) * 10000.0 + 0.5);
                                    else if ((buf1 / buf2) < 0)
                                        ret = (double)(((double)buf1 / (double)buf2) * 10000.0 - 0.5);

                                    string[] sbuf = ret.ToString().Split('.');
                                    column.Add("RATE", sbuf[0]);
                                }
                                else
                                {
                                    column.Add("RATE", "0");
                                }
                                // db only builds the SQL text. The statement runs on this method's
                                // own connection and transaction.
                                comm.CommandText = db.GetInsertQuery(tableName, column);
                                comm.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        catch (Exception)
                        {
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

        public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable dataTable;
            string sql =
                "SELECT * FROM " + tableName +
                " WHERE STORE_ID = '" + _storeid +
                "'   AND REG_ID   = '" + _regid +
                "'   AND TYPE     = '" + _repInfo.Type.ToString() +
                "'   AND DATE_TIME = '" + EscapeSql(_repInfo.DateTime) + "';";
            // Returns every column of one stored report, found by its four key values.
            dataTable = db.GetDataTable(sql);
            return dataTable;
        }

        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable dataTable;
            // Returns only the four display columns for one report. Here the store and register
            // ids are written as numbers, not quoted strings.
            string sql =
                "SELECT DESC, COUNT, TOTAL, RATE FROM " + tableName +
                " WHERE STORE_ID = " + _storeid +
                "   AND REG_ID   = " + _regid +
                "   AND TYPE     = '" + _repInfo.Type.ToString() +
                "'   AND DATE_TIME = '" + EscapeSql(_repInfo.DateTime) + "';";
            dataTable = db.GetDataTable(sql);
            return dataTable;
        }

        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    try
                    {
                        // Removes every row of one upload: all its hour slots and its Total row.
                        // Errors are shown to the user and are not thrown to the caller.
                        string condition = string.Format("STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'", _storeid, _regid, EscapeSql(_type), EscapeSql(_datetime));

                        comm.CommandText = db.GetDeleteQuery(tableName, condition);
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainForm.MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        private static string EscapeSql(string _value)
        {
            // Doubles single quotes so that an apostrophe cannot end the quoted SQL literal. A
            // null value stays null.
            return (_value == null) ? null : _value.Replace("'", "''");
        }

        private static string tableName = "TB_REP_TIME";
        /// <summary>
        /// Shared by all methods for building queries and reading tables. It is set once, when the
        /// class is first used.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
    }
}
