/*
 * Uploads group report data from a register and stores it in TB_REP_GROUP. ReportUp picks the
 * report class for the requested type and has the communication object fill an EcrData buffer.
 * InsertData then writes each unit as one row, tagged with store, register, type and a date-time
 * string, in a single transaction. SelectTable, SelectReport and DeleteData find those rows again
 * by the same tags, so the date-time string is what separates one upload from another. Upload
 * failures reach the caller as exceptions with localized text, while delete errors are only shown
 * to the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;
using Main.MainForm;
using System.Data.SQLite;

namespace Main.Report
{
    class GroupReportM
    {
        private static string tableName = "TB_REP_GROUP";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal and passes null through
        /// unchanged.
        /// </summary>
        private static string EscapeText(string _value)
        {
            return _value == null ? null : _value.Replace("'", "''");
        }

        public static void ReportUp(Communication.CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {                
                DateTime now = DateTime.Now;
                string today = string.Empty;
                // The tag is the report's own DateTime when one is given, otherwise the current
                // local time as yyyy-MM-dd HH:mm:ss. The same string is needed later to read or
                // delete this upload.
                if (_rptInfo.DateTime == null) today = now.ToString("yyyy-MM-dd HH:mm:ss");
                else today = _rptInfo.DateTime;

                // Only X1, X2, Z1 and Z2 are handled; any other type fetches and stores nothing
                // and returns normally.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        EcrData<GroupReportX1> x1 = new EcrData<GroupReportX1>();
                        _comm.pgmUp<GroupReportX1>(x1);
                        InsertData<GroupReportX1>(x1, _storeid, _regid, _rptInfo.Type, today);
                        break;
                    case ConstDefine.RptType.X2:
                        EcrData<GroupReportX2> x2 = new EcrData<GroupReportX2>();
                        _comm.pgmUp<GroupReportX2>(x2);
                        InsertData<GroupReportX2>(x2, _storeid, _regid, _rptInfo.Type, today);
                        break;
                    case ConstDefine.RptType.Z1:
                        EcrData<GroupReportZ1> z1 = new EcrData<GroupReportZ1>();
                        _comm.pgmUp<GroupReportZ1>(z1);
                        InsertData<GroupReportZ1>(z1, _storeid, _regid, _rptInfo.Type, today);
                        break;
                    case ConstDefine.RptType.Z2:
                        EcrData<GroupReportZ2> z2 = new EcrData<GroupReportZ2>();
                        _comm.pgmUp<GroupReportZ2>(z2);
                        InsertData<GroupReportZ2>(z2, _storeid, _regid, _rptInfo.Type, today);
                        break;
                }

            }
            catch (TimeoutException)
            {
                // A timeout becomes a plain Exception carrying the localized time-out text.
                throw new Exception(Main.Resources.Language.DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A message of exactly "nack" is turned into the localized NACK text. Every other
                // exception, including a failure in InsertData, is rethrown as a new Exception
                // that keeps only its message.
                if (e.Message == "nack")
                {
                    throw new Exception(Main.Resources.Language.DescList.NACK);
                }
                else throw new Exception(e.Message);
            }
        }

        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : DescBasicReport, new()
        {
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    using (SQLiteTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // ID is the unit's index in this buffer, so each upload numbers its
                            // rows from 0 to Count-1; three units give IDs 0, 1 and 2.
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dictData = new Dictionary<string, string>();
                                dictData.Add("ID", i.ToString());
                                dictData.Add("STORE_ID", _storeid.ToString());
                                dictData.Add("REG_ID", _regid.ToString());
                                dictData.Add("DATE_TIME", EscapeText(_datetime));
                                dictData.Add("TYPE", _type.ToString());
                                // A null Description throws here, and the catch below then rolls
                                // back every row already inserted in this call.
                                dictData.Add("DESC", _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                                dictData.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());
                                dictData.Add("TOTAL", _dataBuf.DataUnit[i].Total.ToString());
                                command.CommandText = db.GetInsertQuery(tableName, dictData);
                                command.ExecuteNonQuery();
                            }
                            // Committing once after the loop makes an upload all-or-nothing: any
                            // failing insert leads to Rollback and a rethrow to the caller.
                            transaction.Commit();
                        }
                        catch
                        {
                            transaction.Rollback();
                            throw;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            }
        }

        public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable dtTable;
            // Filters on store, register and type only, so rows from every upload of that type
            // come back together.
            string canExe = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "'"
                + "   AND TYPE = '" + _repInfo.Type.ToString() + "';";
            dtTable = db.GetDataTable(canExe);
            return dtTable;
        }

        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable dtTable;
            // Adding the date-time tag narrows the result to the DESC, COUNT and TOTAL rows of a
            // single upload.
            string canExe = "SELECT DESC, COUNT, TOTAL FROM " + tableName + " WHERE STORE_ID = " + _storeid + ""
                + "   AND REG_ID   = " + _regid + ""
                + "   AND TYPE     = '" + _repInfo.Type.ToString() + "'"
                + "   AND DATE_TIME = '" + EscapeText(_repInfo.DateTime) + "'";
            dtTable = db.GetDataTable(canExe);
            return dtTable;
        }

        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    try
                    {

                        // TYPE holds the RptType name written by InsertData, for example X1, so
                        // _type only matches when given in that form.
                        string where = string.Format("STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'", _storeid, _regid, EscapeText(_type), EscapeText(_datetime));

                        command.CommandText = db.GetDeleteQuery(tableName, where);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // Failures are shown to the user and not thrown, so a caller cannot tell
                        // whether any rows were deleted.
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }
    }
}
