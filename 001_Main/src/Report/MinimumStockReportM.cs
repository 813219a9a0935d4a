/*
 * Stores and serves minimum-stock report rows kept in a local SQLite table. ReportUp gets a report
 * buffer through the communication object, stamps it with a time text and hands it to InsertData,
 * which writes every unit as one row in a single transaction. SelectTable and SelectReport read
 * those rows back by store, register and type, and SelectReport also matches the exact time text.
 * DeleteData removes one stored upload by the same keys, so the type and time text written at
 * upload are what later lookups and deletes must match.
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
    class MinimumStockReportM
    {
        /// <summary>
        /// Table shared by every method here; all queries name it through this field.
        /// </summary>
        private static string tableName = "TB_REP_MIN_STOCK";
        /// <summary>
        /// One shared database helper, used to build the insert and delete text and to run the
        /// select queries.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        //MinimumStockReport Upload
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime dtTime = DateTime.Now;
                string _datetime = string.Empty;

                // With no time given, the current local time is formatted as year-month-day
                // hours:minutes:seconds. This exact text goes into DATE_TIME and must be passed
                // back unchanged to SelectReport or DeleteData to reach the same rows.
                if (_rptInfo.DateTime == null)
                {
                    _datetime = dtTime.ToString("yyyy-MM-dd" + " " + "HH:mm:ss");
                }
                else
                {
                    _datetime = _rptInfo.DateTime;
                }

                EcrData<MinumStockReportX1> w_objMinStockrepX1;

                // Only X1 is handled; any other type falls through with nothing fetched or stored
                // and no error.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        w_objMinStockrepX1 = new EcrData<MinumStockReportX1>();
                        // The buffer given to pgmUp is the same one whose DataUnit list InsertData
                        // writes next.
                        _comm.pgmUp<MinumStockReportX1>(w_objMinStockrepX1);
                        MinimumStockReportM.InsertData<MinumStockReportX1>(w_objMinStockrepX1, _storeid, _regid, _rptInfo.Type, _datetime);
                        break;
                }
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // An error whose message is exactly "nack" becomes the localized NACK text; any
                // other error is rethrown as a plain Exception carrying only its message.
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
        /// Writes each buffer entry as one row, all inside one transaction on a fresh connection.
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : StockReport, new()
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
                            // Each row takes its list index as ID, so a buffer of three units
                            // stores IDs 0, 1 and 2; an empty list commits no rows.
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dicData = new Dictionary<string, string>();
                                dicData.Add("ID", i.ToString());
                                dicData.Add("STORE_ID", _storeid.ToString());
                                dicData.Add("REG_ID", _regid.ToString());
                                dicData.Add("DATE_TIME", _datetime);
                                dicData.Add("TYPE", _type.ToString());
                                // Single quotes are doubled, so a description such as Kid's goes
                                // into the query text as Kid''s. A null description throws and
                                // rolls the whole batch back.
                                dicData.Add("DESC", _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                                dicData.Add("CODE", _dataBuf.DataUnit[i].PluCode.ToString());
                                dicData.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());

                                cmd.CommandText = db.GetInsertQuery(MinimumStockReportM.tableName, dicData);
                                cmd.ExecuteNonQuery();
                            }

                            // Commit runs only after every row has been inserted, so one failing
                            // insert leaves none of the batch stored.
                            transaction.Commit();
                        }
                        catch
                        {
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
            // Matches store, register and type only, so rows from every upload time of that type
            // come back together.
            string switchString = "SELECT * FROM " + MinimumStockReportM.tableName +
                                   " WHERE STORE_ID = " + "'" + _storeid + "'" +
                                   "   AND REG_ID   = " + "'" + _regid + "'" +
                                   "   AND TYPE = " + "'" + _repInfo.Type.ToString() + "';";

            w_objDataTable = db.GetDataTable(switchString);

            return w_objDataTable;
        }

        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            DataTable w_objDataTable;

            // Unlike SelectTable, this also needs DATE_TIME to equal the stored text exactly. A
            // null DateTime searches for an empty string, and any quotes in the time text are
            // doubled.
            string switchString = "SELECT DESC, CODE, COUNT FROM" +
                                   " " + MinimumStockReportM.tableName + " WHERE STORE_ID = " + _storeid +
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
                        // Store and register are numbers placed straight into the text, while type
                        // and time are bound as parameters. Pass the enum's ToString() text for
                        // type, since that is what InsertData stored.
                        string strWhere = string.Format("STORE_ID={0} AND REG_ID={1} AND TYPE=@type AND DATE_TIME=@datetime", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(MinimumStockReportM.tableName, strWhere);
                        cmd.Parameters.AddWithValue("@type", _type ?? string.Empty);
                        cmd.Parameters.AddWithValue("@datetime", _datetime ?? string.Empty);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // Failures are shown to the user and not rethrown, so a caller cannot tell
                        // whether any rows were removed.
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
