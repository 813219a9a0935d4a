/*
 * Stores and loads per-store, per-register function-key settings in the SQLite table TB_FUNCKEY
 * and moves them to and from a device over a communication link. Each row holds ID, store,
 * register, key code, description, price and 48 status values. The read methods choose a
 * FunctionKey subclass from the key code, then fill it by walking the table's columns by position,
 * starting at DESC. The write methods build column-name/value dictionaries that the shared
 * database object turns into SQL. PgmUpDown links the two sides: an upload replaces all rows for
 * the store and register, and a download reads them back by ID.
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

using Main.Resources.Language;
using Main.MainForm;
using Main.Communication;

namespace Main.Program
{
    public class FunctionKeyM
    {
        /// <summary>
        /// Table used by every query in this class.
        /// </summary>
        private static string tableName = "TB_FUNCKEY";
        /// <summary>
        /// Shared database object, used to read tables and to build query text; the insert, update
        /// and delete methods each open their own connection from SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Number of status columns, matching STATUS1..STATUS48 in FuncKeyColumns; the write paths
        /// emit exactly this many STATUS values.
        /// </summary>
        public static int MAX_STATUS_COUNT = 48;

        /// <summary>
        /// Function key Data Columns
        /// </summary>
        public enum FuncKeyColumns
        {
            /// <summary>
            /// The enum order must match the table's column order, because the code uses enum
            /// values as indexes into dt.Columns: DESC is 4, PRICE is 5, STATUS1 is 6, and the enum
            /// has 54 members, so reordering either side shifts every positional read and write.
            /// </summary>
            ID, STORE_ID, REG_ID, CODE, DESC, PRICE, 
            STATUS1, STATUS2, STATUS3, STATUS4, STATUS5, STATUS6, STATUS7, STATUS8, STATUS9, STATUS10,
            STATUS11, STATUS12, STATUS13, STATUS14, STATUS15, STATUS16, STATUS17, STATUS18, STATUS19, STATUS20,
            STATUS21, STATUS22, STATUS23, STATUS24, STATUS25, STATUS26, STATUS27, STATUS28, STATUS29, STATUS30,
            STATUS31, STATUS32, STATUS33, STATUS34, STATUS35, STATUS36, STATUS37, STATUS38, STATUS39, STATUS40,
            STATUS41, STATUS42, STATUS43, STATUS44, STATUS45, STATUS46, STATUS47, STATUS48,
        }

        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable dt;
            string sql;

            // Returns every column, in table-definition order, for one store and register; the
            // positional column reads elsewhere depend on that order.
            sql = "SELECT * FROM " + tableName +
				  " WHERE STORE_ID = '" + _storeid + "'" +
				  "   AND REG_ID   = '" + _regid + "';";

            dt = db.GetDataTable(sql);

            return dt;
        }

        public static DataTable SelectList(int _storeid, int _regid)
        {
            DataTable dt;
            string sql;

            // Lighter query returning only each key's code and description for listing.
            sql = "SELECT CODE, DESC FROM " + tableName +
				  " WHERE STORE_ID = '" + _storeid + "'" +
				  "   AND REG_ID   = '" + _regid + "';";

            dt = db.GetDataTable(sql);

            return dt;
        }

        /// <summary>
        /// Builds one FunctionKey per row, in the order the rows come back from SelectTable.
        /// </summary>
        public static EcrData<FunctionKey> GetAllData(int _storeid, int _regid)
        {
            DataTable dt = FunctionKeyM.SelectTable(_storeid, _regid);
            EcrData<FunctionKey> funcKeyData = new EcrData<FunctionKey>();
            FunctionKey unit;
            Int16 _index;
            Array enums;

            foreach (DataRow dr in dt.Rows)
            {
                // The column index restarts at DESC (4) for every row, so each row is read from
                // its own description column onward.
                _index = Convert.ToInt16(FuncKeyColumns.DESC);
                enums = Enum.GetValues(typeof(FuncKeyColumns));

                int _code = Convert.ToInt16(dr["CODE"]);

                // The key code decides which FunctionKey subclass holds the row.
                unit = GetFunctionKeyObject((ConstDefine.FuncKeyList)_code);

                // Description comes from column 4 and price from column 5; a price that does not
                // parse as an unsigned 32-bit number makes Convert.ToUInt32 throw.
                unit.Description = dr[dt.Columns[_index++].ColumnName].ToString();
                unit.Price = Convert.ToUInt32(dr[dt.Columns[_index++].ColumnName].ToString());

                // Runs from STATUS1 (6) up to the enum length (54), which is 48 passes: j fills
                // status slots 0..47 while _index reads columns 6..53.
                for (int i = (int)FuncKeyColumns.STATUS1, j = 0; i < enums.Length; i++, j++)
                {
                    unit.SetStatus(j, Convert.ToInt16(dr[dt.Columns[_index++].ColumnName]));
                }

                funcKeyData.AddUnit(unit);
            }

            return funcKeyData;
        }

        /// <summary>
        /// Returns null when no row has this ID for the store and register.
        /// </summary>
        public static FunctionKey GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable dt;
            FunctionKey unit = null;
            string sql;

            sql = "SELECT * FROM " + tableName +
				  " WHERE STORE_ID = '" + _storeid + "'" +
				  "   AND REG_ID   = '" + _regid + "'" +
				  "   AND ID       = '" + _id + "';";

            dt = db.GetDataTable(sql);

            // Column reading starts at the description column, as in GetAllData.
            Int16 i = Convert.ToInt16(FuncKeyColumns.DESC);
            Array enums = Enum.GetValues(typeof(FuncKeyColumns));

            foreach (DataRow dr in dt.Rows)
            {
                int _code = Convert.ToInt16(dr["CODE"]);

                unit = GetFunctionKeyObject((ConstDefine.FuncKeyList)_code);                

                unit.Description = dr[dt.Columns[i++].ColumnName].ToString();
                unit.Price = Convert.ToUInt32(dr[dt.Columns[i++].ColumnName].ToString());

                for (int j = (int)FuncKeyColumns.STATUS1, k = 0; j < enums.Length; j++, k++)
                {
                    unit.SetStatus(k, Convert.ToInt16(dr[dt.Columns[i++].ColumnName]));
                }
            }

            return unit;
        }

        /// <summary>
        /// The object is created before the query runs, so a code with no stored row still returns
        /// an instance of the right subclass, just without values from the table.
        /// </summary>
        public static FunctionKey GetDataWithCode(int _storeid, int _regid, int _code)
        {
            DataTable dt;
            FunctionKey unit;
            string sql;

            unit = GetFunctionKeyObject((ConstDefine.FuncKeyList)_code);

            sql = "SELECT * FROM " + tableName +
				  " WHERE STORE_ID = '" + _storeid + "'" +
				  "   AND REG_ID   = '" + _regid + "'" +
				  "   AND CODE     = '" + _code + "';";

            dt = db.GetDataTable(sql);

            Int16 i = Convert.ToInt16(FuncKeyColumns.DESC);
            Array enums = Enum.GetValues(typeof(FuncKeyColumns));

            foreach (DataRow dr in dt.Rows)
            {
                unit.Description = dr[dt.Columns[i++].ColumnName].ToString();
                unit.Price = Convert.ToUInt32(dr[dt.Columns[i++].ColumnName].ToString());

                for (int j = (int)FuncKeyColumns.STATUS1, k = 0; j < enums.Length; j++, k++)
                {
                    unit.SetStatus(k, Convert.ToInt16(dr[dt.Columns[i++].ColumnName]));
                }
            }

            return unit;
        }

        /// <summary>
        /// GET Function key Description using code.
        /// </summary>
        public static string GetFunctionKeyDesc(int _storeid, int _regid, int _code)
        {
            String Temp = String.Empty;

            // Codes 301 to 312 are numeric keys. NUMERIC0, NUMERIC00 and NUMERIC00P get fixed
            // text, and any other code in this range shows its offset from 300, so 305 gives "5"
            // unless it is one of those three.
            if (_code >= 301 && _code <= 312)
            {
                switch (_code)
                {
                    case (int)ConstDefine.FuncKeyList.NUMERIC0:
                        Temp = "0";
                        break;
                    case (int)ConstDefine.FuncKeyList.NUMERIC00:
                        Temp = "00";
                        break;
                    case (int)ConstDefine.FuncKeyList.NUMERIC00P:
                        Temp = ".";
                        break;

                    default:
                        int _num = _code - 300;
                        Temp = _num.ToString();
                        break;
                }                
            }
            else if (_code >= (int)ConstDefine.FuncKeyList.PLU1 && _code <= (int)ConstDefine.FuncKeyList.PLU300)
            {
                // A PLU key takes its description from the stock data; when that is empty it falls
                // back to the PLU label followed by the code.
                string _desc = StockM.GetPluDesc(_storeid, _regid, Convert.ToUInt64(_code));
                Temp = _desc == "" ? DescList.PLU + _code.ToString() : _desc;
            }
            else if (_code >= (int)ConstDefine.FuncKeyList.REGMODE && _code <= (int)ConstDefine.FuncKeyList.ZMODE)
            {
                // This switch has no default, so a code inside the range that is not one of the
                // three modes returns an empty string.
                switch (_code)
                {
                    case (int)ConstDefine.FuncKeyList.REGMODE:
                        Temp = DescList.REG_MODE;
                        break;
                    case (int)ConstDefine.FuncKeyList.XMODE:
                        Temp = DescList.X_MODE;
                        break;
                    case (int)ConstDefine.FuncKeyList.ZMODE:
                        Temp = DescList.Z_MODE;
                        break;
                }
            }
            else
            {
                // Any other code is looked up in TB_FUNCKEY by code; with no matching row it gets
                // the description of a freshly created object.
                FunctionKey fKeyUnit = GetDataWithCode(_storeid, _regid, _code);
                Temp = fKeyUnit.Description;
            }

            return Temp;
        }

        /// <summary>
        /// Maps a key code to the FunctionKey subclass that handles it. Codes 313 and 447 get the
        /// BIT_BYTE_BIT variant, the listed groups get FunctionKeyNoSale or FunctionKeyConv, and
        /// every other code gets a plain FunctionKey, so the result is never null.
        /// </summary>
        public static FunctionKey GetFunctionKeyObject(ConstDefine.FuncKeyList _code)
        {
            FunctionKey fKeyUnit = null;

            switch ((int)_code)
            {
                case 313:
                case 447:
                    fKeyUnit = new FunctionKeyNoSale_BIT_BYTE_BIT();
                    break;

                case 323:
                case 324:
                case 325:
                case 326:
                case 327:
                case 328:
                case 329:
                case 330:
                case 333:
                case 345:
                case 346:
                case 358:
                case 359:
                case 360:
                case 361:
                case 362:
                case 373:
                case 451:
                    fKeyUnit = new FunctionKeyNoSale();
                    break;

                case 336:
                case 337:
                case 338:
                case 339:
                case 382:
                case 409:
                case 450:
                case 453:
                    fKeyUnit = new FunctionKeyConv();
                    break;

                default:
                    fKeyUnit = new FunctionKey();
                    break;
            }

            return fKeyUnit;
        }

        /// <summary>
        /// For INSERT it fills ID, STORE_ID, REG_ID and CODE, with CODE as ID plus 313, so ID 0
        /// becomes code 313. For UPDATE it starts at DESC, so the key columns are left unchanged
        /// and _id is not used.
        /// </summary>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, FunctionKey _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // The table is read only to get column names by position.
            DataTable dt = SelectTable(_storeid, _regid);
            Int16 _index = _addType == SQLiteDatabase.AddType.INSERT ? Convert.ToInt16(FuncKeyColumns.ID) : Convert.ToInt16(FuncKeyColumns.DESC);

            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                data.Add(dt.Columns[_index++].ColumnName, _id.ToString());          //ID
                data.Add(dt.Columns[_index++].ColumnName, _storeid.ToString());     //STORE_ID
                data.Add(dt.Columns[_index++].ColumnName, _regid.ToString());       //REG_ID
                data.Add(dt.Columns[_index++].ColumnName, (_id + 313).ToString());  //CODE
            }

            // Single quotes are doubled so the description can sit inside a quoted SQL literal.
            data.Add(dt.Columns[_index++].ColumnName, _unit.Description.ToString().Replace("'", "''"));    //DESC
            data.Add(dt.Columns[_index++].ColumnName, _unit.Price.ToString());              //PRICE

            // Writes the 48 status values into the columns after PRICE, in slot order.
            for (int i = 0; i < MAX_STATUS_COUNT; i++)
            {
                data.Add(dt.Columns[_index++].ColumnName, _unit.GetStatus(i).ToString());   //STATUS
            }

            return data;
        }        

        /// <summary>
        /// Writes the whole buffer in one transaction. The buffer position i becomes ID i and code
        /// i + 313, and each unit is rebuilt as the subclass for that code before its description,
        /// price and status are copied in. Any failure rolls back every row and rethrows.
        /// </summary>
        public static void InsertData(EcrData<FunctionKey> _dataBuf, int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            FunctionKey unit;
                            
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                int _code = i + 313;
                                unit = GetFunctionKeyObject((ConstDefine.FuncKeyList)_code);

                                unit.Description = _dataBuf.DataUnit[i].Description;
                                unit.Price       = _dataBuf.DataUnit[i].Price;
                                unit.Status      = _dataBuf.DataUnit[i].Status;   

                                //Data
                                Dictionary<string, string> data = new Dictionary<string, string>();
                                // Column names are fetched again for each row; the table's rows
                                // themselves are not used here.
                                DataTable dt = SelectTable(_storeid, _regid);
                                Int16 _index = Convert.ToInt16(FuncKeyColumns.ID);

                                // These dictionary steps repeat AddData's INSERT layout, with the
                                // loop index as ID.
                                data.Add(dt.Columns[_index++].ColumnName, i.ToString());          //ID
                                data.Add(dt.Columns[_index++].ColumnName, _storeid.ToString());     //STORE_ID
                                data.Add(dt.Columns[_index++].ColumnName, _regid.ToString());       //REG_ID
                                data.Add(dt.Columns[_index++].ColumnName, (i + 313).ToString());  //CODE

                                data.Add(dt.Columns[_index++].ColumnName, unit.Description.ToString().Replace("'", "''"));    //DESC
                                data.Add(dt.Columns[_index++].ColumnName, unit.Price.ToString());              //PRICE

                                for (int _k = 0; _k < MAX_STATUS_COUNT; _k++)
                                {
                                    data.Add(dt.Columns[_index++].ColumnName, unit.GetStatus(_k).ToString());   //STATUS
                                }

                                // The same command object is reused, with new text for each row.
                                cmd.CommandText = db.GetInsertQuery(tableName, data);
                                cmd.ExecuteNonQuery();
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
        /// Rewrites description, price and statuses for the row matching store, register and code.
        /// Errors are shown in a message box rather than thrown, so callers cannot see that the
        /// update failed.
        /// </summary>
        public static void UpdateData(FunctionKey _unit, int _storeid, int _regid, int _code)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> data = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _code);
                        // _code is passed to AddData as its ID, but in UPDATE mode only the
                        // description, price and statuses are written.
                        string _where = String.Format("STORE_ID={0} AND REG_ID={1} AND CODE={2}", _storeid, _regid, _code);

                        cmd.CommandText = db.GetUpdateQuery(tableName, data, _where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Removes every function-key row for the store and register. As with UpdateData, errors
        /// are shown to the user and not rethrown.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        string _where = String.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

                        cmd.CommandText = db.GetDeleteQuery(tableName, _where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Transfers function-key settings between the table and the device through comm; UPLOAD
        /// stores what the device sends and any other direction sends the stored rows.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<FunctionKey> _dataBuf = new EcrData<FunctionKey>();

                    // The buffer handed to pgmUp is what gets stored below.
                    comm.pgmUp<FunctionKey>(_dataBuf);

                    // The existing rows are deleted first, because InsertData reuses IDs from 0
                    // and codes from 313. A failed delete is only shown to the user, so the insert
                    // still runs.
                    DeleteData(_storeid, _regid);
                    InsertData(_dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<FunctionKey> _dataBuf = new EcrData<FunctionKey>();

                    DataTable dtFuncKey = SelectTable(_storeid, _regid);

                    // Reads rows by ID from 0 up to the row count, which matches the contiguous
                    // IDs InsertData writes; an ID with no row adds a null unit, since GetOneData
                    // returns null.
                    for (int i = 0; i < dtFuncKey.Rows.Count; i++)
                    {
                        FunctionKey unit = GetOneData(_storeid, _regid, i);

                        _dataBuf.AddUnit(unit);
                    }

                    comm.pgmDown<FunctionKey>(_dataBuf);
                }
            }
            catch (System.TimeoutException)
            {
                // A timeout is rethrown as a general exception carrying the localized time-out
                // text.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A failure whose message is exactly "nack" is turned into the localized NACK
                // text. Any other failure is rethrown as a plain Exception with the same message,
                // which drops its original type and stack trace.
                if (e.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    throw new Exception(e.Message);
                }
            }
        }
    }
}
