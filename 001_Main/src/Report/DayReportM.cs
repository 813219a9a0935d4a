/*
 * Fetches an X2 or Z2 day report through a communication object and stores each unit as a row in
 * TB_REP_DAY, with a share of the last unit's total, inside one transaction. ReportUp picks the
 * timestamp, fetches the data and then calls InsertData. The other methods read these rows back or
 * delete them by store, register, type and date-time, so the TYPE and DATE_TIME text written here
 * is what later calls must match.
 */
using System;
using System.Collections.Generic;
using Common;
using System.Data;
using Common.Define;
using Common.EcrData.Report;
using System.Data.SQLite;
using Main.Resources.Language;
using Common.EcrData;

namespace Main.Report
{
    class DayReportM
    {
        #region 12345678901234567890123456789012345678901234567890123456789012345678901234567890
        /// <summary>
        /// Every query in this class targets this table.
        /// </summary>
        private static string tableName = "TB_REP_DAY";
        /// <summary>
        /// Shared helper used to build insert and delete text and to run selects; InsertData and
        /// DeleteData open their own connections from SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        public static void ReportUp(Communication.CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                // 1업 데이터 저장
                DateTime currTime = DateTime.Now;
                string timeFormat = string.Empty;

                // The caller's DateTime is kept when given; otherwise the current time is
                // formatted to the second. SelectReport and DeleteData match DATE_TIME exactly, so
                // this text is the key for finding the rows again.
                if (_rptInfo.DateTime == null)
                {
                    timeFormat = currTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    timeFormat = _rptInfo.DateTime;
                }

                // Only X2 and Z2 are handled; any other type returns without communicating or
                // storing anything.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X2:
                        // X 리포트 데이터 송수신
                        EcrData<DayReportX2> dataBuf = new EcrData<DayReportX2>();
                        // The buffer handed to pgmUp is what InsertData writes next.
                        _comm.pgmUp(dataBuf);

                        //DB에 저장
                        InsertData(dataBuf, _storeid, _regid, _rptInfo.Type, timeFormat);
                        
                        break;
                    case ConstDefine.RptType.Z2:
                        // Z 리포트 데이터 송수신
                        EcrData<DayReportZ2> dataBuf2 = new EcrData<DayReportZ2>();
                        _comm.pgmUp(dataBuf2);

                        //DB에 저장
                        InsertData(dataBuf2, _storeid, _regid, _rptInfo.Type, timeFormat);
                        

                        break;
                }
            }
            catch (TimeoutException te)
            {
                // A timeout reaches callers as a plain Exception carrying the TIME_OUT text.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // A "nack" message becomes the NACK text; every other error, including insert
                // failures, is rethrown as a plain Exception with the same message, so callers see
                // only messages and never the original exception types.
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

        /// <summary>
        /// Writes one row per data unit of the buffer in a single transaction, so either all units
        /// are stored or none.
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime)
            where T : BasicReport, new()
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cm = new SQLiteCommand(cn))
                using (SQLiteTransaction tr = cn.BeginTransaction())
                {
                    bool failed = false;
                    try
                    {
                        for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                        {
                            // Units are labeled "1 Day", "2 Day" and so on, and the unit at index
                            // UnitCount - 1 is labeled "Total".
                            string desc = (i != _dataBuf.UnitCount - 1) ? (i + 1) + " Day" : "Total";

                            // Contents
                            Dictionary<string, string> contents = new Dictionary<string, string>();
                            // ID is the unit's index; STORE_ID, REG_ID, DATE_TIME and TYPE are the
                            // same for every row of one call.
                            contents.Add("ID", i.ToString());
                            contents.Add("STORE_ID", _storeid.ToString());
                            contents.Add("REG_ID", _regid.ToString());
                            contents.Add("DATE_TIME", _datetime);
                            // TYPE stores the enum name, such as "X2", so the type string given to
                            // DeleteData must be that same name.
                            contents.Add("TYPE", _type.ToString());
                            contents.Add("DESC", desc);
                            contents.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());
                            contents.Add("TOTAL", _dataBuf.DataUnit[i].Total.ToString());

                            double total = _dataBuf.DataUnit[i].Total;
                            // The last unit's total is the base for every unit's rate, including
                            // the last unit itself.
                            double sum = _dataBuf.DataUnit[_dataBuf.DataUnit.Count - 1].Total;
                            if (sum != 0d)
                            {
                                double rate = 0d;
                                // The rate is the share of the base in hundredths of a percent,
                                // rounded half away from zero: total 1 and sum 3 give 3333.33 +
                                // 0.5 = 3333.83, stored as "3333"; total -1 gives -3333.83, stored
                                // as "-3333"; a share of exactly 0 keeps rate 0.
                                if (total / sum > 0d)
                                {
                                    rate = total / sum * 10000d + 0.5;
                                }
                                else if (total / sum < 0d)
                                {
                                    rate = total / sum * 10000d - 0.5;
                                }
                                // Truncation is done by keeping the text before the first '.'.
                                contents.Add("RATE", rate.ToString().Split('.')[0]);
                            }
                            else
                            {
                                // A zero base would divide by zero, so the rate is stored as "0".
                                contents.Add("RATE", "0");
                            }
                            cm.CommandText = DayReportM.db.GetInsertQuery(tableName, contents);
                            cm.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex) 
                    {
                        // Rolling back and setting failed keeps the finally block from committing;
                        // the exception then goes on to the caller.
                        tr.Rollback();
                        failed = true;
                        throw;
                    }
                    finally
                    {
                        if (!failed)
                        {
                            tr.Commit();
                        }
                        cn.Close();
                    }
                }
            }
        }
        public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable result;
            // Returns every column for all date-times of the type; ids and type are compared as
            // quoted text.
            string query = "SELECT * FROM " + tableName
                         + " WHERE STORE_ID = '" + _storeid + "'"
                         + "   AND REG_ID   = '" + _regid + "'"
                         + "   AND TYPE = '" + _repInfo.Type.ToString() + "';";

            result = db.GetDataTable(query);

            return result;
        }

        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable result;
            string query = "SELECT DESC, COUNT, TOTAL, RATE"
                         + " FROM " + tableName
                         + " WHERE STORE_ID = " + _storeid + ""
                         + "   AND REG_ID   = " + _regid + ""
                         + "   AND TYPE     = '" + _repInfo.Type.ToString() + "'"
                         + "   AND DATE_TIME = '" + (_repInfo.DateTime ?? string.Empty).Replace("'", "''") + "'";

            result = db.GetDataTable(query);

            return result;
        }

        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cm = new SQLiteCommand(cn))
                {
                    try
                    {
                        // The numeric ids go straight into the text, while type and date-time are
                        // bound as parameters after GetDeleteQuery has built the command.
                        string whereClause = string.Format(
                            "STORE_ID={0} AND REG_ID={1} AND TYPE=@type AND DATE_TIME=@datetime",
                            _storeid, _regid);

                        cm.CommandText = DayReportM.db.GetDeleteQuery(tableName, whereClause);
                        cm.Parameters.AddWithValue("@type", _type ?? string.Empty);
                        // Null type or date-time is bound as an empty string, so only rows whose
                        // columns are empty would match.
                        cm.Parameters.AddWithValue("@datetime", _datetime ?? string.Empty);
                        cm.ExecuteNonQuery();
                    }
                    catch (Exception ex) 
                    {
                        // Failures are shown to the user and not rethrown, so callers cannot tell
                        // whether the delete happened.
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }
        #endregion
    }
}
