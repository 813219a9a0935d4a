/*
 * Runs each settings editor end to end against a separate register process started per test. A
 * test makes a store with one register on that process and fills the tables with an Up from the
 * model's .pgm files, or lets the view fill empty tables itself. It then opens the view, edits its
 * grids or buffers, and runs the controller's save and up/down workers on the test thread through
 * reflection. The checks read the database back through each editor's model class and sometimes
 * reopen the view. Most tests end with DownSpoilUp, so the last assertion passes only if the value
 * came back from the register. Every register process and opened view goes into owned, which the
 * shared Dispose disposes after each test.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Define;
using Common.EcrData.Program;
using Main.Communication;
using Main.Program;
using Main.Program.ImageLogo;
using Main.Resources.Language;
using Xunit;
using static Tests.Views;

namespace Tests
{
    /// <summary>The main window the program editors are opened from.</summary>
    public class SettingEditorFixture : MainWindowFixture
    {
        /// <summary>
        /// Passes "settings" as the prefix of the random temp names of the INI folder and database,
        /// which one fixture instance shares across all tests of the class.
        /// </summary>
        public SettingEditorFixture() : base("settings")
        {
        }
    }

    /// <summary>A register stand-in of the model that writes the logo images it takes in to Logo.</summary>
    public sealed class EditorsEcr : RegisterStandIn
    {
        /// <summary>
        /// The path handed to the register process with --logo; the logo test reads Logo +
        /// "-pre.bin" to see the bytes the register received.
        /// </summary>
        public readonly string Logo;

        /// <summary>
        /// A fresh random name in the temp folder, so register processes of different tests write
        /// their logos to different files.
        /// </summary>
        public EditorsEcr(string model) : this(model, Path.Combine(Path.GetTempPath(), "ecrlogo" + Path.GetRandomFileName()))
        {
        }

        /// <summary>
        /// NextIp(11) gives each register process of this class its own 127.0.11.x address; the
        /// base constructor starts it and fails the test if it does not report listening within 30
        /// seconds.
        /// </summary>
        private EditorsEcr(string model, string logo) : base(NextIp(11), model, "--logo \"" + logo + "\"")
        {
            Logo = logo;
        }
    }

    /// <summary>
    /// Each editor's job from the view the main window opens: the defaults of the model, an edit on
    /// the page, the save, the reopened page, Down to the register stand-in and Up back from it.
    /// The controllers' workers run as the buttons start them, without the wait box and message.
    /// </summary>
    [Collection("Database")]
    public class SettingEditorTests : EditorTests, IClassFixture<SettingEditorFixture>
    {
        public SettingEditorTests(SettingEditorFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Adding the process to owned makes the shared Dispose kill it after the test, also when
        /// an assertion failed first.
        /// </summary>
        private EditorsEcr Register(string model)
        {
            EditorsEcr ecr = new EditorsEcr(model);
            owned.Add(ecr);
            return ecr;
        }

        /// <summary>
        /// Returns the first row whose first cell holds exactly label; First throws when no row
        /// matches, so a missing label stops the test instead of editing another row.
        /// </summary>
        private static int Row(DataGridView grid, string label)
        {
            return Enumerable.Range(0, grid.RowCount).First(i => (string)grid[0, i].Value == label);
        }

        [Fact]
        public void AnOptionSetOnItsGroupPageIsSavedKeptAndGoesDownAndBackUp()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            // PgmUpDown with Up reads the model's options.pgm into this store and register, so the
            // page has rows before the edit.
            OptionsM.PgmUpDown(new CommC(Resource("NR-300", "options.pgm"), 1), store, reg, Up);
            OptionsV view = Open(new OptionsV(main));

            Select(view.dgvList, (int)ConstDefine.OptList.TRAIN_MODE);
            view.dgvOption[1, 1].Value = true;          // print the training mode title: slot 2
            view.dgvOption[1, Row(view.dgvOption, DescList.TRAIN_MODE_PASSWORD)].Value = "1234";
            ((OptionsC)Controller(view)).SaveTempBuf();
            // Runs the save worker on this thread once the page's values are in the controller's
            // buffer, so the checks below see the saved database.
            Work(view, "saveWorker_DoWork");

            // Slot 2 is the check box set above, stored as 1; the password text "1234" is stored
            // as the number 1234.
            Assert.Equal(1, OptionsM.GetAllData(store, reg).GetTrainModeOption(2));
            Assert.Equal(1234u, OptionsM.GetAllData(store, reg).TrainPassword);
            // A new view reads the database again, so this shows what a reopened page displays,
            // not what the first view still holds.
            OptionsV reopened = Open(new OptionsV(main));
            Select(reopened.dgvList, (int)ConstDefine.OptList.TRAIN_MODE);
            Assert.Equal((object)true, reopened.dgvOption[1, 1].Value);     // a check box shows only a bool value on Mono

            // OPT_TRAIN is set to 0 for the register between Down and Up, so the 1 checked
            // afterwards can only have come back from the register.
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_OPTIONS SET OPT_TRAIN=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(1, OptionsM.GetAllData(store, reg).GetTrainModeOption(2));
        }

        [Fact]
        public void TheReportBackupScheduleIsSavedWithTheOthersAndGoesDownAndBackUp()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            TimeAndDateM.PgmUpDown(new CommC(Resource("NR-300", "time.pgm"), 1), store, reg, Up);
            TimeAndDateV view = Open(new TimeAndDateV(main));

            Select(view.dgvList, (int)TimeAndDate.Type.RepBackup);
            // The start time is typed as text, stored as the integer 2330 and shown as the text
            // "2330" again on the reopened page.
            view.dgvOption[1, 0].Value = "2330";
            view.dgvOption[1, 3].Value = true;          // Monday
            Call(view, "SaveTempBuf");
            Work(view, "saveWorker_DoWork");

            Assert.Equal(2330, TimeAndDateM.GetAllData(store, reg).TimeScheduleRepBackup.StartTime);
            TimeAndDateV reopened = Open(new TimeAndDateV(main));
            Select(reopened.dgvList, (int)TimeAndDate.Type.RepBackup);
            Assert.Equal("2330", reopened.dgvOption[1, 0].Value);

            // STARTTIME is zeroed between Down and Up; 2330 afterwards shows the Up read the
            // schedule back from the register.
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_TIMEDATE SET STARTTIME=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(2330, TimeAndDateM.GetAllData(store, reg).TimeScheduleRepBackup.StartTime);
        }

        [Fact]
        public void APortSettingIsSavedAndGoesDownAndBackUp()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            PortM.PgmUpDown(new CommC(Resource("NR-300", "port.pgm"), 1), store, reg, Up);
            PortV view = Open(new PortV(main));

            // Row 1 of the list is the port whose data is checked below as DataUnit[1].
            Select(view.dgvList, 1);
            view.dgvOption[1, 0].Value = "19200";
            Call(view, "SaveTempBuf");
            Work(view, "saveWorker_DoWork");

            // The baud rate is kept as a code, 4 for the "19200" typed above, not as the rate
            // itself.
            Assert.Equal(4, PortM.GetAllData(store, reg).DataUnit[1].GetCommOption(CommunicationOption.OptionType.BaudRate));
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_PORT SET BAUDRATE=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(4, PortM.GetAllData(store, reg).DataUnit[1].GetCommOption(CommunicationOption.OptionType.BaudRate));
        }

        [Fact]
        public void MemoryAllocationShowsTheModelsDefaultAndUpReadsTheRegisters()
        {
            EditorsEcr ecr = Register("NR-300");
            // Model() names the model by a relative path to this folder's Resource copy. Nothing
            // fills the table first, so the view must fill it from info.pgm itself.
            Store(Model("NR-300"), "35KEY", ecr);
            MemoryAllocationV view = Open(new MemoryAllocationV(main));

            // The empty table is filled from info.pgm by the controller's own worker, which enables
            // the main window again when it has shown the table.
            WaitFor(() => main.Enabled && MemoryAllocationM.SelectTable(store, reg).Rows.Count == 1);
            // 100 PLU entries is the default the fill wrote.
            Assert.Equal(100u, MemoryAllocationM.GetData(store, reg).PLUNum);

            // PLUNUM is set to 1 before the Up, so the 100 afterwards comes from the register. The
            // row count staying 1 shows the Up replaced the row instead of adding one.
            Spoil("UPDATE TB_MEMALLOC SET PLUNUM=@v WHERE STORE_ID=@s AND REG_ID=@r", 1);
            view.CommDirection = Up;
            Work(view, "upDownWorker_DoWork");
            // Result reads the controller's commResult, which the worker ends with CRLF.
            Assert.Equal(DescList.MSG_UPLOADED + "\r\n", Result(view));
            Assert.Equal(100u, MemoryAllocationM.GetData(store, reg).PLUNum);
            Assert.Equal(1, MemoryAllocationM.SelectTable(store, reg).Rows.Count);
        }

        [Fact]
        public void AFunctionKeysDescriptionAndHaloAreSavedAndGoDownAndBackUp()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            FunctionKeyM.PgmUpDown(new CommC(Resource("NR-300", "function.pgm"), 1), store, reg, Up);
            FunctionKeyV view = Open(new FunctionKeyV(main));

            // The list row is looked up by the code 323 in its first column instead of by
            // position.
            int row = Enumerable.Range(0, view.dgvList.RowCount).First(i => Convert.ToInt32(view.dgvList[0, i].Value) == 323);
            Select(view.dgvList, row);
            // Row 0 of the option grid is the description and row 1 the price; the price text
            // "5000" is stored as 5000.
            view.dgvOption[1, 0].Value = "CHARGE 1";
            view.dgvOption[1, 1].Value = "5000";
            Call(view, "SaveTempBuf");
            Work(view, "saveWorker_DoWork");

            Assert.Equal("CHARGE 1", FunctionKeyM.GetDataWithCode(store, reg, 323).Description);
            Assert.Equal(5000u, FunctionKeyM.GetDataWithCode(store, reg, 323).Price);
            // The list's second column already shows the new description after the save, without
            // reopening.
            Assert.Equal("CHARGE 1", view.dgvList[1, row].Value);
            // The SQL has no CODE filter, so every function key of the register gets DESC X before
            // the Up; only the register's copy can restore "CHARGE 1".
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_FUNCKEY SET DESC=@v WHERE STORE_ID=@s AND REG_ID=@r", "X");
            Assert.Equal("CHARGE 1", FunctionKeyM.GetDataWithCode(store, reg, 323).Description);
        }

        [Fact]
        public void AKeysCodeCaptionAndColoursAreSavedKeptAndTheCodeGoesDownAndBackUp()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            FunctionKeyM.PgmUpDown(new CommC(Resource("NR-300", "function.pgm"), 1), store, reg, Up);
            KeyboardLayoutM.PgmUpDown(new CommC(Resource("NR-300", "keyboard.pgm"), 1), store, reg, Up);
            KeyboardLayoutV view = Open(new KeyboardLayoutV(main));
            KeyboardLayoutC controller = (KeyboardLayoutC)Controller(view);

            // the key in row 1, column 3 takes function key 390, as the key code list assigns it
            int index = KeyboardLayoutC.GetIndexKeyPosition(main.selectedEcr, 1, 3);
            // Makes sure the editor allows a key at row 1, column 3 before a code is put in its
            // buffer.
            Assert.True(controller.CheckAllowKeyAssign(1, 3));
            // index maps grid row 1, column 3 to the key's slot in the layout buffer;
            // GetOneData(..., index, 0) reads the saved code back from the same slot.
            controller.TempBuf.SetProgramKey(index, 390);
            // The DataGridView indexer takes the column first, so [3, 1] is row 1, column 3, the
            // same key as above.
            view.dgvKbdLayout[3, 1].Value = "COFFEE";
            view.dgvKbdLayout[3, 1].Style.ForeColor = Color.Red;
            // Caption and colour go from the grid into the controller before the worker saves; the
            // reopened view below shows both.
            controller.SaveTempFontStyle();
            Work(view, "saveWorker_DoWork");

            Assert.Equal(390, KeyboardLayoutM.GetOneData(store, reg, index, 0));
            KeyboardLayoutV reopened = Open(new KeyboardLayoutV(main));
            Assert.Equal("COFFEE", reopened.dgvKbdLayout[3, 1].Value);
            // Compared by ARGB value, which matches whether the colour read back is the named
            // Color.Red or one built from the same components.
            Assert.Equal(Color.Red.ToArgb(), reopened.dgvKbdLayout[3, 1].Style.ForeColor.ToArgb());

            // Only the code goes through the register: CODE is set to 1 for all keys of the
            // register, and 390 must come back at index.
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_KBDLAYOUT SET CODE=@v WHERE STORE_ID=@s AND REG_ID=@r", 1);
            Assert.Equal(390, KeyboardLayoutM.GetOneData(store, reg, index, 0));
        }

        [Fact]
        public void AMacrosStepsAndDescriptionAreSavedAndGoDownAndBackUp()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            FunctionKeyM.PgmUpDown(new CommC(Resource("NR-300", "function.pgm"), 1), store, reg, Up);
            KeyboardLayoutM.PgmUpDown(new CommC(Resource("NR-300", "keyboard.pgm"), 1), store, reg, Up);
            MacroM.PgmUpDown(new CommC(Resource("NR-300", "macro.pgm"), 1), store, reg, Up);
            MacroV view = Open(new MacroV(main));

            // Macro 0 gets the step codes 1 and 390 and its description straight in the view's
            // buffers, without going through the grid.
            view.TempBuf[0, 0] = 1;
            view.TempBuf[0, 1] = 390;
            view.TempDesc[0] = "MY MACRO";
            Work(view, "saveWorker_DoWork");

            Assert.Equal("MY MACRO", MacroM.GetData(store, reg, 0).Description);
            // The first three REL_CODE rows of macro 0 read 1, 390 and 0: the two steps in order,
            // then an unset step as 0.
            Assert.Equal(new[] { "1", "390", "0" }, Enumerable.Range(0, 3).Select(i => MacroM.SelectMacroKeyTable(store, reg, 0).Rows[i]["REL_CODE"].ToString()));
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_MACRO_KEY SET REL_CODE=@v WHERE STORE_ID=@s AND REG_ID=@r", 0);
            Assert.Equal(new[] { "1", "390", "0" }, Enumerable.Range(0, 3).Select(i => MacroM.SelectMacroKeyTable(store, reg, 0).Rows[i]["REL_CODE"].ToString()));
        }

        [Fact]
        public void AReceiptLineAndAFinancialReportLineAreSavedAndTheReportLogoGoesDownAndBackUp()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            LogoDescM.PgmUpDown(new CommC(Resource("NR-300", "logodesc.pgm"), 1), store, reg, Up);
            LogoDescFinancialM.PgmUpDown(new CommC(Resource("NR-300", "finlogo.pgm"), 1), store, reg, Up);
            LogoDescClerkM.PgmUpDown(new CommC(Resource("NR-300", "clklogo.pgm"), 1), store, reg, Up);
            LogoDescV view = Open(new LogoDescV(main));

            Select(view.dgvList, (int)LogoDescC.LogoList.PREAMBLE);
            // The edited cell is made current before its value is set and moved into the buffer,
            // as a click on it would. Each page is buffered before the next list entry is
            // selected.
            view.dgvOption.CurrentCell = view.dgvOption[1, 0];
            view.dgvOption[1, 0].Value = "MY SHOP";
            Call(view, "SaveTempBuf");
            Select(view.dgvList, (int)LogoDescC.LogoList.FINANCIAL_MESSAGE);
            view.dgvOption.CurrentCell = view.dgvOption[1, 2];
            view.dgvOption[1, 2].Value = "NET SALES";
            Call(view, "SaveTempBuf");
            Work(view, "saveWorker_DoWork");

            // One save worker wrote both lines: the preamble through LogoDescM and the financial
            // line as DataUnit[2] of LogoDescFinancialM.
            Assert.Equal("MY SHOP", LogoDescM.GetAllData(store, reg).GetLogoDesc(LogoDescription.LogoType.PREAMBLE, 0));
            Assert.Equal("NET SALES", LogoDescFinancialM.GetAllData(store, reg).DataUnit[2].Description);
            // The financial report logo's DESC becomes X for the register; the Up must bring "NET
            // SALES" back.
            DownSpoilUp(view, d => view.CommDirection = d, "UPDATE TB_FINREP_LOGO SET DESC=@v WHERE STORE_ID=@s AND REG_ID=@r", "X");
            Assert.Equal("NET SALES", LogoDescFinancialM.GetAllData(store, reg).DataUnit[2].Description);
        }

        [Fact]
        public void APictureMarkedAsPreambleIsWrittenIntoTheRegistersFlashAsItsOneBitLogo()
        {
            EditorsEcr ecr = Register("NR-300");
            Store("NR-300", "35KEY", ecr);
            string picture = Path.Combine(Path.GetTempPath(), "picture" + Path.GetRandomFileName() + ".png");
            // A 384 by 192 picture whose left 192 columns are black and right 192 white, saved as
            // PNG at a random temp path.
            using (Bitmap bmp = new Bitmap(384, 192))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 0, 0, 192, 192);     // the left half black
                bmp.Save(picture, ImageFormat.Png);
            }
            ImageLogoV view = Open(new ImageLogoV(main));
            ImageLogoC controller = (ImageLogoC)Controller(view);

            // as the Open button adds it
            ImageLogoM.InsertData(store, reg, "picture.png", "0 Bytes", picture, false, false, DescList.NONE, 50);
            // UpdateListView shows the row just put in the image table, so it can be selected as
            // item 0.
            controller.UpdateListView();
            view.lvImgList.Items[0].Selected = true;
            // Lets the selection events run before the preamble box is checked.
            Application.DoEvents();
            view.chkPreImg.Checked = true;
            controller.ImageSave();
            Work(view, "downWorker_DoWork");

            Assert.Equal(DescList.MSG_DOWNLOADED + "\r\n", controller.commResult);
            // Only the preamble box is checked, so PostLogoFile stays null.
            Assert.Null(controller.PostLogoFile);
            byte[] logo = File.ReadAllBytes(controller.PreLogoFile);
            // The register process wrote what it received to Logo + "-pre.bin"; equal bytes show
            // the file went down unchanged.
            Assert.Equal(logo, File.ReadAllBytes(ecr.Logo + "-pre.bin"));
            // One bit a pixel: 384 pixels make 48 bytes a row, times 192 rows gives 9216 bytes
            // with no padding.
            Assert.Equal(48 * 192, logo.Length);
            // Each row is 24 bytes of 0xFF for the 192 black pixels, then 24 zero bytes for the
            // white ones, so black is a set bit.
            Assert.All(Enumerable.Range(0, 192), y =>
                Assert.Equal(Enumerable.Repeat((byte)0xFF, 24).Concat(Enumerable.Repeat((byte)0, 24)), logo.Skip(y * 48).Take(48)));
        }

        [Fact]
        public void AClickOnTheRightHalfOfAMergedKeyTakesTheCodeOfThatKey()
        {
            EditorsEcr ecr = Register("ER-230EJ");
            Store("ER-230EJ", "DEFAULT", ecr);
            FunctionKeyM.PgmUpDown(new CommC(Resource("ER-230EJ", "function.pgm"), 1), store, reg, Up);
            KeyboardLayoutM.PgmUpDown(new CommC(Resource("ER-230EJ", "keyboard.pgm"), 1), store, reg, Up);
            MacroM.PgmUpDown(new CommC(Resource("ER-230EJ", "macro.pgm"), 1), store, reg, Up);
            MacroV view = Open(new MacroV(main));
            // Macro 0 is the one whose first step the click fills, read back below as TempBuf[0,
            // 0].
            view.macroIndex = 0;

            // columns 8 and 9 of row 3 are one key (KeyboardLayoutC.CreateKeyboard); its code is the last cell's
            typeof(MacroV).GetMethod("dgvMacro_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { view.dgvMacro, new DataGridViewCellEventArgs(8, 3) });

            // The click was on column 8, but the expected code is the one saved for column 9 of
            // row 3.
            int index = KeyboardLayoutC.GetIndexKeyPosition(main.selectedEcr, 3, 9);
            Assert.Equal(KeyboardLayoutM.GetOneData(store, reg, index, 0), view.TempBuf[0, 0]);
        }

        [Fact]
        public void FillingAnEmptyMacroTableKeepsTheFunctionKeysAlreadyEdited()
        {
            EditorsEcr ecr = Register("NR-300");
            Store(Model("NR-300"), "35KEY", ecr);
            FunctionKeyM.PgmUpDown(new CommC(Resource("NR-300", "function.pgm"), 1), store, reg, Up);
            // Only code 323 gets "MY KEY"; opening the macro view fills the empty macro and
            // keyboard tables, and the check below shows that fill kept this edit.
            Spoil("UPDATE TB_FUNCKEY SET DESC=@v WHERE STORE_ID=@s AND REG_ID=@r AND CODE=323", "MY KEY");

            Open(new MacroV(main));

            // The fill runs on the controller's worker. The test polls up to 600 times, 50 ms
            // apart (about 30 seconds), pumping events until macro rows and keyboard data exist.
            WaitFor(() => MacroM.SelectMacroTable(store, reg).Rows.Count > 0 && KeyboardLayoutC.IsThereData(store, reg));
            Assert.Equal("MY KEY", FunctionKeyM.GetDataWithCode(store, reg, 323).Description);
        }
    }
}
