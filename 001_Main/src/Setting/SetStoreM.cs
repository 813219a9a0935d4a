/*
 * Reads and writes store records in the TB_STORE table of the local SQLite database. Reads go
 * through the shared db helper, which returns the whole table as a DataTable. Inserts, updates and
 * deletes each open a fresh connection from SQLiteDatabase.DbConnection, run one command and close
 * it. Text fields come from an EcrInfo, and update and delete find the row by its ID. Errors
 * raised while a write command runs are caught and shown through MainFormV.ShowErrorMsg rather
 * than passed back to the caller.
 */
using System;
using System.Collections.Generic;
using Main.MainForm;
using System.Data.SQLite;
using System.Data;
using Common;
/// <summary>
/// Back Office 설정 – 매장 정보 Model Class
/// </summary>
/// <remarks>
/// 커서가 있는 로직에서는 기존에 사용되지 않은 connection을 사용하기 
/// 때문에 connection을 각각 선언해서 사용한다. 그러나 일반 Command를 
/// 사용하는 경우에는 가능한 connection을 새로 선언하지 않는다.
/// </remarks>
namespace Main.Setting
{
    class SetStoreM
    {
        #region 0. 초기화
        /// <summary>
        /// Shared helper held for the life of the class. SelectTable runs its query through it, and
        /// DeleteData uses it only to build statement text.
        /// </summary>
        static SQLiteDatabase db = SQLiteDatabase.getObject();
        /// <summary>
        /// The insert, update and delete statements splice in this name, while SelectTable writes
        /// the same name directly.
        /// </summary>
        const string tableName = "TB_STORE";

        private enum AddType
        {
            INSERT,
            UPDATE
        }

        #endregion

        #region 1. 매장정보 (SELECT 문 작성)
        /// <summary>
        /// 매장 정보 조회를 위한 Query문
        /// </summary>
        /// <returns>자신이 작성한 Query문을 불러온다.</returns>
        public static DataTable SelectTable()
        {
            DataTable ds = new DataTable();

            //쿼리문 작성
            //SQL문 작성
            String selectQuery;
            // Selects every column and row, so callers receive the full store list and pick rows
            // themselves.
            selectQuery = "SELECT * FROM TB_STORE;";


            //Query문 실행
            ds = db.GetDataTable(selectQuery);

            //Query 실행 결과 DataTable 데이터 반환
            return ds;
        }
        #endregion

        #region 2. 매장정보 (Insert 문 작성)
        /// <summary>
        /// 매장 정보 등록을 위한 Insert Query문
        /// </summary>
        public static void InsertData(EcrInfo _ecr)
        {
            // connection.Open sits outside the try, so a failure to open propagates to the caller
            // instead of being shown as a message. The using blocks still dispose the command and
            // the connection.
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    try
                    {
                        Dictionary<string, string> _Param = new Dictionary<string, string>();

                        // Each key must equal its placeholder name without the @, because the loop
                        // below adds the prefix when binding.
                        _Param.Add("DESC", _ecr.StoreDesc);
                        _Param.Add("TEL", _ecr.Tel);
                        _Param.Add("ADDRESS", _ecr.Addr);
                        _Param.Add("COMMENT", _ecr.Comment);

                        // DESC is quoted because it is an SQL keyword and would not parse as a
                        // bare column name.
                        command.CommandText = "INSERT INTO " + tableName + " (\"DESC\", TEL, ADDRESS, COMMENT) VALUES (@DESC, @TEL, @ADDRESS, @COMMENT);";
                        foreach (KeyValuePair<string, string> p in _Param)
                        {
                            command.Parameters.AddWithValue("@" + p.Key, p.Value);
                        }
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // The exception is handled here after its message is shown, so the caller
                        // cannot tell whether the row was written.
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }

                }
            }
        }
        #endregion

        #region 3. 매장정보 (Update 문 작성)
        /// <summary>
        /// 매장 정보 수정을 위한 Update Query문
        /// </summary>
        public static void UpdateData(EcrInfo _ecr)
        {
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    try
                    {
                        Dictionary<string, string> _Param = new Dictionary<string, string>();
                        _Param.Add("DESC", _ecr.StoreDesc);
                        _Param.Add("TEL", _ecr.Tel);
                        _Param.Add("ADDRESS", _ecr.Addr);
                        _Param.Add("COMMENT", _ecr.Comment);


                        command.CommandText = "UPDATE " + tableName + " SET \"DESC\"=@DESC, TEL=@TEL, ADDRESS=@ADDRESS, COMMENT=@COMMENT WHERE ID=@ID;";
                        foreach (KeyValuePair<string, string> p in _Param)
                        {
                            command.Parameters.AddWithValue("@" + p.Key, p.Value);
                        }
                        // ID is bound apart from the text fields. If no row has this StoreId, the
                        // update changes zero rows and raises no error.
                        command.Parameters.AddWithValue("@ID", _ecr.StoreId);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }

                }
            }
        }
        #endregion

        #region 4. 매장정보 (Delete 문 작성)
        /// <summary>
        /// 매장 정보 삭제를 위한 Query문
        /// </summary>
        public static void DeleteData(int _storeid)
        {
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    try
                    {

                        // For a _storeid of 7 the condition is ID=7, with the integer formatted
                        // straight into the text rather than bound as a parameter.
                        string condition = string.Format("ID={0}", _storeid);
                        // The shared helper only builds the statement text here, and the statement
                        // then runs on this method's own connection.
                        command.CommandText = db.GetDeleteQuery(tableName, condition);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }

                }

            }
        }
        #endregion

    }
}
