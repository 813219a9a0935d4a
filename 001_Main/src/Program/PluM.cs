/*
 * Reads, writes, renumbers and transfers the PLU rows kept in the TB_PLU SQLite table for one
 * store and register pair. Each query filters on STORE_ID and REG_ID, and each row is matched by
 * ID inside that pair. Reads go through the shared db object, and each row is mapped column by
 * column into a Plu. Writes first turn a Plu into a column-to-text map with AddData, have db build
 * the SQL text, and run it on a fresh connection. PgmUpDown ties these together: an upload deletes
 * the pair's rows and reinserts the device's data, while a download reads every row and sends it
 * out.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using System.Windows.Forms;
using Main.Resources.Language;
using Main;
using Main.MainForm;
using Main.Communication;



namespace Main.Program
{
    public class PluM
    {
        #region Member
        #region Fild
        /// <summary>
        /// Table name that every query in this class is built against; the store and register
        /// filters are applied on top of it in each statement.
        /// </summary>
        static string tableName = "TB_PLU";
        /// <summary>
        /// Shared database helper from SQLiteDatabase.getObject(). Reads run through its
        /// GetDataTable. Writes use it only to build insert, update and delete SQL text, and run
        /// that text on their own connection opened from SQLiteDatabase.DbConnection.
        /// </summary>
        static SQLiteDatabase db = SQLiteDatabase.getObject();
        #endregion

        /// <summary>
        /// Member names double as column names: each use calls ToString() on a member to build
        /// SELECT lists, read DataRow cells and key the AddData map, so renaming a member changes
        /// the column the code looks for.
        /// </summary>
        public enum PluColumns
        {
            /// <summary>
            /// Position of the row within its store and register pair. InsertData assigns it as
            /// 0..n-1 in buffer order, and UpdateIndex rewrites it to match grid order.
            /// </summary>
            ID,
            STORE_ID,
            REG_ID,
            CODE,
            DESC,
            PRICE1,
            PRICE2,
            PRESET,
            PRESET_OVERRIDE,
            TAXABLE1,
            TAXABLE2,
            TAXABLE3,
            TAXABLE4,
            GROUP1,
            GROUP2,
            GROUP3,
            FOOD_STAMP_ELIGIBLE,
            NEGATIVE_ITEM,
            HASH,
            SINGLE_ITEM,
            NONADD_COMP,
            GALLONAGE_ITEM,
            INVENTORY_ITEM,
            DISABLE,
            SCALABLE,
            AUTO_SCALE,
            CONDIMENT,
            COMP_COND_ENTRY,
            PRT_ON_RCPT,
            DISPLAY_PLU,
            PRT_ON_CHK,
            PRT_PRICE_ON_RCPT,
            PRT_PRICE_ON_CHK,
            DISABLE_PROMO,
            CNT_NOT_RESET,
            PRESET_OVER_MGR,
            DISABLE_RTN_VOID,
            PRICE_CHG_ITEM,
            ALLOW_DISCOUNTS,
            PRT_ON_JRN,
            PRT_PRICE_ON_JRN,
            AUTO_TARE,
            MIX_MATCH,
            LINK_PLU,
            QUANTITY1,
            QUANTITY2,
            MIN_STOCK,
            LAST_SOLD_DATE,
        }
        #endregion


        #region Public Mthod

        #region Select
        /// <summary>
        /// generate PluTable
        /// </summary>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        /// <returns>plu table</returns>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable data;
            string sqlQuery;

            // Values are placed inside quoted literals; for store 1 and register 2 this yields
            // SELECT * FROM TB_PLU WHERE STORE_ID = '1'   AND REG_ID   = '2'; and returns every
            // column for that pair.
            sqlQuery = "SELECT * FROM " + tableName +
                      " WHERE STORE_ID = '" + _storeid + "'" +
                      "   AND REG_ID   = '" + _regid + "';";

            data = db.GetDataTable(sqlQuery);
            return data;
        }
        /// <summary>
        /// generate PluList
        /// </summary>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        /// <param name="_type">list type(0:include price, other:without price)</param>
        /// <returns>plu list</returns>
        public static DataTable SelectList(int _storeid, int _regid, int _type)
        {
            DataTable data;
            string sqlQuery;

            // Type 0 selects CODE, DESC, PRICE1, ID, which puts ID at column index 3, the index
            // UpdateIndex reads from the grid; any other value drops PRICE1, so ID sits at index 2
            // instead.
            if (_type == 0)
            {
                sqlQuery = "SELECT " + PluColumns.CODE + ", " + PluColumns.DESC + ", " + PluColumns.PRICE1 + ", " + PluColumns.ID +
                      " FROM " + tableName +
                      " WHERE STORE_ID = '" + _storeid + "'" +
                      "   AND REG_ID   = '" + _regid + "';";
            }
            else
            {
                // Same filter as the priced list, but without PRICE1, so the result has only three
                // columns: CODE, DESC and ID.
                sqlQuery = "SELECT " + PluColumns.CODE + ", " + PluColumns.DESC + ", " + PluColumns.ID +
                      " FROM " + tableName +
                      " WHERE STORE_ID = '" + _storeid + "'" +
                      "   AND REG_ID   = '" + _regid + "';";
            }
            

            data = db.GetDataTable(sqlQuery);
            return data;
        }


        /// <summary>
        /// Builds one Plu per row of SelectTable for the pair and adds each to the returned EcrData
        /// in the row order the query yields. No matching rows gives an empty EcrData. A DBNull
        /// cell or an out-of-range value in any mapped column makes Convert throw and aborts the
        /// whole load.
        /// </summary>
        public static EcrData<Plu> GetAllData(int _storeid, int _regid)
        {
            Plu plu;
            EcrData<Plu> allData = new EcrData<Plu>();

            // Uses the full SELECT * table because the mapping below reads nearly every column by
            // name.
            DataTable data = SelectTable(_storeid, _regid);
            foreach (DataRow row in data.Rows)
            {
                plu = new Plu();
                // Convert.ToUInt64 throws OverflowException on a negative stored code, so codes
                // must be stored as non-negative values.
                plu.PluCode = (ulong)Convert.ToUInt64(row[PluColumns.CODE.ToString()]);
                plu.Description = row[PluColumns.DESC.ToString()].ToString();
                plu.Price1 = (uint)Convert.ToUInt32(row[PluColumns.PRICE1.ToString()]);
                plu.Price2 = (uint)Convert.ToUInt32(row[PluColumns.PRICE2.ToString()]);
                // Flag columns are read as Int16 and passed to SetStatus as int; a stored 1
                // becomes SetStatus(PRESET, 1).
                plu.SetStatus(Plu.Status.PRESET, (int)Convert.ToInt16(row[PluColumns.PRESET.ToString()]));
                plu.SetStatus(Plu.Status.PRESET_OVERRIDE, (int)Convert.ToInt16(row[PluColumns.PRESET_OVERRIDE.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE1, (int)Convert.ToInt16(row[PluColumns.TAXABLE1.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE2, (int)Convert.ToInt16(row[PluColumns.TAXABLE2.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE3, (int)Convert.ToInt16(row[PluColumns.TAXABLE3.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE4, (int)Convert.ToInt16(row[PluColumns.TAXABLE4.ToString()]));
                // Group cells are first turned into text and then parsed as Int16, so an empty
                // cell raises a FormatException instead of the cast error a DBNull would raise
                // directly.
                plu.SetGroup(1, (int)Convert.ToInt16(row[PluColumns.GROUP1.ToString()].ToString()));
                plu.SetGroup(2, (int)Convert.ToInt16(row[PluColumns.GROUP2.ToString()].ToString()));
                plu.SetGroup(3, (int)Convert.ToInt16(row[PluColumns.GROUP3.ToString()].ToString()));
                plu.SetStatus(Plu.Status.FOOD_STAMP_ELIGIBLE, (int)Convert.ToInt16(row[PluColumns.FOOD_STAMP_ELIGIBLE.ToString()]));
                plu.SetStatus(Plu.Status.NEGATIVE_ITEM, (int)Convert.ToInt16(row[PluColumns.NEGATIVE_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.HASH, (int)Convert.ToInt16(row[PluColumns.HASH.ToString()]));
                plu.SetStatus(Plu.Status.SINGLE_ITEM, (int)Convert.ToInt16(row[PluColumns.SINGLE_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.NON_ADD_COMP, (int)Convert.ToInt16(row[PluColumns.NONADD_COMP.ToString()]));
                plu.SetStatus(Plu.Status.GALLONAGE_ITEM, (int)Convert.ToInt16(row[PluColumns.GALLONAGE_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.INVENTORY_ITEM, (int)Convert.ToInt16(row[PluColumns.INVENTORY_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.DISABLE, (int)Convert.ToInt16(row[PluColumns.DISABLE.ToString()]));
                plu.SetStatus(Plu.Status.SCALABLE, (int)Convert.ToInt16(row[PluColumns.SCALABLE.ToString()]));
                plu.SetStatus(Plu.Status.AUTO_SCALE, (int)Convert.ToInt16(row[PluColumns.AUTO_SCALE.ToString()]));
                plu.SetStatus(Plu.Status.CONDIMENT, (int)Convert.ToInt16(row[PluColumns.CONDIMENT.ToString()]));
                plu.SetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY, (int)Convert.ToInt16(row[PluColumns.COMP_COND_ENTRY.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_ON_RECEIPT, (int)Convert.ToInt16(row[PluColumns.PRT_ON_RCPT.ToString()]));
                plu.SetStatus(Plu.Status.DISPLAY_PLU, (int)Convert.ToInt16(row[PluColumns.DISPLAY_PLU.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_ON_CHECK, (int)Convert.ToInt16(row[PluColumns.PRT_ON_CHK.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT, (int)Convert.ToInt16(row[PluColumns.PRT_PRICE_ON_RCPT.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_PRICE_ON_CHECK, (int)Convert.ToInt16(row[PluColumns.PRT_PRICE_ON_CHK.ToString()]));
                plu.SetStatus(Plu.Status.DISABLE_PROMO, (int)Convert.ToInt16(row[PluColumns.DISABLE_PROMO.ToString()]));
                plu.SetStatus(Plu.Status.COUNTER_NOT_RESET, (int)Convert.ToInt16(row[PluColumns.CNT_NOT_RESET.ToString()]));
                plu.SetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL, (int)Convert.ToInt16(row[PluColumns.PRESET_OVER_MGR.ToString()]));
                plu.SetStatus(Plu.Status.DISABLE_RETURN_AND_VOID, (int)Convert.ToInt16(row[PluColumns.DISABLE_RTN_VOID.ToString()]));
                plu.SetStatus(Plu.Status.PRICE_CHANGE_ITEM, (int)Convert.ToInt16(row[PluColumns.PRICE_CHG_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.ALLOW_DISCOUNTS, (int)Convert.ToInt16(row[PluColumns.ALLOW_DISCOUNTS.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_ON_JOURNAL, (int)Convert.ToInt16(row[PluColumns.PRT_ON_JRN.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL, (int)Convert.ToInt16(row[PluColumns.PRT_PRICE_ON_JRN.ToString()]));
                plu.SetStatus(Plu.Status.AUTO_TARE, (int)Convert.ToInt16(row[PluColumns.AUTO_TARE.ToString()]));
                plu.SetStatus(Plu.Status.MIX_AND_MATCH, (int)Convert.ToInt16(row[PluColumns.MIX_MATCH.ToString()]));
                // The link code, both quantities, minimum stock and last-sold value are unsigned;
                // Convert throws on negative values, and a quantity above 65535 overflows UInt16.
                plu.PluLinkCode = (ulong)Convert.ToUInt64(row[PluColumns.LINK_PLU.ToString()]);
                plu.Quantity1 = (ushort)Convert.ToUInt16(row[PluColumns.QUANTITY1.ToString()]);
                plu.Quantity2 = (ushort)Convert.ToUInt16(row[PluColumns.QUANTITY2.ToString()]);
                plu.MinimunStock = (uint)Convert.ToUInt32(row[PluColumns.MIN_STOCK.ToString()]);
                plu.LastSoldDate = (uint)Convert.ToUInt32(row[PluColumns.LAST_SOLD_DATE.ToString()]);

                // Rows are appended in query order, so each unit's position in the buffer follows
                // that order rather than the stored ID value.
                allData.AddUnit(plu);
            }

            return allData;
        }

        /// <summary>
        /// Loads the single row with the given ID for the pair. If no row matches, the freshly
        /// constructed Plu is returned unchanged. If several match, each pass overwrites the same
        /// object, so the last row's values win.
        /// </summary>
        public static Plu GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable data;
            string sqlQuery;
            Plu plu = new Plu();

            // Adds ID to the pair filter; all three values are quoted literals, as in SelectTable.
            sqlQuery = "SELECT * FROM " + tableName +
                      " WHERE STORE_ID = '" + _storeid + "'" +
                      "   AND REG_ID   = '" + _regid + "'" +
                      "   AND ID       = '" + _id + "';";

            data = db.GetDataTable(sqlQuery);

            // The loop body repeats the column mapping of GetAllData, so any column added to one
            // must also be added to the other to keep both reads consistent.
            foreach (DataRow row in data.Rows)
            {
                plu.PluCode = (ulong)Convert.ToUInt64(row[PluColumns.CODE.ToString()]);
                plu.Description = row[PluColumns.DESC.ToString()].ToString();
                plu.Price1 = (uint)Convert.ToUInt32(row[PluColumns.PRICE1.ToString()]);
                plu.Price2 = (uint)Convert.ToUInt32(row[PluColumns.PRICE2.ToString()]);
                plu.SetStatus(Plu.Status.PRESET, (int)Convert.ToInt16(row[PluColumns.PRESET.ToString()]));
                plu.SetStatus(Plu.Status.PRESET_OVERRIDE, (int)Convert.ToInt16(row[PluColumns.PRESET_OVERRIDE.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE1, (int)Convert.ToInt16(row[PluColumns.TAXABLE1.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE2, (int)Convert.ToInt16(row[PluColumns.TAXABLE2.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE3, (int)Convert.ToInt16(row[PluColumns.TAXABLE3.ToString()]));
                plu.SetStatus(Plu.Status.TAXABLE_BY_RATE4, (int)Convert.ToInt16(row[PluColumns.TAXABLE4.ToString()]));
                plu.SetGroup(1, (int)Convert.ToInt16(row[PluColumns.GROUP1.ToString()].ToString()));
                plu.SetGroup(2, (int)Convert.ToInt16(row[PluColumns.GROUP2.ToString()].ToString()));
                plu.SetGroup(3, (int)Convert.ToInt16(row[PluColumns.GROUP3.ToString()].ToString()));
                plu.SetStatus(Plu.Status.FOOD_STAMP_ELIGIBLE, (int)Convert.ToInt16(row[PluColumns.FOOD_STAMP_ELIGIBLE.ToString()]));
                plu.SetStatus(Plu.Status.NEGATIVE_ITEM, (int)Convert.ToInt16(row[PluColumns.NEGATIVE_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.HASH, (int)Convert.ToInt16(row[PluColumns.HASH.ToString()]));
                plu.SetStatus(Plu.Status.SINGLE_ITEM, (int)Convert.ToInt16(row[PluColumns.SINGLE_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.NON_ADD_COMP, (int)Convert.ToInt16(row[PluColumns.NONADD_COMP.ToString()]));
                plu.SetStatus(Plu.Status.GALLONAGE_ITEM, (int)Convert.ToInt16(row[PluColumns.GALLONAGE_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.INVENTORY_ITEM, (int)Convert.ToInt16(row[PluColumns.INVENTORY_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.DISABLE, (int)Convert.ToInt16(row[PluColumns.DISABLE.ToString()]));
                plu.SetStatus(Plu.Status.SCALABLE, (int)Convert.ToInt16(row[PluColumns.SCALABLE.ToString()]));
                plu.SetStatus(Plu.Status.AUTO_SCALE, (int)Convert.ToInt16(row[PluColumns.AUTO_SCALE.ToString()]));
                plu.SetStatus(Plu.Status.CONDIMENT, (int)Convert.ToInt16(row[PluColumns.CONDIMENT.ToString()]));
                plu.SetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY, (int)Convert.ToInt16(row[PluColumns.COMP_COND_ENTRY.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_ON_RECEIPT, (int)Convert.ToInt16(row[PluColumns.PRT_ON_RCPT.ToString()]));
                plu.SetStatus(Plu.Status.DISPLAY_PLU, (int)Convert.ToInt16(row[PluColumns.DISPLAY_PLU.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_ON_CHECK, (int)Convert.ToInt16(row[PluColumns.PRT_ON_CHK.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT, (int)Convert.ToInt16(row[PluColumns.PRT_PRICE_ON_RCPT.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_PRICE_ON_CHECK, (int)Convert.ToInt16(row[PluColumns.PRT_PRICE_ON_CHK.ToString()]));
                plu.SetStatus(Plu.Status.DISABLE_PROMO, (int)Convert.ToInt16(row[PluColumns.DISABLE_PROMO.ToString()]));
                plu.SetStatus(Plu.Status.COUNTER_NOT_RESET, (int)Convert.ToInt16(row[PluColumns.CNT_NOT_RESET.ToString()]));
                plu.SetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL, (int)Convert.ToInt16(row[PluColumns.PRESET_OVER_MGR.ToString()]));
                plu.SetStatus(Plu.Status.DISABLE_RETURN_AND_VOID, (int)Convert.ToInt16(row[PluColumns.DISABLE_RTN_VOID.ToString()]));
                plu.SetStatus(Plu.Status.PRICE_CHANGE_ITEM, (int)Convert.ToInt16(row[PluColumns.PRICE_CHG_ITEM.ToString()]));
                plu.SetStatus(Plu.Status.ALLOW_DISCOUNTS, (int)Convert.ToInt16(row[PluColumns.ALLOW_DISCOUNTS.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_ON_JOURNAL, (int)Convert.ToInt16(row[PluColumns.PRT_ON_JRN.ToString()]));
                plu.SetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL, (int)Convert.ToInt16(row[PluColumns.PRT_PRICE_ON_JRN.ToString()]));
                plu.SetStatus(Plu.Status.AUTO_TARE, (int)Convert.ToInt16(row[PluColumns.AUTO_TARE.ToString()]));
                plu.SetStatus(Plu.Status.MIX_AND_MATCH, (int)Convert.ToInt16(row[PluColumns.MIX_MATCH.ToString()]));
                plu.PluLinkCode = (ulong)Convert.ToUInt64(row[PluColumns.LINK_PLU.ToString()]);
                plu.Quantity1 = (ushort)Convert.ToUInt16(row[PluColumns.QUANTITY1.ToString()]);
                plu.Quantity2 = (ushort)Convert.ToUInt16(row[PluColumns.QUANTITY2.ToString()]);
                plu.MinimunStock = (uint)Convert.ToUInt32(row[PluColumns.MIN_STOCK.ToString()]);
                plu.LastSoldDate = (uint)Convert.ToUInt32(row[PluColumns.LAST_SOLD_DATE.ToString()]);

            }

            // The same instance is returned whether zero, one or several rows were read.
            return plu;
        }
        #endregion

        #region Insert
        /// <summary>
        /// generate sql column list and value list
        /// </summary>
        /// <param name="_addType">add type</param>
        /// <param name="_unit">plu data</param>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        /// <param name="_id">index</param>
        /// <returns></returns>
        public static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, Plu _unit, int _storeid, int _regid, int _id)
        {
            // Builds the column-name to text-value map that db turns into INSERT or UPDATE SQL.
            // Keys are PluColumns names, each added once, so Dictionary.Add never meets a
            // duplicate key here.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string value = string.Empty;

            // Only INSERT writes the key columns. UPDATE leaves ID, STORE_ID and REG_ID out of the
            // map, so an update never moves a row to a different pair or position; the WHERE
            // clause locates it instead.
            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                dic.Add(PluColumns.ID.ToString(), _id.ToString());
                dic.Add(PluColumns.STORE_ID.ToString(), _storeid.ToString());
                dic.Add(PluColumns.REG_ID.ToString(), _regid.ToString());
            }
            // Numeric fields go in as their decimal text, for example a price of 150 becomes
            // "150".
            dic.Add(PluColumns.CODE.ToString(), _unit.PluCode.ToString());
            // Each single quote in the description is doubled so the text can sit inside a quoted
            // SQL literal: Bob's becomes Bob''s.
            dic.Add(PluColumns.DESC.ToString(), _unit.Description.ToString().Replace("'", "''"));
            dic.Add(PluColumns.PRICE1.ToString(), _unit.Price1.ToString());
            dic.Add(PluColumns.PRICE2.ToString(), _unit.Price2.ToString());
            dic.Add(PluColumns.PRESET.ToString(), _unit.GetStatus(Plu.Status.PRESET).ToString() != null ? _unit.GetStatus(Plu.Status.PRESET).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRESET_OVERRIDE.ToString(), _unit.GetStatus(Plu.Status.PRESET_OVERRIDE).ToString() != null ? _unit.GetStatus(Plu.Status.PRESET_OVERRIDE).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.TAXABLE1.ToString(), _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE1).ToString() != null ? _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE1).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.TAXABLE2.ToString(), _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE2).ToString() != null ? _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE2).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.TAXABLE3.ToString(), _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE3).ToString() != null ? _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE3).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.TAXABLE4.ToString(), _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE4).ToString() != null ? _unit.GetStatus(Plu.Status.TAXABLE_BY_RATE4).ToString() : DBNull.Value.ToString());
            // Groups are written by number 1 to 3, matching SetGroup's indexes on the read side.
            dic.Add(PluColumns.GROUP1.ToString(), _unit.GetGroup(1).ToString());
            dic.Add(PluColumns.GROUP2.ToString(), _unit.GetGroup(2).ToString());
            dic.Add(PluColumns.GROUP3.ToString(), _unit.GetGroup(3).ToString());
            dic.Add(PluColumns.FOOD_STAMP_ELIGIBLE.ToString(), _unit.GetStatus(Plu.Status.FOOD_STAMP_ELIGIBLE).ToString());
            dic.Add(PluColumns.NEGATIVE_ITEM.ToString(), _unit.GetStatus(Plu.Status.NEGATIVE_ITEM).ToString() != null ? _unit.GetStatus(Plu.Status.NEGATIVE_ITEM).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.HASH.ToString(), _unit.GetStatus(Plu.Status.HASH).ToString() != null ? _unit.GetStatus(Plu.Status.HASH).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.SINGLE_ITEM.ToString(), _unit.GetStatus(Plu.Status.SINGLE_ITEM).ToString() != null ? _unit.GetStatus(Plu.Status.SINGLE_ITEM).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.NONADD_COMP.ToString(), _unit.GetStatus(Plu.Status.NON_ADD_COMP).ToString() != null ? _unit.GetStatus(Plu.Status.NON_ADD_COMP).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.GALLONAGE_ITEM.ToString(), _unit.GetStatus(Plu.Status.GALLONAGE_ITEM).ToString() != null ? _unit.GetStatus(Plu.Status.GALLONAGE_ITEM).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.INVENTORY_ITEM.ToString(), _unit.GetStatus(Plu.Status.INVENTORY_ITEM).ToString() != null ? _unit.GetStatus(Plu.Status.INVENTORY_ITEM).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.DISABLE.ToString(), _unit.GetStatus(Plu.Status.DISABLE).ToString() != null ? _unit.GetStatus(Plu.Status.DISABLE).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.SCALABLE.ToString(), _unit.GetStatus(Plu.Status.SCALABLE).ToString() != null ? _unit.GetStatus(Plu.Status.SCALABLE).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.AUTO_SCALE.ToString(), _unit.GetStatus(Plu.Status.AUTO_SCALE).ToString() != null ? _unit.GetStatus(Plu.Status.AUTO_SCALE).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.CONDIMENT.ToString(), _unit.GetStatus(Plu.Status.CONDIMENT).ToString() != null ? _unit.GetStatus(Plu.Status.CONDIMENT).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.COMP_COND_ENTRY.ToString(), _unit.GetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY).ToString() != null ? _unit.GetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRT_ON_RCPT.ToString(), _unit.GetStatus(Plu.Status.PRINT_ON_RECEIPT).ToString() != null ? _unit.GetStatus(Plu.Status.PRINT_ON_RECEIPT).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.DISPLAY_PLU.ToString(), _unit.GetStatus(Plu.Status.DISPLAY_PLU).ToString() != null ? _unit.GetStatus(Plu.Status.DISPLAY_PLU).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRT_ON_CHK.ToString(), _unit.GetStatus(Plu.Status.PRINT_ON_CHECK).ToString() != null ? _unit.GetStatus(Plu.Status.PRINT_ON_CHECK).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRT_PRICE_ON_RCPT.ToString(), _unit.GetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT).ToString() != null ? _unit.GetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRT_PRICE_ON_CHK.ToString(), _unit.GetStatus(Plu.Status.PRINT_PRICE_ON_CHECK).ToString() != null ? _unit.GetStatus(Plu.Status.PRINT_PRICE_ON_CHECK).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.DISABLE_PROMO.ToString(), _unit.GetStatus(Plu.Status.DISABLE_PROMO).ToString() != null ? _unit.GetStatus(Plu.Status.DISABLE_PROMO).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.CNT_NOT_RESET.ToString(), _unit.GetStatus(Plu.Status.COUNTER_NOT_RESET).ToString() != null ? _unit.GetStatus(Plu.Status.COUNTER_NOT_RESET).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRESET_OVER_MGR.ToString(), _unit.GetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL).ToString() != null ? _unit.GetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.DISABLE_RTN_VOID.ToString(), _unit.GetStatus(Plu.Status.DISABLE_RETURN_AND_VOID).ToString() != null ? _unit.GetStatus(Plu.Status.DISABLE_RETURN_AND_VOID).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRICE_CHG_ITEM.ToString(), _unit.GetStatus(Plu.Status.PRICE_CHANGE_ITEM).ToString() != null ? _unit.GetStatus(Plu.Status.PRICE_CHANGE_ITEM).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.ALLOW_DISCOUNTS.ToString(), _unit.GetStatus(Plu.Status.ALLOW_DISCOUNTS).ToString() != null ? _unit.GetStatus(Plu.Status.ALLOW_DISCOUNTS).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRT_ON_JRN.ToString(), _unit.GetStatus(Plu.Status.PRINT_ON_JOURNAL).ToString() != null ? _unit.GetStatus(Plu.Status.PRINT_ON_JOURNAL).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.PRT_PRICE_ON_JRN.ToString(), _unit.GetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL).ToString() != null ? _unit.GetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL).ToString() : DBNull.Value.ToString());
            dic.Add(PluColumns.AUTO_TARE.ToString(), _unit.GetStatus(Plu.Status.AUTO_TARE).ToString());
            dic.Add(PluColumns.MIX_MATCH.ToString(), _unit.GetStatus(Plu.Status.MIX_AND_MATCH).ToString());
            // The link code, quantities, stock and last-sold value are written as plain unsigned
            // text, the form GetAllData parses back.
            dic.Add(PluColumns.LINK_PLU.ToString(), _unit.PluLinkCode.ToString());
            dic.Add(PluColumns.QUANTITY1.ToString(), _unit.Quantity1.ToString());
            dic.Add(PluColumns.QUANTITY2.ToString(), _unit.Quantity2.ToString());
            dic.Add(PluColumns.MIN_STOCK.ToString(), _unit.MinimunStock.ToString());
            dic.Add(PluColumns.LAST_SOLD_DATE.ToString(), _unit.LastSoldDate.ToString());

            return dic;
        }
        /// <summary>
        /// insert one data
        /// </summary>
        /// <param name="_plu">plu data</param>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        /// <param name="_id">index</param>
        public static void InsertOneData(Plu _plu, int _storeid, int _regid, int _id)
        {
            // Inserts one PLU at the given ID inside its own transaction. On any exception the
            // insert is rolled back and only a message box is shown; nothing is rethrown, so
            // callers cannot tell failure from success.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                using (SQLiteTransaction tran = conn.BeginTransaction())
                    try
                    {
                        // INSERT mode puts ID, STORE_ID and REG_ID into the map, so the row lands
                        // under the given pair and ID.
                        Dictionary<string, string> setData = AddData(SQLiteDatabase.AddType.INSERT, _plu, _storeid, _regid, _id);

                        cmd.CommandText = db.GetInsertQuery(tableName, setData);
                        cmd.ExecuteNonQuery();
                        tran.Commit();
                    }

                    catch (Exception e)
                    {
                        // Rollback undoes the partial insert before the message is shown.
                        tran.Rollback();
                        MainForm.MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
            }
        }

        /// <summary>
        /// insert all data
        /// </summary>
        /// <param name="_dataBuf">data</param>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        public static void InsertData(EcrData<Plu> _dataBuf, int _storeid, int _regid)
        {
            // Inserts every unit in the buffer under one transaction, so either all rows are
            // stored or none are. Unlike the single-row methods, a failure is rethrown to the
            // caller after rollback.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                using (SQLiteTransaction tran = conn.BeginTransaction())
                    try
                    {
                        // An empty buffer skips the loop and commits an empty transaction.
                        for (int i = 0; i < _dataBuf.UnitCount; i++)
                        {
                            // The ID is the loop index, not any value held in the unit, so the
                            // buffer's order becomes IDs 0..UnitCount-1; a three-unit buffer gets
                            // IDs 0, 1 and 2.
                            Dictionary<string, string> setData = AddData(SQLiteDatabase.AddType.INSERT, _dataBuf.DataUnit[i], _storeid, _regid, i);

                            cmd.CommandText = db.GetInsertQuery(tableName, setData);
                            cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                    catch
                    {
                        // Rolls back every row inserted so far in this call before the rethrow, so
                        // a failure on the third unit also removes the first two.
                        tran.Rollback();
                        throw;
                    }
                    finally
                    {
                        conn.Close();
                    }
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// update index
        /// </summary>
        /// <param name="_dgvList">data grid view</param>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        public static void UpdateIndex(DataGridView _dgvList, int _storeid, int _regid)
        {
            // Rewrites the IDs of the pair's rows so they follow the grid's row order, numbered
            // from 0. It runs in two passes inside one transaction; on error everything rolls back
            // and a message is shown without rethrowing.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                using (SQLiteTransaction tran = conn.BeginTransaction())
                    try
                    {
                        // First pass: each row's current ID, read from the grid, is moved to a
                        // temporary negative value -(i+1). Grid row 0 goes to -1 and row 1 goes to
                        // -2. Negative temporaries cannot clash with any existing non-negative ID,
                        // so no intermediate step leaves two rows sharing an ID.
                        for (int i = 0; i < _dgvList.Rows.Count; i++)
                        {
                            // Convert.ToInt16 limits readable IDs to 32767; a larger value throws
                            // OverflowException and triggers the rollback.
                            int orgValue = Convert.ToInt16(_dgvList[3, i].Value);       // "3"는 DataTable source의 ID에 해당되는 열의 인덱스 번호
                            Dictionary<string, string> setData = new Dictionary<string, string>();
                            setData.Add(PluColumns.ID.ToString(), (-(i + 1)).ToString());
                            string whereString = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, orgValue);
                            cmd.CommandText = db.GetUpdateQuery(tableName, setData, whereString);
                            cmd.ExecuteNonQuery();
                        }
                        // Second pass: the temporary -(i+1) becomes the final ID i. Swapping rows
                        // whose IDs were 0 and 1, grid order [1,0] gives 1 to -1 and 0 to -2 in
                        // pass one, then -1 to 0 and -2 to 1 in pass two.
                        for (int i = 0; i < _dgvList.Rows.Count; i++)
                        {
                            Dictionary<string, string> setData = new Dictionary<string, string>();
                            setData.Add(PluColumns.ID.ToString(), i.ToString());
                            // The second pass matches on the temporary value set in pass one for
                            // the same grid row, which links the two passes by grid position.
                            string whereString = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, -(i + 1));
                            cmd.CommandText = db.GetUpdateQuery(tableName, setData, whereString);
                            cmd.ExecuteNonQuery();
                        }
                        // Committing only after both passes means no reader of the table sees the
                        // negative temporaries.
                        tran.Commit();

                    }
                    catch (Exception e)
                    {
                        // Rollback restores the original IDs if either pass fails partway.
                        tran.Rollback();
                        MainForm.MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }

            }
        }

        /// <summary>
        /// update one data
        /// </summary>
        /// <param name="_unit">plu data</param>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        /// <param name="_id">index</param>
        public static void UpdateData(Plu _unit, int _storeid, int _regid, int _id)
        {
            // Overwrites the non-key columns of one row in place, without a transaction, as a
            // single statement. Errors are shown as a message and not rethrown. If no row has that
            // ID, the statement changes nothing and raises no error here.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // UPDATE mode keeps ID, STORE_ID and REG_ID out of the SET list; the
                        // _storeid, _regid and _id arguments reach AddData but are not written.
                        Dictionary<string, string> setData = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);
                        // Unquoted numeric filter for the row; store 1, register 2, ID 5 gives
                        // STORE_ID=1 AND REG_ID=2 AND ID=5.
                        string whereString = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);

                        cmd.CommandText = db.GetUpdateQuery(tableName, setData, whereString);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception e)
                    {
                        // The exception ends here, so the caller continues as if the update had
                        // succeeded.
                        MainForm.MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        #endregion

        #region Delete
        /// <summary>
        /// delete all data
        /// </summary>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        public static void DeleteData(int _storeid, int _regid)
        {
            // Removes every PLU row for the store and register pair. PgmUpDown calls it before
            // reinserting uploaded data. Errors are shown as a message and swallowed, so the
            // caller's next step still runs.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // The filter has no ID term, so every row of the pair is removed; rows of
                        // other stores or registers are untouched.
                        string whereString = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, whereString);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception e)
                    {
                        // Not rethrown, so PgmUpDown goes on to InsertData even when the delete
                        // failed.
                        MainForm.MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// delete one record
        /// </summary>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        /// <param name="_id">index</param>
        public static void DeleteOneData(int _storeid, int _regid, int _id)
        {
            // Deletes the single row with the given ID for the pair. The IDs of the remaining rows
            // are not renumbered here, so a gap stays until UpdateIndex rewrites them.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // The ID term limits the delete to at most the one row at that position.
                        string whereString = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        cmd.CommandText = db.GetDeleteQuery(tableName, whereString);
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception e)
                    {
                        MainForm.MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        #endregion

        #region Up/Down
        /// <summary>
        /// upload or download all plu data
        /// </summary>
        /// <param name="comm">communication</param>
        /// <param name="_storeid">store id</param>
        /// <param name="_regid">register id</param>
        /// <param name="_direct">communication direction</param>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            // Moves the pair's whole PLU set between the local table and the device through comm.
            // Upload replaces local rows with the device's; any other direction sends local rows
            // to the device. Every failure leaves this method as a plain Exception whose message
            // is either a localized text or the original message.
            try
            {
                // Any direction other than UPLOAD falls into the download branch.
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<Plu> readBuf = new EcrData<Plu>();
                    // The device's data is read into the buffer before anything local is touched,
                    // so a read failure leaves the table as it was.
                    comm.pgmUp(readBuf);

                    // Delete then insert: the local set is replaced, and the uploaded units get
                    // IDs 0..n-1 in the order the device returned them.
                    PluM.DeleteData(_storeid, _regid);
                    PluM.InsertData(readBuf, _storeid, _regid);

                }
                else
                {
                    EcrData<Plu> wirteBuf = new EcrData<Plu>();
                    PluM.SelectTable(_storeid, _regid);
                    // The buffer sent to the device is the full mapped set from GetAllData, in
                    // table query order.
                    wirteBuf = PluM.GetAllData(_storeid, _regid);

                    // Sends the units in the order they were loaded.
                    comm.pgmDown(wirteBuf);
                }
  
            }
            catch (TimeoutException)
            {
                // Timeouts are reported with the localized timeout text in place of the library
                // message.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // A failure whose message is exactly "nack" is mapped to the localized NACK text;
                // the comparison is case-sensitive.
                if (e.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    // Only the message is carried over into the new exception; the original
                    // exception type is not kept.
                    throw new Exception(e.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds an in-memory PLU for a given code with starting values; nothing is written to the
        /// table here. The caller still has to pass the result to InsertOneData or UpdateData to
        /// store it.
        /// </summary>
        public static Plu CreateDefalutPlu(ulong _code, string _model)
        {
            Plu plu = new Plu();
            plu.PluCode = _code;
            // The description is the localized PLU label followed by the code digits; code 12
            // gives that label with "12" appended.
            plu.Description = DescList.PLU + _code.ToString();
            plu.Price1 = 0;
            plu.Price2 = 0;
            // Group 1 starts at 1 while groups 2 and 3 start at 0.
            plu.SetGroup(1, 1);
            plu.SetGroup(2, 0);
            plu.SetGroup(3, 0);
            plu.Quantity1 = 0;
            plu.Quantity2 = 0;
            plu.PluLinkCode = 0;
            plu.LastSoldDate = 0;
            plu.MinimunStock = 0;
            // Only the flags listed here are set to 1; all other flags keep whatever value the new
            // Plu starts with.
            plu.SetStatus(Plu.Status.PRESET, 1);
            plu.SetStatus(Plu.Status.PRESET_OVERRIDE, 1);
            plu.SetStatus(Plu.Status.PRINT_ON_RECEIPT, 1);
            plu.SetStatus(Plu.Status.DISPLAY_PLU, 1);
            plu.SetStatus(Plu.Status.PRINT_ON_CHECK, 1);
            plu.SetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT, 1);
            plu.SetStatus(Plu.Status.PRINT_PRICE_ON_CHECK, 1);
            plu.SetStatus(Plu.Status.ALLOW_DISCOUNTS, 1);
            plu.SetStatus(Plu.Status.PRINT_ON_JOURNAL, 1);
            plu.SetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL, 1);

            return plu;
        }
        #endregion
    }
}
