/*
 * Reads and writes rows of the TB_IMG_LOGO SQLite table, which holds a logo image's name, size and
 * path, its preamble and postamble flags, sharpness and brightness. Rows are keyed by store,
 * register and row ID. All members are static: the two selects run through the shared helper db.
 * Insert, update and delete each open their own connection from SQLiteDatabase.DbConnection and
 * use db only to build SQL text from a column-to-value dictionary. The insert runs in a
 * transaction; insert, update and delete all show errors through
 * MainFormV.ShowErrorMsg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

using Common;
using Main.MainForm;

namespace Main.Program.ImageLogo
{
    class ImageLogoM
    {
        #region Database Difinition

        /// <summary>
        /// Table name shared by every query in the class.
        /// </summary>
        static string tableName = "TB_IMG_LOGO";       //資料表名稱
        /// <summary>
        /// Obtained once, when the class is first used. It runs the select queries and builds the
        /// SQL text for the write methods.
        /// </summary>
        static SQLiteDatabase db = SQLiteDatabase.getObject();    //為了要連接到資料庫

        /// <summary>
        /// 資料表欄位
        /// </summary>
        public enum ImgLogoColumns
        {
            /// <summary>
            /// Of these columns, only ID, STORE_ID and REG_ID are used as filters in this class.
            /// </summary>
            ID,
            STORE_ID,
            REG_ID,
            IMG_NAME,       //圖片名稱
            IMG_SIZE,       //圖片大小
            IMG_PATH,       //圖片路徑
            CHK_PREAMBLE,   //Preamble選擇
            CHK_POSTAMBLE,  //Postamble選擇
            SHARPNESS,      //銳利度
            BRIGHTNESS      //亮度
        };

        #endregion

        #region Database Transaction

        //抓資料表中的資料
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            // Returns every row for one store and register pair; for example, store 3 and register
            // 1 build WHERE STORE_ID = '3' AND REG_ID = '1'.
            DataTable dt;

            //sqlSelect變數用來存放我們要SQL語法
            string sqlSelect = string.Format("SELECT * FROM {0} WHERE STORE_ID = '{1}' " +
                           "  AND REG_ID   = '{2}';", tableName, _storeid, _regid);

            //將結果賦予資料集
            dt = db.GetDataTable(sqlSelect);

            return dt;              //回傳查詢到的資料集
        }

        //抓資料表中的資料
        public static DataTable SelectOneItem(int _storeid, int _regid, int _id)
        {
            // Uses the same filter as SelectTable, with the row ID added.
            DataTable dt;

            //sqlSelect變數用來存放我們要SQL語法
            string sqlSelect = string.Format("SELECT * FROM {0} WHERE STORE_ID = '{1}' " +
                                             "  AND REG_ID   = '{2}'" +
                                             "   AND ID       = '{3}';", tableName, _storeid, _regid, _id);

            //將結果賦予資料集
            dt = db.GetDataTable(sqlSelect);

            return dt;              //回傳查詢到的資料集
        }

        //在資料庫中新增資料
        public static void InsertData(int _storeid, int _regid, string _imgName, string _imgSize, string _imgPath, bool _preamble, bool _postamble, string _sharpness, int _brightness)
        {
            // Each write has its own connection, which the using block disposes even if Open or
            // the query throws.
            using (SQLiteConnection SQLconn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                SQLconn.Open();   //連上資料庫

                using (SQLiteCommand sqlCmd = new SQLiteCommand(SQLconn))
                {
                    // Begun before the query so that a failure can be rolled back.
                    using (SQLiteTransaction transaction = SQLconn.BeginTransaction())
                    {
                        try
                        {
                            //新增資料對應欄位
                            Dictionary<string, string> Fields = new Dictionary<string, string>();
                            // ID is not in the field list, so this insert leaves it to the
                            // database.
                            Fields.Add("STORE_ID", _storeid.ToString()); // 每一筆欄位名稱及要新增的值
                            Fields.Add("REG_ID", _regid.ToString());
                            Fields.Add("IMG_NAME", _imgName);
                            Fields.Add("IMG_SIZE", _imgSize);
                            Fields.Add("IMG_PATH", _imgPath);
                            // Booleans are stored as "1" or "0", because Convert.ToInt16(true) is
                            // 1.
                            Fields.Add("CHK_PREAMBLE", Convert.ToInt16(_preamble).ToString());
                            Fields.Add("CHK_POSTAMBLE", Convert.ToInt16(_postamble).ToString());
                            Fields.Add("SHARPNESS", _sharpness);
                            Fields.Add("BRIGHTNESS", _brightness.ToString());

                            // db only builds the INSERT text from the dictionary; the command runs
                            // on this method's own connection.
                            sqlCmd.CommandText = db.GetInsertQuery(tableName, Fields);
                            sqlCmd.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Any exception from building or running the insert rolls back and is
                            // shown to the user, as in UpdateData.
                            transaction.Rollback();
                            MainFormV.ShowErrorMsg(ex.Message);
                        }
                        finally
                        {
                            // Closed here explicitly; the enclosing using blocks would also
                            // dispose it.
                            SQLconn.Close();       //關閉資料庫
                        }
                    }
                }
            }
        }

        //在資料庫中修改資料
        public static void UpdateData(int _storeid, int _regid, int _id, string _imgName, string _imgSize, string _imgPath, bool _preamble, bool _postamble, string _sharpness, int _brightness)
        {
            // Unlike InsertData, no transaction is opened; the single UPDATE runs by itself.
            using (SQLiteConnection SQLconn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                SQLconn.Open();   //連上資料庫

                using (SQLiteCommand sqlCmd = new SQLiteCommand(SQLconn))
                {
                    try
                    {
                        //被修改資料對應欄位
                        Dictionary<string, string> Fields = new Dictionary<string, string>();
                        // STORE_ID, REG_ID and ID are not changed; they only select the row.
                        Fields.Add("IMG_NAME", _imgName);
                        Fields.Add("IMG_SIZE", _imgSize);
                        Fields.Add("IMG_PATH", _imgPath);
                        Fields.Add("CHK_PREAMBLE", Convert.ToInt16(_preamble).ToString());
                        Fields.Add("CHK_POSTAMBLE", Convert.ToInt16(_postamble).ToString());
                        Fields.Add("SHARPNESS", _sharpness);
                        Fields.Add("BRIGHTNESS", _brightness.ToString());

                        //同個商店代號、收銀機代號同一個 Logo 圖片，沒有理由需要存兩個
                        string whereCondition = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);

                        // With store 1, register 2 and ID 5 the condition is STORE_ID=1 AND
                        // REG_ID=2 AND ID=5. If no row matches, nothing is changed and no error is
                        // raised.
                        sqlCmd.CommandText = db.GetUpdateQuery(tableName, Fields, whereCondition);  //GetUpdateQuery(修改哪個資料表, set欄位, where條件)
                        sqlCmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Errors are shown to the user and not rethrown, so the caller continues
                        // as if the update had run.
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        SQLconn.Close();       //關閉資料庫
                    }
                }
            }
        }

        //把選取的ID刪除
        public static void DeleteData(int _storeid, int _regid, int _id)
        {
            using (SQLiteConnection SQLconn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                SQLconn.Open();   //連上資料庫

                using (SQLiteCommand sqlCmd = new SQLiteCommand(SQLconn))
                {
                    try
                    {
                        // Same three-key condition as UpdateData, so only rows with this ID under
                        // this store and register are removed.
                        string whereCondition = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);

                        sqlCmd.CommandText = db.GetDeleteQuery(tableName, whereCondition);
                        sqlCmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Handled the same way as in UpdateData: shown to the user, not rethrown.
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        SQLconn.Close();       //關閉資料庫
                    }
                }
            }
        }

        #endregion
    }
}
