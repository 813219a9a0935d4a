/*
 * Fetches best- and worst-selling item reports from a register, keeps them in four local SQLite
 * tables (one per report kind), and reads or deletes them again. ReportUp picks the record type
 * from the command and from the X1 or X2 report type. It lets the CommC fill an EcrData buffer of
 * that type, then hands the buffer to InsertData with a timestamp. Every row of one fetch shares
 * the same store, register, type and timestamp. SelectTable, SelectReport and DeleteData find a
 * batch again by exactly those four values. Each method maps the command to its table with the
 * same switch, so a new report kind must be added to all four switches.
 */
using Common.EcrData;
using Common.EcrData.Report;
using Main.Communication;
using Main.Resources.Language;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Main.Report
{
    class BestWorstReportM
    {
        /// <summary>
        /// Shared database helper. In this class it builds the INSERT and DELETE text and runs the
        /// SELECT queries into DataTables, while inserts and deletes execute on connections opened
        /// here.
        /// </summary>
        private static Common.SQLiteDatabase db = Common.SQLiteDatabase.getObject();

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value stays null, so concatenating it into a query adds no
        /// characters.
        /// </summary>
        private static string EscapeSql(string _value)
        {
            return _value == null ? null : _value.Replace("'", "''");
        }

        /// <summary>
        /// Fetches one report from the register and stores it locally. Only the eight command and
        /// type pairs below do anything; any other pair returns without reading from the register
        /// or writing to the database.
        /// </summary>
        public static void ReportUp(CommC _comm, int _storeid, int _regid,
                                   Common.Define.ConstDefine.RptCmdList _cmd, ReportInfo _rptInfo)
        {
            try
            {
                DateTime nowTime = DateTime.Now;
                string procDate = string.Empty;

                // A timestamp given in _rptInfo is kept exactly as is, so the stored batch can
                // later be found with the same string. Without one, the current local time is
                // used, formatted as year-month-day and 24-hour time to the second.
                if (_rptInfo.DateTime == null)
                    procDate = nowTime.ToString("yyyy-MM-dd HH:mm:ss");
                else
                    procDate = _rptInfo.DateTime;
                
                //best by value
                if (_cmd == Common.Define.ConstDefine.RptCmdList.BestByValue)
                {
                    if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X1)
                    {
                        // The branches differ only in the record type: pgmUp is given an empty
                        // buffer of that type, and InsertData then stores whatever its DataUnit
                        // list holds afterwards.
                        EcrData<BestByValueX1> data = new EcrData<BestByValueX1>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                    else if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X2)
                    {
                        EcrData<BestByValueX2> data = new EcrData<BestByValueX2>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                }
                //best by quantity
                else if (_cmd == Common.Define.ConstDefine.RptCmdList.BestByQuantity)
                {
                    if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X1)
                    {
                        EcrData<BestByQuantityX1> data = new EcrData<BestByQuantityX1>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                    else if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X2)
                    {
                        EcrData<BestByQuantityX2> data = new EcrData<BestByQuantityX2>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                }
                //worst by value
                else if (_cmd == Common.Define.ConstDefine.RptCmdList.WorstByValue)
                {
                    if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X1)
                    {
                        EcrData<WorstByValueX1> data = new EcrData<WorstByValueX1>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                    else if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X2)
                    {
                        EcrData<WorstByValueX2> data = new EcrData<WorstByValueX2>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                }
                //worst by quantity
                else if (_cmd == Common.Define.ConstDefine.RptCmdList.WorstByQuantity)
                {
                    if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X1)
                    {
                        EcrData<WorstByQuantityX1> data = new EcrData<WorstByQuantityX1>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                    else if (_rptInfo.Type == Common.Define.ConstDefine.RptType.X2)
                    {
                        EcrData<WorstByQuantityX2> data = new EcrData<WorstByQuantityX2>();
                        _comm.pgmUp(data);

                        InsertData(data, _storeid, _regid, _cmd, _rptInfo.Type, procDate);
                    }
                }
            }
            catch (System.TimeoutException)
            {
                // A timeout becomes an exception carrying the localized TIME_OUT text, so callers
                // see only a plain Exception and a message, never the original exception type.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A register refusal arrives as an exception whose message is exactly nack and is
                // turned into the localized NACK text. Any other error is rethrown as a plain
                // Exception with the same message, which drops its original type and stack trace.
                if (e.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Writes every unit of the buffer as one row of the table chosen by _cmd, all inside one
        /// transaction. ID is the unit's position in the buffer, so a batch of three rows gets IDs
        /// 0, 1 and 2. TYPE is the enum name, the same text the select and delete methods compare
        /// against.
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid,
                        Common.Define.ConstDefine.RptCmdList _cmd, Common.Define.ConstDefine.RptType _type, string _datetime) where T : PluReport, new()
        {
            string tableName = string.Empty;

            // For a command outside the four report kinds, tableName stays empty.
            switch (_cmd)
            {
                case Common.Define.ConstDefine.RptCmdList.BestByValue:
                    tableName = "TB_REP_BESTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.BestByQuantity:
                    tableName = "TB_REP_BESTBYQUANTITY";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByValue:
                    tableName = "TB_REP_WORSTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByQuantity:
                    tableName = "TB_REP_WORSTBYQUANTITY";
                    break;
            }

            using (var conn = new SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(conn))
                {
                    using (var trans = conn.BeginTransaction())
                    {
                        try
                        {
                            // An empty buffer runs no INSERT and commits an empty transaction.
                            for (int index = 0; index < _dataBuf.DataUnit.Count; index++)
                            {
                                Dictionary<string, string> colPair;
                                colPair = new Dictionary<string, string>();
                                colPair.Add("ID", index.ToString());
                                colPair.Add("STORE_ID", _storeid.ToString());
                                colPair.Add("REG_ID", _regid.ToString());
                                colPair.Add("DATE_TIME", _datetime);
                                colPair.Add("TYPE", _type.ToString());
                                // Quotes in the description are doubled here in place, the same
                                // way EscapeSql does. A null description throws at this point and
                                // rolls back the whole batch.
                                colPair.Add("DESC", _dataBuf.DataUnit[index].Description.Replace("'", "''"));
                                colPair.Add("CODE", _dataBuf.DataUnit[index].PluCode.ToString());
                                colPair.Add("COUNT", _dataBuf.DataUnit[index].Count.ToString());
                                colPair.Add("TOTAL", _dataBuf.DataUnit[index].Total.ToString());
                                cmd.CommandText = db.GetInsertQuery(tableName, colPair);

                                cmd.ExecuteNonQuery();
                            }

                            // Committing once, after the loop, keeps a batch all-or-nothing.
                            trans.Commit();
                        }
                        catch
                        {
                            // Any failing row undoes every row of the batch, and the exception
                            // goes on to ReportUp, which reports it.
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

        //for screen
        public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            // Returns every column of one stored batch for display. DATE_TIME must equal,
            // character for character, the string ReportUp stored, and TYPE is compared with the
            // enum name as written by InsertData.
            DataTable dt;
            string tableName = string.Empty;

            switch (_repInfo.Report)
            {
                case Common.Define.ConstDefine.RptCmdList.BestByValue:
                    tableName = "TB_REP_BESTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.BestByQuantity:
                    tableName = "TB_REP_BESTBYQUANTITY";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByValue:
                    tableName = "TB_REP_WORSTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByQuantity:
                    tableName = "TB_REP_WORSTBYQUANTITY";
                    break;
            }

            // The numeric arguments and the enum go into the text directly; only the timestamp,
            // the one free-form string, passes through EscapeSql.
            string strQuery = "SELECT * FROM " + tableName +
                        " WHERE STORE_ID = '" + _storeid + "' " +
                        "   AND REG_ID   = '" + _regid + "' " +
                        "   AND TYPE = '" + _repInfo.Type + "' " +
                        "   AND DATE_TIME = '" + EscapeSql(_repInfo.DateTime) + "';";

            dt = db.GetDataTable(strQuery);

            return dt;
        }

        //for DB
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            // Returns only the description, code, count and total of one stored batch, leaving out
            // the key columns, under the same match rules as SelectTable.
            DataTable dt;
            string tableName = string.Empty;

            switch (_repInfo.Report)
            {
                case Common.Define.ConstDefine.RptCmdList.BestByValue:
                    tableName = "TB_REP_BESTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.BestByQuantity:
                    tableName = "TB_REP_BESTBYQUANTITY";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByValue:
                    tableName = "TB_REP_WORSTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByQuantity:
                    tableName = "TB_REP_WORSTBYQUANTITY";
                    break;
            }

            string strQuery = "SELECT DESC, CODE, COUNT, TOTAL FROM " + tableName +
                            " WHERE STORE_ID = " + _storeid +
                            "   AND REG_ID   = " + _regid +
                            "   AND TYPE     = '" + _repInfo.Type + "' " +
                            "   AND DATE_TIME = '" + EscapeSql(_repInfo.DateTime) + "'";

            dt = db.GetDataTable(strQuery);

            return dt;
        }

        /// <summary>
        /// Deletes one stored batch. _repInfo only chooses the table; the rows are matched by the
        /// _type and _datetime arguments, so these must be the enum name and the exact stored
        /// timestamp.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid, ReportInfo _repInfo, string _type, string _datetime)
        {
            string tableName = string.Empty;

            switch (_repInfo.Report)
            {
                case Common.Define.ConstDefine.RptCmdList.BestByValue:
                    tableName = "TB_REP_BESTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.BestByQuantity:
                    tableName = "TB_REP_BESTBYQUANTITY";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByValue:
                    tableName = "TB_REP_WORSTBYVALUE";
                    break;

                case Common.Define.ConstDefine.RptCmdList.WorstByQuantity:
                    tableName = "TB_REP_WORSTBYQUANTITY";
                    break;
            }

            using (var conn = new SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // Both strings pass through EscapeSql, and a null argument is formatted as
                        // an empty literal.
                        string whereStatement = string.Format("STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'", _storeid, _regid, EscapeSql(_type), EscapeSql(_datetime));
                        cmd.CommandText = db.GetDeleteQuery(tableName, whereStatement);

                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // Errors are passed to MainForm.MainFormV.ShowErrorMsg instead of being
                        // thrown, so the caller always returns normally.
                        MainForm.MainFormV.ShowErrorMsg(e.Message);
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
