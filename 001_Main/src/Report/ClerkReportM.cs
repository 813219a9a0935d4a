/*
 * Uploads the clerk report of a register and stores it in SQLite, where it is read back and
 * deleted again. ReportUp picks the X1, X2, Z1 or Z2 record types, polls the lines and then the
 * clerk names, and passes both to InsertData, which writes them in a single transaction. Each
 * stored upload is keyed by store, register, report type and the DATE_TIME string.
 * SelectClkDescTable and SelectReport read rows back through GetReportTable with that same key,
 * and DeleteData removes one upload from both tables.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Common.EcrData.Report;
using Main.Communication;
using Main.Resources.Language;
using Main.MainForm;
using Main.Program;

namespace Main.Report
{
    /// <summary>
    /// The clerk report: the lines of every clerk (TB_REP_CLERK, described by TB_CLKREP_LOGO on the
    /// line number) and the clerks' names (TB_REP_CLERK_DESC), one upload of each per report. A report
    /// file holds the lines alone.
    /// </summary>
    internal class ClerkReportM
    {
        /// <summary>
        /// Table names are joined into the SQL text; every other value goes in as a parameter.
        /// </summary>
        private static string tableName = "TB_REP_CLERK";
        private static string descTableName = "TB_REP_CLERK_DESC";

        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo, bool _fromFile = false)
        {
            try
            {
                // This string becomes the upload's key, so later reads and deletes must pass
                // exactly the same text, seconds included.
                string dateTime = _rptInfo.DateTime ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // A report type outside these four stores nothing and raises no error.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        // C# evaluates arguments left to right, so the lines are polled before the
                        // names.
                        InsertData(_comm.pgmUp(new EcrData<ClerkReportX1>()), Names<ClerkDescReportX1>(_comm, _storeid, _regid, _fromFile), _storeid, _regid, _rptInfo.Type, dateTime);
                        break;
                    case ConstDefine.RptType.X2:
                        InsertData(_comm.pgmUp(new EcrData<ClerkReportX2>()), Names<ClerkDescReportX2>(_comm, _storeid, _regid, _fromFile), _storeid, _regid, _rptInfo.Type, dateTime);
                        break;
                    case ConstDefine.RptType.Z1:
                        InsertData(_comm.pgmUp(new EcrData<ClerkReportZ1>()), Names<ClerkDescReportZ1>(_comm, _storeid, _regid, _fromFile), _storeid, _regid, _rptInfo.Type, dateTime);
                        break;
                    case ConstDefine.RptType.Z2:
                        InsertData(_comm.pgmUp(new EcrData<ClerkReportZ2>()), Names<ClerkDescReportZ2>(_comm, _storeid, _regid, _fromFile), _storeid, _regid, _rptInfo.Type, dateTime);
                        break;
                }
            }
            catch (TimeoutException)
            {
                // A timeout reaches the caller as a plain Exception carrying the localized
                // time-out text.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown with only its message: the original exception type
                // and the inner exception are not kept.
                if (ex.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The clerks' names, polled after the lines; for a report file the register's clerks in its
        /// clerk program (TB_CLERK), in clerk-number order.
        /// </summary>
        private static EcrData<D> Names<D>(CommC _comm, int _storeid, int _regid, bool _fromFile) where D : ClerkDescReport, new()
        {
            // For a live upload, the names come from the register in a second poll.
            if (!_fromFile)
                return _comm.pgmUp(new EcrData<D>());

            EcrData<D> names = new EcrData<D>();
            // Only Description is copied from each clerk program entry; the name's position
            // becomes its ID when stored.
            foreach (Clerk clerk in ClerkM.GetAllData(_storeid, _regid).DataUnit)
                names.AddUnit(new D { Description = clerk.Description });
            return names;
        }

        /// <summary>
        /// Stores the lines (ID = the line's number within its clerk, CLERK_ID = the clerk's number)
        /// and the names (ID = their order) of one upload.
        /// </summary>
        public static void InsertData<T, D>(EcrData<T> _lines, EcrData<D> _descs, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime)
            where T : ClerkReport, new()
            where D : ClerkDescReport, new()
        {
            // Lines and names share one connection and transaction, so an upload is stored whole
            // or not at all.
            using (SQLiteConnection cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();
                using (SQLiteTransaction trans = cnn.BeginTransaction())
                {
                    try
                    {
                        // The line number restarts whenever ClerkNum differs from the previous
                        // line: clerks 1,1,1,2,2 give IDs 0,1,2,0,1. Clerks 1,2,1 give IDs 0,0,0.
                        int line = 0;
                        for (int idx = 0; idx < _lines.DataUnit.Count; idx++)
                        {
                            if (idx > 0 && _lines.DataUnit[idx].ClerkNum != _lines.DataUnit[idx - 1].ClerkNum)
                            {
                                line = 0;
                            }

                            using (SQLiteCommand sqlCmd = new SQLiteCommand(
                                "INSERT INTO " + tableName + " (ID, STORE_ID, REG_ID, CLERK_ID, DATE_TIME, TYPE, COUNT, TOTAL)" +
                                " VALUES (@id, @storeId, @regId, @clerkId, @dateTime, @type, @count, @total)", cnn))
                            {
                                // This ID is what SelectReport joins to TB_CLKREP_LOGO.ID, so a
                                // line's position within its clerk picks its description.
                                sqlCmd.Parameters.AddWithValue("@id", line++);
                                sqlCmd.Parameters.AddWithValue("@storeId", _storeid);
                                sqlCmd.Parameters.AddWithValue("@regId", _regid);
                                sqlCmd.Parameters.AddWithValue("@clerkId", _lines.DataUnit[idx].ClerkNum);
                                sqlCmd.Parameters.AddWithValue("@dateTime", _datetime);
                                sqlCmd.Parameters.AddWithValue("@type", _type.ToString());
                                // Count and total are stored as their ToString text.
                                sqlCmd.Parameters.AddWithValue("@count", _lines.DataUnit[idx].Count.ToString());
                                sqlCmd.Parameters.AddWithValue("@total", _lines.DataUnit[idx].Total.ToString());
                                sqlCmd.ExecuteNonQuery();
                            }
                        }

                        for (int idx = 0; idx < _descs.DataUnit.Count; idx++)
                        {
                            using (SQLiteCommand sqlCmd = new SQLiteCommand(
                                "INSERT INTO " + descTableName + " (ID, STORE_ID, REG_ID, DATE_TIME, TYPE, DESC)" +
                                " VALUES (@id, @storeId, @regId, @dateTime, @type, @desc)", cnn))
                            {
                                // The name's position is its ID, which SelectClkDescTable orders
                                // by.
                                sqlCmd.Parameters.AddWithValue("@id", idx);
                                sqlCmd.Parameters.AddWithValue("@storeId", _storeid);
                                sqlCmd.Parameters.AddWithValue("@regId", _regid);
                                sqlCmd.Parameters.AddWithValue("@dateTime", _datetime);
                                sqlCmd.Parameters.AddWithValue("@type", _type.ToString());
                                sqlCmd.Parameters.AddWithValue("@desc", _descs.DataUnit[idx].Description);
                                sqlCmd.ExecuteNonQuery();
                            }
                        }
                        trans.Commit();
                    }
                    catch
                    {
                        // Any failure rolls back both tables for this upload, then rethrows with
                        // the original stack trace.
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>The clerks' names of one upload, in their order.</summary>
        public static DataTable SelectClkDescTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            string sql = "SELECT DESC FROM " + descTableName +
                " WHERE STORE_ID = @storeId" +
                "   AND REG_ID   = @regId" +
                "   AND TYPE     = @type" +
                "   AND DATE_TIME = @dateTime" +
                " ORDER BY ID";
            // -1 is passed because this query has no @clerkId placeholder.
            return GetReportTable(sql, _storeid, _regid, -1, _repInfo);
        }

        /// <summary>
        /// The lines of one clerk of one upload: description, count, total. The names come one per
        /// clerk from clerk 1 on, so the name at index _clerkIndex is clerk _clerkIndex + 1.
        /// </summary>
        public static DataTable SelectReport(int _storeid, int _regid, int _clerkIndex, ReportInfo _repInfo)
        {
            // The LEFT JOIN keeps a line that has no matching logo, with a null description. The
            // logo is matched on store, register and ID only, not on type or time.
            string sql = "SELECT CLKLOGO.DESC, CLKRPT.COUNT, CLKRPT.TOTAL" +
                " FROM " + tableName + " AS CLKRPT" +
                " LEFT JOIN TB_CLKREP_LOGO AS CLKLOGO" +
                " ON CLKRPT.ID = CLKLOGO.ID" +
                " AND CLKRPT.STORE_ID = CLKLOGO.STORE_ID" +
                " AND CLKRPT.REG_ID = CLKLOGO.REG_ID" +
                " WHERE CLKRPT.STORE_ID = @storeId" +
                "   AND CLKRPT.REG_ID   = @regId" +
                "   AND CLKRPT.TYPE     = @type" +
                "   AND CLKRPT.DATE_TIME = @dateTime" +
                "   AND CLKRPT.CLERK_ID = @clerkId" +
                " ORDER BY CLKRPT.ID";
            return GetReportTable(sql, _storeid, _regid, _clerkIndex + 1, _repInfo);
        }

        private static DataTable GetReportTable(string _sql, int _storeid, int _regid, int _clerkId, ReportInfo _repInfo)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            using (SQLiteCommand sqlCmd = new SQLiteCommand(_sql, cnn))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqlCmd))
            {
                sqlCmd.Parameters.AddWithValue("@storeId", _storeid);
                sqlCmd.Parameters.AddWithValue("@regId", _regid);
                sqlCmd.Parameters.AddWithValue("@type", _repInfo.Type.ToString());
                // A report without a time is looked up with an empty string, which matches only
                // rows stored with an empty DATE_TIME.
                sqlCmd.Parameters.AddWithValue("@dateTime", _repInfo.DateTime ?? string.Empty);
                sqlCmd.Parameters.AddWithValue("@clerkId", _clerkId);
                // Fill opens the closed connection itself and closes it again when it is done.
                adapter.Fill(dt);
            }
            return dt;
        }

        /// <summary>Deletes one upload: its lines and its clerks' names.</summary>
        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();
                try
                {
                    // The two deletes run without a transaction, and the lines table is deleted
                    // first. If that delete fails, the names table is not touched.
                    foreach (string table in new string[] { tableName, descTableName })
                    {
                        using (SQLiteCommand sqlCmd = new SQLiteCommand(
                            "DELETE FROM " + table + " WHERE STORE_ID=@storeId AND REG_ID=@regId AND TYPE=@type AND DATE_TIME=@dateTime", cnn))
                        {
                            sqlCmd.Parameters.AddWithValue("@storeId", _storeid);
                            sqlCmd.Parameters.AddWithValue("@regId", _regid);
                            sqlCmd.Parameters.AddWithValue("@type", _type ?? string.Empty);
                            sqlCmd.Parameters.AddWithValue("@dateTime", _datetime ?? string.Empty);
                            sqlCmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are shown to the user and not rethrown, so the caller cannot tell
                    // whether the delete happened.
                    MainFormV.ShowErrorMsg(e.Message);
                }
            }
        }
    }
}
