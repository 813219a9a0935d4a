/*
 * Sets up the local SQLite database on first start. Initialization creates an empty database file
 * only when none exists, then creates all of the tables in a single transaction, then seeds the
 * form list and favorite tables. A failure while creating tables deletes the new file and
 * rethrows, so the next start finds no file and repeats the whole sequence. Table creation and
 * each seeding method open their own connection from SQLiteDatabase.DbConnection and run inside
 * their own transaction. IsFileLocked is a separate helper that retries opening a file to tell
 * whether another handle holds it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Common;
using Main.MainForm;

namespace Main.Initialization
{
    /// <summary>
    /// All methods except CreateStatusColumns are static and keep nothing between calls. Each
    /// database method builds its own SQLiteConnection from SQLiteDatabase.DbConnection and
    /// disposes it before returning. The seeding methods need the tables from CreateDefaultTable to
    /// exist already.
    /// </summary>
    public class InitDatabase
    {
        //Instance of SQLiteDatabase
        static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Either every CREATE succeeds and one commit stores them all, or the first failing
        /// statement rolls the whole batch back and the exception reaches the caller. Each
        /// statement uses CREATE TABLE IF NOT EXISTS, so on a database that already has some of the
        /// tables only the missing ones are created. An existing table is never altered, so columns
        /// added here later do not appear in tables that already exist.
        /// </summary>
        public static void CreateDefaultTable()
        {
            // Each block below reassigns this string before setting CommandText, so no block
            // depends on what the previous one left in it.
            string sql = string.Empty;

            // The using disposes the connection even if Open or BeginTransaction throws, which
            // happens before the try below is reached and so needs no rollback.
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                // Open Connection
                connection.Open();
                // In SQLite, table creation is transactional, so tables created before a failure
                // are removed again by the Rollback in the catch rather than left half built. In
                // SQLite the transaction belongs to the connection, so every command created on it
                // below runs inside this transaction.
                using (SQLiteTransaction mytransaction = connection.BeginTransaction())
                {
                    // The try sits inside both usings so that the catch can still reach the open
                    // transaction to roll it back. The finally closes the connection before the
                    // usings dispose the transaction and the connection.
                    try
                    {
                        // TABLE - TB_STORE
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // ID is INTEGER PRIMARY KEY AUTOINCREMENT, so SQLite assigns it as the
                            // rowid when an insert leaves it out, and records used IDs in
                            // sqlite_sequence so deleted IDs are not handed out again. Backticks
                            // quote the names, which lets the keyword DESC serve as a column name.
                            // The tab characters between a name and its type are plain whitespace
                            // to the SQL parser.
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_STORE` " +
                                  "(`ID` 					INTEGER PRIMARY KEY AUTOINCREMENT," +
                                  "`DESC` 				TEXT," +
                                  "`TEL` 					TEXT," +
                                  "`ADDRESS` 				TEXT," +
                                  "`COMMENT` 				TEXT);";

                            command.CommandText = sql;
                            // The row count returned is ignored, since table creation has no rows
                            // to report. A failure arrives as an exception and goes straight to
                            // the catch.
                            command.ExecuteNonQuery();
                        }

                        // TB_ECR also has an AUTOINCREMENT ID. Its STORE_ID is a plain INTEGER
                        // with no FOREIGN KEY clause, so SQLite checks no link between it and any
                        // other table. Every other column here, BAUDRATE included, is TEXT.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_ECR
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_ECR` " +
                                  "(`ID` 					INTEGER PRIMARY KEY AUTOINCREMENT," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`MODEL` 				TEXT," +
                                  "`KEYBOARD` 			TEXT," +
                                  "`PRINTER` 				TEXT," +
                                  "`VERSION` 				TEXT," +
                                  "`CHECKSUM` 			TEXT," +
                                  "`COMM_TYPE` 			TEXT," +
                                  "`COMM_PORT` 			TEXT," +
                                  "`BAUDRATE` 			TEXT," +
                                  "`IPADDR` 				TEXT," +
                                  "`MACADDR` 				TEXT," +
                                  "`PROTOCOL_VER` 		TEXT," +
                                  "`SERIAL_PORT_COUNT` 	TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // PRIMARY KEY(ID), declared as a table constraint on an INTEGER column,
                        // still makes ID the rowid, so every ID inserted here must be unique or
                        // the insert fails with a constraint error. InsertDefaultFormlist supplies
                        // each ID explicitly.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_FORMLIST
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_FORMLIST` " +
                                  "(`ID` 					INTEGER," +
                                  "`DESC` 				TEXT, " +
                                  "PRIMARY KEY(ID));";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_FAVORITE declares no key or constraint, so inserting the same ID
                        // twice stores two rows.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_FAVORITE
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_FAVORITE` " +
                                  "(`ID` 					INTEGER," +
                                  "`DESC` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_PLU has no primary key, so nothing in the schema stops two rows from
                        // sharing an ID, or the same STORE_ID, REG_ID and CODE. Any uniqueness
                        // must be kept by the code that writes the rows. Every column except DESC
                        // is INTEGER, LAST_SOLD_DATE included.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_PLU
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_PLU` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`CODE` 				INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`PRICE1` 				INTEGER," +
                                  "`PRICE2` 				INTEGER," +
                                  "`PRESET` 				INTEGER," +
                                  "`PRESET_OVERRIDE` 		INTEGER," +
                                  "`TAXABLE1` 			INTEGER," +
                                  "`TAXABLE2` 			INTEGER," +
                                  "`TAXABLE3` 			INTEGER," +
                                  "`TAXABLE4` 			INTEGER," +
                                  "`GROUP1` 				INTEGER," +
                                  "`GROUP2` 				INTEGER," +
                                  "`GROUP3` 				INTEGER," +
                                  "`FOOD_STAMP_ELIGIBLE` 	INTEGER," +
                                  "`NEGATIVE_ITEM` 		INTEGER," +
                                  "`HASH` 				INTEGER," +
                                  "`SINGLE_ITEM` 			INTEGER," +
                                  "`NONADD_COMP` 			INTEGER," +
                                  "`GALLONAGE_ITEM` 		INTEGER," +
                                  "`INVENTORY_ITEM` 		INTEGER," +
                                  "`DISABLE` 				INTEGER," +
                                  "`SCALABLE` 			INTEGER," +
                                  "`AUTO_SCALE` 			INTEGER," +
                                  "`CONDIMENT` 			INTEGER," +
                                  "`COMP_COND_ENTRY` 		INTEGER," +
                                  "`PRT_ON_RCPT` 			INTEGER," +
                                  "`DISPLAY_PLU` 			INTEGER," +
                                  "`PRT_ON_CHK` 			INTEGER," +
                                  "`PRT_PRICE_ON_RCPT` 	INTEGER," +
                                  "`PRT_PRICE_ON_CHK` 	INTEGER," +
                                  "`DISABLE_PROMO` 		INTEGER," +
                                  "`CNT_NOT_RESET` 		INTEGER," +
                                  "`PRESET_OVER_MGR` 		INTEGER," +
                                  "`DISABLE_RTN_VOID` 	INTEGER," +
                                  "`PRICE_CHG_ITEM` 		INTEGER," +
                                  "`ALLOW_DISCOUNTS` 		INTEGER," +
                                  "`PRT_ON_JRN` 			INTEGER," +
                                  "`PRT_PRICE_ON_JRN` 	INTEGER," +
                                  "`AUTO_TARE` 			INTEGER," +
                                  "`MIX_MATCH` 			INTEGER," +
                                  "`LINK_PLU` 			INTEGER," +
                                  "`QUANTITY1` 			INTEGER," +
                                  "`QUANTITY2` 			INTEGER," +
                                  "`MIN_STOCK` 			INTEGER," +
                                  "`LAST_SOLD_DATE` 		INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // From TB_GROUP on, the tables start with ID, STORE_ID and REG_ID with no
                        // composite key over them. Rows for several stores and registers can
                        // therefore share one table, and queries tell them apart only by these
                        // values.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_GROUP
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_GROUP` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`ADD_GRP_TTL` 			INTEGER," +
                                  "`SEND_TO_KP` 			INTEGER," +
                                  "`KP_PORT_RCPT` 		INTEGER," +
                                  "`KP_PORT1` 			INTEGER," +
                                  "`KP_PORT2` 			INTEGER," +
                                  "`PRT_RED_ON_KP` 		INTEGER," +
                                  "`KP_PORT3` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TAXRATE and the other numeric columns have INTEGER affinity, under which
                        // a value such as 8.5 that cannot become a whole number without loss is
                        // kept as REAL rather than rounded.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_TAX
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_TAX` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`FIRSTAMT` 			INTEGER," +
                                  "`NONAMT` 				INTEGER," +
                                  "`NONRTOTAL` 			INTEGER," +
                                  "`RTOTAL` 				INTEGER," +
                                  "`NONRBRK` 				INTEGER," +
                                  "`RBREAK` 				INTEGER," +
                                  "`TTABLE` 				INTEGER," +
                                  "`TAXRATE` 				INTEGER," +
                                  "`TAXKIND` 				INTEGER," +
                                  "`GST_TAXABLE1` 		INTEGER," +
                                  "`GST_TAXABLE2` 		INTEGER," +
                                  "`GST_TAXABLE3` 		INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // Each OPT_ column is a single INTEGER with no declared width, so SQLite
                        // can hold up to a 64-bit signed value in each.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_OPTIONS
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_OPTIONS` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`OPT_SYSTEM` 			INTEGER," +
                                  "`OPT_PRINT` 			INTEGER," +
                                  "`OPT_REPORT` 			INTEGER," +
                                  "`OPT_TAX` 				INTEGER," +
                                  "`OPT_CURRENCY` 		INTEGER," +
                                  "`OPT_ROUND` 			INTEGER," +
                                  "`OPT_LOGO` 			INTEGER," +
                                  "`OPT_KP` 				INTEGER," +
                                  "`OPT_BARCODE` 			INTEGER," +
                                  "`OPT_EJ` 				INTEGER," +
                                  "`OPT_TRAIN` 			INTEGER," +
                                  "`OPT_TABLE` 			INTEGER," +
                                  "`OPT_JOURNAL` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_OPTIONS_MISC is the only table in this method without an ID column;
                        // it begins with STORE_ID and REG_ID. The currency and ROUND1 to ROUND5
                        // pairs are TEXT, while the limits, tare weights, machine number and PW
                        // columns are INTEGER.
                        using (
                            SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_OPTIONS_MISC
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_OPTIONS_MISC` " +
                                  "(`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`STORE_NAME` 			TEXT," +
                                  "`HOME_CURR` 			TEXT," +
                                  "`CURR_CONV1` 			TEXT," +
                                  "`CURR_CONV2` 			TEXT," +
                                  "`CURR_CONV3` 			TEXT," +
                                  "`CURR_CONV4` 			TEXT," +
                                  "`ROUND1_END` 			TEXT," +
                                  "`ROUND1_VALUE` 		TEXT," +
                                  "`ROUND2_END` 			TEXT," +
                                  "`ROUND2_VALUE` 		TEXT," +
                                  "`ROUND3_END` 			TEXT," +
                                  "`ROUND3_VALUE` 		TEXT," +
                                  "`ROUND4_END` 			TEXT," +
                                  "`ROUND4_VALUE` 		TEXT," +
                                  "`ROUND5_END` 			TEXT," +
                                  "`ROUND5_VALUE` 		TEXT," +
                                  "`DRAWER_LIMIT` 		INTEGER," +
                                  "`CHKCHG_LIMIT` 		INTEGER," +
                                  "`TARE_WEIGHT1` 		INTEGER," +
                                  "`TARE_WEIGHT2` 		INTEGER," +
                                  "`TARE_WEIGHT3` 		INTEGER," +
                                  "`TARE_WEIGHT4` 		INTEGER," +
                                  "`TARE_WEIGHT5` 		INTEGER," +
                                  "`MACHINE_NO` 			INTEGER," +
                                  "`TRAIN_PW` 			INTEGER," +
                                  "`MODE_PW1` 			INTEGER," +
                                  "`MODE_PW2` 			INTEGER," +
                                  "`MODE_PW3` 			INTEGER," +
                                  "`MODE_PW4` 			INTEGER," +
                                  "`KP_START_NO` 			INTEGER," +
                                  "`EFT_PW1` 				INTEGER," +
                                  "`EFT_PW2` 				INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // STARTTIME and ENDTIME are INTEGER, and each weekday has its own INTEGER
                        // column beside DAY_EVERY. The schema does not tie DAY_EVERY to the
                        // weekday columns, so keeping them consistent is left to the writer.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_TIMEDATE
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_TIMEDATE` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`STARTTIME` 			INTEGER," +
                                  "`ENDTIME` 				INTEGER," +
                                  "`DAY_SUN` 				INTEGER," +
                                  "`DAY_MON` 				INTEGER," +
                                  "`DAY_TUE` 				INTEGER," +
                                  "`DAY_WED` 				INTEGER," +
                                  "`DAY_THU` 				INTEGER," +
                                  "`DAY_FRI` 				INTEGER," +
                                  "`DAY_SAT` 				INTEGER," +
                                  "`DAY_EVERY` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_FUNCKEY has 48 numbered columns, STATUS1 to STATUS48, all INTEGER.
                        // Code that reaches them by index must build "STATUS" + n with n starting
                        // at 1, not 0.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_FUNCKEY
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_FUNCKEY` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`CODE` 				INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`PRICE` 				INTEGER," +
                                  "`STATUS1` 				INTEGER," +
                                  "`STATUS2` 				INTEGER," +
                                  "`STATUS3` 				INTEGER," +
                                  "`STATUS4` 				INTEGER," +
                                  "`STATUS5` 				INTEGER," +
                                  "`STATUS6` 				INTEGER," +
                                  "`STATUS7` 				INTEGER," +
                                  "`STATUS8` 				INTEGER," +
                                  "`STATUS9` 				INTEGER," +
                                  "`STATUS10` 			INTEGER," +
                                  "`STATUS11` 			INTEGER," +
                                  "`STATUS12` 			INTEGER," +
                                  "`STATUS13` 			INTEGER," +
                                  "`STATUS14` 			INTEGER," +
                                  "`STATUS15` 			INTEGER," +
                                  "`STATUS16` 			INTEGER," +
                                  "`STATUS17` 			INTEGER," +
                                  "`STATUS18` 			INTEGER," +
                                  "`STATUS19` 			INTEGER," +
                                  "`STATUS20` 			INTEGER," +
                                  "`STATUS21` 			INTEGER," +
                                  "`STATUS22` 			INTEGER," +
                                  "`STATUS23` 			INTEGER," +
                                  "`STATUS24` 			INTEGER," +
                                  "`STATUS25` 			INTEGER," +
                                  "`STATUS26` 			INTEGER," +
                                  "`STATUS27` 			INTEGER," +
                                  "`STATUS28` 			INTEGER," +
                                  "`STATUS29` 			INTEGER," +
                                  "`STATUS30` 			INTEGER," +
                                  "`STATUS31` 			INTEGER," +
                                  "`STATUS32` 			INTEGER," +
                                  "`STATUS33` 			INTEGER," +
                                  "`STATUS34` 			INTEGER," +
                                  "`STATUS35` 			INTEGER," +
                                  "`STATUS36` 			INTEGER," +
                                  "`STATUS37` 			INTEGER," +
                                  "`STATUS38` 			INTEGER," +
                                  "`STATUS39` 			INTEGER," +
                                  "`STATUS40` 			INTEGER," +
                                  "`STATUS41` 			INTEGER," +
                                  "`STATUS42` 			INTEGER," +
                                  "`STATUS43` 			INTEGER," +
                                  "`STATUS44` 			INTEGER," +
                                  "`STATUS45` 			INTEGER," +
                                  "`STATUS46` 			INTEGER," +
                                  "`STATUS47` 			INTEGER," +
                                  "`STATUS48` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // None of the columns has a DEFAULT. A row inserted without the ALLOW_ or
                        // TRAIN_CLERK values therefore holds NULL, not 0, and a filter such as
                        // ALLOW_VOID = 0 does not match it.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_CLERK
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_CLERK` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				INTEGER," +
                                  "`TRAIN_CLERK` 			INTEGER," +
                                  "`ALLOW_X` 				INTEGER," +
                                  "`ALLOW_Z` 				INTEGER," +
                                  "`ALLOW_P` 				INTEGER," +
                                  "`ALLOW_S` 				INTEGER," +
                                  "`ALLOW_VOID` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_LOGO, TB_FINREP_LOGO and TB_CLKREP_LOGO share ID, STORE_ID, REG_ID
                        // and DESC; of the three, only TB_LOGO adds a TYPE column, stored as TEXT.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_LOGO
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_LOGO` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_FINREP_LOGO
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_FINREP_LOGO` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DESC` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_CLKREP_LOGO
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_CLKREP_LOGO` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DESC` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TOTAL is INTEGER here, whereas the TB_REP_ tables further down declare
                        // their COUNT and TOTAL columns as TEXT.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_STOCK
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_STOCK` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`CODE` 				INTEGER," +
                                  "`TOTAL` 				INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_NLU holds only the three identifying columns plus an INTEGER CODE.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_NLU
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_NLU` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`CODE` 				INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_MACRO gives each macro an ID and DESC. Nothing in the schema links
                        // TB_MACRO_KEY.MACRO_ID to this ID, so removing a macro row leaves its key
                        // rows in place unless they are deleted as well.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_MACRO
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_MACRO` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DESC` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // Each TB_MACRO_KEY row pairs a MACRO_ID with an ABS_CODE and a REL_CODE,
                        // all INTEGER. A macro's keys come back in a stable order only if a query
                        // sorts them, for example by ID.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_MACRO_KEY
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_MACRO_KEY` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`MACRO_ID` 			INTEGER," +
                                  "`ABS_CODE` 			INTEGER," +
                                  "`REL_CODE` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // Every column in TB_PORT is INTEGER, including BAUDRATE, which TB_ECR
                        // declares as TEXT. A text value such as '9600' written here is stored as
                        // the integer 9600 under INTEGER affinity.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_PORT
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_PORT` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`BAUDRATE` 			INTEGER," +
                                  "`PARITY` 				INTEGER," +
                                  "`DATABITS` 			INTEGER," +
                                  "`STOPBIT` 				INTEGER," +
                                  "`DEVICE` 				INTEGER," +
                                  "`PRT_TYPE` 			INTEGER," +
                                  "`DSP_TYPE` 			INTEGER," +
                                  "`SCALE_TYPE` 			INTEGER," +
                                  "`KP_INIT_FEEDLINE` 	INTEGER," +
                                  "`KP_END_FEEDLINE` 		INTEGER," +
                                  "`INIT_FEEDLINE_SLIP` 	INTEGER," +
                                  "`EFT_TYPE` 			INTEGER," +
                                  "`PRT_LINE_ON_HARD_CHK` INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // SHIFT and CODE are INTEGER, while DESC, FONT, FONT_COLOR, BACK_COLOR and
                        // TEXT_ALIGN are TEXT. The format of the font and colour strings is
                        // whatever the writing code puts there.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_KBDLAYOUT
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_KBDLAYOUT` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`SHIFT` 				INTEGER," +
                                  "`CODE` 				INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`FONT` 				TEXT," +
                                  "`FONT_COLOR` 			TEXT," +
                                  "`BACK_COLOR` 			TEXT," +
                                  "`TEXT_ALIGN` 			TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_MNM keeps COUNT and PRICE as INTEGER, unlike TB_REP_MNM below, which
                        // stores COUNT and TOTAL as TEXT.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_MNM
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_MNM` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DESC` 				TEXT," +
                                  "`COUNT` 				INTEGER," +
                                  "`PRICE` 				INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_MEMALLOC holds one INTEGER per size setting alongside TOTALMEMORY and
                        // USEDMEMORY. The schema does not enforce any relation between the used
                        // and total values.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_MEMALLOC
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_MEMALLOC` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`PLUNUM` 				INTEGER," +
                                  "`CLERKNUM` 			INTEGER," +
                                  "`GROUPNUM` 			INTEGER," +
                                  "`PRICELEVEL` 			INTEGER," +
                                  "`MNM` 					INTEGER," +
                                  "`EJLINE` 				INTEGER," +
                                  "`CHECKNUM` 			INTEGER," +
                                  "`CHECKLINE` 			INTEGER," +
                                  "`CHECKTYPE` 			INTEGER," +
                                  "`TOTALMEMORY` 			INTEGER," +
                                  "`USEDMEMORY` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_IMG_LOGO is the third table with an AUTOINCREMENT ID, after TB_STORE
                        // and TB_ECR. IMG_SIZE and SHARPNESS are TEXT while BRIGHTNESS and the two
                        // CHK_ columns are INTEGER.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_IMG_LOGO
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_IMG_LOGO` " +
                                  "(`ID` 					INTEGER PRIMARY KEY AUTOINCREMENT," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`IMG_NAME` 			TEXT," +
                                  "`IMG_SIZE` 			TEXT," +
                                  "`IMG_PATH` 			TEXT," +
                                  "`CHK_PREAMBLE` 		INTEGER," +
                                  "`CHK_POSTAMBLE` 		INTEGER," +
                                  "`SHARPNESS` 			TEXT," +
                                  "`BRIGHTNESS` 			INTEGER);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_REP_FINANCIAL is the first of the report tables, all of which carry a
                        // DATE_TIME column declared DATETIME. SQLite has no date type and gives
                        // this declaration NUMERIC affinity, so formatted date strings stay TEXT
                        // and numbers stay numeric. Ordering by DATE_TIME is therefore consistent
                        // only when every row uses the same format.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_FINANCIAL
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_FINANCIAL` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // COUNT, TOTAL and RATE are TEXT, so numbers written into them are stored
                        // as strings. ORDER BY TOTAL then compares them as text, placing "100"
                        // before "20" unless the query casts the column.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_TIME
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_TIME` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT," +
                                  "`RATE` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // CODE is TEXT here but INTEGER in TB_PLU, so a join between the two
                        // tables on CODE compares a TEXT column with an INTEGER one.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_PLU
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_PLU` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_REP_CLERK_DESC carries only a DESC per record, while TB_REP_CLERK
                        // below holds the counts and totals. TB_REP_CLERK's CLERK_ID is INTEGER;
                        // its other added identifier columns, such as CODE, CHECK_NO and CLERK_NO
                        // in the other report tables, are TEXT.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_CLERK_DESC
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_CLERK_DESC` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_CLERK
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_CLERK` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`CLERK_ID` 			INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_REP_GROUP, TB_REP_MNM and TB_REP_VOID have exactly the same columns:
                        // ID, STORE_ID, REG_ID, DATE_TIME, TYPE, DESC, COUNT and TOTAL.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_GROUP
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_GROUP` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_REP_DAY matches TB_REP_TIME column for column, including the TEXT
                        // RATE column.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_DAY
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_DAY` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT," +
                                  "`RATE` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_REP_STOCK and TB_REP_MIN_STOCK have identical columns and, unlike
                        // most report tables, no TOTAL; each row carries only CODE and COUNT as
                        // values.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_STOCK
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_STOCK` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				TEXT," +
                                  "`COUNT` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_REP_TRAIN_FINANCIAL has the same columns as TB_REP_FINANCIAL. Rows of
                        // the two kinds are kept apart by table, not by a flag column.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_TRAIN_FINANCIAL
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_TRAIN_FINANCIAL` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_MNM
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_MNM` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_MIN_STOCK
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_MIN_STOCK` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				TEXT," +
                                  "`COUNT` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // The four BEST and WORST tables, by value and by quantity, have the same
                        // columns as TB_REP_PLU, so the same reading code can serve any of them
                        // given the table name.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_BESTBYVALUE
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_BESTBYVALUE` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_BESTBYQUANTITY
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_BESTBYQUANTITY` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_WORSTBYVALUE
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_WORSTBYVALUE` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_WORSTBYQUANTITY
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_WORSTBYQUANTITY` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CODE` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // TB_REP_EJ has PRT_LINE, CONS_NO, CLERK_NO and STATUS, all TEXT, in place
                        // of the COUNT and TOTAL columns the other report tables use.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_EJ
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_EJ` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`PRT_LINE` 			TEXT," +
                                  "`CONS_NO` 				TEXT," +
                                  "`CLERK_NO` 			TEXT," +
                                  "`STATUS` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        // CHECK_NO, CLERK_NO and AMOUNT are stored as TEXT, so amounts here sort
                        // and compare as strings unless a query casts them.
                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_OPEN_TABLE
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_OPEN_TABLE` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`CHECK_NO` 			TEXT," +
                                  "`CLERK_NO` 			TEXT," +
                                  "`AMOUNT` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        using (SQLiteCommand command = new SQLiteCommand(connection))
                        {
                            // TABLE - TB_REP_VOID
                            sql = "CREATE TABLE IF NOT EXISTS " +
                                  "`TB_REP_VOID` " +
                                  "(`ID` 					INTEGER," +
                                  "`STORE_ID` 			INTEGER," +
                                  "`REG_ID` 				INTEGER," +
                                  "`DATE_TIME` 			DATETIME," +
                                  "`TYPE` 				TEXT," +
                                  "`DESC` 				TEXT," +
                                  "`COUNT` 				TEXT," +
                                  "`TOTAL` 				TEXT);";

                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }
                        // Commit Changes
                        mytransaction.Commit();
                    }
                    catch
                    {
                        // The rollback undoes every table created so far in this call. The bare
                        // throw keeps the original exception and stack trace, and Initialization
                        // relies on receiving it in order to delete the new file.
                        mytransaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        // Close Connection
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Seeds the form list first, then the favorite. Each call uses its own connection and
        /// transaction, so if the favorite insert fails the form list rows are already committed
        /// and stay. A second run tries to insert the same form list IDs again, which TB_FORMLIST's
        /// primary key rejects, rolling that call back and rethrowing.
        /// </summary>
        public static void InsertDefaultData()
        {
            InitDatabase.InsertDefaultFormlist();
            InitDatabase.InsertDefaultFavorite();
        }

        /// <summary>
        /// Writes one TB_FORMLIST row per value of MainFormV.FormList inside one transaction, so
        /// either the whole list is stored or, if any insert fails, none of it.
        /// </summary>
        public static void InsertDefaultFormlist()
        {
            string tableName = "TB_FORMLIST";
            // The table name is joined into the statement text, while the row values go in only
            // through the @Id and @Desc parameters.
            string sql = "INSERT INTO " + tableName + "(ID, DESC) VALUES(@Id, @Desc)";

            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    // The transaction is begun after the command was created on the same
                    // connection; since the transaction belongs to the connection, each
                    // ExecuteNonQuery in the loop runs inside it.
                    using (SQLiteTransaction mytransaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // Enum.GetValues returns the values sorted by the unsigned magnitude
                            // of their underlying numbers, not in declaration order, and that
                            // sorted order fixes the IDs assigned below.
                            Array items = Enum.GetValues(typeof (MainFormV.FormList));
                            // ID is the loop index i, not the enum's numeric value. A FormList
                            // whose values are 0, 1 and 5 yields rows with IDs 0, 1 and 2 carrying
                            // those three member names.
                            for (int i = 0; i < items.Length; i++)
                            {
                                // Casting back from object restores the enum type, so ToString
                                // below gives the member name rather than a number.
                                MainFormV.FormList ele = (MainFormV.FormList) items.GetValue(i);

                                command.CommandText = sql;
                                command.Prepare();

                                command.Parameters.AddWithValue("@Id", i);
                                // ToString on an enum member gives its name, so the DESC for
                                // MainFormV.FormList.Home is the text "Home".
                                command.Parameters.AddWithValue("@Desc", ele.ToString());

                                // A duplicate ID or any other failure here jumps to the catch,
                                // which discards the rows already inserted by earlier passes.
                                command.ExecuteNonQuery();
                            }

                            // Commit Changes
                            mytransaction.Commit();
                        }
                        catch
                        {
                            // After the rollback TB_FORMLIST is as it was before the call, and the
                            // rethrow hands the original exception to the caller.
                            mytransaction.Rollback();
                            throw;
                        }
                        finally
                        {
                            // Close Connection
                            connection.Close();

                            // The finally runs inside the usings, so the command is disposed here
                            // and again when its using block ends, and the connection is closed
                            // before the transaction's using disposes it.
                            command.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a single TB_FAVORITE row for the Home form in its own transaction. Since
        /// TB_FAVORITE has no key, each call adds another identical row.
        /// </summary>
        public static void InsertDefaultFavorite()
        {
            string tableName = "TB_FAVORITE";
            string sql = "INSERT INTO " + tableName + "(ID, DESC) VALUES(@Id, @Desc)";

            // Convert.ToInt16 reads the enum's underlying value and throws OverflowException if it
            // lies outside -32768 to 32767; the result is then widened to int.
            int homeScreenId = Convert.ToInt16(MainFormV.FormList.Home);
            using (SQLiteConnection connection = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    using (SQLiteTransaction mytransaction = connection.BeginTransaction())
                    {
                        try
                        {
                            command.CommandText = sql;
                            command.Prepare();

                            // ID and DESC both come from MainFormV.FormList.Home, so the row holds
                            // Home's numeric value and the text "Home".
                            command.Parameters.AddWithValue("@Id", homeScreenId);
                            command.Parameters.AddWithValue("@Desc", MainFormV.FormList.Home.ToString());

                            command.ExecuteNonQuery();

                            // Commit Changes
                            mytransaction.Commit();
                        }
                        catch
                        {
                            // The rollback leaves TB_FAVORITE unchanged, and the rethrow passes
                            // the original exception to InsertDefaultData's caller.
                            mytransaction.Rollback();
                            throw;
                        }
                        finally
                        {
                            // Close Connection
                            connection.Close();

                            command.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the database file already exists, so this path never adds tables or
        /// seed rows to an existing file. Otherwise it creates the file, the tables and the seed
        /// rows, in that order.
        /// </summary>
        public static void Initialization()
        {
            // CreateDbfile returns true only when it has just made a new empty file, which is the
            // only case in which tables are created.
            if (CreateDbfile())
            {
                try
                {
                    // If table creation throws, the new file must go. Left in place, it would make
                    // CreateDbfile return false on every later start, and the tables would never
                    // be created.
                    CreateDefaultTable();
                }
                catch
                {
                    // DbFilePath is the same path CreateDbfile just created. If File.Delete itself
                    // throws, that exception replaces the original one.
                    File.Delete(DbFilePath);
                    // The bare throw rethrows the table-creation exception unchanged after the
                    // file is gone, so the caller still sees why setup failed.
                    throw;
                }
                // Seeding sits outside the try, so a failure here reaches the caller without
                // deleting the file. On the next start the file exists and the whole setup is
                // skipped.
                InsertDefaultData();
            }
        }

        /// <summary>
        /// Joins the Program Files folder, a fixed subfolder and SQLiteDatabase.DbName plus ".db";
        /// with a DbName of "pos" the path ends in "\pos.db". For a 32-bit process on 64-bit
        /// Windows, GetFolderPath returns the 32-bit Program Files folder. The backslash separators
        /// tie the path to Windows.
        /// </summary>
        private static string DbFilePath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\eSpresso\\" +
                       SQLiteDatabase.DbName + ".db";
            }
        }

        /// <summary>
        /// Returns true when it has just created a new empty file at DbFilePath, and false when a
        /// file was already there, in which case nothing is touched.
        /// </summary>
        private static bool CreateDbfile()
        {
            // This string must stay equal to the folder part of DbFilePath. The two are built
            // separately, so changing one alone would create the folder in one place and look for
            // the file in another.
            string dbFileFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\eSpresso";
            string dbFilePath = DbFilePath;
            var info = new FileInfo(dbFilePath);
            // Only existence is checked, not content, so a zero-byte or damaged file also counts
            // as present and returns false.
            if (info.Exists)
            {
                return false;
            }
            else
            {
                var folderinfo = new DirectoryInfo(dbFileFolder);
                if (!folderinfo.Exists)
                {
                    // DirectoryInfo.Create also creates any missing parent folders. It throws if
                    // the process cannot write there, and that exception leaves Initialization
                    // before any table exists.
                    folderinfo.Create();
                }
                // CreateFile leaves a zero-length file. SQLite treats it as an empty database and
                // writes its header on the first change, which CreateDefaultTable makes.
                SQLiteConnection.CreateFile(dbFilePath);
                return true;
            }
        }

        /// <summary>
        /// Tries to open the file exclusively, once per pass and at most secondsToWait times, one
        /// second apart. Returns false as soon as an open succeeds or fails with an IOException
        /// whose code is neither 32 nor 33, such as a missing file. Returns true only when the last
        /// allowed attempt still fails with 32 or 33. With secondsToWait 0 it keeps trying, without
        /// pause, until one of the false cases occurs. A negative value skips the loop and returns
        /// true without trying.
        /// </summary>
        public static bool IsFileLocked(string filePath, int secondsToWait)
        {
            // Starting at true lets the loop run at least once whenever secondsToWait allows it.
            bool isLocked = true;
            int i = 0;

            // With secondsToWait = 3 and the file locked throughout, the attempts run at i = 0, 1
            // and 2, each followed by a one-second sleep. When i reaches 3 the loop ends, and the
            // method returns true after about three seconds.
            while (isLocked && ((i < secondsToWait) || (secondsToWait == 0)))
            {
                try
                {
                    // File.Open with only a mode requests read/write access with no sharing, so
                    // any other open handle makes it fail. The empty using closes the handle at
                    // once, so the probe leaves nothing open.
                    using (File.Open(filePath, FileMode.Open))
                    {
                    }
                    return false;
                }
                catch (IOException e)
                {
                    // (1 << 16) - 1 is 65535, so the mask keeps only the low 16 bits of the
                    // exception's HRESULT, and those bits are what is compared with 32 and 33.
                    var errorCode = Marshal.GetHRForException(e) & ((1 << 16) - 1);
                    // Any other code clears isLocked, which ends the loop at the next check and
                    // makes the method report the file as not locked.
                    isLocked = errorCode == 32 || errorCode == 33;
                    // i counts failed attempts, not elapsed time; with secondsToWait 0 it still
                    // grows but never ends the loop.
                    i++;

                    // Skipping the sleep when secondsToWait is 0 makes that mode retry as fast as
                    // the loop can run.
                    if (secondsToWait != 0)
                        Thread.Sleep(1000);
                }
            }
            // With a negative secondsToWait this is reached without any attempt and returns true.
            // Otherwise it follows a failed attempt: true when the attempts ran out while the file
            // was still locked, false when the last failure was not a lock code.
            return isLocked;
        }

        /// <summary>
        /// Builds comma-separated BOOLEAN column definitions, eight per byte, named BYTEn_Bm with n
        /// counted from 0 and m from 1 to 8. The last one ends with ");", so the text must follow
        /// the opening "CREATE TABLE name (" and any other columns. For _bytecount = 2 it returns
        /// 16 definitions, `BYTE0_B1` through `BYTE1_B8`. Zero or a negative count yields an empty
        /// string.
        /// </summary>
        private string CreateStatusColumns(int _bytecount)
        {
            string columns = string.Empty;
            for (int byteCount = 0; byteCount < _bytecount; byteCount++)
            {
                // SQLite has no boolean storage class; BOOLEAN gets NUMERIC affinity, so true and
                // false values end up stored as the integers 1 and 0.
                for (int bitCount = 1; bitCount <= 8; bitCount++)
                {
                    // Only bit 8 of the last byte gets the closing ");". Every earlier definition
                    // gets a trailing comma, so no comma comes before the closing parenthesis.
                    if (byteCount == (_bytecount - 1) && bitCount == 8)
                        columns += "`BYTE" + byteCount + "_B" + bitCount + "` BOOLEAN);";
                    else
                        columns += "`BYTE" + byteCount + "_B" + bitCount + "` BOOLEAN,";
                }
            }
            // With _bytecount = 1 the result is the eight definitions `BYTE0_B1` through
            // `BYTE0_B8`, the last followed by ");".
            return columns;
        }
    }
}
