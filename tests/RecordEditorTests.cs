/*
 * Drives the record editors the way a user would. Each test creates a store with one register,
 * opens a view from the main window, edits grid cells, runs the named save worker and then checks
 * the tables through the model classes. DownSpoilUp sends the saved table to the register, runs
 * the given UPDATE with its value, and uploads again; the assert after it checks that the saved
 * value came back. The CSV tests edit the exported file by column title through ExcelV's
 * controller. The copy tests tick a source row, target rows and fields in CopyV before pasting.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;
using Main.Program;
using Main.Resources.Language;
using Xunit;
using static Tests.Views;

namespace Tests
{
    /// <summary>The main window the PLU, group, clerk, tax, stock, NLU and mix & match editors open from.</summary>
    public class RecordEditorFixture : MainWindowFixture
    {
        public RecordEditorFixture() : base("records")
        {
        }
    }

    /// <summary>
    /// The jobs of the PLU, group, clerk, tax, stock, NLU and mix & match editors from the view the
    /// main window opens: the model's defaults on an empty database, an edit, the save, the reopened
    /// page, Down to the register stand-in and Up back from it; CSV export and import, and copy.
    /// The controllers' workers run as the buttons start them, without the wait box and message.
    /// </summary>
    [Collection("Database")]
    public class RecordEditorTests : EditorTests, IClassFixture<RecordEditorFixture>
    {
        public RecordEditorTests(RecordEditorFixture fixture) : base(fixture)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            // Removes the store's CSV directory after the base cleanup. With no store made, the
            // path is built for "-". The path gets forward slashes and no trailing slash before
            // the existence check.
            string csv = PgmIoC.GetDefaultDirectoryPath(storeDesc ?? "-", "", "").Replace('\\', '/').TrimEnd('/');
            if (Directory.Exists(csv))
                Directory.Delete(csv, true);
        }

        /// <summary>A new store with one NR-500 register on a stand-in, selected in the main window.</summary>
        private void Store(string ports)
        {
            RegisterStandIn ecr = new RegisterStandIn(RegisterStandIn.NextIp(12), "NR-500", "");
            owned.Add(ecr);
            // The ports text goes with the register; the group tests that use kitchen printer port
            // 3 pass "3 PORT".
            Store(Model("NR-500"), "90KEY", ecr, "2INCH,2ST", ports);
        }

        /// <summary>Opens an editor on an empty table: its controller fills it from the model's default file.</summary>
        private T OpenFilled<T>(T view) where T : Main.BaseForm.BaseEditForm
        {
            Open(view);
            // The rows come from the controller filling an empty table, so the test waits for both
            // grids rather than reading them straight after Open.
            WaitFor(() => view.dgvList.RowCount > 0 && view.dgvOption.RowCount > 0);
            return view;
        }

        private static bool Changed(Form view)
        {
            object controller = Controller(view);
            // Reads the controller's public valueChanged field by reflection. The tests expect it
            // to be false after an edit that ends without a change or is refused.
            return (bool)controller.GetType().GetField("valueChanged").GetValue(controller);
        }

        /// <summary>Types the text into the value cell of the option row, as a user ends an edit.</summary>
        private static void TypeIn(DataGridView grid, int row, string text)
        {
            grid.CurrentCell = grid[1, row];           // the option grid edits on enter
            // Setting the current cell may already start editing. Otherwise BeginEdit(true) opens
            // the cell with its text selected, and the assert fails if neither happens.
            Assert.True(grid.IsCurrentCellInEditMode || grid.BeginEdit(true));
            // The text goes into the editing control, so EndEdit commits it through the same path
            // as a typed value. DoEvents then runs the handlers queued by that commit before the
            // test reads the grids.
            grid.EditingControl.Text = text;
            grid.EndEdit();
            Application.DoEvents();
        }

        /// <summary>Sets the value cell of the option row and lets the controller take it, as a tick does.</summary>
        private static void Tick(Form view, DataGridView grid, int row, bool value)
        {
            grid.CurrentCell = grid[1, row];
            // Any open edit ends first so the editing control cannot write over the value set
            // next; SaveTempBuf then hands that value to the controller.
            grid.EndEdit();
            grid[1, row].Value = value;
            Call(view, "SaveTempBuf");
        }

        /// <summary>The cells of an exported CSV file, by row and column title.</summary>
        private sealed class Csv
        {
            private readonly string[] titles;
            private readonly string[][] rows;

            public Csv(string[] lines)
            {
                // The first line holds the column titles. The other lines are split on every
                // comma, with no handling of quotes.
                titles = lines[0].Split(',');
                rows = lines.Skip(1).Select(line => line.Split(',')).ToArray();
                // Each row must have one field per title, so the exported file may hold no comma
                // inside a field; an edit that needs one writes the field already quoted.
                Assert.All(rows, row => Assert.Equal(titles.Length, row.Length));
            }

            public string this[int row, string title]
            {
                // A title missing from the first line gives index -1 and so an
                // IndexOutOfRangeException.
                get { return rows[row][Array.IndexOf(titles, title)]; }
                set { rows[row][Array.IndexOf(titles, title)] = value; }
            }

            public string Text
            {
                // Lines are joined with CRLF and end with one, matching the CRLF split used when
                // the file is read.
                get { return string.Join("\r\n", new[] { string.Join(",", titles) }.Concat(rows.Select(row => string.Join(",", row)))) + "\r\n"; }
            }
        }

        /// <summary>
        /// Exports the table of the Excel screen to its CSV file, lets the edit change the file,
        /// imports the file and saves it with the given worker, as Export, Import and Save do.
        /// </summary>
        private void ExportEditImport(ExcelV excel, ExcelV.DataType type, string file, string saver, Action<Csv> edit)
        {
            ExcelC controller = (ExcelC)Controller(excel);
            CloseMessageBoxes(() => controller.ExportCsv(type));
            // The exported file is read from, and written back to, the path built from the store
            // description with REG and CSV.
            string path = Path.Combine(PgmIoC.GetDefaultDirectoryPath(storeDesc, "REG", "CSV").Replace('\\', '/'), file);
            // RemoveEmptyEntries drops the empty piece after the final CRLF, so every line left is
            // either the title line or a row.
            Csv csv = new Csv(File.ReadAllText(path).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
            edit(csv);
            // UTF8Encoding(true) writes a byte order mark ahead of the text.
            File.WriteAllText(path, csv.Text, new UTF8Encoding(true));
            CloseMessageBoxes(() => controller.ImportExcel(type));
            // The import alone is not checked. The named save worker puts the imported rows into
            // the database that the asserts read.
            Work(excel, saver);
        }

        [Fact]
        public void ThePluEditorFillsItselfAndAPriceTypedWithDecimalsIsSavedKeptAndGoesDownAndBackUp()
        {
            Store("2 PORT");
            PluV view = OpenFilled(new PluV(main));
            Assert.Equal(200, view.dgvList.RowCount);                  // plu.pgm of the model

            Select(view.dgvList, 1);
            Assert.Equal("2", view.dgvOption[1, (int)PluC.PluOptIdx.CODE].Value.ToString());
            // The price is stored in hundredths, 1.5 × 100 = 150, and shows with two decimals as
            // 1.50 when the page is opened again.
            TypeIn(view.dgvOption, (int)PluC.PluOptIdx.PRICE1, "1.5");
            Work(view, "saveWorker_DoWork");

            Assert.Equal(150u, PluM.GetOneData(store, reg, 1).Price1);
            PluV reopened = Open(new PluV(main));
            Select(reopened.dgvList, 1);
            Assert.Equal("1.50", reopened.dgvOption[1, (int)PluC.PluOptIdx.PRICE1].FormattedValue);
            // Between the download and the upload, PRICE1 is set to 0 in the table. Finding 150
            // afterwards shows that the upload read the value back from the register.
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_PLU SET PRICE1=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(150u, PluM.GetOneData(store, reg, 1).Price1);
        }

        [Fact]
        public void APluWithANewCodeIsCreatedADuplicateCodeIsRefusedAndSelectedPlusAreRemoved()
        {
            Store("2 PORT");
            PluV view = OpenFilled(new PluV(main));
            PluC controller = (PluC)Controller(view);

            view.dgvOption[1, (int)PluC.PluOptIdx.CODE].Value = "5";
            Assert.True(controller.CheckCodeExist());
            Assert.Equal(4, view.dgvList.CurrentCell.RowIndex);       // the list goes to the PLU that has it
            view.dgvOption[1, (int)PluC.PluOptIdx.CODE].Value = "9001";
            Assert.False(controller.CheckCodeExist());
            // 9001 is free, so CreatePlu adds a PLU. Rows 0 and 1, which hold codes 1 and 2, are
            // then selected and removed before the save.
            controller.CreatePlu();
            view.dgvList.ClearSelection();
            view.dgvList.Rows[0].Selected = true;
            view.dgvList.Rows[1].Selected = true;
            controller.RemovePlu();
            Work(view, "saveWorker_DoWork");

            ulong[] codes = PluM.GetAllData(store, reg).DataUnit.Select(plu => plu.PluCode).ToArray();
            // 200 default PLUs, minus 2 removed, plus 1 created, gives 199, with the new code
            // last.
            Assert.Equal(199, codes.Length);
            Assert.Equal(9001ul, codes.Last());
            Assert.DoesNotContain(1ul, codes);
            Assert.DoesNotContain(2ul, codes);
        }

        [Fact]
        public void AnOptionSetWithSeveralPlusSelectedGoesToAllOfThem()
        {
            Store("2 PORT");
            PluV view = OpenFilled(new PluV(main));

            view.dgvList.ClearSelection();
            for (int row = 2; row <= 4; row++)
                view.dgvList.Rows[row].Selected = true;
            // With rows 2 to 4 selected, the tick must go to those three PLUs, while ids 0, 1 and
            // 5 around them stay 0.
            Tick(view, view.dgvOption, (int)PluC.PluOptIdx.TAXABLE_BY_RATE1, true);
            Work(view, "saveWorker_DoWork");

            Assert.Equal(new[] { 0, 0, 1, 1, 1, 0 }, Enumerable.Range(0, 6).Select(id => PluM.GetOneData(store, reg, id).GetStatus(Plu.Status.TAXABLE_BY_RATE1)));
        }

        [Fact]
        public void TheGroupEditorFillsItselfAndADescriptionIsSavedKeptAndGoesDownAndBackUp()
        {
            Store("3 PORT");
            GroupV view = OpenFilled(new GroupV(main));

            Select(view.dgvList, 2);
            // Option row 0 holds the description.
            TypeIn(view.dgvOption, 0, "DRINKS");
            Work(view, "saveWorker_DoWork");

            Assert.Equal("DRINKS", GroupM.GetOneData(store, reg, 2).Description);
            GroupV reopened = Open(new GroupV(main));
            // Column 1 of the reopened list shows the saved description of group 2.
            Assert.Equal("DRINKS", reopened.dgvList[1, 2].Value);
            // The description in the table is X between the download and the upload, so DRINKS
            // afterwards comes from the register.
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_GROUP SET DESC=@v WHERE STORE_ID=@s AND REG_ID=@r", "X");
            Assert.Equal("DRINKS", GroupM.GetOneData(store, reg, 2).Description);
        }

        [Fact]
        public void TheClerkEditorFillsItselfAndACodeIsSavedKeptAndGoesDownAndBackUp()
        {
            Store("2 PORT");
            ClerkV view = OpenFilled(new ClerkV(main));

            Select(view.dgvList, 1);
            TypeIn(view.dgvOption, (int)ClerkC.ClkOptIdx.CODE, "1234");
            Work(view, "saveWorker_DoWork");

            Assert.Equal(1234ul, ClerkM.GetOneData(store, reg, 1).Code);
            ClerkV reopened = Open(new ClerkV(main));
            Select(reopened.dgvList, 1);
            Assert.Equal("1234", reopened.dgvOption[1, (int)ClerkC.ClkOptIdx.CODE].Value.ToString());
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_CLERK SET CODE=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(1234ul, ClerkM.GetOneData(store, reg, 1).Code);
        }

        [Fact]
        public void AClerkCodeThatAnotherClerkHasIsRefused()
        {
            Store("2 PORT");
            ClerkV view = OpenFilled(new ClerkV(main));
            ClerkC controller = (ClerkC)Controller(view);

            Select(view.dgvList, 2);
            // Clerk 2 is given clerk 0's code, which counts as a duplicate.
            view.dgvOption[1, (int)ClerkC.ClkOptIdx.CODE].Value = ClerkM.GetOneData(store, reg, 0).Code.ToString();
            Assert.True(controller.CheckCodeExist());
            view.dgvOption[1, (int)ClerkC.ClkOptIdx.CODE].Value = ClerkM.GetOneData(store, reg, 2).Code.ToString();
            Assert.False(controller.CheckCodeExist());              // its own code is no duplicate
        }

        [Fact]
        public void AClerkCodeWithALetterGetsTheOldCodeBack()
        {
            Store("2 PORT");
            ClerkV view = OpenFilled(new ClerkV(main));
            Select(view.dgvList, 2);
            string old = view.dgvOption[1, (int)ClerkC.ClkOptIdx.CODE].Value.ToString();

            // A code with letters is refused: the cell shows the old code again and the controller
            // records no change.
            TypeIn(view.dgvOption, (int)ClerkC.ClkOptIdx.CODE, "abcd");

            Assert.Equal(old, view.dgvOption[1, (int)ClerkC.ClkOptIdx.CODE].Value.ToString());
            Assert.False(Changed(view));
        }

        [Fact]
        public void TheTaxEditorFillsItselfAndARateTypedWithDecimalsIsSavedAndGoesDownAndBackUp()
        {
            Store("2 PORT");
            TaxV view = OpenFilled(new TaxV(main));

            Select(view.dgvList, 0);
            Assert.False(view.dgvOption.Rows[3].Visible);              // the first tax has no GST rows
            Select(view.dgvList, 1);
            Assert.True(view.dgvOption.Rows[3].Visible);
            // Tax rates keep three decimals: 8.25 shows as 8.250 and is stored as 8.25 × 1000 =
            // 8250.
            TypeIn(view.dgvOption, 1, "8.25");
            Assert.Equal("8.250", view.dgvOption[1, 1].FormattedValue);
            Work(view, "saveWorker_DoWork");

            Assert.Equal(8250, TaxM.GetAllData(store, reg).DataUnit[1].TaxRate);
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_TAX SET TAXRATE=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(8250, TaxM.GetAllData(store, reg).DataUnit[1].TaxRate);
        }

        [Fact]
        public void AStockQuantityOfInventoryPlusIsSavedKeptAndGoesDownAndBackUp()
        {
            Store("2 PORT");
            PluM.PgmUpDown(new CommC(Resource("NR-500", "plu.pgm"), 1), store, reg, Up);
            StockM.PgmUpDown(new CommC(Resource("NR-500", "stock.pgm"), 1), store, reg, Up);
            // Only PLU codes 1 to 3 are marked as inventory items, and the stock view then lists
            // three rows.
            Spoil("UPDATE TB_PLU SET INVENTORY_ITEM=@v WHERE STORE_ID=@s AND REG_ID=@r AND CODE<=3", 1);
            StockV view = Open(new StockV(main));
            WaitFor(() => view.dgvList.RowCount == 3);

            view.dgvList.ClearSelection();
            view.dgvList.Rows[1].Selected = true;
            view.dgvList.Rows[2].Selected = true;
            // With list rows 1 and 2 selected, 42 typed into option row 2 goes to both, and the
            // first stock stays 0.
            TypeIn(view.dgvOption, 2, "42");
            Work(view, "saveWorker_DoWork");

            Assert.Equal(new[] { 0, 42, 42 }, StockM.GetAllData(store, reg).DataUnit.Select(unit => unit.Total));
            StockV reopened = Open(new StockV(main));
            // Column 2 of the reopened list shows the quantity.
            Assert.Equal("42", reopened.dgvList[2, 2].Value.ToString());
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_STOCK SET TOTAL=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(new[] { 0, 42, 42 }, StockM.GetAllData(store, reg).DataUnit.Select(unit => unit.Total));
        }

        [Fact]
        public void APluDoubleClickedForAnNluSlotIsSavedAndGoesDownAndBackUp()
        {
            Store("2 PORT");
            NluV view = OpenFilled(new NluV(main));                   // fills the PLUs first, then the NLUs

            Select(view.dgvList, 0);
            // Option row 4 is the PLU with code 5, and ChangeValue puts it into NLU slot 0.
            Select(view.dgvOption, 4);
            ((NluC)Controller(view)).ChangeValue();
            Assert.Equal("5", view.dgvList[1, 0].Value.ToString());
            Work(view, "saveWorker_DoWork");

            Assert.Equal(5ul, NluM.GetOneData(store, reg, 0).PluCode);
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_NLU SET CODE=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(5ul, NluM.GetOneData(store, reg, 0).PluCode);
        }

        [Fact]
        public void TheMixAndMatchEditorFillsItselfAndAnAmountTypedWithDecimalsIsSavedAndGoesDownAndBackUp()
        {
            Store("2 PORT");
            MixAndMatchV view = OpenFilled(new MixAndMatchV(main));

            Select(view.dgvList, 1);
            // The amount is stored in hundredths, so 5 becomes 500 and shows as 5.00 when
            // reopened.
            TypeIn(view.dgvOption, (int)MixAndMatchC.MnmOptIdx.AMOUNT, "5");
            Work(view, "saveWorker_DoWork");

            Assert.Equal(500u, MixAndMatchM.GetAllData(store, reg).DataUnit[1].Price);
            MixAndMatchV reopened = Open(new MixAndMatchV(main));
            Select(reopened.dgvList, 1);
            Assert.Equal("5.00", reopened.dgvOption[1, (int)MixAndMatchC.MnmOptIdx.AMOUNT].FormattedValue);
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_MNM SET PRICE=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(500u, MixAndMatchM.GetAllData(store, reg).DataUnit[1].Price);
        }

        [Fact]
        public void AnEditedPluCsvIsImportedIntoTheColumnsItWasExportedFrom()
        {
            Store("2 PORT");
            PluV plu = OpenFilled(new PluV(main));
            ExcelV excel = Open(new ExcelV(main, plu));

            // Row 2 of the file is PLU id 2. Y and N become 1 and 0, and the numbers go into their
            // status and field columns as written.
            ExportEditImport(excel, ExcelV.DataType.PLU, "PLU.csv", "savePluWorker_DoWork", csv =>
            {
                csv[2, DescList.DESCRIPTION] = "CHERRY";
                csv[2, DescList.COUNTER_NOT_RESET] = "Y";
                csv[2, DescList.DISABLE_RETURN_AND_VOID] = "Y";
                csv[2, DescList.DISPLAY_PLU] = "N";
                csv[2, DescList.PRINT_ON_JOURNAL] = "N";
                csv[2, DescList.AUTO_TARE] = "2";
                csv[2, DescList.MIX_AND_MATCH] = "3";
                csv[2, DescList.LINK_PLU_CODE] = "55";
                csv[2, DescList.MINIMUM_STOCK] = "7";
            });

            Plu cherry = PluM.GetOneData(store, reg, 2);
            Plu other = PluM.GetOneData(store, reg, 3);
            Assert.Equal("CHERRY", cherry.Description);
            Assert.Equal(new[] { 1, 1, 0, 0, 2, 3 }, new[] { Plu.Status.COUNTER_NOT_RESET, Plu.Status.DISABLE_RETURN_AND_VOID, Plu.Status.DISPLAY_PLU,
                Plu.Status.PRINT_ON_JOURNAL, Plu.Status.AUTO_TARE, Plu.Status.MIX_AND_MATCH }.Select(cherry.GetStatus));
            // PLU 3 was not edited and keeps its defaults, so no value spread to the next row.
            Assert.Equal(new[] { 0, 0, 1, 1, 0, 0 }, new[] { Plu.Status.COUNTER_NOT_RESET, Plu.Status.DISABLE_RETURN_AND_VOID, Plu.Status.DISPLAY_PLU,
                Plu.Status.PRINT_ON_JOURNAL, Plu.Status.AUTO_TARE, Plu.Status.MIX_AND_MATCH }.Select(other.GetStatus));
            Assert.Equal(55ul, cherry.PluLinkCode);
            Assert.Equal(7u, cherry.MinimunStock);
            // Still 200 rows: the import replaced the PLUs instead of adding to them.
            Assert.Equal(200, PluM.SelectTable(store, reg).Rows.Count);
        }

        [Fact]
        public void AnEditedClerkCsvIsImportedIntoTheDatabase()
        {
            Store("2 PORT");
            ClerkV clerk = OpenFilled(new ClerkV(main));
            ExcelV excel = Open(new ExcelV(main, clerk));

            ExportEditImport(excel, ExcelV.DataType.CLERK, "CLERK.csv", "saveClerkWorker_DoWork", csv =>
            {
                csv[2, DescList.DESCRIPTION] = "JOHN";
                csv[2, DescList.ALLOW_Z_MODE] = "N";
                csv[3, DescList.DESCRIPTION] = "\"DOE, ANN\"";      // quoted, as the export writes a comma
            });

            Assert.Equal("JOHN", ClerkM.GetOneData(store, reg, 2).Description);
            Assert.Equal(0, ClerkM.GetOneData(store, reg, 2).GetStatus(Clerk.Status.ALLOW_Z_MODE));
            // ALLOW_S_MODE was not edited and stays 1 beside the Z mode set to 0.
            Assert.Equal(1, ClerkM.GetOneData(store, reg, 2).GetStatus(Clerk.Status.ALLOW_S_MODE));
            // The quotes written around the field are gone after the import.
            Assert.Equal("DOE, ANN", ClerkM.GetOneData(store, reg, 3).Description);
        }

        [Fact]
        public void OnAThreePortRegisterTheGroupCsvKeepsPrintInRedAndKitchenPrinterThreeApart()
        {
            Store("3 PORT");
            GroupV group = OpenFilled(new GroupV(main));
            // Group 1 is set to print in red before the export, so the file must show Y in that
            // column and N for its KP_PORT3.
            Spoil("UPDATE TB_GROUP SET PRT_RED_ON_KP=@v WHERE STORE_ID=@s AND REG_ID=@r AND ID=1", 1);
            ExcelV excel = Open(new ExcelV(main, group));

            ExportEditImport(excel, ExcelV.DataType.GROUP, "GROUP.csv", "saveGroupWorker_DoWork", csv =>
            {
                Assert.Equal("Y", csv[1, DescList.PRINT_RED_ON_KP]);
                Assert.Equal("N", csv[1, DescList.KP_PORT3]);
                // Group 2 gets only KP_PORT3, so after the save each flag must sit on its own
                // group alone.
                csv[2, DescList.KP_PORT3] = "Y";
            });

            Assert.Equal(new[] { 1, 0 }, new[] { Group.Status.PRINT_RED_ON_KP, Group.Status.KP_PORT3 }.Select(GroupM.GetOneData(store, reg, 1).GetStatus));
            Assert.Equal(new[] { 0, 1 }, new[] { Group.Status.PRINT_RED_ON_KP, Group.Status.KP_PORT3 }.Select(GroupM.GetOneData(store, reg, 2).GetStatus));
        }

        [Fact]
        public void TickedFieldsOfOnePluArePastedOntoTheTickedPlus()
        {
            Store("2 PORT");
            PluV plu = OpenFilled(new PluV(main));
            // Source PLU 0 gets price 150 and PRESET cleared, which makes it different from the
            // targets' defaults.
            Spoil("UPDATE TB_PLU SET PRICE1=@v, PRESET=0 WHERE STORE_ID=@s AND REG_ID=@r AND ID=0", 150);
            CopyV copy = Open(new CopyV(main, plu));

            copy.dgvFrom[0, 0].Value = true;
            copy.dgvTo[0, 5].Value = true;
            copy.dgvTo[0, 6].Value = true;
            copy.dgvOption[0, (int)CopyC.PluOptions.PRICE1].Value = true;
            copy.dgvOption[0, (int)CopyC.PluOptions.STATUS].Value = true;
            ((CopyC)Controller(copy)).PastePlu();

            // Across ids 4 to 7, only the ticked rows 5 and 6 take price 150 and PRESET 0, while
            // ids 4 and 7 keep 0 and 1.
            Assert.Equal(new[] { 0u, 150u, 150u, 0u }, Enumerable.Range(4, 4).Select(id => PluM.GetOneData(store, reg, id).Price1));
            Assert.Equal(new[] { 1, 0, 0, 1 }, Enumerable.Range(4, 4).Select(id => PluM.GetOneData(store, reg, id).GetStatus(Plu.Status.PRESET)));
            // The description was not ticked, so PLU id 5 keeps its own.
            Assert.Equal("PLU 6", PluM.GetOneData(store, reg, 5).Description);
        }

        [Fact]
        public void TickedFieldsOfOneClerkArePastedOntoTheTickedClerks()
        {
            Store("2 PORT");
            ClerkV clerk = OpenFilled(new ClerkV(main));
            Spoil("UPDATE TB_CLERK SET TRAIN_CLERK=@v WHERE STORE_ID=@s AND REG_ID=@r AND ID=0", 1);
            CopyV copy = Open(new CopyV(main, clerk));

            copy.dgvFrom[0, 0].Value = true;
            copy.dgvTo[0, 3].Value = true;
            copy.dgvOption[0, (int)CopyC.ClerkOptions.STATUS].Value = true;
            ((CopyC)Controller(copy)).PasteClerk();

            // Only clerk 3, the ticked target, takes TRAIN_CLERK from clerk 0. Its code was not
            // ticked and stays 4.
            Assert.Equal(new[] { 0, 1, 0 }, Enumerable.Range(2, 3).Select(id => ClerkM.GetOneData(store, reg, id).GetStatus(Clerk.Status.TRAIN_CLERK)));
            Assert.Equal(4ul, ClerkM.GetOneData(store, reg, 3).Code);
        }

        [Fact]
        public void TickedFieldsOfOneGroupArePastedOntoTheTickedGroups()
        {
            Store("3 PORT");
            GroupV group = OpenFilled(new GroupV(main));
            CopyV copy = Open(new CopyV(main, group));

            copy.dgvFrom[0, 1].Value = true;
            copy.dgvTo[0, 4].Value = true;
            copy.dgvOption[0, (int)CopyC.GroupOptions.DESCRIPTION].Value = true;
            ((CopyC)Controller(copy)).PasteGroup();

            Assert.Equal(GroupM.GetOneData(store, reg, 1).Description, GroupM.GetOneData(store, reg, 4).Description);
            // Group 3 was not ticked and keeps a description different from group 1.
            Assert.NotEqual(GroupM.GetOneData(store, reg, 1).Description, GroupM.GetOneData(store, reg, 3).Description);
        }

        [Fact]
        public void EndingAnEditOfAGroupWithoutAChangeLeavesNothingToSave()
        {
            Store("2 PORT");
            GroupV view = OpenFilled(new GroupV(main));

            // as when Copy or Excel hides the group page with its description cell in edit
            view.dgvOption.CurrentCell = view.dgvOption[1, 0];
            view.dgvOption.BeginEdit(true);
            // No text is typed between BeginEdit and EndEdit, so nothing counts as changed.
            view.dgvOption.EndEdit();
            Application.DoEvents();

            Assert.False(Changed(view));
        }

        [Fact]
        public void TheFoodStampFlagOfAPluIsStoredAndReadBack()
        {
            Store("2 PORT");
            Plu plu = new Plu();
            plu.PluCode = 77;
            plu.SetStatus(Plu.Status.FOOD_STAMP_ELIGIBLE, 1);
            EcrData<Plu> data = new EcrData<Plu>();
            data.AddUnit(plu);

            // Inserts one PLU directly, without the editor.
            PluM.InsertData(data, store, reg);

            // Both the read of all PLUs and the read of one PLU must carry the flag.
            Assert.Equal(1, PluM.GetAllData(store, reg).DataUnit[0].GetStatus(Plu.Status.FOOD_STAMP_ELIGIBLE));
            Assert.Equal(1, PluM.GetOneData(store, reg, 0).GetStatus(Plu.Status.FOOD_STAMP_ELIGIBLE));
        }

        [Fact]
        public void AClerkNluOrStockInsertThatFailsIsRolledBackAndPassesItsErrorOn()
        {
            Store("2 PORT");
            EcrData<Clerk> clerks = new EcrData<Clerk>();
            clerks.AddUnit(new Clerk());
            EcrData<Nlu> nlus = new EcrData<Nlu>();
            nlus.AddUnit(new Nlu());
            EcrData<Stock> stocks = new EcrData<Stock>();
            stocks.AddUnit(new Stock());

            // a table that is not there makes the first row fail
            Spoil("ALTER TABLE TB_CLERK RENAME TO TB_CLERK_OFF; ALTER TABLE TB_NLU RENAME TO TB_NLU_OFF; ALTER TABLE TB_STOCK RENAME TO TB_STOCK_OFF", 0);
            try
            {
                Assert.ThrowsAny<Exception>(() => ClerkM.InsertData(clerks, store, reg));
                Assert.ThrowsAny<Exception>(() => NluM.InsertData(nlus, store, reg));
                Assert.ThrowsAny<Exception>(() => StockM.InsertData(stocks, store, reg));
            }
            finally
            {
                // The finally block renames the tables back even when an assert fails, so the
                // count below and later tests find them.
                Spoil("ALTER TABLE TB_CLERK_OFF RENAME TO TB_CLERK; ALTER TABLE TB_NLU_OFF RENAME TO TB_NLU; ALTER TABLE TB_STOCK_OFF RENAME TO TB_STOCK", 0);
            }

            // No clerk, NLU or stock row may be left from the failed inserts.
            Assert.Equal(0, ClerkM.SelectTable(store, reg).Rows.Count + NluM.SelectTable(store, reg).Rows.Count + StockM.SelectTable(store, reg).Rows.Count);
        }
    }
}
