/*
 * Stores and transfers six time schedules per store and register: price level, three shifts and
 * two backup schedules. Each schedule is one TB_TIMEDATE row holding a start time, an end time and
 * one flag column per weekday value. Reads walk the columns by position from START_TIME, and
 * AddData builds column-name maps for writes in the same order, so the table layout,
 * TimeAndDateColumns and the TimeSchedule.Week enum must stay aligned. PgmUpDown drives transfers:
 * an upload fetches schedules through CommC and replaces the stored rows with DeleteData then
 * InsertData. A download rebuilds a TimeAndDate with GetOneData, stamps the current date and time,
 * and sends it. The slot index 0 to 5 serves as the row ID.
 */
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Common.Library;
using Common.protocolLow;
using Common;
using Main.Communication;
using Main.Resources.Language;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;

namespace Main.Program
{
    public class TimeAndDateM
    {
        /// <summary>
        /// Column positions in TB_TIMEDATE; the code uses only ID and START_TIME, as starting
        /// indexes for walks that then move one column at a time.
        /// </summary>
        public enum TimeAndDateColumns : int
        {
            ID = 0,
            STORE_ID,
            REG_ID,
            START_TIME,
            END_TIME,
            DAY_SUN,
            DAY_MON,
            DAY_TUE,
            DAY_WED,
            DAY_THU,
            DAY_FRI,
            DAY_SAT,
            DAY_EVERY
        }

        private static string tableName = "TB_TIMEDATE";

        /// <summary>
        /// Shared helper that builds query text and reads tables; inserts, updates and deletes open
        /// their own connection from SQLiteDatabase.DbConnection.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary> Load data from table.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            // Returns every schedule row for the store and register, in whatever order the
            // database yields, since the query has no ORDER BY.
            DataTable table;

            string command =
                "SELECT * FROM " + tableName + " " + "WHERE STORE_ID = '" + _storeid + "'   "
                + "AND REG_ID   = '" + _regid + "';";

            table = db.GetDataTable(command);

            return table;
        }

        /// <summary>
        /// Builds a TimeAndDate from all rows of the store and register. Rows are matched to slots
        /// by their position in the result, not by their ID column: the first row fills the price
        /// level and the sixth fills the report backup schedule.
        /// </summary>
        public static TimeAndDate GetAllData(int _storeid, int _regid)
        {
            TimeAndDate totalUnit = new TimeAndDate();
            TimeSchedule tunit = new TimeSchedule();

            DataTable table = TimeAndDateM.SelectTable(_storeid, _regid);

            for(int i = 0 ; i < table.Rows.Count ; i ++)
            {
                DataRow row = table.Rows[i];

                // Reset for each row, so every row's walk starts at START_TIME (index 3): columns
                // 3 and 4 give start and end, then one column follows per Week value.
                int iColumn = Convert.ToInt16(TimeAndDateM.TimeAndDateColumns.START_TIME);

                Array days = Enum.GetValues(typeof(TimeSchedule.Week));

                // Only positions 0 to 5 have a slot; every row is still read, but only those six
                // are stored in the result.
                switch(i)
                {
                    //Price level.
                    case 0:
                        tunit = totalUnit.TimeSchedulePriceLevel;
                        break;
                    //Shift 1.
                    case 1:
                        tunit = totalUnit.TimeScheduleShift1;
                        break;
                    //Shift 2.
                    case 2:
                        tunit = totalUnit.TimeScheduleShift2;
                        break;
                    case 3:
                        tunit = totalUnit.TimeScheduleShift3;
                        break;
                    case 4:
                        tunit = totalUnit.TimeSchedulePgmBackup;
                        break;
                    case 5:
                        tunit = totalUnit.TimeScheduleRepBackup;
                        break;
                }

                tunit.StartTime = Convert.ToUInt16(row[table.Columns[iColumn++].ColumnName]);
                tunit.EndTime = Convert.ToUInt16(row[table.Columns[iColumn++].ColumnName]);

                // Each Week value, in declaration order, takes the next column, so the day columns
                // must follow END_TIME in that same order.
                for(int j = 0 ; j < days.Length ; j ++)
                {
                    TimeSchedule.Week setWeek = (TimeSchedule.Week)days.GetValue(j);

                    tunit.SetWeek(setWeek, Convert.ToInt16(row[table.Columns[iColumn++].ColumnName]));
                }

                // Stores the filled unit back into its slot, so the result does not depend on the
                // getter in the first switch having returned a shared instance.
                switch(i)
                {
                    //Price level.
                    case 0:
                        totalUnit.TimeSchedulePriceLevel = tunit;
                        break;
                    //Shift 1.
                    case 1:
                        totalUnit.TimeScheduleShift1 = tunit;
                        break;
                    //Shift 2.
                    case 2:
                        totalUnit.TimeScheduleShift2 = tunit;
                        break;
                    case 3:
                        totalUnit.TimeScheduleShift3 = tunit;
                        break;
                    case 4:
                        totalUnit.TimeSchedulePgmBackup = tunit;
                        break;
                    case 5:
                        totalUnit.TimeScheduleRepBackup = tunit;
                        break;
                }
            }

            return totalUnit;
        }

        /// <summary> Return one data whose the number is _id.
        /// </summary>
        public static TimeSchedule GetOneData(int _storeid, int _regid, int _id)
        {
            DataTable table;

            TimeAndDate totalUnit = new TimeAndDate();

            TimeSchedule tunit = new TimeSchedule();

            // Starts from the slot's default in a fresh TimeAndDate, so an empty result returns
            // that default. An _id outside 0 to 5 leaves a new TimeSchedule.
            switch(_id)
            {
                //Price level.
                case 0:
                    tunit = totalUnit.TimeSchedulePriceLevel;
                    break;
                //Shift 1.
                case 1:
                    tunit = totalUnit.TimeScheduleShift1;
                    break;
                //Shift 2.
                case 2:
                    tunit = totalUnit.TimeScheduleShift2;
                    break;
                case 3:
                    tunit = totalUnit.TimeScheduleShift3;
                    break;
                case 4:
                    tunit = totalUnit.TimeSchedulePgmBackup;
                    break;
                case 5:
                    tunit = totalUnit.TimeScheduleRepBackup;
                    break;
            }

            string command =
                "SELECT * FROM " + tableName + " " + "WHERE STORE_ID = '" + _storeid + "'   "
                + "AND REG_ID   = '" + _regid + "'   "
                + "AND ID       = '" + _id + "';";

            table = db.GetDataTable(command);

            // Set once, outside the loop, so the column walk covers a single row; the STORE_ID,
            // REG_ID and ID filter narrows the result to that row.
            int iColumn = Convert.ToInt16(TimeAndDateM.TimeAndDateColumns.START_TIME);

            Array days = Enum.GetValues(typeof(TimeSchedule.Week));

            foreach(DataRow row in table.Rows)
            {
                tunit.StartTime = Convert.ToUInt16(row[table.Columns[iColumn++].ColumnName]);
                tunit.EndTime = Convert.ToUInt16(row[table.Columns[iColumn++].ColumnName]);

                for(int j = 0 ; j < days.Length ; j ++)
                {
                    TimeSchedule.Week setWeek = (TimeSchedule.Week)days.GetValue(j);

                    tunit.SetWeek(setWeek, Convert.ToInt16(row[table.Columns[iColumn++].ColumnName]));
                }
            }

            return tunit;
        }

        /// <summary> Build column values for database.
        /// </summary>
        /// <param name="_unit"></param>
        /// <returns>Column names and values.</returns>
        private static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, TimeSchedule _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> valueData = new Dictionary<string, string>();

            // Column names come from this table's schema, so the map's keys follow TB_TIMEDATE's
            // column order.
            DataTable table = TimeAndDateM.SelectTable(_storeid, _regid);

            // INSERT starts at column 0 and adds ID, STORE_ID and REG_ID first; UPDATE starts at
            // START_TIME and leaves the key columns to the WHERE clause. For an insert of slot 2,
            // store 1 and register 3, the map begins ID=2, STORE_ID=1, REG_ID=3, then START_TIME,
            // END_TIME and the day flags.
            int iColumn = _addType == SQLiteDatabase.AddType.INSERT ? Convert.ToInt16(TimeAndDateM.TimeAndDateColumns.ID) : Convert.ToInt16(TimeAndDateM.TimeAndDateColumns.START_TIME);

            if(_addType == SQLiteDatabase.AddType.INSERT)
            {
                valueData.Add(table.Columns[iColumn++].ColumnName, _id.ToString());
                valueData.Add(table.Columns[iColumn++].ColumnName, _storeid.ToString());
                valueData.Add(table.Columns[iColumn++].ColumnName, _regid.ToString());
            }

            valueData.Add(table.Columns[iColumn++].ColumnName, _unit.StartTime.ToString());
            valueData.Add(table.Columns[iColumn++].ColumnName, _unit.EndTime.ToString());

            Array days = Enum.GetValues(typeof(TimeSchedule.Week));

            for(int iDay = 0 ; iDay < days.Length ; iDay ++)
            {
                TimeSchedule.Week setWeek = (TimeSchedule.Week)days.GetValue(iDay);

                // Day flags are written as numbers through ToUInt16 of GetWeek's result, which the
                // readers above turn back with Convert.ToInt16.
                valueData.Add(table.Columns[iColumn++].ColumnName, Convert.ToUInt16(_unit.GetWeek(setWeek)).ToString());
            }

            return valueData;
        }

        /// <summary> Insert data to database.
        /// <para>(Full data has to be existed.)</para>
        /// </summary>
        /// <param name="_dataBuf"></param>
        public static void InsertData(EcrData<TimeAndDate> _dataBuf, int _storeid, int _regid)
        {
            // Every row is written inside one transaction; any failure rolls back all of them and
            // rethrows, so the table keeps its earlier contents.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            for (int i = 0 ; i < _dataBuf.DataUnit.Count ; i++)
                            {
                                Dictionary<string, string> value = null;

                                // Walks slot indexes from 0 through TimeAndDate.Type.RepBackup
                                // inclusive, and the switch maps 0 to 5 to the six schedules.
                                // iStep becomes the row ID, so the IDs restart at 0 for each unit
                                // in the buffer.
                                for (int iStep = 0 ; iStep <= Convert.ToUInt16(TimeAndDate.Type.RepBackup) ; iStep++)
                                {
                                    TimeSchedule tempUnit = new TimeSchedule();

                                    switch (iStep)
                                    {
                                        case 0:
                                            tempUnit = _dataBuf.DataUnit[i].TimeSchedulePriceLevel;
                                            break;
                                        case 1:
                                            tempUnit = _dataBuf.DataUnit[i].TimeScheduleShift1;
                                            break;
                                        case 2:
                                            tempUnit = _dataBuf.DataUnit[i].TimeScheduleShift2;
                                            break;
                                        case 3:
                                            tempUnit = _dataBuf.DataUnit[i].TimeScheduleShift3;
                                            break;
                                        case 4:
                                            tempUnit = _dataBuf.DataUnit[i].TimeSchedulePgmBackup;
                                            break;
                                        case 5:
                                            tempUnit = _dataBuf.DataUnit[i].TimeScheduleRepBackup;
                                            break;
                                    }
                                    // Each slot's map includes the key columns, because
                                    // AddType.INSERT makes AddData start at column 0.
                                    value = AddData(SQLiteDatabase.AddType.INSERT, tempUnit, _storeid, _regid, iStep);

                                    cmd.CommandText = db.GetInsertQuery(tableName, value);
                                    cmd.ExecuteNonQuery();
                                }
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

        /// <summary> Update databse. need primary key.
        /// </summary>
        /// <param name="_unit"></param>
        /// <param name="_storeid"></param>
        /// <param name="_regid"></param>
        /// <param name="_id"></param>
        public static void UpdateData(TimeSchedule _unit, int _storeid, int _regid, int _id)
        {
            // Errors from the update are passed to MainForm's ShowErrorMsg and not rethrown, so
            // the caller continues whether or not the row changed.
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> value = AddData(SQLiteDatabase.AddType.UPDATE, _unit, _storeid, _regid, _id);

                        // The keys are numbers, so they go unquoted; only the schedule columns
                        // that AddData returns are changed.
                        string whereParam = string.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);

                        cmd.CommandText = db.GetUpdateQuery(tableName, value, whereParam);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception err)
                    {
                        MainForm.MainFormV.ShowErrorMsg(err.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary> Delete data.
        /// </summary>
        /// <param name="_storeid"></param>
        /// <param name="_regid"></param>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        // Removes every slot for the store and register at once. Query errors go
                        // to ShowErrorMsg without being rethrown, so an upload still moves on to
                        // InsertData after a failed delete.
                        string whereParam = string.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);

                        cmd.CommandText = db.GetDeleteQuery(tableName, whereParam);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception err)
                    {
                        MainForm.MainFormV.ShowErrorMsg(err.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Moves the schedules between the device and the table in the direction given. A
        /// TimeoutException becomes an exception carrying DescList.TIME_OUT, and a message of
        /// exactly "nack" becomes DescList.NACK. Any other error is rethrown as a plain Exception
        /// that keeps only its message.
        /// </summary>
        public static void PgmUpDown(CommC comm, int _storeid, int _regid ,ConstDefine.CommDirection _direct)
        {
            try
            {
                //Program up.
                if(_direct == ConstDefine.CommDirection.UPLOAD)
                {
                    EcrData<TimeAndDate> dataBuf = new EcrData<TimeAndDate>();
                    
                    // The buffer handed to pgmUp is what gets stored; the old rows are deleted
                    // first, so the insert replaces them rather than adding to them.
                    comm.pgmUp(dataBuf);

                    TimeAndDateM.DeleteData(_storeid, _regid);
                    TimeAndDateM.InsertData(dataBuf, _storeid, _regid);
                }
                //Program down.
                else
                {
                    EcrData<TimeAndDate> dataBuf = new EcrData<TimeAndDate>();
                    TimeAndDate totalUnit = new TimeAndDate();

                    DataTable table = SelectTable(_storeid, _regid);

                    // The loop counter serves as the row ID passed to GetOneData, so this assumes
                    // the IDs run 0, 1, 2 and so on without gaps. Unlike GetAllData, rows here are
                    // matched by ID, not by position.
                    for(int i = 0 ; i < table.Rows.Count ; i ++)
                    {
                        TimeSchedule tunit = GetOneData(_storeid, _regid, i);

                        switch(i)
                        {
                            //Price level.
                            case 0:
                                totalUnit.TimeSchedulePriceLevel = tunit;
                                break;
                            //Shift 1.
                            case 1:
                                totalUnit.TimeScheduleShift1 = tunit;
                                break;
                            //Shift 2.
                            case 2:
                                totalUnit.TimeScheduleShift2 = tunit;
                                break;
                            case 3:
                                totalUnit.TimeScheduleShift3 = tunit;
                                break;
                            case 4:
                                totalUnit.TimeSchedulePgmBackup = tunit;
                                break;
                            case 5:
                                totalUnit.TimeScheduleRepBackup = tunit;
                                break;
                        }
                    }

                    // Date and time are sent as numbers parsed from digit strings: yyyyMMdd gives
                    // an eight-digit value, and HHmm loses its leading zero once parsed, so 09:05
                    // becomes 905.
                    DateTime dtNow = DateTime.Now;
                    string year = string.Empty;
                    string sTime = string.Empty;
                    year = dtNow.ToString("yyyyMMdd");
                    sTime = dtNow.ToString("HHmm");
                    totalUnit.Date = Convert.ToUInt32(year);
                    totalUnit.Time = Convert.ToUInt32(sTime);

                    dataBuf.AddUnit(totalUnit);

                    comm.pgmDown(dataBuf);
                }
            }
            catch ( System.TimeoutException err )
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch ( Exception err )
            {
                if (err.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    throw new Exception(err.Message);
                }
            }
        }
    }
}
