/*
 * Keeps a register's option settings in two SQLite tables and moves them between those tables, an
 * Options object and the register. TB_OPTIONS holds one row per option slot, keyed by STORE_ID,
 * REG_ID and ID, with one column per option group. TB_OPTIONS_MISC holds a single row per register
 * for rounding steps, currency logos, limits, tare weights and passwords. GetAllData reads both
 * tables into an Options object, while InsertData and UpdateData write slots back through AddData,
 * which turns one slot into a column-to-text dictionary. PgmUpDown ties these to the register
 * link: an upload replaces the stored rows with what the register sends, and a download sends the
 * stored rows.
 */
using Common;
using Common.EcrData;
using Common.EcrData.Program;
using Main.AppLibrary;
using Main.Communication;
using Main.Program;
using Main.MainForm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using Main.BaseForm;
using Common.Define;


namespace Main.Program
{
    /// <summary>
    /// Static data access for the option tables. Every member works on one register at a time,
    /// chosen by the store and register ids. Reads go through the shared db instance, while
    /// InsertData, UpdateData and DeleteData open a connection of their own from
    /// SQLiteDatabase.DbConnection.
    /// </summary>
    public class OptionsM
    {
        /// <summary>
        /// Both table names are pasted straight into the SQL text of every query below, so they
        /// must match the schema exactly.
        /// </summary>
        private static string OptionsTable = "TB_OPTIONS";
        private static string OptionsMiscTable = "TB_OPTIONS_MISC";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Member names are the TB_OPTIONS column names. GetOneData puts the member's name into the
        /// SELECT and reads the column back by that name, so renaming a member changes the column
        /// queried. ID, STORE_ID and REG_ID are the key columns; the rest are option groups.
        /// </summary>
        public enum OptionsColumns
        {
            ID,
            STORE_ID,
            REG_ID,            
            OPT_SYSTEM,
            OPT_PRINT,
            OPT_REPORT,
            OPT_TAX, 
            OPT_CURRENCY,
            OPT_ROUND,
            OPT_LOGO,
            OPT_KP,
            OPT_BARCODE,
            OPT_EJ,
            OPT_TRAIN,
            OPT_TABLE,
            OPT_JOURNAL
        }
 
        #region Private Variable
        #endregion

        #region Select
        // Method SelectTable
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable dataTable;
            string queryString = "SELECT * FROM " + OptionsTable + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "';";
            dataTable = db.GetDataTable(queryString);
            return dataTable;
        }
        /// <summary>
        /// Uses the same store and register filter as SelectTable, but on the misc table, which
        /// InsertData fills with one row per register.
        /// </summary>
        public static DataTable SelectMiscTable(int _storeid, int _regid)
        {
            DataTable dataTable;
            string queryString = "SELECT * FROM " + OptionsMiscTable + " WHERE STORE_ID = '" + _storeid + "'"
                + "   AND REG_ID   = '" + _regid + "';";
            dataTable = db.GetDataTable(queryString);
            return dataTable;
        }
        // Method GetAllData
        public static Options GetAllData(int _storeid, int _regid)
        {
            DataTable optTable = SelectTable(_storeid, _regid);
            Options unit = new Options();

            // Slot i receives the i-th row in the order the query returns them, not the row's ID
            // column. With the rows InsertData writes for IDs 0 to 99, this fills slots 0 to 99.
            for (int i = 0; i < optTable.Rows.Count; i++)
            {
                DataRow row = optTable.Rows[i];
                unit.SetSystemOption(i, Convert.ToInt32(row["OPT_SYSTEM"]));                         
                unit.SetPrintOption(i, Convert.ToInt32(row["OPT_PRINT"]));                           
                unit.SetReportOption(i, Convert.ToInt32(row["OPT_REPORT"]));
                unit.SetTaxOption(i, Convert.ToInt32(row["OPT_TAX"])); 
                unit.SetCurrencyOption(i, Convert.ToInt32(row["OPT_CURRENCY"]));
                unit.SetRoundOption(i, Convert.ToInt32(row["OPT_ROUND"]));
                unit.SetLogoOption(i, Convert.ToInt32(row["OPT_LOGO"]));
                unit.SetKPOption(i, Convert.ToInt32(row["OPT_KP"]));
                unit.SetBarcodeOption(i, Convert.ToInt32(row["OPT_BARCODE"]));
                unit.SetEJOption(i, Convert.ToInt32(row["OPT_EJ"]));
                unit.SetTrainModeOption(i, Convert.ToInt32(row["OPT_TRAIN"]));
                unit.SetTableOption(i, Convert.ToInt32(row["OPT_TABLE"]));
                unit.SetJournaOption(i, Convert.ToInt32(row["OPT_JOURNAL"]));
            }

            optTable = SelectMiscTable(_storeid, _regid);

            // One misc row is expected per register. If several come back, each overwrites the
            // fields and the last one wins; with none, the misc fields are left as they are.
            for (int i = 0; i < optTable.Rows.Count; i++)
            {
                DataRow row = optTable.Rows[i];
                // The numbered column pairs ROUND1 to ROUND5 map to rounding indexes 0 to 4; for
                // example, ROUND3_END goes to SetRoundEnd(2).
                unit.SetRoundEnd(0, Convert.ToInt32(row["ROUND1_END"]));
                unit.SetRoundValue(0, Convert.ToInt32(row["ROUND1_VALUE"]));
                unit.SetRoundEnd(1, Convert.ToInt32(row["ROUND2_END"]));
                unit.SetRoundValue(1, Convert.ToInt32(row["ROUND2_VALUE"]));
                unit.SetRoundEnd(2, Convert.ToInt32(row["ROUND3_END"]));
                unit.SetRoundValue(2, Convert.ToInt32(row["ROUND3_VALUE"]));
                unit.SetRoundEnd(3, Convert.ToInt32(row["ROUND4_END"]));
                unit.SetRoundValue(3, Convert.ToInt32(row["ROUND4_VALUE"]));
                unit.SetRoundEnd(4, Convert.ToInt32(row["ROUND5_END"]));
                unit.SetRoundValue(4, Convert.ToInt32(row["ROUND5_VALUE"]));
                // HOME_CURR is currency logo 0 and CURR_CONV1 to CURR_CONV4 are logos 1 to 4, the
                // same layout InsertData writes.
                unit.SetCurrencyLogo(0, row["HOME_CURR"].ToString());
                unit.SetCurrencyLogo(1, row["CURR_CONV1"].ToString());
                unit.SetCurrencyLogo(2, row["CURR_CONV2"].ToString());
                unit.SetCurrencyLogo(3, row["CURR_CONV3"].ToString());
                unit.SetCurrencyLogo(4, row["CURR_CONV4"].ToString());
                unit.StoreName = row["STORE_NAME"].ToString();
                // Limits, tare weights, the machine number and passwords are read as unsigned
                // 32-bit values, so a negative stored number makes Convert.ToUInt32 throw an
                // OverflowException.
                unit.DrawerLimit = Convert.ToUInt32(row["DRAWER_LIMIT"]);
                unit.CheckChgLimit = Convert.ToUInt32(row["CHKCHG_LIMIT"]);
                unit.SetTareWeight(0, Convert.ToUInt32(row["TARE_WEIGHT1"]));
                unit.SetTareWeight(1, Convert.ToUInt32(row["TARE_WEIGHT2"]));
                unit.SetTareWeight(2, Convert.ToUInt32(row["TARE_WEIGHT3"]));
                unit.SetTareWeight(3, Convert.ToUInt32(row["TARE_WEIGHT4"]));
                unit.SetTareWeight(4, Convert.ToUInt32(row["TARE_WEIGHT5"]));
                unit.MachineNum = Convert.ToUInt32(row["MACHINE_NO"]);
                unit.TrainPassword = Convert.ToUInt32(row["TRAIN_PW"]);
                unit.SetModePassword(0, Convert.ToUInt32(row["MODE_PW1"]));
                unit.SetModePassword(1, Convert.ToUInt32(row["MODE_PW2"]));
                unit.SetModePassword(2, Convert.ToUInt32(row["MODE_PW3"]));
                unit.SetModePassword(3, Convert.ToUInt32(row["MODE_PW4"]));
                unit.KpStartNum = Convert.ToUInt32(row["KP_START_NO"]);
                unit.SetEftPassword(0, Convert.ToUInt32(row["EFT_PW1"]));
                unit.SetEftPassword(1, Convert.ToUInt32(row["EFT_PW2"]));
            }

            return unit;
        }

        /// <summary>
        /// Reads one option group of one slot straight from the database, without building an
        /// Options object. Returns 0 when no row matches. The text is parsed as a 16-bit number, so
        /// a stored value outside -32768 to 32767 throws an OverflowException.
        /// </summary>
        public static int GetOneData(int _storeid, int _regid, int _id, OptionsColumns _opt)
        {
            DataTable Options;
            int output = 0;

            // _opt is concatenated by its enum name; for example, OptionsColumns.OPT_TAX gives
            // SELECT OPT_TAX FROM TB_OPTIONS followed by the three key conditions.
            string queryString = "SELECT " + _opt + " FROM " + OptionsTable
                                + " WHERE STORE_ID = '" + _storeid + "'"
                                + "   AND REG_ID   = '" + _regid + "'"
                                + "   AND ID       = '" + _id + "';";

            Options = db.GetDataTable(queryString);

            // The full key should match at most one row; if more matched, the last row's value
            // would be returned.
            foreach (DataRow row in Options.Rows)
            {
                output = Convert.ToInt16(row[_opt.ToString()].ToString());
            }

            return output;
        }

        /// <summary>
        /// Returns the HOME_CURR text of the register's misc row, or an empty string when the
        /// register has no misc row; with several rows, the last one is used.
        /// </summary>
        public static string GetHomeCurrency(int _storeid, int _regid)
        {
            DataTable Options;
            string homecurr = "";

            string queryString = "SELECT * FROM " + OptionsMiscTable
                        + " WHERE STORE_ID = '" + _storeid + "'"
                                + "   AND REG_ID   = '" + _regid + "'";

            Options = db.GetDataTable(queryString);

            foreach (DataRow row in Options.Rows)
            {
                homecurr =row["HOME_CURR"].ToString();
            }

            return homecurr;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Turns slot _id of _unit into a map from column name to text, for GetInsertQuery or
        /// GetUpdateQuery. _id is both the ID column value and the slot index passed to every
        /// getter, so row N always holds slot N.
        /// </summary>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, Options _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Key columns are added only for INSERT; an UPDATE finds its row through the WHERE
            // clause, so the keys are not rewritten.
            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                data.Add("ID", _id.ToString());
                data.Add("STORE_ID", _storeid.ToString());
                data.Add("REG_ID", _regid.ToString());
            }
            data.Add("OPT_SYSTEM", _unit.GetSystemOption(_id).ToString());
            data.Add("OPT_PRINT", _unit.GetPrintOption(_id).ToString());
            data.Add("OPT_REPORT", _unit.GetReportOption(_id).ToString());
            data.Add("OPT_TAX", _unit.GetTaxOption(_id).ToString());
            data.Add("OPT_CURRENCY", _unit.GetCurrencyOption(_id).ToString());
            data.Add("OPT_ROUND", _unit.GetRoundOption(_id).ToString());
            data.Add("OPT_LOGO", _unit.GetLogoOption(_id).ToString());
            data.Add("OPT_KP", _unit.GetKPOption(_id).ToString());
            data.Add("OPT_BARCODE", _unit.GetBarcodeOption(_id).ToString());
            data.Add("OPT_EJ", _unit.GetEJOption(_id).ToString());
            data.Add("OPT_TRAIN", _unit.GetTrainModeOption(_id).ToString());
            data.Add("OPT_TABLE", _unit.GetTableOption(_id).ToString());
            data.Add("OPT_JOURNAL", _unit.GetJournaOption(_id).ToString());

            return data;
        }
        /// <summary>
        /// Method InsertData
        /// </summary>
        /// <param name="_dataBuf"></param>
        /// <param name="_storeid"></param>
        /// <param name="_regid"></param>
        public static void InsertData(EcrData<Options> _dataBuf, int _storeid, int _regid)
        {
            // Writes every unit of _dataBuf for this register on one connection and in one
            // transaction. Any exception rolls back every row written in this call and is then
            // passed on to the caller. Rows are only inserted here; PgmUpDown
            // clears the register's rows with DeleteData before calling this.
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    using (SQLiteTransaction xEcrT = cn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Options unit = _dataBuf.DataUnit[i];

                                // TB_OPTIONS에 insert SYSTEM / TAX / PRINT / MODE / KEY / LOGO
                                int item;
                                // Writes a fixed 100 slot rows, IDs 0 to 99, for every unit.
                                // UpdateData later rewrites only the first _max of them.
                                for (item = 0; item < 100; item++)
                                {
                                    Dictionary<string, string> data = AddData(SQLiteDatabase.AddType.INSERT, unit, _storeid, _regid, item);
                                    cmd.CommandText = db.GetInsertQuery(OptionsTable, data);
                                    cmd.ExecuteNonQuery();
                                }

                                // TB_OPTIONS_MISC에 insert MISC
                                Dictionary<string, string> data_misc = new Dictionary<string, string>();
                                data_misc.Add("STORE_ID", _storeid.ToString());
                                data_misc.Add("REG_ID", _regid.ToString());
                                // Single quotes are doubled, the SQL way to write a quote inside a
                                // string literal; for example, A'B becomes A''B.
                                data_misc.Add("STORE_NAME", unit.StoreName.Replace("'", "''"));
                                data_misc.Add("HOME_CURR", unit.GetCurrencyLogo(0).ToString());
                                data_misc.Add("CURR_CONV1", unit.GetCurrencyLogo(1).ToString());
                                data_misc.Add("CURR_CONV2", unit.GetCurrencyLogo(2).ToString());
                                data_misc.Add("CURR_CONV3", unit.GetCurrencyLogo(3).ToString());
                                data_misc.Add("CURR_CONV4", unit.GetCurrencyLogo(4).ToString());
                                data_misc.Add("ROUND1_END", unit.GetRoundEnd(0).ToString());
                                data_misc.Add("ROUND1_VALUE", unit.GetRoundValue(0).ToString());
                                data_misc.Add("ROUND2_END", unit.GetRoundEnd(1).ToString());
                                data_misc.Add("ROUND2_VALUE", unit.GetRoundValue(1).ToString());
                                data_misc.Add("ROUND3_END", unit.GetRoundEnd(2).ToString());
                                data_misc.Add("ROUND3_VALUE", unit.GetRoundValue(2).ToString());
                                data_misc.Add("ROUND4_END", unit.GetRoundEnd(3).ToString());
                                data_misc.Add("ROUND4_VALUE", unit.GetRoundValue(3).ToString());
                                data_misc.Add("ROUND5_END", unit.GetRoundEnd(4).ToString());
                                data_misc.Add("ROUND5_VALUE", unit.GetRoundValue(4).ToString());
                                data_misc.Add("DRAWER_LIMIT", unit.DrawerLimit.ToString());
                                data_misc.Add("CHKCHG_LIMIT", unit.CheckChgLimit.ToString());
                                data_misc.Add("TARE_WEIGHT1", unit.GetTareWeight(0).ToString());
                                data_misc.Add("TARE_WEIGHT2", unit.GetTareWeight(1).ToString());
                                data_misc.Add("TARE_WEIGHT3", unit.GetTareWeight(2).ToString());
                                data_misc.Add("TARE_WEIGHT4", unit.GetTareWeight(3).ToString());
                                data_misc.Add("TARE_WEIGHT5", unit.GetTareWeight(4).ToString());
                                data_misc.Add("MACHINE_NO", unit.MachineNum.ToString());
                                data_misc.Add("TRAIN_PW", unit.TrainPassword.ToString());
                                data_misc.Add("MODE_PW1", unit.GetModePassword(0).ToString());
                                data_misc.Add("MODE_PW2", unit.GetModePassword(1).ToString());
                                data_misc.Add("MODE_PW3", unit.GetModePassword(2).ToString());
                                data_misc.Add("MODE_PW4", unit.GetModePassword(3).ToString());
                                data_misc.Add("KP_START_NO", unit.KpStartNum.ToString());
                                data_misc.Add("EFT_PW1", unit.GetEftPassword(0).ToString());
                                data_misc.Add("EFT_PW2", unit.GetEftPassword(1).ToString());
                                cmd.CommandText = db.GetInsertQuery(OptionsMiscTable, data_misc);
                                cmd.ExecuteNonQuery();
                            }
                            // Commits only after every unit's slot rows and misc row have been
                            // written.
                            xEcrT.Commit();
                        }
                        catch
                        {
                            xEcrT.Rollback();
                            throw;
                        }
                        finally
                        {
                            cn.Close();
                        }
                    }
                }
            }
        }
        #endregion

        #region Update
        
        /// <summary>
        /// Method UpdateData
        /// </summary>
        public static void UpdateData(Options _unit, int _storeid, int _regid, int _max)
        {
            // Rewrites the option columns of slots 0 to _max - 1 for this register in one
            // transaction; for example, _max = 10 updates IDs 0 to 9 and leaves 10 to 99 as they
            // were. TB_OPTIONS_MISC is not touched here. A failure rolls back all slots and is then
            // passed on to the caller.
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    using (SQLiteTransaction xEcrT = cn.BeginTransaction())
                    {
                        try
                        {
                            for (int item = 0; item < _max; item++)
                            {
                                Dictionary<string, string> data = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, item);
                                // The condition uses bare numbers; with store 1, register 2 and
                                // item 5 it reads STORE_ID=1 AND REG_ID=2 AND ID=5.
                                string wherestring = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, item);
                                cmd.CommandText = db.GetUpdateQuery(OptionsTable, data, wherestring);
                                cmd.ExecuteNonQuery();
                            }
                            xEcrT.Commit();
                        }
                        catch
                        {
                            xEcrT.Rollback();
                            throw;
                        }
                        finally
                        {
                            cn.Close();
                        }
                    }
                }
            }
        }                
        #endregion

        #region Delete   
        /// <summary>
        /// Method DeleteData
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            // Removes every slot row and the misc row of the register as two separate statements
            // without a transaction. Errors are shown through MainFormV.ShowErrorMsg and not
            // thrown, so a caller such as PgmUpDown carries on after them.
            using (SQLiteConnection cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        string wherestring = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(OptionsTable, wherestring);
                        cmd.ExecuteNonQuery();

                        wherestring = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(OptionsMiscTable, wherestring);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception process)
                    {
                        MainFormV.ShowErrorMsg(process.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }
        #endregion

        #region PGM UP/DOWN
        /// <summary>
        /// Method PgmUpDown
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            // UPLOAD reads from the register first and only then deletes and reinserts the stored
            // rows, so a failed read leaves the database unchanged. DOWNLOAD loads the stored data
            // with GetAllData and sends it to the register as a single unit.
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<Options> data = new EcrData<Options>();
                    comm.pgmUp(data);
                    DeleteData(_storeid, _regid);
                    // The data read from the register must hold at least one unit, since
                    // DataUnit[0] is indexed directly. An empty store name is replaced by STORE001
                    // before saving.
                    if (data.DataUnit[0].StoreName == "") {
                        EcrInfo.GetAllEcrInfo(_storeid, _regid);
                        data.DataUnit[0].StoreName = "STORE001";
                    }
                    InsertData(data, _storeid, _regid);
                }
                else
                {
                    EcrData<Options> data = new EcrData<Options>();
                    DataTable optTable = SelectTable(_storeid, _regid);

                    Options unit = new Options();
                    unit = GetAllData(_storeid, _regid);
                    data.AddUnit(unit);
                    comm.pgmDown(data);
                }
            }
            catch (TimeoutException)
            {
                // A timeout on the register link is reported with the localized TIME_OUT text.
                throw new Exception(Resources.Language.DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // The comparison is exact and case-sensitive, so only the message "nack" maps to
                // the NACK text; any other message is rethrown unchanged as a plain Exception.
                if (ex.Message == "nack")
                {
                    throw new Exception(Resources.Language.DescList.NACK);
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }
        #endregion
    }

}
