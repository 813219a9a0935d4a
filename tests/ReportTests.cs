using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Common.EcrData.Report;
using Main.Communication;
using Main.MainForm;
using Main.Program;
using Main.Report;
using Main.Resources.Language;
using Main.Setting;
using Xunit;
using static Tests.Views;

namespace Tests
{
    /// <summary>The main window the report views are opened in.</summary>
    public class ReportFixture : MainWindowFixture
    {
        /// <summary>
        /// Passes "report" to the base fixture, whose main window every ReportTests test receives
        /// through IClassFixture.
        /// </summary>
        public ReportFixture() : base("report")
        {
        }
    }

    /// <summary>A register stand-in with the sales given.</summary>
    public sealed class SalesRegister : RegisterStandIn
    {
        public SalesRegister(params string[] sales)
            : base(NextIp(15), "NR-300", "--sales \"" + SalesFile(sales) + "\" --resource \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource") + "\"")
        {
        }

        private static string SalesFile(string[] sales)
        {
            string file = Path.Combine(Path.GetTempPath(), "sales" + Path.GetRandomFileName());
            File.WriteAllLines(file, sales);
            return file;
        }

        public CommC Link()
        {
            return new CommC(Ip, Mac, AcceptServer.password);
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so `owned` and the two
    /// ids belong to one test only.
    /// </summary>
    public class ReportTests : IClassFixture<ReportFixture>, IDisposable
    {
        /// <summary>Clerk 1 sells 2 for 5.00; clerk 2 sells 1 for 2.50 and 3 for 9.00 on the open check 7; one void.</summary>
        private static readonly string[] Sales =
        {
            "plu=1 qty=2 amount=500 clerk=1 hour=9 day=3",
            "plu=2 qty=1 amount=250 clerk=2 hour=14 day=3",
            "plu=3 qty=1 amount=100 void",
            "plu=4 qty=3 amount=900 clerk=2 hour=14 day=5 check=7"
        };

        /// <summary>
        /// The shared main window; Store replaces its selected register on every test.
        /// </summary>
        private readonly MainFormV main;
        private readonly List<IDisposable> owned = new List<IDisposable>();
        /// <summary>
        /// Set by Store and read by the asserts that query the database directly.
        /// </summary>
        private int storeId;
        private int regId;

        public ReportTests(ReportFixture fixture)
        {
            main = fixture.Main;
        }

        public void Dispose()
        {
            foreach (IDisposable item in owned)
                item.Dispose();
        }

        private SalesRegister Register(params string[] sales)
        {
            SalesRegister ecr = new SalesRegister(sales);
            owned.Add(ecr);
            return ecr;
        }

        /// <summary>A new store with one NR-300 register (at the stand-in's address), selected in the main window.</summary>
        private void Store(SalesRegister ecr)
        {
            // A random suffix makes the description unique, so the First lookup below finds this
            // test's store and not a store left by an earlier test. First throws if the insert
            // added no store.
            string desc = "REPORT " + Path.GetRandomFileName();
            SetStoreM.InsertData(new EcrInfo { StoreDesc = desc, Tel = "", Addr = "", Comment = "" });
            storeId = EcrInfo.GetAllStoreId().First(id => EcrInfo.GetStoreInfo(id).StoreDesc == desc);
            SetRegisterM.InsertData(new EcrInfo
            {
                StoreId = storeId, RegDesc = "REG1", Model = Model("NR-300"), Keyboard = "35KEY", Printer = "2INCH,1ST",
                Version = "V1.00", CheckSum = "a/b/c", CommType = "ETHERNET", CommPort = "", BaudRate = "",
                IPAddr = ecr == null ? "127.0.15.250" : ecr.Ip, MacAddr = ecr == null ? "" : ecr.Mac, ProtoVer = "1", SerialPortCount = "2 PORT"
            });
            // GetAllEcrInfo fills the selected register, and StoreId and RegId are then set on it
            // explicitly from the ids just looked up.
            regId = EcrInfo.GetRegIdwithDesc(storeId, "REG1");
            main.selectedEcr = EcrInfo.GetAllEcrInfo(storeId, regId);
            main.selectedEcr.StoreId = storeId;
            main.selectedEcr.RegId = regId;
        }

        /// <summary>
        /// Shows the form, then pumps pending messages so its load-time work has run before the
        /// test reads its controls.
        /// </summary>
        private T Open<T>(T view) where T : Form
        {
            owned.Add(view);
            view.Show();
            Application.DoEvents();
            return view;
        }

        /// <summary>
        /// Finds an instance method of that name, public or not, and invokes it. A missing name
        /// gives null and a NullReferenceException, and an exception thrown inside comes back
        /// wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Passes a null sender and EventArgs.Empty to match the (object, EventArgs) shape of a
        /// form's event handler.
        /// </summary>
        private static void Click(Form view, string handler)
        {
            Call(view, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// A null dateTime is passed by the tests that poll without a time. When one is given, it
        /// returns in the search list and in the export file name, for example 2024-04-01 10:20:30
        /// becomes GRP_X1_20240401_102030.
        /// </summary>
        private static ReportInfo Info(ConstDefine.RptCmdList report, ConstDefine.RptType type, string dateTime)
        {
            return new ReportInfo { Report = report, Type = type, DateTime = dateTime };
        }

        /// <summary>The search screen with the kind and type picked, as after a search.</summary>
        private ReportSearchV Search(ConstDefine.RptCmdList report, ConstDefine.RptType type)
        {
            ReportSearchV search = Open(new ReportSearchV(main));
            // The kind combo's index is the enum value cast to int, so the combo's items must be
            // in enum order.
            search.cmbRptList.SelectedIndex = (int)report;
            search.cmbRptType.Text = type.ToString();
            // Runs the search handler directly, so the list is filled before the screen is
            // returned.
            Click(search, "btnSearch_Click");
            return search;
        }

        /// <summary>Opens the first upload the search lists, as the View button does.</summary>
        private ReportViewV View(ReportSearchV search)
        {
            // Clearing first leaves row 0 as the only selected row, so the handler opens exactly
            // that upload.
            search.dgvList.ClearSelection();
            search.dgvList.Rows[0].Selected = true;
            Click(search, "btnView_Click");
            // The View handler returns nothing, so the new view is taken as the last ReportViewV
            // added to the main window's right panel. It goes into `owned` here because it did not
            // come through Open.
            ReportViewV view = main.spSub.Panel2.Controls.OfType<ReportViewV>().Last();
            owned.Add(view);
            Application.DoEvents();
            return view;
        }

        /// <summary>What the Open button does with the file picked: the import, and the search of its kind and type.</summary>
        private ReportSearchV Import(string file, string dateTime)
        {
            ReportSearchV search = Open(new ReportSearchV(main));
            // SetReportInfo takes the kind and type from the file name, e.g. PLU_X1_... or
            // CLK_X1_..., and the upload time from the given text.
            ReportInfo info = ReportViewC.SetReportInfo(Path.GetFileName(file), dateTime);
            // Calls the controller's import directly, skipping the file dialog the Open button
            // shows.
            Call(Controller(search), "LoadAndInsertReport", file, info);
            // No search click follows; the list is expected to refresh when the combos change, as
            // the search test's last step also relies on.
            search.cmbRptList.SelectedIndex = (int)info.Report;
            search.cmbRptType.Text = info.Type.ToString();
            return search;
        }

        /// <summary>
        /// Returns the text after cell formatting, which carries the currency symbol; `.Value`
        /// holds the unformatted value.
        /// </summary>
        private static string Shown(DataGridView grid, int column, int row)
        {
            return Convert.ToString(grid[column, row].FormattedValue);
        }

        [Fact]
        public void PollingStoresEveryTypeOfferedForEveryKind()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            ReportUpV view = Open(new ReportUpV(main));
            // One row per report kind; the row index cast to RptCmdList is the kind, as the loop
            // below relies on.
            Assert.Equal(17, view.dgvList.RowCount);
            // The register row is ticked on opening, so the upload reaches REG1 without further
            // setup.
            Assert.True(Convert.ToBoolean(view.dgvOption[ReportUpC.REGCOL_CHKBOX, 0].Value));

            // Round n ticks each kind that offers at least n+1 types and picks its n-th type;
            // kinds with fewer types are unticked. Four rounds cover every type only if no kind
            // offers more than four.
            for (int round = 0; round < 4; round++)
            {
                List<ConstDefine.RptCmdList> polled = new List<ConstDefine.RptCmdList>();
                for (int row = 0; row < view.dgvList.RowCount; row++)
                {
                    DataGridViewComboBoxCell types = (DataGridViewComboBoxCell)view.dgvList[ReportUpC.RPTCOL_TYPE, row];
                    view.dgvList[ReportUpC.RPTCOL_CHKBOX, row].Value = round < types.Items.Count;
                    if (round < types.Items.Count)
                    {
                        types.Value = types.Items[round];
                        polled.Add((ConstDefine.RptCmdList)row);
                    }
                }
                // Cleared each round so the assert below sees only this round's result.
                view.commResult = "";

                // Runs the worker's DoWork body synchronously on the test thread instead of
                // through the BackgroundWorker, so the results are ready when it returns.
                Call(Controller(view), "uploadWorker_DoWork", null, new DoWorkEventArgs(null));

                // One line for the single register, REG1 followed by the success text and CRLF.
                Assert.Equal("REG1 " + DescList.SUCCESS + "\r\n", view.commResult);
                foreach (ConstDefine.RptCmdList report in polled)
                {
                    string type = view.dgvList[ReportUpC.RPTCOL_TYPE, (int)report].Value.ToString();
                    // Exactly one row per kind and type holds because each round picks a different
                    // type, so no earlier round stored the same pair.
                    Assert.True(ReportSearchM.SelectList(storeId, regId, report, TypeNamed(type)).Rows.Count == 1, report + " " + type + " was not stored");
                }
            }
        }

        /// <summary>
        /// Turns the type text shown in the grid back into the enum the search query takes.
        /// </summary>
        private static ConstDefine.RptType TypeNamed(string type)
        {
            return Main.AppLibrary.AppLib_UI.GetReportType(type);
        }

        [Fact]
        public void SearchListsTheUploadsOfAKindAndTypeWithinTheDatesAndTheTimesOfDay()
        {
            Store(null);
            // Four X1 uploads at the edges of the date and time filters, plus one Z1 upload below
            // that must never appear under X1.
            string[] uploads = { "2024-03-05 00:00:00", "2024-03-05 08:15:00", "2024-03-06 23:59:59", "2024-03-07 12:00:00" };
            EcrData<FinancialReportX1> lines = new EcrData<FinancialReportX1>();
            lines.AddUnit(new FinancialReportX1());
            foreach (string upload in uploads)
                FinancialReportM.InsertData(lines, storeId, regId, ConstDefine.RptType.X1, upload);
            FinancialReportM.InsertData(lines, storeId, regId, ConstDefine.RptType.Z1, "2024-03-05 09:00:00");
            ReportSearchV search = Search(ConstDefine.RptCmdList.Financial, ConstDefine.RptType.X1);
            // Reads the upload time in column 3 of each row and sorts it, so the grid's order does
            // not matter. Times in this format sort in date order.
            Func<string[]> listed = () => Enumerable.Range(0, search.dgvList.RowCount).Select(r => search.dgvList[3, r].Value.ToString()).OrderBy(s => s).ToArray();

            Assert.Equal(uploads, listed());

            // From the 5th to the 6th: 2024-03-06 23:59:59 is still listed, so the end date counts
            // as a whole day, and the 7th is dropped.
            search.chkDate.Checked = true;
            search.dateFrom.Value = new DateTime(2024, 3, 5);
            search.dateTo.Value = new DateTime(2024, 3, 6);
            Click(search, "btnSearch_Click");
            Assert.Equal(uploads.Take(3), listed());

            search.chkDate.Checked = false;
            // Only the time of day is compared, so today's date is irrelevant. Between 08:00 and
            // 13:00, 08:15 and 12:00 pass, while 00:00:00 and 23:59:59 fail; with the date filter
            // off, the 7th is listed again.
            search.chkTime.Checked = true;
            search.TimeFrom.Value = DateTime.Today.AddHours(8);
            search.TimeTo.Value = DateTime.Today.AddHours(13);
            Click(search, "btnSearch_Click");
            Assert.Equal(new[] { uploads[1], uploads[3] }, listed());

            search.chkTime.Checked = false;
            // Changing the type text alone re-lists; only the Z1 upload appears.
            search.cmbRptType.Text = "Z1";
            Assert.Equal(new[] { "2024-03-05 09:00:00" }, listed());
        }

        [Fact]
        public void TheViewShowsTheReportAsSentWithZeroLinesHiddenAndTheSymbolOnTheTotals()
        {
            // The logo file's size is taken before opening the view and compared at the end, to
            // show that viewing leaves this resource file unchanged.
            string finlogo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "NR-300", "finlogo.pgm");
            long finlogoSize = new FileInfo(finlogo).Length;
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            FinancialReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.Financial, ConstDefine.RptType.X1, null));

            ReportViewV view = View(Search(ConstDefine.RptCmdList.Financial, ConstDefine.RptType.X1));
            // The symbol is set after the grid is filled and appears through formatting, hence the
            // Shown reads below.
            view.txtSymbol.Text = "$";

            Assert.Equal("LINE 1", view.dgvList[0, 0].Value);
            // 6 is the quantities 2+1+3 of the sales that are not voids. $16.50 is their amounts
            // 500+250+900 in hundredths, and $15.50 on the next line is that less the void's 100.
            Assert.Equal("6", Shown(view.dgvList, 1, 0));
            Assert.Equal("$16.50", Shown(view.dgvList, 2, 0));
            Assert.Equal("$15.50", Shown(view.dgvList, 2, 1));
            Assert.True(view.chkZeroSkip.Checked);
            Assert.False(view.dgvList.Rows[5].Visible);
            view.chkZeroSkip.Checked = false;
            Assert.True(view.dgvList.Rows[5].Visible);
            Assert.Equal(finlogoSize, new FileInfo(finlogo).Length);
        }

        [Fact]
        public void TheFinancialAverageTotalHasTheRegistersDecimalPlaces()
        {
            Store(null);
            Options options = new Options();
            // The value 3 matches the three places the asserts expect.
            options.SetSystemOption(6, 3);
            EcrData<Options> settings = new EcrData<Options>();
            settings.AddUnit(options);
            OptionsM.InsertData(settings, storeId, regId);
            EcrData<FinancialReportX1> lines = new EcrData<FinancialReportX1>();
            // Thirty empty lines, so index 21 exists and the average line is the second to last.
            for (int i = 0; i < 30; i++)
                lines.AddUnit(new FinancialReportX1());
            lines.DataUnit[21].Count = 2;       // net sale
            lines.DataUnit[21].Total = 12345;
            FinancialReportM.InsertData(lines, storeId, regId, ConstDefine.RptType.X1, "2024-05-06 07:08:09");

            ReportViewV view = View(Search(ConstDefine.RptCmdList.Financial, ConstDefine.RptType.X1));

            // 12345 is shown as 12.345, with three places. The average is 12345 / 2 = 6172.5
            // units, shown as 6.172.
            Assert.Equal("12.345", view.dgvList[2, 21].Value);
            Assert.Equal("6.172", view.dgvList[2, view.dgvList.RowCount - 2].Value);
        }

        [Fact]
        public void TheClerkViewShowsTheLinesOfTheClerkPicked()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            ClerkReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.Clerk, ConstDefine.RptType.X1, null));

            ReportViewV view = View(Search(ConstDefine.RptCmdList.Clerk, ConstDefine.RptType.X1));

            // The first clerk is picked on opening, and the combo lists ten clerks.
            Assert.Equal("CLERK 1", view.cmbClerk.Text);
            Assert.Equal(10, view.cmbClerk.Items.Count);
            Assert.Equal("LINE 1", view.dgvList[0, 0].Value);
            // Clerk 1 has only the first sale: qty 2 and 500, shown as 5.00.
            Assert.Equal("2", view.dgvList[1, 0].Value);
            Assert.Equal("5.00", view.dgvList[2, 0].Value);
            view.cmbClerk.SelectedIndex = 1;
            // Clerk 2 adds the 14:00 sale and the sale on open check 7: 1+3 = 4, and 2.50+9.00 =
            // 11.50.
            Assert.Equal("4", view.dgvList[1, 0].Value);
            Assert.Equal("11.50", view.dgvList[2, 0].Value);
        }

        [Fact]
        public void PrintingTheViewWritesItsPages()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            PluReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.Plu, ConstDefine.RptType.X1, null));
            ReportViewV view = View(Search(ConstDefine.RptCmdList.Plu, ConstDefine.RptType.X1));
            // The first page goes to the user's Personal folder, named from the print title. It is
            // deleted first so File.Exists proves this print wrote it.
            string page = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), view.txtPrintTitle.Text + "_1.png");
            File.Delete(page);

            Click(view, "btnPrint_Click");

            Assert.True(File.Exists(page));
            File.Delete(page);
        }

        [Fact]
        public void ExportWritesTheViewedReportToACsvFile()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            GroupReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.Group, ConstDefine.RptType.X1, "2024-04-01 10:20:30"));
            ReportViewV view = View(Search(ConstDefine.RptCmdList.Group, ConstDefine.RptType.X1));
            // The export folder comes from PgmIoC for this store and REG1, with backslashes turned
            // into slashes. The name is the kind, the type and the upload time's digits.
            string csv = Path.Combine(PgmIoC.GetDefaultDirectoryPath(main.selectedEcr.StoreDesc, "REG1", "REPORT").Replace('\\', '/'),
                "GRP_X1_20240401_102030.csv");

            // Closes any message box the export shows, so the handler returns instead of blocking
            // the test.
            CloseMessageBoxes(() => Click(view, "btnExcel_Click"));

            string[] rows = File.ReadAllLines(csv);
            Assert.Equal(DescList.DESCRIPTION + "," + DescList.COUNT + "," + DescList.TOTAL, rows[0]);
            // 6 and 16.50 are the same sums of the sale lines as in the financial view.
            Assert.Equal("GROUP 1,6,16.50", rows[1]);
            // Deletes the folder two levels above the export folder, taking the whole tree the
            // export created.
            Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(csv))), true);
        }

        [Fact]
        public void AnImportedReportFileIsStoredAndViewed()
        {
            Store(null);
            EcrData<PluReportX1> lines = new EcrData<PluReportX1>();
            lines.AddUnit(new PluReportX1 { Description = "FILE PLU", PluCode = 12, Count = 300, Total = 450 });
            lines.AddUnit(new PluReportX1 { Description = "OTHER", PluCode = 13, Count = 100, Total = 99 });
            string file = Path.Combine(Path.GetTempPath(), "PLU_X1_20240102_030405.rep");
            // Writes both lines as the raw bytes of their units, as a report file holds them.
            File.WriteAllBytes(file, lines.ToArray(0, lines.UnitCount));
            ReportSearchV search = Import(file, "2024-01-02 03:04:05");
            ReportViewV view = View(search);

            Assert.Equal("2024-01-02 03:04:05", search.dgvList[3, 0].Value);
            // Count 300 shows as 3 and Total 450 as 4.50: both are shown divided by 100. PluCode
            // is shown as it stands.
            Assert.Equal(new object[] { "FILE PLU", "12", "3", "4.50" }, Enumerable.Range(0, 4).Select(c => view.dgvList[c, 0].Value));
            Assert.Equal("OTHER", view.dgvList[0, 1].Value);
        }

        [Fact]
        public void AnImportedClerkReportFileShowsTheRegistersClerksWithTheFilesLines()
        {
            Store(null);
            EcrData<Clerk> clerks = new EcrData<Clerk>();
            clerks.AddUnit(new Clerk { Description = "ANN" });
            clerks.AddUnit(new Clerk { Description = "BOB" });
            // The register's own clerk names, ANN and BOB, become the combo items, not any names
            // in the file.
            ClerkM.InsertData(clerks, storeId, regId);
            EcrData<ClerkReportX1> lines = new EcrData<ClerkReportX1>();
            lines.AddUnit(new ClerkReportX1 { ClerkNum = 1, Count = 2, Total = 500 });
            lines.AddUnit(new ClerkReportX1 { ClerkNum = 2, Count = 3, Total = 900 });
            lines.AddUnit(new ClerkReportX1 { ClerkNum = 2, Count = 1, Total = 250 });
            string file = Path.Combine(Path.GetTempPath(), "CLK_X1_20240102_030405.rep");
            File.WriteAllBytes(file, lines.ToArray(0, lines.UnitCount));
            ReportSearchV search = Import(file, "2024-01-02 03:04:05");
            ReportViewV view = View(search);

            Assert.Equal(new[] { "ANN", "BOB" }, view.cmbClerk.Items.Cast<string>());
            // ANN, clerk 1, gets the single line with ClerkNum 1: count 2, total 500 shown as
            // 5.00.
            Assert.Equal(new object[] { "2", "5.00" }, new[] { view.dgvList[1, 0].Value, view.dgvList[2, 0].Value });
            view.cmbClerk.SelectedIndex = 1;
            // BOB gets the two ClerkNum 2 lines in file order, with counts 3 and 1.
            Assert.Equal(new object[] { "3", "1" }, new[] { view.dgvList[1, 0].Value, view.dgvList[1, 1].Value });

            // a file of no whole number of lines: the message, and the view opens without clerks
            File.WriteAllBytes(file, new byte[37]);
            // The new time keeps this import apart from the earlier one of the same file.
            ReportInfo info = ReportViewC.SetReportInfo(Path.GetFileName(file), "2024-01-03 03:04:05");
            CloseMessageBoxes(() => Call(Controller(search), "LoadAndInsertReport", file, info));
            Assert.Empty(Open(new ReportViewV(main, info, search)).cmbClerk.Items);
        }

        [Fact]
        public void RemoveDeletesTheSelectedUploads()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            VoidReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.VoidTransaction, ConstDefine.RptType.X1, "2024-05-01 10:00:00"));
            VoidReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.VoidTransaction, ConstDefine.RptType.X1, "2024-05-02 10:00:00"));
            ReportSearchV search = Search(ConstDefine.RptCmdList.VoidTransaction, ConstDefine.RptType.X1);
            // Both uploads are listed, and row 0 holds the later one, as the asserts after removal
            // show.
            Assert.Equal(2, search.dgvList.RowCount);
            search.dgvList.ClearSelection();
            search.dgvList.Rows[0].Selected = true;

            // Message boxes raised by the removal are closed as they come up.
            CloseMessageBoxes(() =>
            {
                Call(Controller(search), "RemoveReport");
                // The list is refreshed after RemoveReport returns, so the loop pumps messages
                // every 100 ms, at most 100 times, about ten seconds, until one row is left.
                for (int wait = 0; wait < 100 && search.dgvList.RowCount != 1; wait++)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            });

            Assert.Equal("2024-05-01 10:00:00", search.dgvList[3, 0].Value);
            // The removed upload is gone from the database as well as from the list.
            Assert.Equal(0, VoidReportM.SelectReport(storeId, regId, Info(ConstDefine.RptCmdList.VoidTransaction, ConstDefine.RptType.X1, "2024-05-02 10:00:00")).Rows.Count);
        }

        [Fact]
        public void EachKindIsSearchedUnderTheTypesItIsPolledWith()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            DayReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.DayReport, ConstDefine.RptType.X2, "2024-06-01 10:00:00"));
            DayReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.DayReport, ConstDefine.RptType.Z2, "2024-06-02 10:00:00"));

            ReportSearchV search = Search(ConstDefine.RptCmdList.DayReport, ConstDefine.RptType.X2);

            // Day reports offer only X2 and Z2 in the type combo; picking the second type re-lists
            // under Z2.
            Assert.Equal(new object[] { "X2", "Z2" }, search.cmbRptType.Items.Cast<object>());
            Assert.Equal("2024-06-01 10:00:00", search.dgvList[3, 0].Value);
            search.cmbRptType.SelectedIndex = 1;
            Assert.Equal("2024-06-02 10:00:00", search.dgvList[3, 0].Value);
        }

        [Fact]
        public void AnUploadThatCannotBeStoredIsReportedWithItsError()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            ReportUpV view = Open(new ReportUpV(main));
            view.dgvList[ReportUpC.RPTCOL_CHKBOX, (int)ConstDefine.RptCmdList.Financial].Value = true;
            view.commResult = "";
            // Renaming the financial table makes storing the polled report fail with a SQLite
            // error.
            Execute("ALTER TABLE TB_REP_FINANCIAL RENAME TO TB_REP_FINANCIAL_AWAY");
            try
            {
                Call(Controller(view), "uploadWorker_DoWork", null, new DoWorkEventArgs(null));
            }
            finally
            {
                // The rename is undone even if DoWork throws, so later tests find the table.
                Execute("ALTER TABLE TB_REP_FINANCIAL_AWAY RENAME TO TB_REP_FINANCIAL");
            }

            Assert.StartsWith("REG1 ", view.commResult);
            // The result line still names the register, followed by the database's error text.
            Assert.Contains("no such table: TB_REP_FINANCIAL", view.commResult);
        }

        private static void Execute(string sql)
        {
            // Opens its own connection on the application's connection string and closes it when
            // the command ends.
            using (SQLiteConnection conn = new SQLiteConnection(Common.SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                    command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void TheJournalViewOpensWithItsPrintedLines()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            EjReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.ElectronicJournal, ConstDefine.RptType.X1, null));

            ReportViewV view = View(Search(ConstDefine.RptCmdList.ElectronicJournal, ConstDefine.RptType.X1));

            // One row per sale line, the void included.
            Assert.Equal(4, view.dgvList.RowCount);
            // Each row reads PLU, code, qty and amount, as sent; the void row starts with VOID.
            Assert.Equal("PLU 1 2 500", view.dgvList[0, 0].Value);
            Assert.Equal("VOID PLU 3 1 100", view.dgvList[0, 2].Value);
        }

        [Fact]
        public void TheDayViewOnScreenHidesItsFirstDayWhenNothingWasSold()
        {
            SalesRegister ecr = Register(Sales);
            Store(ecr);
            DayReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.DayReport, ConstDefine.RptType.X2, "2024-07-01 10:00:00"));
            ReportSearchV search = Search(ConstDefine.RptCmdList.DayReport, ConstDefine.RptType.X2);
            // on a window of its own, where the grid binds as on the main window's panel
            Form host = Open(new Form());
            ReportViewV view = new ReportViewV(main, Info(ConstDefine.RptCmdList.DayReport, ConstDefine.RptType.X2, "2024-07-01 10:00:00"), search);
            owned.Add(view);
            // A form must be non-top-level to be added as a child control, as the main window's
            // panel also requires.
            view.TopLevel = false;
            host.Controls.Add(view);

            view.Show();
            Application.DoEvents();

            // The first row has no sales and is hidden. Row 2 shows 7.50, the 500 + 250 of the two
            // sales with day=3.
            Assert.False(view.dgvList.Rows[0].Visible);
            Assert.True(view.dgvList.Rows[2].Visible);
            Assert.Equal("7.50", view.dgvList[2, 2].Value);
        }

        [Fact]
        public void ThePluViewPutsTheSymbolOnEveryTotalAndOnNoCount()
        {
            // Forty-five PLUs of qty 1 and 100 each, so the grid has many rows to check.
            SalesRegister ecr = Register(Enumerable.Range(1, 45).Select(plu => "plu=" + plu + " qty=1 amount=100").ToArray());
            Store(ecr);
            PluReportM.ReportUp(ecr.Link(), storeId, regId, Info(ConstDefine.RptCmdList.Plu, ConstDefine.RptType.X1, null));
            ReportViewV view = View(Search(ConstDefine.RptCmdList.Plu, ConstDefine.RptType.X1));

            view.txtSymbol.Text = "$";

            // The count column has no symbol, while the totals in the first row and in row 42 both
            // carry it.
            Assert.Equal("1", Shown(view.dgvList, 2, 0));
            Assert.Equal("$1.00", Shown(view.dgvList, 3, 0));
            Assert.Equal("$1.00", Shown(view.dgvList, 3, 42));
        }
    }
}
