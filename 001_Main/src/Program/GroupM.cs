/*
 * Stores and reads a store register's group records in the SQLite table TB_GROUP, and moves them
 * to and from the register. Reads map a row to a Group by position: first the description column,
 * then one column per Group.Status value in enum order. The table's column order, GroupColumns and
 * Group.Status must therefore agree. AddData builds the column-to-value map that InsertData and
 * UpdateData turn into SQL through the shared SQLiteDatabase object. PgmUpDown ties these
 * together: an upload replaces all rows for the store and register with the received buffer,
 * numbered from 0, and a download reads the rows back by ID 0 to count-1 and sends them.
 */
using System;
using Common;
using Common.EcrData;
using Common.EcrData.Program;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using Common.Define;
using Main.MainForm;

namespace Main.Program
{
    /// <summary>
    /// Has only static members; every method works through the shared tableName and db fields.
    /// </summary>
    public class GroupM
    {
        /// <summary>
        /// Zero-based column positions of TB_GROUP. Code indexes dt.Columns by these values, so
        /// they must match the table's real column order. MAX_COLUMN equals the number of listed
        /// columns, 11.
        /// </summary>
        public enum GroupColumns
        {
            ID = 0,
            STORE_ID,
            REG_ID,
            DESC,
            ADD_GRP_TTL,
            SEND_TO_KP,
            KP_PORT_RCPT,
            KP_PORT1,
            KP_PORT2,
            PRT_RED_ON_KP,
            KP_PORT3,
            MAX_COLUMN
        };

        private static string tableName = "TB_GROUP";
        /// <summary>
        /// Shared helper used to build query text and run SELECTs; the write methods still open
        /// their own connection from SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /**
         * @brief       指定店舗POSレジの登録グループ情報を取得
         * @param   _storeid 店番号
         * @param   _regid レジ番号
         * @return  データテーブル
         */
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            DataTable dt;

            // Returns every column, so callers can take column names from the result in table
            // order.
            string query = "SELECT * FROM " + tableName +
                " WHERE STORE_ID = '" + _storeid + "'" +
                "   AND REG_ID   = '" + _regid + "';";

            dt = db.GetDataTable(query);

            return dt;
        }

        /**
         * @brief       表示用のリストを取得
         * @param   _storeid 店番号
         * @param   _regid レジ番号
         * @return  データテーブル
         */
        public static DataTable SelectList(int _storeid, int _regid)
        {
            DataTable dt;

            // IDs are stored from 0, so the list shows each ID plus one; a row with ID 0 appears
            // as 1.
            string query = "SELECT (ID + 1), DESC" +
                " FROM " + tableName +
                " WHERE STORE_ID = '" + _storeid + "'" +
                "   AND REG_ID   = '" + _regid + "';";

            dt = db.GetDataTable(query);

            return dt;
        }

        /**
         * @brief       指定店舗POSレジの登録グループ情報を取得（全データ）
         * @param   _storeid 店番号
         * @param   _regid レジ番号
         * @return  グループデータ構造体
         */
        public static EcrData<Group> GetAllData(int _storeid, int _regid)
        {
            Group group;
            EcrData<Group> _dataBuf = new EcrData<Group>();

            // 登録グループ情報を取得
            DataTable dt = SelectTable(_storeid, _regid);
            foreach (DataRow row in dt.Rows)
            {
                // Reading starts at DESC (index 3), which skips ID, STORE_ID and REG_ID; each row
                // restarts from this position.
                int cnt = Convert.ToInt16(GroupColumns.DESC);
                Array ar = Enum.GetValues(typeof(Group.Status));
                group = new Group();
                // After the description is read, cnt points at the first status column.
                group.Description = row[dt.Columns[cnt++].ColumnName].ToString();
                for (int i = 0; i < ar.Length; i++)
                {
                    Group.Status st = (Group.Status)ar.GetValue(i);
                    // The i-th Status value reads column 4 + i, so the first maps to ADD_GRP_TTL
                    // and later ones follow GroupColumns order; each value is converted through
                    // Int16.
                    group.SetStatus(st, Convert.ToInt16(row[dt.Columns[cnt++].ColumnName]));
                }
                // Groups are added in the order the query returns rows, since no ORDER BY is
                // given.
                _dataBuf.AddUnit(group);
            }

            return _dataBuf;
        }

        /**
         * @brief       指定店舗POSレジの登録グループ情報を取得（単データ）
         * @param   _storeid 店番号
         * @param   _regid レジ番号
         * @param   _id     対象ID
         * @return  グループデータ
         */
        public static Group GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable dt;
            Group _unit = new Group();

            // Expects at most one matching row; if none match, the freshly constructed Group is
            // returned unchanged.
            string query = "SELECT * FROM " + tableName +
                " WHERE STORE_ID = '" + _storeid + "'" +
                "   AND REG_ID   = '" + _regid + "'" +
                "   AND ID       = '" + _id + "';";

            dt = db.GetDataTable(query);

            // 登録グループ情報を取得
            int cnt = Convert.ToInt16(GroupColumns.DESC);
            // Status values are applied in the same column order that GetAllData uses.
            Array ar = Enum.GetValues(typeof(Group.Status));
            foreach (DataRow row in dt.Rows)
            {
                _unit.Description = row[dt.Columns[cnt++].ColumnName].ToString();
                for (int i = 0; i < ar.Length; i++)
                {
                    Group.Status st = (Group.Status)ar.GetValue(i);
                    _unit.SetStatus(st, Convert.ToInt16(row[dt.Columns[cnt++].ColumnName]));
                }
            }

            return _unit;
        }

        /**
         * @brief       登録データの作成
         * @param   _addType 追加種別
         * @param   _unit       登録データ
         * @param   _storeid   店番号
         * @param   _regid      レジ番号
         * @param   _id         項目ID
         * @return  結果
         */
        public static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, Group _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> addRow = new Dictionary<string, string>();

            // The table is queried here only to obtain column names by position.
            DataTable dt = SelectTable(_storeid, _regid);

            // INSERT writes every column starting at ID (0); UPDATE starts at DESC (3), so ID,
            // STORE_ID and REG_ID are left as they are.
            int cnt = (_addType == SQLiteDatabase.AddType.INSERT) ?
                Convert.ToInt16(GroupColumns.ID) : Convert.ToInt16(GroupColumns.DESC);
            if (_addType == SQLiteDatabase.AddType.INSERT)
            {
                addRow.Add(dt.Columns[cnt++].ColumnName, _id.ToString());
                addRow.Add(dt.Columns[cnt++].ColumnName, _storeid.ToString());
                addRow.Add(dt.Columns[cnt++].ColumnName, _regid.ToString());
            }

            // Single quotes are doubled so the description can sit inside a quoted SQL literal,
            // e.g. Bob's becomes Bob''s.
            addRow.Add(dt.Columns[cnt++].ColumnName, _unit.Description.ToString().Replace("'", "''"));
            Array ar = Enum.GetValues(typeof(Group.Status));
            for (int i = 0; i < ar.Length; i++)
            {
                Group.Status st = (Group.Status)ar.GetValue(i);
                // Each status is converted to UInt16 and written as its decimal text, one column
                // per Status value in enum order.
                addRow.Add(dt.Columns[cnt++].ColumnName, Convert.ToUInt16(_unit.GetStatus(st)).ToString());
            }

            return addRow;
        }

        /**
         * @brief       指定店舗POSレジのグループ情報を挿入
         * @param   _dataBuf    挿入データ
         * @param   _storeid 店番号
         * @param   _regid レジ番号
         * @return  なし
         */
        public static void InsertData(EcrData<Group> _dataBuf, int _storeid, int _regid)
        {
            // All rows go in one transaction. Either the whole buffer is stored or, on any
            // failure, nothing is, and the exception is rethrown to the caller.
            using (var cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(cn))
                {
                    using (var transaction = cn.BeginTransaction())
                    {
                        try
                        {
                            // The buffer index becomes the row ID, so three groups get IDs 0, 1
                            // and 2; the download path in PgmUpDown reads rows back by this
                            // numbering.
                            for(int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                            	// 登録データの作成
                            	Dictionary<string,string> addRow = AddData(SQLiteDatabase.AddType.INSERT, _dataBuf.DataUnit[i], 
                                                                      		  _storeid, _regid, i);
                            	// One command object is reused, and only its text is replaced for
                            	// each row.
                            	cmd.CommandText = db.GetInsertQuery(tableName, addRow);
                            	cmd.ExecuteNonQuery();
                            }
                            // データベースにコミットする
                            transaction.Commit();
                        }
                        catch
                        {
                            // ロールバック
                            transaction.Rollback();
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

        /**
         * @brief       指定店舗POSレジの登録グループ情報を更新
         * @param   _unit   更新データ
         * @param   _storeid 店番号
         * @param   _regid レジ番号
         * @param   _id     項目ID
         * @return  なし
         */
        public static void UpdateData(Group _unit, int _storeid, int _regid, int _id)
        {
            using (var cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        // 登録データの作成
                        Dictionary<string, string> addRow = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);
                        // 対象の登録データの検索
                        string where = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}",
                                                     _storeid, _regid, _id);
                        // Only the row matching store, register and ID is changed; the where
                        // clause is built from int values.
                        cmd.CommandText = db.GetUpdateQuery(tableName, addRow, where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // The error is shown to the user and not rethrown, so the caller is not
                        // told of the failure.
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }

        /**
         * @brief       指定店舗POSレジのグループ情報を削除
         * @param   _storeid 店番号
         * @param   _regid レジ番号
         */
        public static void DeleteData(int _storeid, int _regid)
        {
            using (var cn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cn.Open();
                using (var cmd = new SQLiteCommand(cn))
                {
                    try
                    {
                        // Removes every group of this store and register, not a single ID.
                        string where = string.Format("STORE_ID={0} AND REG_ID={1}",
                                                     _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, where);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // As in UpdateData, the error is only displayed, so PgmUpDown goes on to
                        // insert even after a failed delete.
                        MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
        }

        /**
         * @brief   プログラムのアップ・ダウンロード
         * @param   comm       通信
         * @param   _storeid   店番号
         * @param   _regid 　　レジ番号
         * @param   _direct    通信方向
         * @return  なし
         */
        public static void PgmUpDown(Communication.CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            // An upload fills a buffer from the register and then replaces the stored rows by
            // delete followed by insert. The delete has to come first because the new rows reuse
            // IDs starting at 0.
            try
            {
                // アップロード
                if (_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    // 内部バッファ
                    EcrData<Group> _dataBuf = new EcrData<Group>();
                    // アップロード
                    comm.pgmUp<Group>(_dataBuf);
                    // 現在登録されているグループ登録情報を全部削除
                    DeleteData(_storeid, _regid);
                    // アップロードした情報を登録
                    InsertData(_dataBuf, _storeid, _regid);
                }
                // ダウンロード
                else
                {
                    EcrData<Group> _dataBuf = new EcrData<Group>();
                    DataTable dt = SelectTable(_storeid, _regid);
                    // The row count serves only as the ID range: IDs 0 to count-1 are fetched one
                    // by one, matching the numbering that InsertData assigns.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A missing ID yields a freshly constructed Group, which is still added to
                        // the buffer and sent.
                        Group unit = GetOneData(_storeid, _regid, i);
                        _dataBuf.AddUnit(unit);
                    }
                    // ダウンロード
                    comm.pgmDown<Group>(_dataBuf);
                }
            }
            catch (TimeoutException)
            {
                // A timeout is turned into the localized timeout message.
                throw new Exception(Resources.Language.DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // The exception message "nack" is mapped to the localized NACK text.
                if (e.Message == "nack")
                {
                    throw new Exception(Resources.Language.DescList.NACK);
                }
                // Any other failure is rethrown as a plain Exception with the same message,
                // dropping its original type and stack trace.
                throw new Exception(e.Message);
            }
        }
    }
}
