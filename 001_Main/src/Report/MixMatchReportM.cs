/*
 * Keeps mix-and-match report rows in a local SQLite table, one row per description with its count
 * and total. ReportUp picks the report structure that matches the requested type, fills a buffer
 * for it through the communication object, and passes it with a time text to InsertData.
 * InsertData writes all units in one transaction. SelectTable returns every upload of a type for a
 * store and register, and SelectReport narrows that to one upload by its exact time text.
 * DeleteData removes one upload by store, register, type and time, and reports failures to the
 * user instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Main.MainForm;
using Main.Report;
using Main.Resources.Language;
using Main.Communication;
using Common;
using Common.EcrData;
using Common.EcrData.Report;
using Common.Define;

namespace Main.Report
{
    class MixMatchReportM
    {
        /// <summary>
        /// Table name used by every query in this class.
        /// </summary>
        private static string tableName = "TB_REP_MNM";
        /// <summary>
        /// Shared helper that builds the insert and delete text and runs the select queries.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        //MixMatchReport Upload
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime dtTime = DateTime.Now;
                string _datetime = string.Empty;

                // A null DateTime means the upload is stamped with the current local time as
                // year-month-day hours:minutes:seconds. A later select or delete must use this
                // same text to find the rows again.
                if (_rptInfo.DateTime == null)
                {
                    _datetime = dtTime.ToString("yyyy-MM-dd" + " " + "HH:mm:ss");
                }
                else
                {
                    _datetime = _rptInfo.DateTime;
                }

                EcrData<MixMatchReportX1> w_objMixMatchRepX1;
                EcrData<MixMatchReportX2> w_objMixMatchRepX2;
                EcrData<MixMatchReportZ1> w_objMixMatchRepZ1;
                EcrData<MixMatchReportZ2> w_objMixMatchRepZ2;

                // Four types are handled, each with its own element class. Any other type fetches
                // and stores nothing and raises no error.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        w_objMixMatchRepX1 = new EcrData<MixMatchReportX1>();
                        // The buffer that pgmUp receives is the one whose DataUnit list InsertData
                        // then writes.
                        _comm.pgmUp<MixMatchReportX1>(w_objMixMatchRepX1);
                        MixMatchReportM.InsertData<MixMatchReportX1>(w_objMixMatchRepX1, _storeid, _regid, _rptInfo.Type, _datetime);
                        break;

                    case ConstDefine.RptType.X2:
                        w_objMixMatchRepX2 = new EcrData<MixMatchReportX2>();
                        _comm.pgmUp<MixMatchReportX2>(w_objMixMatchRepX2);
                        MixMatchReportM.InsertData<MixMatchReportX2>(w_objMixMatchRepX2, _storeid, _regid, _rptInfo.Type, _datetime);
                        break;

                    case ConstDefine.RptType.Z1:
                        w_objMixMatchRepZ1 = new EcrData<MixMatchReportZ1>();
                        _comm.pgmUp<MixMatchReportZ1>(w_objMixMatchRepZ1);
                        MixMatchReportM.InsertData<MixMatchReportZ1>(w_objMixMatchRepZ1, _storeid, _regid, _rptInfo.Type, _datetime);
                        break;

                    case ConstDefine.RptType.Z2:
                        w_objMixMatchRepZ2 = new EcrData<MixMatchReportZ2>();
                        _comm.pgmUp<MixMatchReportZ2>(w_objMixMatchRepZ2);
                        MixMatchReportM.InsertData<MixMatchReportZ2>(w_objMixMatchRepZ2, _storeid, _regid, _rptInfo.Type, _datetime);
                        break;
                }
            }
            catch (TimeoutException)
            {
                // A timeout is turned into the localized TIME_OUT message so callers see a plain
                // Exception.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // Only the exact message "nack" maps to the localized NACK text. Every other
                // failure, including ones raised while inserting, is rethrown with its message
                // alone.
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
        /// Any element type deriving from DescBasicReport can be written, which lets all four
        /// report structures share this one insert path.
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : DescBasicReport, new()
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction transaction = conn.BeginTransaction())
                    {
                        try
                        {                              
                            // IDs restart at 0 for each call, so two uploads at different times
                            // both hold an ID 0 and differ only by DATE_TIME or TYPE.
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dicData = new Dictionary<string, string>();
                                dicData.Add("ID", i.ToString());
                                dicData.Add("STORE_ID", _storeid.ToString());
                                dicData.Add("REG_ID", _regid.ToString());
                                dicData.Add("DATE_TIME", _datetime);
                                dicData.Add("TYPE", _type.ToString());
                                // Quotes in the description are doubled, so Kid's becomes Kid''s
                                // in the query text. A null description throws, and the catch
                                // below undoes every row already inserted.
                                dicData.Add("DESC", _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                                dicData.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());
                                // Count and Total are stored as their default ToString() text.
                                dicData.Add("TOTAL", _dataBuf.DataUnit[i].Total.ToString());

                                cmd.CommandText = db.GetInsertQuery(MixMatchReportM.tableName, dicData);
                                cmd.ExecuteNonQuery();
                            }

                            // Committed once at the end, so the upload is stored in full or not at
                            // all.
                            transaction.Commit();
                        }
                        catch
                        {
                            // Rollback then rethrow, so ReportUp sees the failure and maps its
                            // message.
                            transaction.Rollback();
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
            DataTable w_objDataTable;
            // No time filter here: every stored upload of this type for the store and register is
            // returned.
            string switchString = "SELECT * FROM " + MixMatchReportM.tableName +
                                   " WHERE STORE_ID = " + "'" + _storeid + "'" +
                                   "   AND REG_ID   = " + "'" + _regid + "'" +
                                   "   AND TYPE = " + "'" + _repInfo.Type.ToString() + "';"; 

            w_objDataTable = db.GetDataTable(switchString);
                
            return w_objDataTable;
        }

        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable w_objDataTable;

            // Needs an exact DATE_TIME match on top of the store, register and type filters. A
            // null DateTime matches only rows stored with an empty time.
            string switchString = "SELECT DESC, COUNT, TOTAL FROM" +
                                   " " + MixMatchReportM.tableName + " WHERE STORE_ID = " + _storeid +
                                   "   AND REG_ID   = " + _regid +
                                   "   AND TYPE     = " + "'" + _repInfo.Type.ToString() + "'" +
                                   "   AND DATE_TIME = " + "'" + (_repInfo.DateTime ?? string.Empty).Replace("'", "''") + "'";

            w_objDataTable = db.GetDataTable(switchString);

            return w_objDataTable;
        }

        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open(); 
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // Type and time go in as parameters, with null turned into an empty
                        // string. Type must be the same enum name text InsertData wrote, such as
                        // the ToString() of Z1.
                        string strWhere = string.Format("STORE_ID={0} AND REG_ID={1} AND TYPE=@type AND DATE_TIME=@datetime", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(MixMatchReportM.tableName, strWhere);
                        cmd.Parameters.AddWithValue("@type", _type ?? string.Empty);
                        cmd.Parameters.AddWithValue("@datetime", _datetime ?? string.Empty);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // The error is only displayed; the caller gets no exception and no count
                        // of deleted rows.
                        MainFormV.ShowErrorMsg(e.Message);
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
