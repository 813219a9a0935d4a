/*
 * Reads and changes favorite-form entries in TB_FAVORITE and looks up form descriptions in
 * TB_FORMLIST, all through the SQLiteDatabase singleton. A favorite is keyed by the numeric value
 * of a MainFormV.FormList member, with the member's name stored as DESC. The string lookup maps a
 * DESC back to that ID, and the update and delete use the result in their WHERE clause. Reads go
 * through db.GetDataTable. Each write opens its own connection, runs one statement, passes any
 * error to MainFormV.ShowErrorMsg instead of throwing, and closes the connection.
 */
using System;
using System.Collections.Generic;
using Common;
using System.Data;
using System.Data.SQLite;

namespace Main.MainForm
{
    public class MainFormM
    {
        static SQLiteDatabase db = SQLiteDatabase.getObject();

        public static DataTable SelectFavorTree()
        {
            DataTable dtTable;
            string canExe = "SELECT * FROM TB_FAVORITE";
            dtTable = db.GetDataTable(canExe);
            return dtTable;
        }

        /// <summary>
        /// Scans every row and keeps the ID of the last row whose DESC equals _desc exactly; 0
        /// means no row matched. Convert.ToInt16 throws on an ID outside -32768..32767.
        /// </summary>
        public static int SearchFavorite(string _desc)
        {
            DataTable dtTable;
            int isExist = 0;
            string canExe = "SELECT * FROM TB_FAVORITE";
            dtTable = db.GetDataTable(canExe);
            foreach (DataRow row in dtTable.Rows)
            {
                if (_desc == row["DESC"].ToString()) isExist = Convert.ToInt16(row["ID"]);
            }
            return isExist;
        }

        public static bool SearchFavorite(MainFormV.FormList _item)
        {
            DataTable dtTable;
            // Converting the enum gives its underlying number, so a member with value 5 is looked
            // for as ID 5.
            int _id = Convert.ToInt16(_item);
            string canExe = "SELECT * FROM TB_FAVORITE";
            dtTable = db.GetDataTable(canExe);
            foreach (DataRow row in dtTable.Rows)
            {
                if (_id == Convert.ToInt16(row["ID"]))
                {
                    return true;
                }
            }
            return false;
        }

        public static void InsertFavorite(MainFormV.FormList _item)
        {
            string tableName;
            tableName = "TB_FAVORITE";
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    try
                    {
                        Dictionary<string, string> dictData = new Dictionary<string, string>();
                        // ID is the member's number and DESC its name, the same pair the two
                        // SearchFavorite overloads match against later.
                        dictData.Add("ID", Convert.ToInt16(_item).ToString());
                        dictData.Add("DESC", _item.ToString());
                        command.CommandText = db.GetInsertQuery(tableName, dictData);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        public static void UpdateFavorite(string _before, string _after)
        {
            string tableName;
            tableName = "TB_FAVORITE";
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    try
                    {
                        Dictionary<string, string> dictData = new Dictionary<string, string>();
                        // Single quotes are doubled so the text fits inside a quoted SQL literal,
                        // for example a'b is written as a''b.
                        dictData.Add("DESC", _after == null ? null : _after.Replace("'", "''"));
                        // The ID is found from the old description; if no row has it, the ID is 0
                        // and the statement is built for ID=0.
                        int _id = SearchFavorite(_before);
                        string where = string.Format("ID={0}", _id);

                        command.CommandText = db.GetUpdateQuery(tableName, dictData, where);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        public static void DeleteFavorite(string _str)
        {
            string tableName;
            tableName = "TB_FAVORITE";
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();

                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    try
                    {
                        // Same lookup as in the update: the ID of the row whose DESC equals _str,
                        // or 0 when there is none.
                        int _item = SearchFavorite(_str);
                        string where = string.Format("ID={0}", _item);

                        command.CommandText = db.GetDeleteQuery(tableName, where);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        MainFormV.ShowErrorMsg(e.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        public static string GetFormDesc(MainFormV.FormList _form)
        {
            DataTable dtTable;
            // Rows are matched by number. The last match wins, and an empty string is returned
            // when nothing matches.
            int _id = Convert.ToInt16(_form);
            string desc = "";
            string canExe = "SELECT * FROM TB_FORMLIST";
            dtTable = db.GetDataTable(canExe);
            foreach (DataRow row in dtTable.Rows)
            {
                if (_id == Convert.ToInt16(row["ID"].ToString()))
                {
                    desc = row["DESC"].ToString();
                }
            }
            return desc;
        }
    }
}
