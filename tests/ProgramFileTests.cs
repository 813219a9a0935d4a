/*
 * Round-trips program units between the SQLite tables and a file. A model class's PgmUpDown with
 * DOWNLOAD writes the stored units through CommC in file mode, DeleteData empties the table,
 * UPLOAD reads the file back, and then the serialized bytes are compared. Each test first points
 * the static SQLiteDatabase.DbName at a new temporary file and creates the default tables; this
 * state is shared with every class in the Database collection, which xUnit does not run in
 * parallel. The theory loads each model's shipped default files in turn. It starts with info.pgm,
 * whose memory allocation gives the row counts that the later tables are checked against.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Common.EcrData.Report;
using Main.Communication;
using Main.Initialization;
using Main.Program;
using Main.Report;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Program and report units through the models and the file mode of CommC: what pgmDown
    /// writes to a file, pgmUp reads back; and the default program files the program ships load
    /// into an empty database for each model.
    /// </summary>
    [Collection("Database")]
    public class ProgramFileTests
    {
        /// <summary>
        /// Every row these tests write or count belongs to store 1, register 1.
        /// </summary>
        private const int Store = 1;
        private const int Reg = 1;
        private const ConstDefine.CommDirection Up = ConstDefine.CommDirection.UPLOAD;
        private const ConstDefine.CommDirection Down = ConstDefine.CommDirection.DOWNLOAD;

        /// <summary>
        /// Builds a random name in the temp directory; EmptyDatabase passes an empty extension for
        /// the database file.
        /// </summary>
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "pgmtest" + Path.GetRandomFileName() + extension);
        }

        private static void EmptyDatabase()
        {
            // DbName is static, so every model class called after this uses the new file until the
            // next test replaces it.
            SQLiteDatabase.DbName = TempFile("");
            InitDatabase.CreateDefaultTable();
        }

        private static int Rows(string sql)
        {
            return SQLiteDatabase.getObject().GetDataTable(sql).Rows.Count;
        }

        /// <summary>
        /// Serializes units 0 to UnitCount, so one comparison checks every field of every unit.
        /// </summary>
        private static byte[] Bytes<T>(EcrData<T> data) where T : EcrDataUnit, new()
        {
            return data.ToArray(0, data.UnitCount);
        }

        [Fact]
        public void PlusSentToAFileComeBackEqual()
        {
            EmptyDatabase();
            EcrData<Plu> plus = new EcrData<Plu>();
            for (ulong code = 1; code <= 3; code++)
            {
                Plu plu = PluM.CreateDefalutPlu(code, "NR-500");
                // The description holds an apostrophe, which has to survive the table and the file
                // unchanged.
                plu.Description = "O'BRIEN " + code;
                plu.Price1 = 150 * (uint)code;
                plu.SetStatus(Plu.Status.INVENTORY_ITEM, 1);
                // MIX_AND_MATCH holds a number rather than a single flag; the 12 comes back at
                // DataUnit[2] below.
                plu.SetStatus(Plu.Status.MIX_AND_MATCH, 12);
                plu.SetGroup(3, 7);
                // The link codes 9000000000001 to 9000000000003 are above 2^32 = 4294967296, so
                // the link code must keep more than 32 bits through both round trips.
                plu.PluLinkCode = 9000000000000 + code;
                plu.MinimunStock = 5;
                plus.AddUnit(plu);
            }
            PluM.InsertData(plus, Store, Reg);
            // The reference is what the table returns after the insert, so the later assert covers
            // the file round trip alone.
            byte[] stored = Bytes(PluM.GetAllData(Store, Reg));
            string file = TempFile(".pgm");

            PluM.PgmUpDown(new CommC(file, 1), Store, Reg, Down);
            // With the rows gone, only the file can bring them back on the upload.
            PluM.DeleteData(Store, Reg);
            PluM.PgmUpDown(new CommC(file, 1), Store, Reg, Up);

            EcrData<Plu> back = PluM.GetAllData(Store, Reg);
            Assert.Equal(3, back.UnitCount);
            Assert.Equal(stored, Bytes(back));
            Assert.Equal("O'BRIEN 2", back.DataUnit[1].Description);
            Assert.Equal(12, back.DataUnit[2].GetStatus(Plu.Status.MIX_AND_MATCH));
        }

        [Fact]
        public void GroupsSentToAFileComeBackInTheirOwnColumns()
        {
            EmptyDatabase();
            EcrData<Group> groups = new EcrData<Group>();
            Group group = new Group();
            group.Description = "DRINKS";
            group.SetStatus(Group.Status.KP_PORT3, 1);
            group.SetStatus(Group.Status.SEND_TO_KP, 1);
            groups.AddUnit(group);
            // A second, default group sits next to the one that was set, so a bit that leaked
            // between units or columns would show.
            groups.AddUnit(new Group());
            GroupM.InsertData(groups, Store, Reg);
            string file = TempFile(".pgm");

            GroupM.PgmUpDown(new CommC(file, 1), Store, Reg, Down);
            GroupM.DeleteData(Store, Reg);
            GroupM.PgmUpDown(new CommC(file, 1), Store, Reg, Up);

            Assert.Equal(Bytes(groups), Bytes(GroupM.GetAllData(Store, Reg)));
            DataRow row = GroupM.SelectTable(Store, Reg).Select("ID = 0")[0];
            Assert.Equal("DRINKS", row["DESC"].ToString());
            // KP_PORT3 and SEND_TO_KP were set and PRT_RED_ON_KP was not, so each status bit must
            // land in its own column.
            Assert.Equal("1", row["KP_PORT3"].ToString());
            Assert.Equal("0", row["PRT_RED_ON_KP"].ToString());
            Assert.Equal("1", row["SEND_TO_KP"].ToString());
        }

        [Fact]
        public void OptionsSentToAFileComeBackEqual()
        {
            EmptyDatabase();
            Options options = new Options();
            options.StoreName = "SHOP";
            options.SetSystemOption(6, 3);
            options.SetJournaOption(99, 1);
            options.SetCurrencyLogo(0, "EUR");
            options.SetRoundValue(4, 5);
            options.SetTareWeight(2, 250);
            options.SetEftPassword(1, 4321);
            EcrData<Options> data = new EcrData<Options>();
            data.AddUnit(options);
            OptionsM.InsertData(data, Store, Reg);
            string file = TempFile(".pgm");

            OptionsM.PgmUpDown(new CommC(file, 1), Store, Reg, Down);
            OptionsM.DeleteData(Store, Reg);
            OptionsM.PgmUpDown(new CommC(file, 1), Store, Reg, Up);

            EcrData<Options> back = new EcrData<Options>();
            // GetAllData returns a single Options unit here. It is wrapped so that Bytes can
            // serialize it like the set that was inserted.
            back.AddUnit(OptionsM.GetAllData(Store, Reg));
            Assert.Equal(Bytes(data), Bytes(back));
            // Option 6 of the system options reads back as the 3 set above.
            Assert.Equal(3, OptionsM.GetOneData(Store, Reg, 6, OptionsM.OptionsColumns.OPT_SYSTEM));
        }

        [Fact]
        public void APluReportInAFileIsStoredAsItsRows()
        {
            EmptyDatabase();
            EcrData<PluReportX1> report = new EcrData<PluReportX1>();
            PluReportX1 line = new PluReportX1();
            line.Description = "COFFEE";
            line.PluCode = 12;
            line.Count = 300;
            // 2147483647 is the largest signed 32-bit value, 2^31 − 1, and must come back as the
            // same text in the row.
            line.Total = 2147483647;
            report.AddUnit(line);
            report.AddUnit(new PluReportX1());
            string file = TempFile(".rep");
            // No model class writes this file: pgmDown puts the two report lines straight into it.
            new CommC(file, 1).pgmDown(report);
            ReportInfo info = new ReportInfo();
            info.Type = ConstDefine.RptType.X1;
            info.DateTime = "2026-01-02 03:04:05";

            // ReportUp reads the file and stores its lines under the report type and time held in
            // info, which SelectReport then uses to find them.
            PluReportM.ReportUp(new CommC(file, 1), Store, Reg, info);

            DataTable rows = PluReportM.SelectReport(Store, Reg, info);
            Assert.Equal(2, rows.Rows.Count);
            // The first row holds description, PLU code, count and total, all as text.
            Assert.Equal(new object[] { "COFFEE", "12", "300", "2147483647" }, rows.Rows[0].ItemArray);
        }

        [Fact]
        public void AFileThatEndsInsideAUnitIsRefusedAndTheDatabaseKept()
        {
            EmptyDatabase();
            EcrData<Group> groups = new EcrData<Group>();
            Group group = new Group();
            group.Description = "KEPT";
            groups.AddUnit(group);
            GroupM.InsertData(groups, Store, Reg);
            string file = TempFile(".pgm");
            // Writes zero bytes, one short of two units, so the file length is not a whole number
            // of group units.
            File.WriteAllBytes(file, new byte[Bytes(groups).Length * 2 - 1]);

            Exception e = Assert.ThrowsAny<Exception>(() => GroupM.PgmUpDown(new CommC(file, 1), Store, Reg, Up));

            // The error names the unit type. The row inserted earlier stays as it was, so the
            // failed upload did not clear the table before reading the file.
            Assert.Contains("Group", e.Message);
            Assert.Equal("KEPT", GroupM.GetAllData(Store, Reg).DataUnit[0].Description);
        }

        /// <summary>Puts a register of the model with the printer in TB_ECR, as the setup screen does.</summary>
        private static void Register(string model, string printer)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                // Deleting first leaves exactly one register row. A second call for another
                // printer therefore replaces the register rather than adding a second row with the
                // same ID.
                using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM TB_ECR; INSERT INTO TB_ECR (ID, STORE_ID, DESC, MODEL, KEYBOARD, PRINTER) VALUES (@id, @store, 'REG', @model, '90KEY', @printer);", conn))
                {
                    cmd.Parameters.AddWithValue("@id", Reg);
                    cmd.Parameters.AddWithValue("@store", Store);
                    cmd.Parameters.AddWithValue("@model", model);
                    cmd.Parameters.AddWithValue("@printer", printer);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        [Theory]
        [InlineData("NR-500")]
        [InlineData("NR-300")]
        [InlineData("NR-400")]
        [InlineData("ER-230EJ")]
        [InlineData("ER-260EJ")]
        public void EveryDefaultFileLoadsIntoAnEmptyDatabase(string model)
        {
            EmptyDatabase();
            // Points at Resource/<model>/ under the test output directory; the trailing slash lets
            // the file names be appended.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", model) + "/";
            string where = " WHERE STORE_ID = " + Store + " AND REG_ID = " + Reg;

            // info.pgm loads first because its PLU, clerk, group and mix-and-match counts are what
            // the following row counts are checked against.
            MemoryAllocationM.PgmUpDown(new CommC(dir + "info.pgm", 1), Store, Reg, Up);
            MemoryAllocation memory = MemoryAllocationM.GetData(Store, Reg);
            Assert.True(memory.PLUNum > 0);

            PluM.PgmUpDown(new CommC(dir + "plu.pgm", 1), Store, Reg, Up);
            Assert.Equal((int)memory.PLUNum, Rows("SELECT * FROM TB_PLU" + where));
            StockM.PgmUpDown(new CommC(dir + "stock.pgm", 1), Store, Reg, Up);
            // Stock has one row per PLU, so its count is PLUNum as well.
            Assert.Equal((int)memory.PLUNum, Rows("SELECT * FROM TB_STOCK" + where));
            ClerkM.PgmUpDown(new CommC(dir + "clerk.pgm", 1), Store, Reg, Up);
            Assert.Equal((int)memory.ClerkNum, Rows("SELECT * FROM TB_CLERK" + where));
            GroupM.PgmUpDown(new CommC(dir + "group.pgm", 1), Store, Reg, Up);
            Assert.Equal((int)memory.GroupNum, Rows("SELECT * FROM TB_GROUP" + where));
            MixAndMatchM.PgmUpDown(new CommC(dir + "mnm.pgm", 1), Store, Reg, Up);
            Assert.Equal((int)memory.MixAndMatchNum, Rows("SELECT * FROM TB_MNM" + where));
            TaxM.PgmUpDown(new CommC(dir + "tax.pgm", 1), Store, Reg, Up);
            Assert.Equal(4, Rows("SELECT * FROM TB_TAX" + where));
            NluM.PgmUpDown(new CommC(dir + "nlu.pgm", 1), Store, Reg, Up);
            Assert.True(Rows("SELECT * FROM TB_NLU" + where) > 0);
            PortM.PgmUpDown(new CommC(dir + "port.pgm", 1), Store, Reg, Up);
            Assert.Equal(4, Rows("SELECT * FROM TB_PORT" + where));
            OptionsM.PgmUpDown(new CommC(dir + "options.pgm", 1), Store, Reg, Up);
            Assert.Equal(2, OptionsM.GetOneData(Store, Reg, 6, OptionsM.OptionsColumns.OPT_SYSTEM));
            TimeAndDateM.PgmUpDown(new CommC(dir + "time.pgm", 1), Store, Reg, Up);
            Assert.True(Rows("SELECT * FROM TB_TIMEDATE" + where) > 0);

            FunctionKeyM.PgmUpDown(new CommC(dir + "function.pgm", 1), Store, Reg, Up);
            Assert.Equal("FUNC 458", FunctionKeyM.GetFunctionKeyDesc(Store, Reg, 458));
            MacroM.PgmUpDown(new CommC(dir + "macro.pgm", 1), Store, Reg, Up);
            Assert.True(MacroM.SelectMacroTable(Store, Reg).Rows.Count > 0);
            // The three keyboard files load into the same table in turn. Each must leave 90
            // PGM_KEY rows, with the first key's value at 1.
            foreach (string keyboard in new[] { "keyboard", "keyboard_48key", "keyboard_90key" })
            {
                KeyboardLayoutM.PgmUpDown(new CommC(dir + keyboard + ".pgm", 1), Store, Reg, Up);
                Assert.Equal(90, KeyboardLayoutM.SelectTable(Store, Reg, KeyboardLayoutM.PGM_KEY).Rows.Count);
                Assert.Equal(1, (int)KeyboardLayoutM.GetOneData(Store, Reg, 0, KeyboardLayoutM.PGM_KEY));
            }

            // finlogo: LogoDescC edits UnitCount-12 (NR-500) or -22 lines, which ReportViewC
            // shows as 87 or 78; clklogo: UnitCount-4 or -14 lines, shown as 70 or 61
            LogoDescFinancialM.PgmUpDown(new CommC(dir + "finlogo.pgm", 1), Store, Reg, Up);
            // For the first model in the list this is 87 + 12 = 99 rows; for the others it is 78 +
            // 22 = 100.
            Assert.Equal(model == "NR-500" ? 87 + 12 : 78 + 22, LogoDescFinancialM.SelectTable(Store, Reg).Rows.Count);
            LogoDescClerkM.PgmUpDown(new CommC(dir + "clklogo.pgm", 1), Store, Reg, Up);
            // This gives 70 + 4 = 74 rows for the first model in the list and 61 + 14 = 75 for the
            // others.
            Assert.Equal(model == "NR-500" ? 70 + 4 : 61 + 14, LogoDescClerkM.SelectTable(Store, Reg).Rows.Count);
            // Each logo description file is loaded with a register row naming a printer of its
            // width, and both must give 6 + 6 + 10 = 22 rows.
            Register(model, "2INCH,1ST");
            LogoDescM.PgmUpDown(new CommC(dir + "logodesc.pgm", 1), Store, Reg, Up);
            Assert.Equal(6 + 6 + 10, LogoDescM.SelectTable(Store, Reg).Rows.Count);
            Register(model, "3INCH,1ST");
            LogoDescM.PgmUpDown(new CommC(dir + "logodesc_3inch.pgm", 1), Store, Reg, Up);
            Assert.Equal(6 + 6 + 10, LogoDescM.SelectTable(Store, Reg).Rows.Count);
        }
    }
}
