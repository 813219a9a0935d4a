/*
 * Stores and moves clerk records for one store and register between a SQLite table and the
 * EcrData<Clerk> collections exchanged with the register. Reads map each row into a Clerk by
 * column position: description and code first, then one permission value per Clerk.Status member
 * in enum order. Writes build a column-name-to-value dictionary from a fresh select of the table
 * and hand it to the database helper, which produces the query text. Uploads from the register
 * replace all rows for the store and register, numbering IDs from zero by list position. Downloads
 * read those IDs back in that order.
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

namespace Main.Program
{
    public class ClerkM
    {
        /// <summary>
        /// Every query in this class targets this one table and filters it by STORE_ID and REG_ID.
        /// </summary>
        private static string tableName = "TB_CLERK";
        /// <summary>
        /// Used for SELECTs and for building INSERT, UPDATE and DELETE text; the write methods open
        /// their own connection from SQLiteDatabase.DbConnection instead.
        /// </summary>
        private static SQLiteDatabase db = Common.SQLiteDatabase.getObject();

        #region *** DB table structure ***
        /* Clerk DB table structure */
        public enum ClerkColumns
        {
            /// <summary>
            /// The ordinals double as physical column positions, because reads and AddData index
            /// dt.Columns by them, so members must stay in table column order.
            /// </summary>
            ID = 0, // Store's internal clerk number
            STORE_ID,
            REG_ID,
            DESC, // clerk description
            CODE, // clerk code

            //PERMISSIONS: separate cols, numerical values
            TRAIN_CLERK,
            ALLOW_X,
            ALLOW_Z,
            ALLOW_P, //open-pick cash drawer
            ALLOW_S, //sign-in/out
            ALLOW_VOID
        };

        #endregion

        #region *** DB CRUD ***/
        /// <summary>
        /// Returns every column of every clerk row for the store and register. AddData also calls
        /// it to get column names, and PgmUpDown calls it for the row count.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable dt;
            String select = @"SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "' " + "  AND REG_ID   = '" + _regid + "';";
            dt = db.GetDataTable(select);

            return dt;
        }

        public static DataTable SelectList(int _storeid, int _regid)
        {
            DataTable dt;
            // Shows IDs one-based, so stored IDs 0, 1, 2 are listed as 1, 2, 3 beside their
            // descriptions.
            String select = @"SELECT (ID + 1), DESC FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "' " + "  AND REG_ID   = '" + _regid + "';";
            dt = db.GetDataTable(select);

            return dt;
        }
        #endregion

        #region *** Data transfer ***
        public static EcrData<Clerk> GetAllData(int _storeid, int _regid)
        {

            Clerk buf;
            EcrData<Clerk> dataEcr = new EcrData<Clerk>();
            DataTable dt = SelectTable(_storeid, _regid);

            foreach (DataRow row in dt.Rows)
            {
                buf = new Clerk();
                // Starts at DESC to skip ID, STORE_ID and REG_ID; col then advances one column per
                // field read.
                int col = Convert.ToInt16(ClerkColumns.DESC);
                Array values = Enum.GetValues(typeof(Clerk.Status));

                buf.Description    = Convert.ToString(row[dt.Columns[col++].ColumnName]);
                // Converts through the string form, so an empty or non-numeric CODE cell throws a
                // FormatException and aborts the whole load.
                buf.Code           = Convert.ToUInt64(row[dt.Columns[col++].ColumnName].ToString());
                // Reads one column per Clerk.Status member in the enum's declared order, so that
                // order must match the permission columns that follow CODE.
                for (int i = 0; i < values.Length; i++)
                {
                    Clerk.Status status = (Clerk.Status)values.GetValue(i);
                    buf.SetStatus(status, Convert.ToInt16(row[dt.Columns[col++].ColumnName]));
                }
                dataEcr.AddUnit(buf);
            }
            
            return dataEcr;
        }
        /// <summary>
        /// Looks up one clerk by its zero-based ID. When no row matches, the loop is skipped and a
        /// default Clerk is returned rather than null.
        /// </summary>
        public static Clerk GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable dt;
            Clerk buf = new Clerk();
            String select = @"SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "' " + "  AND REG_ID   = '" + _regid + "' " + "  AND ID       = '" + _id + "';";
            dt = db.GetDataTable(select);
            int col = Convert.ToInt16(ClerkColumns.DESC);
            Array values = Enum.GetValues(typeof(Clerk.Status));

            foreach (DataRow row in dt.Rows)
            {
                buf.Description = Convert.ToString(row[dt.Columns[col++].ColumnName]);
                buf.Code = Convert.ToUInt64(row[dt.Columns[col++].ColumnName].ToString());
                for (int i = 0; i < values.Length; i++)
                {
                    Clerk.Status status = (Clerk.Status)values.GetValue(i);
                    buf.SetStatus(status, Convert.ToInt16(row[dt.Columns[col++].ColumnName]));
                }
            }

            return buf;
        }

        /// <summary>
        /// Writes every unit in one transaction, using each unit's list index as its ID. Any
        /// failure rolls back all rows and rethrows to the caller. Existing rows are left in place;
        /// PgmUpDown calls DeleteData before this.
        /// </summary>
        public static void InsertData(EcrData<Clerk> _dataBuf, int _storeid, int _regid)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                cnn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cnn))
                {
                    using (SQLiteTransaction tran = cnn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                // AddData reselects the table on every iteration to read the
                                // column names.
                                Dictionary<string, string> values = AddData(SQLiteDatabase.AddType.INSERT, _dataBuf.DataUnit[i], _storeid, _regid, i);
                                cmd.CommandText = db.GetInsertQuery(tableName, values);
                                cmd.ExecuteNonQuery();
                            }
                            tran.Commit();
                        }
                        catch
                        {
                            tran.Rollback();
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
        /// Rewrites the description, code and permissions of one row; ID, STORE_ID and REG_ID
        /// appear only in the WHERE clause. Errors are shown in a message box and not propagated,
        /// so callers cannot tell that the update failed.
        /// </summary>
        public static void UpdateData(Clerk _unit, int _storeid, int _regid, int _id)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                cnn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cnn))
                {
                    try
                    {
                        Dictionary<string, string> values = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);
                        string where =  String.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        cmd.CommandText = db.GetUpdateQuery(tableName, values, where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cnn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the column-to-text map for GetInsertQuery or GetUpdateQuery, taking column names
        /// by position from a fresh SelectTable result. INSERT starts at column 0 and adds ID,
        /// STORE_ID and REG_ID first; UPDATE starts at DESC and adds only the editable fields.
        /// </summary>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, Clerk _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            DataTable dt = SelectTable(_storeid, _regid);

            //"AddType.INSERT" : insert with auto increment columns.
            //"AddType.UPDATE" : insert only necessary values according to id.
            int col = (_addType == SQLiteDatabase.AddType.INSERT) ? Convert.ToInt16(ClerkColumns.ID) : Convert.ToInt16(ClerkColumns.DESC);

            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                list.Add(dt.Columns[col++].ColumnName, _id.ToString());
                list.Add(dt.Columns[col++].ColumnName, _storeid.ToString());
                list.Add(dt.Columns[col++].ColumnName, _regid.ToString());
            }
            // Single quotes are doubled so the description stays one SQL string literal, e.g. A'B
            // is written as A''B.
            list.Add(dt.Columns[col++].ColumnName, _unit.Description.ToString().Replace("'", "''"));
            list.Add(dt.Columns[col++].ColumnName, _unit.Code.ToString());
            Array values = Enum.GetValues(typeof(Clerk.Status));
            for (int i = 0; i < values.Length; i++)
            {
                Clerk.Status status = (Clerk.Status)values.GetValue(i);
                // Each status is written as its number through Convert.ToUInt16, mirroring the
                // Convert.ToInt16 used when GetAllData and GetOneData read it back.
                list.Add(dt.Columns[col++].ColumnName, Convert.ToUInt16(_unit.GetStatus(status)).ToString());
            }
            return list;
        }

        #endregion

        #region *** Communication ***
        /// <summary>
        /// Moves the clerk table between the database and the register over comm in the given
        /// direction. Timeouts and NACK replies are turned into localized messages.
        /// </summary>
        public static void PgmUpDown(Communication.CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<Clerk> ClerkData = new EcrData<Clerk>();
                    // pgmUp fills ClerkData in place, and the stored rows are replaced only after
                    // it returns without throwing.
                    comm.pgmUp<Common.EcrData.Program.Clerk>(ClerkData);
                    // DeleteData reports its own errors in a message box instead of throwing, so
                    // the insert still runs if the delete fails.
                    DeleteData(_storeid, _regid);
                    InsertData(ClerkData, _storeid, _regid);
                }
                else
                {
                    EcrData<Clerk> ClerkData = new EcrData<Clerk>();
                    DataTable sqlData = SelectTable(_storeid, _regid);

                    // Fetches IDs 0 to Rows.Count - 1, which matches the contiguous IDs written by
                    // InsertData; for example, 3 rows gives IDs 0, 1 and 2.
                    for (int i = 0; i < sqlData.Rows.Count; i++)
                    {
                        Clerk buf = GetOneData(_storeid, _regid, i);
                        ClerkData.AddUnit(buf);
                    }

                    comm.pgmDown(ClerkData);
                }
            }
            catch (System.TimeoutException)
            {
                throw new Exception(Resources.Language.DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A failure whose message is nack is reported with the localized NACK text. Any
                // other failure is rethrown as a plain Exception that holds only its message.
                if (e.Message == "nack")
                {
                    throw new Exception(Resources.Language.DescList.NACK);
                }
                else
                {
                    throw new Exception(e.Message);
                }
            }
        }
        #endregion

        #region *** CSV ***
        /// <summary>
        /// Removes all clerk rows for one store and register. Errors are shown to the user and
        /// swallowed.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection cnn = new SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                cnn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cnn))
                {
                    try
                    {
                        string where = String.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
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
