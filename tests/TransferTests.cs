/*
 * Tests the upload, download and import/export views, and the filling of empty tables, against
 * registers run as separate processes. StandIn starts each one from a copy of a model's default
 * program files, with its first PLU and clerk renamed after a tag, so that data can be traced to
 * the register it came from. The main window comes from TransferFixture and is shared by every
 * test in the class. Store writes a store and its registers into the database and selects the
 * first one in that window. A test then opens a view, ticks grid rows and runs the view's worker;
 * it compares the database, or what a register holds, with the files through Rows. Registers and
 * views go into owned, which Dispose disposes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.Define;
using Common.EcrData;
using Main.Communication;
using Main.MainForm;
using Main.Program;
using Main.Resources.Language;
using Main.Setting;
using Xunit;
using static Tests.Views;
using Units = Common.EcrData.Program;

namespace Tests
{
    /// <summary>The main window the transfer views are opened from.</summary>
    public class TransferFixture : MainWindowFixture
    {
        public TransferFixture() : base("transfer")
        {
        }
    }

    /// <summary>A register stand-in started from a copy of the model's default program files.</summary>
    public sealed class StandIn : RegisterStandIn
    {
        /// <summary>
        /// The folder of this register's copied files, read back by the tests to compare with what
        /// was transferred.
        /// </summary>
        public readonly string Files;

        /// <summary>
        /// Each register gets its own random temp folder.
        /// </summary>
        public StandIn(string model, string tag) : this(model, Path.Combine(Path.GetTempPath(), "standin" + Path.GetRandomFileName()), tag)
        {
        }

        /// <summary>
        /// Copy runs while the base constructor's arguments are built, so the files exist before
        /// the register starts; --resource names dir, and the copies lie in dir/model.
        /// </summary>
        private StandIn(string model, string dir, string tag) : base(NextIp(10), model, "--resource \"" + Copy(model, dir, tag) + "\"")
        {
            Files = Path.Combine(dir, model);
        }

        /// <summary>The model's default files in dir/model, with the register's own first PLU and clerk, to tell the registers apart.</summary>
        private static string Copy(string model, string dir, string tag)
        {
            string files = Path.Combine(dir, model);
            Directory.CreateDirectory(files);
            // Every file of the model's default folder is copied unchanged; the PLU and clerk
            // files are then rewritten.
            foreach (string file in Directory.GetFiles(Resource(model)))
                File.Copy(file, Path.Combine(files, Path.GetFileName(file)));
            EcrData<Units.Plu> plu = TransferTests.Read<Units.Plu>(Path.Combine(files, "plu.pgm"));
            // Only the first unit is renamed; ToArray then writes every unit back to the same
            // file.
            plu.DataUnit[0].Description = "PLU " + tag;
            File.WriteAllBytes(Path.Combine(files, "plu.pgm"), plu.ToArray(0, plu.UnitCount));
            EcrData<Units.Clerk> clerk = TransferTests.Read<Units.Clerk>(Path.Combine(files, "clerk.pgm"));
            clerk.DataUnit[0].Description = "CLERK " + tag;
            File.WriteAllBytes(Path.Combine(files, "clerk.pgm"), clerk.ToArray(0, clerk.UnitCount));
            return dir;
        }

        /// <summary>The register stops answering (the process is suspended).</summary>
        public void Hang()
        {
            // kill -STOP suspends the process: it keeps running but no longer answers.
            Process.Start("kill", "-STOP " + process.Id).WaitForExit();
        }
    }

    [Collection("Database")]
    public class TransferTests : IClassFixture<TransferFixture>, IDisposable
    {
        /// <summary>
        /// The one main window of the fixture; selectedEcr set by one test stays until the next
        /// Store replaces it.
        /// </summary>
        private readonly MainFormV main;
        private readonly List<IDisposable> owned = new List<IDisposable>();
        /// <summary>
        /// The store made by the last Store call; tests read the database through it.
        /// </summary>
        private int storeId;

        public TransferTests(TransferFixture fixture)
        {
            main = fixture.Main;
        }

        public void Dispose()
        {
            foreach (IDisposable item in owned)
                item.Dispose();
        }

        public static EcrData<T> Read<T>(string file) where T : EcrDataUnit, new()
        {
            EcrData<T> data = new EcrData<T>();
            // The whole file's bytes go to AddUnit, which fills the data's units from them.
            data.AddUnit(File.ReadAllBytes(file));
            return data;
        }

        private static List<string> Rows(EcrData<Units.Plu> plu)
        {
            // One string per unit with its code, description and first price, so lists compare on
            // these fields only.
            return plu.DataUnit.Select(p => p.PluCode + " " + p.Description + " " + p.Price1).ToList();
        }

        private static List<string> Rows(EcrData<Units.Clerk> clerk)
        {
            return clerk.DataUnit.Select(c => c.Code + " " + c.Description).ToList();
        }

        /// <summary>A new store with one register per (name, model, printer, stand-in), the first one selected in the main window.</summary>
        private int[] Store(params object[][] registers)
        {
            // A random description tells this store apart from stores that other tests left in the
            // shared database; its id is then found by that description.
            string desc = "TRANSFER " + Path.GetRandomFileName();
            SetStoreM.InsertData(new EcrInfo { StoreDesc = desc, Tel = "", Addr = "", Comment = "" });
            storeId = EcrInfo.GetAllStoreId().First(id => EcrInfo.GetStoreInfo(id).StoreDesc == desc);
            int[] regIds = new int[registers.Length];
            for (int i = 0; i < registers.Length; i++)
            {
                // Entry 3 is a StandIn or null; with null the register gets a fixed address and an
                // empty MAC.
                StandIn ecr = (StandIn)registers[i][3];
                SetRegisterM.InsertData(new EcrInfo
                {
                    StoreId = storeId, RegDesc = (string)registers[i][0], Model = (string)registers[i][1],
                    Keyboard = "35KEY", Printer = (string)registers[i][2], Version = "V1.00", CheckSum = "a/b/c",
                    CommType = "ETHERNET", CommPort = "", BaudRate = "", IPAddr = ecr == null ? "127.0.10.250" : ecr.Ip,
                    MacAddr = ecr == null ? "" : ecr.Mac, ProtoVer = "1", SerialPortCount = "2 PORT"
                });
                regIds[i] = EcrInfo.GetRegIdwithDesc(storeId, (string)registers[i][0]);
            }
            // The register is read back from the database, then its StoreId and RegId are set
            // explicitly.
            main.selectedEcr = EcrInfo.GetAllEcrInfo(storeId, regIds[0]);
            main.selectedEcr.StoreId = storeId;
            main.selectedEcr.RegId = regIds[0];
            return regIds;
        }

        private StandIn Register(string model, string tag)
        {
            StandIn ecr = new StandIn(model, tag);
            owned.Add(ecr);
            return ecr;
        }

        private T Open<T>(T view) where T : Form
        {
            // Kept in owned so that Dispose closes it; DoEvents lets the view's load handlers fill
            // its grids first.
            owned.Add(view);
            view.Show();
            Application.DoEvents();
            return view;
        }

        private static void Tick(DataGridView grid, params int[] rows)
        {
            // Column 0 is the tick column; rows are indexes of the command enums.
            foreach (int row in rows)
                grid[0, row].Value = true;
        }

        private static void TickAll(DataGridView grid)
        {
            for (int row = 0; row < grid.RowCount; row++)
                grid[0, row].Value = true;
        }

        private static EcrData<T> Hold<T>(StandIn ecr) where T : EcrDataUnit, new()
        {
            // Reads what the register now holds straight over CommC, outside the views, to check
            // what a download left there.
            return new CommC(ecr.Ip, ecr.Mac, AcceptServer.password).pgmUp(new EcrData<T>());
        }

        [Fact]
        public void UploadBringsEachTickedProgramOfEachTickedRegisterIntoTheDatabase()
        {
            StandIn ecr1 = Register("NR-300", "ONE");
            StandIn ecr2 = Register("NR-300", "TWO");
            int[] reg = Store(new object[] { "REG1", "NR-300", "2INCH,1ST", ecr1 }, new object[] { "REG2", "NR-300", "2INCH,1ST", ecr2 });
            PgmUpV view = Open(new PgmUpV(main));
            // PLU and clerk ticked in the program list; every register ticked in the option list.
            Tick(view.dgvList, (int)ConstDefine.PgmUpCmdList.PLU, (int)ConstDefine.PgmUpCmdList.CLERK);
            TickAll(view.dgvOption);

            Work(view, "uploadWorker_DoWork");

            // Each register adds its own result line, ending in "\r\n".
            Assert.Contains("REG1 " + DescList.SUCCESS + "\r\n", view.commResult);
            Assert.Contains("REG2 " + DescList.SUCCESS + "\r\n", view.commResult);
            StandIn[] ecrs = { ecr1, ecr2 };
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(Rows(Read<Units.Plu>(Path.Combine(ecrs[i].Files, "plu.pgm"))), Rows(PluM.GetAllData(storeId, reg[i])));
                Assert.Equal(Rows(Read<Units.Clerk>(Path.Combine(ecrs[i].Files, "clerk.pgm"))), Rows(ClerkM.GetAllData(storeId, reg[i])));
            }
            // The second register's rows carry its own tag, so its data did not come from the
            // first.
            Assert.Equal("PLU TWO", PluM.GetAllData(storeId, reg[1]).DataUnit[0].Description);
        }

        [Fact]
        public void DownloadSendsTheDatabaseProgramsToEachTickedRegister()
        {
            StandIn ecr1 = Register("NR-300", "ONE");
            StandIn ecr2 = Register("NR-300", "TWO");
            int[] reg = Store(new object[] { "REG1", "NR-300", "2INCH,1ST", ecr1 }, new object[] { "REG2", "NR-300", "2INCH,1ST", ecr2 });
            for (int i = 0; i < 2; i++)
            {
                // The database is filled from the model's default files, as an upload from a file
                // would do.
                PluM.PgmUpDown(new CommC(Resource("NR-300", "plu.pgm"), 1), storeId, reg[i], ConstDefine.CommDirection.UPLOAD);
                ClerkM.PgmUpDown(new CommC(Resource("NR-300", "clerk.pgm"), 1), storeId, reg[i], ConstDefine.CommDirection.UPLOAD);
                Units.Plu plu = PluM.GetOneData(storeId, reg[i], 0);
                // A different first PLU per register, so each register can be checked for its own
                // download.
                plu.Description = "DB PLU " + i;
                PluM.UpdateData(plu, storeId, reg[i], 0);
            }
            PgmDownV view = Open(new PgmDownV(main));
            Tick(view.dgvList, (int)ConstDefine.PgmDownCmdList.PLUS, (int)ConstDefine.PgmDownCmdList.CLERK);
            TickAll(view.dgvOption);

            Work(view, "downloadWorker_DoWork");

            Assert.Contains("REG1 " + DescList.SUCCESS + "\r\n", view.commResult);
            Assert.Contains("REG2 " + DescList.SUCCESS + "\r\n", view.commResult);
            StandIn[] ecrs = { ecr1, ecr2 };
            for (int i = 0; i < 2; i++)
            {
                EcrData<Units.Plu> held = Hold<Units.Plu>(ecrs[i]);
                Assert.Equal("DB PLU " + i, held.DataUnit[0].Description);
                Assert.Equal(Rows(PluM.GetAllData(storeId, reg[i])), Rows(held));
                Assert.Equal(Rows(ClerkM.GetAllData(storeId, reg[i])), Rows(Hold<Units.Clerk>(ecrs[i])));
            }
        }

        [Fact]
        public void ExportedProgramFilesImportBackIntoTheDatabase()
        {
            int[] reg = Store(new object[] { "REG1", "NR-300", "2INCH,1ST", null });
            PluM.PgmUpDown(new CommC(Resource("NR-300", "plu.pgm"), 1), storeId, reg[0], ConstDefine.CommDirection.UPLOAD);
            ClerkM.PgmUpDown(new CommC(Resource("NR-300", "clerk.pgm"), 1), storeId, reg[0], ConstDefine.CommDirection.UPLOAD);
            List<string> plus = Rows(PluM.GetAllData(storeId, reg[0]));
            List<string> clerks = Rows(ClerkM.GetAllData(storeId, reg[0]));
            PgmIoV view = Open(new PgmIoV(main));
            // A new random folder for the export, read back by the import below.
            view.txtPath.Text = Path.Combine(Path.GetTempPath(), "pgmio" + Path.GetRandomFileName());
            Tick(view.dgvList, (int)ConstDefine.PgmUpCmdList.PLU, (int)ConstDefine.PgmUpCmdList.CLERK);

            Work(view, "exportWorker_DoWork");
            Units.Plu plu = PluM.GetOneData(storeId, reg[0], 0);
            // Changing a PLU and deleting the clerks after the export shows that the import
            // restores both from the files.
            plu.Description = "CHANGED";
            PluM.UpdateData(plu, storeId, reg[0], 0);
            ClerkM.DeleteData(storeId, reg[0]);
            Work(view, "importWorker_DoWork");

            Assert.True(File.Exists(Path.Combine(view.txtPath.Text, "plu.pgm")));
            Assert.Equal(plus, Rows(PluM.GetAllData(storeId, reg[0])));
            Assert.Equal(clerks, Rows(ClerkM.GetAllData(storeId, reg[0])));
        }

        [Fact]
        public void ARegisterThatDoesNotAnswerGivesItsTimeOutLineWhileTheOtherCompletes()
        {
            StandIn ecr1 = Register("NR-300", "ONE");
            StandIn ecr2 = Register("NR-300", "TWO");
            int[] reg = Store(new object[] { "REG1", "NR-300", "2INCH,1ST", ecr1 }, new object[] { "REG2", "NR-300", "2INCH,1ST", ecr2 });
            // Suspended before the upload, so REG2 times out while REG1 still completes and its
            // clerks reach the database.
            ecr2.Hang();
            PgmUpV view = Open(new PgmUpV(main));
            Tick(view.dgvList, (int)ConstDefine.PgmUpCmdList.CLERK);
            TickAll(view.dgvOption);

            Work(view, "uploadWorker_DoWork");

            Assert.Contains("REG2 " + DescList.TIME_OUT + "\r\n", view.commResult);
            Assert.Contains("REG1 " + DescList.SUCCESS + "\r\n", view.commResult);
            Assert.Equal(Rows(Read<Units.Clerk>(Path.Combine(ecr1.Files, "clerk.pgm"))), Rows(ClerkM.GetAllData(storeId, reg[0])));
        }

        [Fact]
        public void AProgramFileIsReadWhileAnotherReaderHasItOpen()
        {
            int[] reg = Store(new object[] { "REG1", "NR-300", "2INCH,1ST", null });
            string file = Resource("NR-300", "tax.pgm");

            // Another reader holds the file open with FileShare.Read during the upload, which
            // still has to read it.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                TaxM.PgmUpDown(new CommC(file, 1), storeId, reg[0], ConstDefine.CommDirection.UPLOAD);
            }

            Assert.True(TaxC.IsThereData(storeId, reg[0]));
        }

        [Fact]
        public void AnEmptyKeyboardTableOfARegisterWithoutKeyboardChoiceIsFilledFromKeyboardPgm()
        {
            int[] reg = Store(new object[] { "REG1", Model("NR-300"), "2INCH,1ST", null });

            new PgmDownC(null, main.selectedEcr).CheckNoData(storeId, reg[0], ConstDefine.PgmDownCmdList.KEYBOARD_LAYOUT);

            Assert.True(KeyboardLayoutC.IsThereData(storeId, reg[0]));
        }

        [Fact]
        public void AnEmptyTableIsFilledFromTheDefaultFileOfTheTargetRegistersModel()
        {
            int[] reg = Store(new object[] { "REG1", Model("NR-300"), "2INCH,1ST", null }, new object[] { "REG2", Model("NR-500"), "2INCH,1ST", null });

            // The target is reg[1], not the selected register; its rows must match the second
            // model's default PLU file.
            new PgmDownC(null, main.selectedEcr).CheckNoData(storeId, reg[1], ConstDefine.PgmDownCmdList.PLUS);

            Assert.Equal(Rows(Read<Units.Plu>(Resource("NR-500", "plu.pgm"))), Rows(PluM.GetAllData(storeId, reg[1])));
        }

        [Fact]
        public void AnEmptyLogoTableOfAThreeInchPrinterIsFilledFromTheThreeInchFile()
        {
            int[] reg = Store(new object[] { "REG1", Model("NR-300"), "3INCH,1ST", null });

            new PgmDownC(null, main.selectedEcr).CheckNoData(storeId, reg[0], ConstDefine.PgmDownCmdList.LOGODESC);

            Assert.True(LogoDescC.IsThereData(storeId, reg[0]));
            // The three-inch logo data gives ten endorsement rows.
            Assert.Equal(10, LogoDescM.SelectTable(storeId, reg[0], Units.LogoDescription.LogoType.ENDORSEMENT).Rows.Count);
        }

        [Fact]
        public void TheDownloadRegisterListIsBuiltOnceWithItsPortColumnAfterTheImage()
        {
            Store(new object[] { "REG1", "NR-300", "2INCH,1ST", null });

            PgmDownV view = Open(new PgmDownV(main));

            // Four columns, with the image column second and the register's address in column 2 of
            // the first row.
            Assert.Equal(4, view.dgvOption.ColumnCount);
            Assert.IsType<DataGridViewImageColumn>(view.dgvOption.Columns[1]);
            Assert.IsType<DataGridViewTextBoxColumn>(view.dgvOption.Columns[2]);
            Assert.Equal("127.0.10.250", view.dgvOption[2, 0].Value);
        }
    }
}
