/*
 * Moves two kinds of register program data between SQLite and the device link: mix-and-match
 * entries in TB_MNM and receipt logo text lines in TB_LOGO. Every row is keyed by store ID,
 * register ID and a zero-based ID, and logo rows also carry a TYPE number. Reads run queries
 * through the shared SQLiteDatabase object and copy columns into MixAndMatch or LogoDescription
 * objects. Writes turn those objects into column-name/value dictionaries with AddData and pass
 * them to the database's query builders on a separately opened connection. PgmUpDown joins the two
 * paths: an upload replaces the stored rows with what the device sends, and a download reads the
 * rows back by ID and sends them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.MainForm;
using Main.Communication;
using Main.Resources.Language;

namespace Main.Program
{
    /// <summary>
    /// Has only static members and no per-instance state. Every method works on TB_MNM rows
    /// filtered by store and register. Reads and writes address columns by position through
    /// MnmColumns rather than by name.
    /// </summary>
    public class MixAndMatchM
    {
        /// <summary>
        /// Shared by every query in this class. The same name is also given to the query builders
        /// in the write methods.
        /// </summary>
        private static string tableName = "TB_MNM";
        /// <summary>
        /// Obtained once, when the class is first used. Reads go through it. The insert, update and
        /// delete methods open their own SQLiteConnection from SQLiteDatabase.DbConnection and use
        /// this object only to build command text.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Positions in the column list returned by SELECT *. GetAllData, GetOneData and AddData
        /// index table.Columns with these numbers, so they must match the physical column order of
        /// TB_MNM. For example, DESC = 3 means the fourth column, followed by COUNT at 4 and PRICE
        /// at 5.
        /// </summary>
        public enum MnmColumns { ID = 0, STORE_ID = 1, REG_ID = 2, DESC = 3, COUNT = 4, PRICE = 5, }

        /// <summary>
        /// Returns all columns of every row for the store and register. It also serves AddData,
        /// which uses the result only to read column names.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable table;
            string query = "SELECT * FROM " + tableName
                + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "';";
            table = db.GetDataTable(query);
            return table;
        }

        /// <summary>
        /// Returns a one-based number next to each description. A stored ID of 0 appears as 1 and
        /// an ID of 4 as 5, while the stored IDs stay zero-based.
        /// </summary>
        public static DataTable SelectList(int _storeid, int _regid)
        {
            DataTable table;
            string query = "SELECT (ID + 1), DESC FROM " + tableName
                + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "';";
            table = db.GetDataTable(query);
            return table;
        }

        /// <summary>
        /// Builds one MixAndMatch per row, in the order the query returns them. An empty result
        /// gives an empty buffer.
        /// </summary>
        public static EcrData<MixAndMatch> GetAllData(int _storeid, int _regid)
        {
            MixAndMatch mnm = null;
            EcrData<MixAndMatch> dataBuf = new EcrData<MixAndMatch>();
            
            DataTable table = SelectTable(_storeid, _regid);
            int cnt;
            foreach (DataRow row in table.Rows)
            {
                mnm = new MixAndMatch();

                // Reset for every row so that each row is read from DESC onward. The three reads
                // then take columns 3, 4 and 5 in turn.
                cnt = Convert.ToInt16(MixAndMatchM.MnmColumns.DESC);
                mnm.Description = row[table.Columns[cnt++].ColumnName].ToString();
                // Convert.ToUInt16 throws on text that is not a number or lies outside 0–65535,
                // and ToUInt32 does the same outside 0–4294967295. Such an exception ends the
                // whole read and reaches the caller.
                mnm.Count = Convert.ToUInt16(row[table.Columns[cnt++].ColumnName].ToString());
                mnm.Price = Convert.ToUInt32(row[table.Columns[cnt++].ColumnName].ToString());

                dataBuf.AddUnit(mnm);
            }

            return dataBuf;
        }

        /// <summary>
        /// Looks up a single entry by its three keys. If no row matches, the returned object keeps
        /// the default values from its constructor.
        /// </summary>
        public static MixAndMatch GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable table;
            MixAndMatch mnm = new MixAndMatch();

            string query = "SELECT * FROM " + tableName
                + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "'"
                + "   AND ID       = '" + _id + "';";
            table = db.GetDataTable(query);
            
            int cnt = Convert.ToInt16(MixAndMatchM.MnmColumns.DESC);
            foreach (DataRow row in table.Rows)
            {
                mnm.Description = row[table.Columns[cnt++].ColumnName].ToString();
                mnm.Count = Convert.ToUInt16(row[table.Columns[cnt++].ColumnName].ToString());
                mnm.Price = Convert.ToUInt32(row[table.Columns[cnt++].ColumnName].ToString());
            }

            return mnm;
        }

        /// <summary>
        /// Maps a MixAndMatch onto column names taken from the live table, so the dictionary keys
        /// always match the schema order. For INSERT, cnt starts at ID (0) and six entries are
        /// added: ID, STORE_ID, REG_ID, DESC, COUNT, PRICE. For UPDATE, it starts at DESC (3) and
        /// adds only DESC, COUNT and PRICE, because the keys belong in the WHERE text instead.
        /// </summary>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, MixAndMatch _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> dicInfo = new Dictionary<string, string>();
            DataTable table = SelectTable(_storeid, _regid);
            int cnt = _addType == SQLiteDatabase.AddType.INSERT ? Convert.ToInt16(MixAndMatchM.MnmColumns.ID) : Convert.ToInt16(MixAndMatchM.MnmColumns.DESC);
            
            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                dicInfo.Add(table.Columns[cnt++].ColumnName, _id.ToString());
                dicInfo.Add(table.Columns[cnt++].ColumnName, _storeid.ToString());
                dicInfo.Add(table.Columns[cnt++].ColumnName, _regid.ToString()); 
            }
            // Single quotes are doubled, which is the SQL escape for a quote inside a quoted
            // literal. For example, "Kid's" becomes "Kid''s".
            dicInfo.Add(table.Columns[cnt++].ColumnName, _unit.Description.ToString().Replace("'", "''"));
            dicInfo.Add(table.Columns[cnt++].ColumnName, _unit.Count.ToString());
            dicInfo.Add(table.Columns[cnt++].ColumnName, _unit.Price.ToString());

            return dicInfo;
        }

        /// <summary>
        /// Writes the whole buffer inside one transaction on its own connection. Each unit's ID is
        /// its index in DataUnit, so a buffer of n units produces IDs 0 to n-1 in buffer order. The
        /// download branch of PgmUpDown relies on exactly these IDs.
        /// </summary>
        public static void InsertData(EcrData<MixAndMatch> _dataBuf, int _storeid, int _regid)
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    using (SQLiteTransaction tan = cn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                // The loop index becomes the row's ID. Reordering the buffer
                                // therefore changes which ID each entry is stored under.
                                Dictionary<string, string> dicInfo = AddData(SQLiteDatabase.AddType.INSERT, _dataBuf.DataUnit[i], _storeid, _regid, i);
                                cmd.CommandText = db.GetInsertQuery(tableName, dicInfo);
                                cmd.ExecuteNonQuery();
                            }
                            // Committed only after every insert has succeeded. Any exception rolls
                            // back all rows written so far and is rethrown to the caller.
                            tan.Commit();
                        }
                        catch { tan.Rollback(); throw; }
                        finally
                        {
                            cn.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes only DESC, COUNT and PRICE of the row matched by store, register and ID. Errors
        /// are shown through MainFormV.ShowErrorMsg and are not rethrown, so the caller cannot tell
        /// that an update failed.
        /// </summary>
        public static void UpdateData(MixAndMatch _unit, int _storeid, int _regid, int _id)
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        Dictionary<string, string> dicInfo = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);
                        // The keys are plain integers, so they are formatted without quotes into
                        // the WHERE condition passed to GetUpdateQuery.
                        string selection = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        cmd.CommandText = db.GetUpdateQuery(tableName, dicInfo, selection);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every TB_MNM row for the store and register, whatever its ID. As in UpdateData,
        /// errors are reported through the message box and are not rethrown.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        string selection = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, selection);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// For UPLOAD, the data comes from the device and replaces the local rows. Any other
        /// direction value counts as a download, which reads the local rows and sends them.
        /// Exceptions are converted into plain Exceptions whose messages come from DescList where
        /// the cause is recognised.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<MixAndMatch> dataBuf = new EcrData<MixAndMatch>();

                    // The buffer starts empty and is then passed unchanged to InsertData. The rows
                    // saved are therefore whatever pgmUp places in it.
                    comm.pgmUp<MixAndMatch>(dataBuf);

                    // Deleting first means the table afterwards holds only the received set, with
                    // IDs restarting at 0.
                    DeleteData(_storeid, _regid);
                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<MixAndMatch> dataBuf = new EcrData<MixAndMatch>();
                    DataTable table = SelectTable(_storeid, _regid);
                    // The row count decides which IDs are fetched. For example, 3 stored rows lead
                    // to GetOneData calls for IDs 0, 1 and 2, matching the IDs that InsertData
                    // assigns.
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        MixAndMatch temp = GetOneData(_storeid, _regid, i);
                        dataBuf.AddUnit(temp);
                    }

                    comm.pgmDown<MixAndMatch>(dataBuf);
                }
            }
            catch(TimeoutException)
            {
                // The exception thrown here is not caught by the following catch clause of the
                // same try, so the caller receives the DescList.TIME_OUT message directly.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A failure whose message is exactly "nack" becomes DescList.NACK. Any other
                // failure is rethrown as a plain Exception with the same message, without its
                // original type or an inner exception.
                if (e.Message == "nack")
                    throw new Exception(DescList.NACK);
                else
                    throw new Exception(e.Message);
            }
        }
    }

    /// <summary>
    /// Handles logo text lines in TB_LOGO, where each register holds three types of lines, each
    /// numbered from ID 0. Unlike MixAndMatchM, columns are addressed by name, so column order does
    /// not matter here.
    /// </summary>
    public class LogoDescM
    {
        private static string tableName = "TB_LOGO";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Private to this class and separate from SQLiteDatabase.AddType. It only decides whether
        /// AddData includes the key columns.
        /// </summary>
        private enum AddType { INSERT, UPDATE }

        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable table;
            string query = "SELECT * FROM " + tableName
                + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "';";
            table = db.GetDataTable(query);
            return table;
        }

        /// <summary>
        /// TYPE is compared with the enum's numeric value through Convert.ToInt16. This is the same
        /// form in which AddData stores it.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid, LogoDescription.LogoType _type)
        {
            DataTable table;
            string query = "SELECT * FROM " + tableName
                + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND TYPE     = '" + Convert.ToInt16(_type) + "'"
                + "   AND REG_ID   = '" + _regid + "';";
            table = db.GetDataTable(query);
            return table;
        }

        /// <summary>
        /// For each of the three types, the row at position i in the filtered result fills slot i.
        /// The slot therefore follows the position of the row in the result, not its ID column.
        /// </summary>
        public static LogoDescription GetAllData(int _storeid, int _regid)
        {
            LogoDescription dataBuf = new LogoDescription();

            DataTable table = SelectTable(_storeid, _regid, LogoDescription.LogoType.PREAMBLE);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                dataBuf.SetLogoDesc(LogoDescription.LogoType.PREAMBLE, i, row["DESC"].ToString());
            }

            table = SelectTable(_storeid, _regid, LogoDescription.LogoType.POSTAMBLE);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                dataBuf.SetLogoDesc(LogoDescription.LogoType.POSTAMBLE, i, row["DESC"].ToString());
            }

            table = SelectTable(_storeid, _regid, LogoDescription.LogoType.ENDORSEMENT);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                dataBuf.SetLogoDesc(LogoDescription.LogoType.ENDORSEMENT, i, row["DESC"].ToString());
            }
            
            return dataBuf;
        }

        /// <summary>
        /// Rows are selected with LogoDescription.LogoType values because InsertData3Inch stores
        /// 3-inch lines under those same TYPE numbers. Only the target slots use
        /// LogoDescription3Inch.LogoType.
        /// </summary>
        public static LogoDescription3Inch GetAllData3Inch(int _storeid, int _regid)
        {
            LogoDescription3Inch dataBuf = new LogoDescription3Inch();
            
            DataTable table = SelectTable(_storeid, _regid, LogoDescription.LogoType.PREAMBLE);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                dataBuf.SetLogoDesc(LogoDescription3Inch.LogoType.PREAMBLE, i, row["DESC"].ToString());
            }

            table = SelectTable(_storeid, _regid, LogoDescription.LogoType.POSTAMBLE);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                dataBuf.SetLogoDesc(LogoDescription3Inch.LogoType.POSTAMBLE, i, row["DESC"].ToString());
            }

            table = SelectTable(_storeid, _regid, LogoDescription.LogoType.ENDORSEMENT);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                dataBuf.SetLogoDesc(LogoDescription3Inch.LogoType.ENDORSEMENT, i, row["DESC"].ToString());
            }

            return dataBuf;
        }

        /// <summary>
        /// Returns an empty string when no row matches the four keys. If several rows match, the
        /// last one read wins.
        /// </summary>
        public static string GetOneData(int _storeid, int _regid, int _id, LogoDescription.LogoType _type)
        {
            DataTable table;
            string desc = string.Empty;

            string query = "SELECT * FROM " + tableName
                + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "'"
                + "   AND TYPE     = '" + Convert.ToInt16(_type) + "'"
                + "   AND ID       = '" + _id + "';";
            table = db.GetDataTable(query);

            foreach (DataRow row in table.Rows)
            {
                desc = row["DESC"].ToString();
            }

            return desc;
        }

        /// <summary>
        /// For INSERT, it adds ID, STORE_ID, REG_ID, the numeric TYPE and DESC. For UPDATE, it adds
        /// only DESC, because UpdateData puts the keys into its WHERE text.
        /// </summary>
        private static Dictionary<string, string> AddData(AddType _addType, int _storeid, int _regid, int _id, LogoDescription.LogoType _type, string _desc)
        {
            Dictionary<string, string> dicInfo = new Dictionary<string, string>();
            DataTable table = SelectTable(_storeid, _regid, _type);
            
            if (_addType == AddType.INSERT)
            {
                dicInfo.Add("ID", _id.ToString());
                dicInfo.Add("STORE_ID", _storeid.ToString());
                dicInfo.Add("REG_ID", _regid.ToString());
                dicInfo.Add("TYPE", Convert.ToInt16(_type).ToString());
            }
            // Doubling single quotes escapes them for a quoted SQL literal. A null _desc would
            // throw here.
            dicInfo.Add("DESC", _desc.Replace("'", "''"));

            return dicInfo;
        }

        /// <summary>
        /// Reads its lines from the first unit of the buffer, so the buffer must hold at least one
        /// unit. All inserts run in one transaction on a separate connection.
        /// </summary>
        public static void InsertData(EcrData<LogoDescription> _dataBuf, int _storeid, int _regid)
        {
            LogoDescription dataBuf = _dataBuf.DataUnit[0];

            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    using (SQLiteTransaction tan = cn.BeginTransaction())
                    {
                        try
                        {
                            for (int j = 0; j < _dataBuf.UnitCount; j++)
                            {
                                // Preamble and postamble each take slots 0–5 and endorsement takes
                                // slots 0–9. One pass therefore writes 6 + 6 + 10 = 22 rows, with
                                // IDs starting at 0 within each type.
                                for (int i = 0; i < 6; i++)
                                {
                                    string desc = dataBuf.GetLogoDesc(LogoDescription.LogoType.PREAMBLE, i);

                                    Dictionary<string, string> dic = AddData(AddType.INSERT, _storeid, _regid, i, LogoDescription.LogoType.PREAMBLE, desc);

                                    cmd.CommandText = db.GetInsertQuery(tableName, dic);
                                    cmd.ExecuteNonQuery();
                                }
                                for (int i = 0; i < 6; i++)
                                {
                                    string desc = dataBuf.GetLogoDesc(LogoDescription.LogoType.POSTAMBLE, i);

                                    Dictionary<string, string> dic = AddData(AddType.INSERT, _storeid, _regid, i, LogoDescription.LogoType.POSTAMBLE, desc);

                                    cmd.CommandText = db.GetInsertQuery(tableName, dic);
                                    cmd.ExecuteNonQuery();
                                }
                                for (int i = 0; i < 10; i++)
                                {
                                    string desc = dataBuf.GetLogoDesc(LogoDescription.LogoType.ENDORSEMENT, i);

                                    Dictionary<string, string> dic = AddData(AddType.INSERT, _storeid, _regid, i, LogoDescription.LogoType.ENDORSEMENT, desc);

                                    cmd.CommandText = db.GetInsertQuery(tableName, dic);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            // Committed once after all three types have been written. Any failure
                            // rolls back all of them and rethrows, so a register is never left
                            // with only some types.
                            tan.Commit();
                        }
                        catch { tan.Rollback(); throw; }
                        finally
                        {
                            cn.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches InsertData in counts and structure. Lines are read with
        /// LogoDescription3Inch.LogoType but stored under LogoDescription.LogoType TYPE numbers, so
        /// both layouts share one row format and the same read methods.
        /// </summary>
        public static void InsertData3Inch(EcrData<LogoDescription3Inch> _dataBuf, int _storeid, int _regid)
        {
            LogoDescription3Inch dataBuf = _dataBuf.DataUnit[0];

            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    using (SQLiteTransaction tan = cn.BeginTransaction())
                    {
                        try
                        {
                            for (int j = 0; j < _dataBuf.UnitCount; j++)
                            {
                                for (int i = 0; i < 6; i++)
                                {
                                    string desc = dataBuf.GetLogoDesc(LogoDescription3Inch.LogoType.PREAMBLE, i);

                                    // The TYPE stored comes from LogoDescription.LogoType, which
                                    // is why GetAllData3Inch and the 3-inch download branch select
                                    // with that enum.
                                    Dictionary<string, string> dic = AddData(AddType.INSERT, _storeid, _regid, i, LogoDescription.LogoType.PREAMBLE, desc);

                                    cmd.CommandText = db.GetInsertQuery(tableName, dic);
                                    cmd.ExecuteNonQuery();
                                }
                                for (int i = 0; i < 6; i++)
                                {
                                    string desc = dataBuf.GetLogoDesc(LogoDescription3Inch.LogoType.POSTAMBLE, i);

                                    Dictionary<string, string> dic = AddData(AddType.INSERT, _storeid, _regid, i, LogoDescription.LogoType.POSTAMBLE, desc);

                                    cmd.CommandText = db.GetInsertQuery(tableName, dic);
                                    cmd.ExecuteNonQuery();
                                }
                                for (int i = 0; i < 10; i++)
                                {
                                    string desc = dataBuf.GetLogoDesc(LogoDescription3Inch.LogoType.ENDORSEMENT, i);

                                    Dictionary<string, string> dic = AddData(AddType.INSERT, _storeid, _regid, i, LogoDescription.LogoType.ENDORSEMENT, desc);

                                    cmd.CommandText = db.GetInsertQuery(tableName, dic);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            tan.Commit();
                        }
                        catch { tan.Rollback(); throw; }
                        finally
                        {
                            cn.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces DESC in the one row matched by store, register, ID and numeric TYPE. Errors are
        /// shown through MainFormV.ShowErrorMsg and are not rethrown.
        /// </summary>
        public static void UpdateData(int _storeid, int _regid, int _id, LogoDescription.LogoType _type, string _desc)
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        Dictionary<string, string> dicInfo = AddData(AddType.UPDATE, _storeid, _regid, _id, _type, _desc);
                        
                        string selection = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2} AND TYPE={3}", _storeid, _regid, _id, Convert.ToInt16(_type));
                        cmd.CommandText = db.GetUpdateQuery(tableName, dicInfo, selection);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Removes all three types of lines for the register in a single statement.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        string selection = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, selection);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between two logo layouts from the register's printer setting. Only the exact
        /// text "3INCH,1ST" selects the 3-inch layout, and every other value uses the standard one.
        /// The register lookup runs before the try block, so its failures bypass the message
        /// conversion below.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            EcrInfo ecrInfo = EcrInfo.GetRegInfo(_storeid, _regid);
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    if (ecrInfo.Printer == "3INCH,1ST")
                    {
                        EcrData<LogoDescription3Inch> dataBuf = new EcrData<LogoDescription3Inch>();

                        // The empty buffer is filled by the device transfer and then written with
                        // InsertData3Inch, which reads only its first unit.
                        comm.pgmUp<LogoDescription3Inch>(dataBuf);

                        DeleteData(_storeid, _regid);
                        InsertData3Inch(dataBuf, _storeid, _regid);
                    }
                    else
                    {
                        EcrData<LogoDescription> dataBuf = new EcrData<LogoDescription>();

                        comm.pgmUp<LogoDescription>(dataBuf);
                        
                        // Deleting all logo rows first means the insert starts from an empty set
                        // for this register.
                        DeleteData(_storeid, _regid);
                        InsertData(dataBuf, _storeid, _regid);
                    }
                }
                else
                {
                    if (ecrInfo.Printer == "3INCH,1ST")
                    {
                        // Builds one 3-inch logo object from the stored rows and sends it as the
                        // buffer's only unit.
                        EcrData<LogoDescription3Inch> dataBuf = new EcrData<LogoDescription3Inch>();
                        LogoDescription3Inch logo = new LogoDescription3Inch();
                        DataTable table = SelectTable(_storeid, _regid, LogoDescription.LogoType.PREAMBLE);
                        DataTable table2 = SelectTable(_storeid, _regid, LogoDescription.LogoType.POSTAMBLE);
                        DataTable table3 = SelectTable(_storeid, _regid, LogoDescription.LogoType.ENDORSEMENT);
                        // Each slot costs a separate query by ID. For example, 6 preamble rows
                        // lead to GetOneData calls for IDs 0 to 5, so the IDs must run
                        // contiguously from 0 as the insert methods write them.
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            string desc = GetOneData(_storeid, _regid, i, LogoDescription.LogoType.PREAMBLE);
                            logo.SetLogoDesc(LogoDescription3Inch.LogoType.PREAMBLE, i, desc);
                        }
                        for (int i = 0; i < table2.Rows.Count; i++)
                        {
                            string desc = GetOneData(_storeid, _regid, i, LogoDescription.LogoType.POSTAMBLE);
                            logo.SetLogoDesc(LogoDescription3Inch.LogoType.POSTAMBLE, i, desc);
                        }
                        for (int i = 0; i < table3.Rows.Count; i++)
                        {
                            string desc = GetOneData(_storeid, _regid, i, LogoDescription.LogoType.ENDORSEMENT);
                            logo.SetLogoDesc(LogoDescription3Inch.LogoType.ENDORSEMENT, i, desc);
                        }

                        dataBuf.AddUnit(logo);
                        comm.pgmDown<LogoDescription3Inch>(dataBuf);
                    }
                    else
                    {
                        // Builds the standard logo layout the same way, one unit holding all three
                        // types of lines.
                        EcrData<LogoDescription> dataBuf = new EcrData<LogoDescription>();
                        LogoDescription logo = new LogoDescription();
                        DataTable table = SelectTable(_storeid, _regid, LogoDescription.LogoType.PREAMBLE);
                        DataTable table2 = SelectTable(_storeid, _regid, LogoDescription.LogoType.POSTAMBLE);
                        DataTable table3 = SelectTable(_storeid, _regid, LogoDescription.LogoType.ENDORSEMENT);
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            string desc = GetOneData(_storeid, _regid, i, LogoDescription.LogoType.PREAMBLE);
                            logo.SetLogoDesc(LogoDescription.LogoType.PREAMBLE, i, desc);
                        }
                        for (int i = 0; i < table2.Rows.Count; i++)
                        {
                            string desc = GetOneData(_storeid, _regid, i, LogoDescription.LogoType.POSTAMBLE);
                            logo.SetLogoDesc(LogoDescription.LogoType.POSTAMBLE, i, desc);
                        }
                        for (int i = 0; i < table3.Rows.Count; i++)
                        {
                            string desc = GetOneData(_storeid, _regid, i, LogoDescription.LogoType.ENDORSEMENT);
                            logo.SetLogoDesc(LogoDescription.LogoType.ENDORSEMENT, i, desc);
                        }

                        dataBuf.AddUnit(logo);
                        comm.pgmDown<LogoDescription>(dataBuf);
                    }

                }
            }
            catch (TimeoutException)
            {
                // Thrown from a catch clause, so it bypasses the catch below and reaches the
                // caller with the DescList.TIME_OUT message.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A "nack" message maps to DescList.NACK. Any other failure is rethrown with its
                // message alone, dropping its type and stack trace.
                if(e.Message == "nack")
                    throw new Exception(DescList.NACK);
                else
                    throw new Exception(e.Message);
            }
        }
    }
}
