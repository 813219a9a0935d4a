/*
 * Keeps a register's tax table in the local TB_TAX table, one row per tax entry keyed by store,
 * register and ID, and moves it between the register and the database. PgmUpDown drives a
 * transfer. Going up, it lets the CommC fill a Tax buffer, clears the local rows and inserts the
 * new ones with IDs 0 to n-1. Going down, it reads the rows back by those IDs and sends them.
 * AddData turns a Tax into column and value pairs for both insert and update, and the reading
 * methods turn rows back into Tax objects, with column names looked up by position through
 * TaxColumns.
 */
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;
using Main.MainForm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Main.Program
{
    public class TaxM
    {
        private static String tableName = "TB_TAX";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        
        /// <summary>
        /// Positions of the TB_TAX columns in a SELECT * result. Each value is used as an index
        /// into dt.Columns, e.g. DESC is 3 and so names the fourth column, and GST_TAXABLE3 is 15.
        /// The member order must therefore match the table's column order, or every read and write
        /// uses the wrong names.
        /// </summary>
        public enum TaxColumns
        {
            ID,
            STORE_ID,
            REG_ID,
            DESC,
            FIRSTAMT,
            NONAMT,
            NONRTOTAL,
            RTOTAL,
            NONRBRK,
            RBREAK,
            TTABLE,
            TAXRATE,
            TAXKIND,
            GST_TAXABLE1,
            GST_TAXABLE2,
            GST_TAXABLE3
        }

        /// <summary>
        /// Returns all tax rows with every column for one store and register. Other methods here
        /// also call it just to learn the column names.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable dt;
            String strQuery = "SELECT * FROM " + tableName +
                              " WHERE STORE_ID = '" + _storeid + "' " +
                              "   AND REG_ID   = '" + _regid + "';";

            dt = db.GetDataTable(strQuery);

            return dt;
        }

        /// <summary>
        /// Lists each entry as a number and a description. ID + 1 makes the numbers start at 1, so
        /// the row stored with ID 0 shows as 1.
        /// </summary>
        public static DataTable SelectList(int _storeid, int _regid)
        {
            DataTable dt;
            String strQuery = "SELECT (ID + 1), DESC FROM " + tableName +
                              " WHERE STORE_ID = '" + _storeid + "' " +
                              "   AND REG_ID   = '" + _regid + "';";

            dt = db.GetDataTable(strQuery);

            return dt;
        }

        /// <summary>
        /// Returns only the editable values, leaving out the key columns and the columns FIRSTAMT
        /// through TTABLE.
        /// </summary>
        public static DataTable SelectTableOnlyData(int _storeid, int _regid)
        {
            DataTable dt;
            String strQuery = "SELECT  DESC, " +
                                     "TAXRATE, " +
                                     "TAXKIND, " + //표시순서와 DB의 저장순서를 맞추기 위해서 
                                     "GST_TAXABLE1, " + //테이블을 수동으로 완성하고, 테이블 테이터만 가져온다 
                                     "GST_TAXABLE2, " + 
                                     "GST_TAXABLE3 " +
                              "FROM " + tableName +
                              " WHERE STORE_ID = '" + _storeid + "' " +
                              "   AND REG_ID   = '" + _regid + "';";

            dt = db.GetDataTable(strQuery);

            return dt;
        }

        /// <summary>
        /// Builds one Tax per stored row, in the order the query returns them. A value whose text
        /// is not a whole number, including an empty or NULL field, makes Convert.ToInt32 throw a
        /// FormatException.
        /// </summary>
        public static EcrData<Tax> GetAllData(int _storeid, int _regid)
        {
            Tax unitData;
            EcrData<Tax> dataBuf = new EcrData<Tax>();

            DataTable dt = SelectTable(_storeid, _regid);
            foreach (DataRow row in dt.Rows)
            {
                unitData = new Tax();

                Array taxData = Enum.GetValues(typeof(Tax.Gst));

                // Each value is read through the column name found at its TaxColumns position,
                // then parsed from its text.
                unitData.Description = row[dt.Columns[(UInt16)TaxColumns.DESC              ].ColumnName].ToString();
                unitData.TaxRate     =  Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.TAXRATE          ].ColumnName].ToString());
                unitData.TaxKind     =  Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.TAXKIND          ].ColumnName].ToString());
                unitData.SetGst(Tax.Gst.GST_1, Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.GST_TAXABLE1].ColumnName].ToString()));
                unitData.SetGst(Tax.Gst.GST_2, Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.GST_TAXABLE2].ColumnName].ToString()));
                unitData.SetGst(Tax.Gst.GST_3, Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.GST_TAXABLE3].ColumnName].ToString()));

                dataBuf.AddUnit(unitData);
            }

            return dataBuf;
        }

        /// <summary>
        /// Reads the entry with the given ID. With no match, the freshly made Tax is returned with
        /// its default values; if several rows match, the last one wins.
        /// </summary>
        public static Tax GetOneData(int _storeid, int _regid, int _id)
        {
            Tax unitData = new Tax();

            DataTable dt;
            String strQuery = "SELECT * FROM " + tableName +
                              " WHERE STORE_ID = '" + _storeid + "' " +
                              "   AND REG_ID   = '" + _regid + "' " +
                              "   AND ID       = '" + _id + "';";

            dt = db.GetDataTable(strQuery);

            Array taxData = Enum.GetValues(typeof(Tax.Gst));

            foreach (DataRow row in dt.Rows)
            {
                unitData.Description = row[dt.Columns[(UInt16)TaxColumns.DESC              ].ColumnName].ToString();
                unitData.TaxRate     =  Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.TAXRATE          ].ColumnName].ToString());
                unitData.TaxKind     =  Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.TAXKIND          ].ColumnName].ToString());
                unitData.SetGst(Tax.Gst.GST_1, Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.GST_TAXABLE1].ColumnName].ToString()));
                unitData.SetGst(Tax.Gst.GST_2, Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.GST_TAXABLE2].ColumnName].ToString()));
                unitData.SetGst(Tax.Gst.GST_3, Convert.ToInt32(row[dt.Columns[(UInt16)TaxColumns.GST_TAXABLE3].ColumnName].ToString()));
            }

            return unitData;
        }

        /// <summary>
        /// Builds column-to-value pairs for one Tax. Only INSERT adds ID, STORE_ID and REG_ID.
        /// UPDATE leaves them out, so an update never changes a row's key, which goes in the WHERE
        /// clause instead.
        /// </summary>
        public static Dictionary<String, String> AddData(SQLiteDatabase.AddType _addType, Tax _unit, int _storeid, int _regid, int _id)
        {
            // Each call runs SelectTable only to take the column names from its result, so
            // building pairs for n entries runs n queries.
            Dictionary<String, String> colPair = new Dictionary<String, String>();

            //키 정보 - UI 수정 의도에 사용되어 수정 할 수 없다.
            DataTable dt = SelectTable(_storeid, _regid);
            if(_addType == SQLiteDatabase.AddType.INSERT)
            {
                colPair.Add(dt.Columns[(UInt16)TaxColumns.ID          ].ColumnName, _id.ToString());
                colPair.Add(dt.Columns[(UInt16)TaxColumns.STORE_ID    ].ColumnName, _storeid.ToString());
                colPair.Add(dt.Columns[(UInt16)TaxColumns.REG_ID      ].ColumnName, _regid.ToString());
            }

            //일반 컬럼
            colPair.Add(dt.Columns[(UInt16)TaxColumns.DESC        ].ColumnName, _unit.Description.ToString().Replace("'", "''"));
            colPair.Add(dt.Columns[(UInt16)TaxColumns.TAXRATE     ].ColumnName, _unit.TaxRate.ToString());
            colPair.Add(dt.Columns[(UInt16)TaxColumns.TAXKIND     ].ColumnName, _unit.TaxKind.ToString());
            // The GST values are written as unsigned whole numbers through Convert.ToUInt32.
            colPair.Add(dt.Columns[(UInt16)TaxColumns.GST_TAXABLE1].ColumnName, Convert.ToUInt32(_unit.GetGst(Tax.Gst.GST_1)).ToString());
            colPair.Add(dt.Columns[(UInt16)TaxColumns.GST_TAXABLE2].ColumnName, Convert.ToUInt32(_unit.GetGst(Tax.Gst.GST_2)).ToString());
            colPair.Add(dt.Columns[(UInt16)TaxColumns.GST_TAXABLE3].ColumnName, Convert.ToUInt32(_unit.GetGst(Tax.Gst.GST_3)).ToString());

            return colPair;
        }

        /// <summary>
        /// Inserts the whole buffer in one transaction, setting each entry's ID to its position in
        /// the buffer, e.g. the third entry gets ID 2. An empty buffer inserts nothing.
        /// </summary>
        public static void InsertData(EcrData<Tax> _dataBuf, int _storeid, int _regid)
        {
            using (var conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(conn))
                {
                    using (var trans = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int index = 0; index < _dataBuf.DataUnit.Count; index++)
                            {
                                var colPair = AddData(SQLiteDatabase.AddType.INSERT, _dataBuf.DataUnit[index], _storeid, _regid, index);

                                cmd.CommandText = db.GetInsertQuery(tableName, colPair);

                                cmd.ExecuteNonQuery();
                            }

                            trans.Commit();
                        }
                        catch
                        {
                            // A failing row rolls back all rows. The exception is passed on,
                            // so PgmUpDown reports the failure.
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
        /// Rewrites the non-key columns of the entry matched by store, register and ID. Errors go
        /// to ShowErrorMsg instead of being thrown.
        /// </summary>
        public static void UpdateData(Tax _unit, int _storeid, int _regid, int _id)
        {
            using (var conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        var colPair = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);

                        string whereStatement = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        cmd.CommandText = db.GetUpdateQuery(tableName, colPair, whereStatement);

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
        /// Deletes every tax row of the store and register; PgmUpDown calls it before inserting a
        /// fresh upload.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (var conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        string whereStatement = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, whereStatement);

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
        /// Copies the tax table between register and database in the direction given: UPLOAD reads from
        /// the register, anything else sends to it.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<Tax> dataBuf = new EcrData<Tax>();

                    comm.pgmUp(dataBuf);

                    // Old rows are removed first, so the store and register end up holding only
                    // the uploaded entries, with IDs starting again at 0.
                    DeleteData(_storeid, _regid);
                    InsertData(dataBuf, _storeid, _regid);
                }
                else
                {
                    EcrData<Tax> dataBuf = new EcrData<Tax>();
                    DataTable dt = SelectTable(_storeid, _regid);
                    // Reads entries back by ID 0 to row count minus one, which assumes the IDs are
                    // the contiguous numbers InsertData writes. A missing ID puts a default Tax in
                    // that slot.
                    for (int index = 0; index < dt.Rows.Count; index++)
                    {
                        Tax unitData = GetOneData(_storeid, _regid, index);

                        dataBuf.AddUnit(unitData);
                    }

                    comm.pgmDown(dataBuf);
                }
            }
            catch (System.TimeoutException)
            {
                // Timeouts and nack replies become exceptions with the localized text, the same
                // mapping the report upload uses. Other errors keep only their message.
                throw new Exception(Main.Resources.Language.DescList.TIME_OUT);
            }
            catch(Exception e)
            {
                if (e.Message == "nack")
                {
                    throw new Exception(Main.Resources.Language.DescList.NACK);
                }
                throw new Exception(e.Message);
            }
        }
    }
}
