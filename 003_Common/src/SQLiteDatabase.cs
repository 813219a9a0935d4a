using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace Common
{
    /// <summary>
    /// The program's database: one SQLite file in the folder the program runs from.
    /// </summary>
    public class SQLiteDatabase
    {
        /// <summary>What the values of a model's row builder are for.</summary>
        public enum AddType
        {
            INSERT,
            UPDATE
        }

        /// <summary>The database file name, without ".db".</summary>
        public static string DbName = "Database";

        /// <summary>The copy of the first-run database that a reset brings back, without ".db".</summary>
        public static string ResetDbName = "DatabaseInit";

        private static SQLiteDatabase instance;

        public static SQLiteDatabase getObject()
        {
            if (instance == null)
            {
                instance = new SQLiteDatabase();
            }
            return instance;
        }

        public static string DbConnection
        {
            get
            {
                return "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DbName + ".db");
            }
        }

        /// <summary>The rows of a query; an empty result keeps the columns of the query.</summary>
        public DataTable GetDataTable(string sql)
        {
            DataTable table = new DataTable();
            using (SQLiteConnection conn = new SQLiteConnection(DbConnection))
            {
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, conn))
                {
                    adapter.Fill(table);
                }
            }
            return table;
        }

        /// <summary>
        /// The INSERT for one row. The values are written as they come (the callers have doubled
        /// their quotes already); null becomes NULL.
        /// </summary>
        public string GetInsertQuery(string tableName, Dictionary<string, string> data)
        {
            string columns = string.Join(", ", data.Keys.Select(key => "\"" + key + "\""));
            string values = string.Join(", ", data.Values.Select(Literal));
            return "INSERT INTO " + tableName + " (" + columns + ") VALUES (" + values + ")";
        }

        /// <summary>The UPDATE of the given columns of the rows that the where clause picks.</summary>
        public string GetUpdateQuery(string tableName, Dictionary<string, string> data, string where)
        {
            string sets = string.Join(", ", data.Select(pair => "\"" + pair.Key + "\" = " + Literal(pair.Value)));
            return "UPDATE " + tableName + " SET " + sets + " WHERE " + where;
        }

        public string GetDeleteQuery(string tableName, string where)
        {
            return "DELETE FROM " + tableName + " WHERE " + where;
        }

        private static string Literal(string value)
        {
            return value == null ? "NULL" : "'" + value + "'";
        }
    }
}
