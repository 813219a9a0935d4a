/*
 * Receives electronic-journal X1 and Z1 reports from a register and stores each printed line as a
 * row in the SQLite table TB_REP_EJ. ReportUp chooses a 3-inch or a standard buffer type from the
 * register's printer setting, fills it with CommC.pgmUp, and writes every line in one transaction.
 * Each stored row is keyed by store, register, report type name and a date-time string.
 * SelectTable, SelectReport and DeleteData use that same key to read or remove rows. Transfer
 * failures are rethrown with localized messages.
 */
using System;
using System.Collections.Generic;

namespace Main.Report
{
    /// <summary>
    /// EJ Report Class
    /// </summary>
    internal class EjReportM
    {
        /// <summary>
        /// The single table read and written by every method here.
        /// </summary>
        private static string tableName = "TB_REP_EJ";
        private static Common.SQLiteDatabase db = Common.SQLiteDatabase.getObject();

        /// <summary>
        /// EJ Report Upload
        /// </summary>
        public static void ReportUp(Communication.CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime now = DateTime.Now;
                string datetime = string.Empty;

                // Without a supplied time, the current local time formatted as "yyyy-MM-dd
                // HH:mm:ss" (for example "2024-05-01 13:05:09") becomes the DATE_TIME key.
                // SelectReport and DeleteData must be given the same string.
                if (_rptInfo.DateTime == null)
                {
                    datetime = now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    datetime = _rptInfo.DateTime;
                }

                // Ecr Info
                Main.MainForm.EcrInfo ecrInfo = Main.MainForm.EcrInfo.GetRegInfo(_storeid, _regid);

                // Report types other than X1 and Z1 fall through without any transfer.
                switch (_rptInfo.Type)
                {
                    case Common.Define.ConstDefine.RptType.X1:
                        // Requires an exact match with "3INCH,1ST"; any other printer value uses
                        // the standard report layout.
                        if (ecrInfo.Printer == "3INCH,1ST")
                        {
                            var PLURpt = new Common.EcrData.EcrData<Common.EcrData.Report.EjReport3InchX1>();
                            // Receives the report lines from the register into PLURpt.DataUnit.
                            _comm.pgmUp(PLURpt);
                            InsertData3Inch(PLURpt, _storeid, _regid, _rptInfo.Type, datetime);
                        }
                        else
                        {
                            var PLURpt = new Common.EcrData.EcrData<Common.EcrData.Report.EjReportX1>();
                            _comm.pgmUp(PLURpt);
                            InsertData(PLURpt, _storeid, _regid, _rptInfo.Type, datetime); 
                        }

                        break;

                    case Common.Define.ConstDefine.RptType.Z1:
                        if (ecrInfo.Printer == "3INCH,1ST")
                        {
                            var PLURpt = new Common.EcrData.EcrData<Common.EcrData.Report.EjReport3InchZ1>();
                            _comm.pgmUp(PLURpt);
                            InsertData3Inch(PLURpt, _storeid, _regid, _rptInfo.Type, datetime); 
                        }
                        else
                        {
                            var PLURpt = new Common.EcrData.EcrData<Common.EcrData.Report.EjReportZ1>();
                            _comm.pgmUp(PLURpt);
                            InsertData(PLURpt, _storeid, _regid, _rptInfo.Type, datetime); 
                        }

                        break;

                }
            }
            catch (System.TimeoutException)
            {
                // Replaces a timeout with the localized TIME_OUT text.
                throw new Exception(Main.Resources.Language.DescList.TIME_OUT);
            }
            catch (Exception err)
            {
                // A NACK reply is recognised by the exact message "nack". Other errors are
                // rethrown as new exceptions that keep only the message.
                if (err.Message == "nack")
                {
                    throw new Exception(Main.Resources.Language.DescList.NACK);
                }
                else
                {
                    throw new Exception(err.Message);
                }
            }
        }

        /// <summary>
        /// Writes one row per report line in one transaction. If any insert fails, the transaction
        /// is rolled back and the exception rethrown, so a report is stored completely or not at
        /// all.
        /// </summary>
        public static void InsertData<T>(Common.EcrData.EcrData<T> _dataBuf, int _storeid, int _regid, Common.Define.ConstDefine.RptType _type, string _datetime)
            where T : Common.EcrData.Report.EjReport, new()
        {
            using (var conn = new System.Data.SQLite.SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (var cmdSQLite = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    using (var trans = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dic = new Dictionary<string, string>();

                                // ID is the line's position, 0 to n-1, and restarts for every
                                // report. Rows are told apart by store, register, TYPE and
                                // DATE_TIME.
                                dic.Add("ID", i.ToString());
                                dic.Add("STORE_ID", _storeid.ToString());
                                dic.Add("REG_ID", _regid.ToString());
                                dic.Add("DATE_TIME", _datetime);
                                // Stores the enum name, for example "X1", which is the value the
                                // select queries compare against.
                                dic.Add("TYPE", _type.ToString());
                                // Doubles single quotes because GetInsertQuery puts the value into
                                // SQL text, so "It's" becomes "It''s". Description must not be
                                // null here.
                                dic.Add("PRT_LINE", _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                                dic.Add("CONS_NO", _dataBuf.DataUnit[i].ConsNo.ToString());
                                dic.Add("CLERK_NO", _dataBuf.DataUnit[i].ClerkNo.ToString());
                                dic.Add("STATUS", "0");

                                cmdSQLite.CommandText = db.GetInsertQuery(tableName, dic);
                                cmdSQLite.ExecuteNonQuery();
                            }

                            // Commits only after every line has been inserted.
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

        /// <summary>
        /// Does the same as InsertData for 3-inch report lines, but escapes PRT_LINE through
        /// EscapeQuote, which lets a null description through.
        /// </summary>
        public static void InsertData3Inch<T>(Common.EcrData.EcrData<T> _dataBuf, int _storeid, int _regid, Common.Define.ConstDefine.RptType _type, string _datetime)
            where T : Common.EcrData.Report.EjReport3Inch, new()
        {
            using (var conn = new System.Data.SQLite.SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (var cmdSQLite = new System.Data.SQLite.SQLiteCommand(conn))
                { 
                    using (var trans = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dic = new Dictionary<string, string>();

                                dic.Add("ID", i.ToString());
                                dic.Add("STORE_ID", _storeid.ToString());
                                dic.Add("REG_ID", _regid.ToString());
                                dic.Add("DATE_TIME", _datetime);
                                dic.Add("TYPE", _type.ToString());
                                dic.Add("PRT_LINE", EscapeQuote(_dataBuf.DataUnit[i].Description));
                                dic.Add("CONS_NO", _dataBuf.DataUnit[i].ConsNo.ToString());
                                dic.Add("CLERK_NO", _dataBuf.DataUnit[i].ClerkNo.ToString());
                                dic.Add("STATUS", "0");

                                cmdSQLite.CommandText = db.GetInsertQuery(tableName, dic);
                                cmdSQLite.ExecuteNonQuery();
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

        /// <summary>
        /// Select EJ Report Rows
        /// </summary>
        public static System.Data.DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            System.Data.DataTable dtMenuList = new System.Data.DataTable();
            string query;
            // Returns all columns for every stored report of this type, across all date-times.
            // Store and register are compared as quoted text.
            query = string.Format("SELECT * FROM " + tableName + " "
                                  + "WHERE STORE_ID = '" + _storeid + "' "
                                  + "  AND REG_ID   = '" + _regid + "' "
                                  + "  AND TYPE = '" + _repInfo.Type + "';");
            

            dtMenuList = db.GetDataTable(query);

            return dtMenuList;
        }

        public static System.Data.DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            System.Data.DataTable dt;
            string query;
            // Returns only the printed lines of the single report identified by type and
            // DATE_TIME.
            query = "SELECT PRT_LINE "
                  + "FROM " + tableName + " "
                  + "WHERE STORE_ID = " + _storeid + " "
                  + "  AND REG_ID   = " + _regid + " "
                  + "  AND TYPE     = '" + _repInfo.Type + "' "
                  + "  AND DATE_TIME = '" + EscapeQuote(_repInfo.DateTime) + "'";
            dt = db.GetDataTable(query);

            return dt;
        }

        /// <summary>
        /// Here _type is a string and must equal the stored enum name, such as "Z1", for any rows
        /// to match.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (var conn = new System.Data.SQLite.SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (var cmd = new System.Data.SQLite.SQLiteCommand(conn))
                {
                    try
                    {
                        // Quotes inside the type and date-time are doubled before they are placed
                        // in the WHERE text.
                        string whereStr = string.Format("STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'", _storeid, _regid, EscapeQuote(_type), EscapeQuote(_datetime));

                        cmd.CommandText = db.GetDeleteQuery(tableName, whereStr);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception err)
                    {
                        // Errors are shown in a dialog and not rethrown, so callers cannot tell
                        // that a delete failed.
                        MainForm.MainFormV.ShowErrorMsg(err.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Doubles each single quote for use inside SQL string literals, and returns null
        /// unchanged. For example, "a'b" becomes "a''b".
        /// </summary>
        private static string EscapeQuote(string _value)
        {
            return _value == null ? null : _value.Replace("'", "''");
        }
    }
}
