/*
 * Runs the program's main window inside the test process, each test on a fresh temporary folder,
 * and checks what starting, closing and the setup views do to the INI file, the database and the
 * trees. The constructor points InitIni.iniPath and the two SQLiteDatabase names at that folder
 * before anything else runs, and Dispose puts them back. Start launches one background thread per
 * test that keeps posting Answer to the window thread, then shows MainFormV and pumps messages
 * until a first view is up. Click then reaches private handlers by reflection. Those paths and the
 * UI culture are static, shared state, so the Database collection keeps these tests from running
 * alongside others that touch them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common;
using Main.Initialization;
using Main.MainForm;
using Main.Resources.Language;
using Main.Setting;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the main window, store and register setup, favourites and option settings, each
    /// from the program's start on an INI and a database of its own, driven through the handlers the
    /// user's clicks reach. Message boxes are answered and the tree's context menu is closed as they
    /// come up; their texts are kept. The program keeps its database beside itself
    /// (Application.StartupPath, which for the test host is the SDK's folder), so the database names
    /// climb to the root and down to the test folder: joined to any folder less than 30 levels deep,
    /// as the program joins them, they name the same file. (A first start makes the program's own
    /// folder at the root, as ProgramFiles is empty here, when it is missing, as the program does; the
    /// database file itself lands in the test folder.)
    /// </summary>
    [Collection("Database")]
    public class ShellTests : IDisposable
    {
        /// <summary>
        /// Thirty "../" steps: from a start folder three levels deep, the first three reach the
        /// filesystem root, where the other 27 stay, so what follows is read from the root.
        /// </summary>
        private static readonly string Root = string.Concat(Enumerable.Repeat("../", 30));
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, INI file
        /// and database.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "shell" + Path.GetRandomFileName());
        /// <summary>
        /// The three static values as they were before this test, restored by Dispose so later
        /// tests see the program's own settings.
        /// </summary>
        private readonly string dbName = SQLiteDatabase.DbName;
        private readonly string resetDbName = SQLiteDatabase.ResetDbName;
        private readonly string iniPath = InitIni.iniPath;
        /// <summary>
        /// Texts of answered message boxes and of closed context menus, in the order they were
        /// seen; tests compare the last one or the whole list.
        /// </summary>
        private readonly List<string> shown = new List<string>();
        /// <summary>
        /// Kept because the option settings test switches the UI culture of this thread.
        /// </summary>
        private readonly System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
        /// <summary>
        /// A bare control, used only for its window handle, so that BeginInvoke from the background
        /// thread lands on the thread that created it.
        /// </summary>
        private Control invoker;
        private Thread answering;
        /// <summary>
        /// Both flags are read and written from two threads, hence volatile.
        /// </summary>
        private volatile bool stop;
        /// <summary>
        /// Set by the background loop before it posts Answer and cleared by Answer on entry, so at
        /// most one call waits in the queue at a time.
        /// </summary>
        private volatile bool posted;
        private MainFormV main;

        public ShellTests()
        {
            // The paths are set before any Start, so the program's first read of the INI file and
            // the database already goes to this folder.
            Directory.CreateDirectory(dir);
            InitIni.iniPath = Path.Combine(dir, "config.ini");
            // TrimStart drops the leading '/' of the absolute temp path, so that Root plus the
            // path stays relative and gives no "//": "/tmp/shellX" becomes Root +
            // "tmp/shellX/Database".
            SQLiteDatabase.DbName = Root + dir.TrimStart('/') + "/Database";
            SQLiteDatabase.ResetDbName = Root + dir.TrimStart('/') + "/DatabaseInit";
        }

        public void Dispose()
        {
            // Stop first, so the loop ends and Join returns; invoker exists only when Start made
            // the thread, hence the shared check.
            stop = true;
            if (answering != null)
            {
                answering.Join();
                invoker.Dispose();
            }
            Thread.CurrentThread.CurrentUICulture = culture;
            // A snapshot, because disposing a form removes it from OpenForms while it is being
            // walked.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            SQLiteDatabase.DbName = dbName;
            SQLiteDatabase.ResetDbName = resetDbName;
            InitIni.iniPath = iniPath;
            // Deleted last, after the forms that may still use the database are gone.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// From the start on, each message box the program shows is answered Yes (or OK) and each
        /// context menu is closed, as the user would; their texts are kept in shown. It is posted to
        /// the window thread, because a context menu's loop runs no timers.
        /// </summary>
        private void Answer()
        {
            // Cleared first, so the loop posts the next pass 50 ms later, whether or not this pass
            // finds anything.
            posted = false;
            // A call still queued when Dispose sets stop does nothing.
            if (stop)
                return;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Only visible boxes that have no DialogResult yet are taken, so a box already
                // answered and closing is not recorded twice; setting DialogResult ends the box's
                // modal loop.
                if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None)
                {
                    shown.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = DialogResult.Yes;
                }
            }
            // Open context menus are not looked up in OpenForms but in the toolkit's internal
            // window table, and each entry is matched by type name.
            Type hwnd = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd");
            // Taken as a list first, because hiding a popup can change the table.
            foreach (object window in ((Hashtable)hwnd.GetField("windows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values.Cast<object>().ToList())
            {
                // FromHandle gives null for a handle with no managed control; the null check below
                // skips those.
                Control popup = Control.FromHandle((IntPtr)hwnd.GetField("handle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window));
                if (popup != null && popup.GetType().Name == "PopUpWindow" && popup.Visible)
                {
                    Menu menu = (Menu)popup.GetType().GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup);
                    // The item texts are joined with '|', so a menu reads e.g. "Check Status|ECR
                    // Information".
                    shown.Add(string.Join("|", menu.MenuItems.Cast<MenuItem>().Select(item => item.Text)));
                    // Hiding the popup closes the menu and ends its loop, as a click outside
                    // would.
                    popup.Hide();
                }
            }
        }

        /// <summary>
        /// Runs the message loop in 10 ms steps until done is true; after 20 seconds the assertion
        /// throws and fails the test with "timed out".
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                // Checked before DoEvents, and done is tested first, so a condition that already
                // holds returns without pumping.
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Starts the program as MainClass.Main does, until Shown has put up its first view.</summary>
        private void Start()
        {
            // A second Start in the same test, after Close, reuses the thread and control made by
            // the first.
            if (answering == null)
            {
                invoker = new Control();
                // Reading Handle creates the window now, on this thread; BeginInvoke needs a
                // handle, and the handle ties Answer to this thread.
                IntPtr handle = invoker.Handle;
                answering = new Thread(() =>
                {
                    while (!stop)
                    {
                        if (!posted)
                        {
                            posted = true;
                            invoker.BeginInvoke((MethodInvoker)Answer);
                        }
                        Thread.Sleep(50);
                    }
                });
                // A background thread does not keep the test process alive if a test fails before
                // Dispose.
                answering.IsBackground = true;
                answering.Start();
            }
            // The count before showing, so the wait below can tell a new message box from texts
            // recorded earlier.
            int boxes = shown.Count;
            main = new MainFormV();
            main.Show();
            // Since && binds tighter than ||, the wait ends on the Home view, on a new answered
            // box (such as the first start's welcome), or on a store view whose list already has
            // rows.
            Pump(() => main.form is HomeV || shown.Count > boxes || main.form is SetStoreV && ((SetStoreV)main.form).lvStore.Items.Count > 0);
        }

        /// <summary>Closes the program as the window's close button does.</summary>
        private void Close()
        {
            main.Close();
            // One pass of the loop lets the closing handlers write the INI file and make the
            // backup before the test checks them.
            Application.DoEvents();
        }

        /// <summary>Calls a handler of a view as its control's event does.</summary>
        private static void Click(object view, string handler, params object[] args)
        {
            // With no args the handler gets (null, EventArgs.Empty), like a button's Click; given
            // args go through unchanged, e.g. a Message and Keys for ProcessCmdKey. A wrong name
            // makes GetMethod return null and the call throw.
            view.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
            // Pumps once more so that boxes and view changes caused by the handler happen before
            // the assertions.
            Application.DoEvents();
        }

        private static int Store(string name)
        {
            SetStoreM.InsertData(new EcrInfo { StoreDesc = name, Tel = "", Addr = "", Comment = "" });
            // The new store's id is taken as the last one GetAllStoreId returns.
            return EcrInfo.GetAllStoreId().Last();
        }

        private static int Register(int store, string name)
        {
            SetRegisterM.InsertData(new EcrInfo
            {
                StoreId = store, RegDesc = name, Model = "NR-300", Keyboard = "35KEY", Printer = "2INCH,1ST",
                CommType = "ETHERNET", IPAddr = "127.0.0.2", SerialPortCount = "2 PORT"
            });
            // The id is found by store and description, so names must differ within one store.
            return EcrInfo.GetRegIdwithDesc(store, name);
        }

        /// <summary>
        /// A backup folder and the file the program makes there: a folder deeper than the database
        /// name climbs, so that name leads to a file of its own under it.
        /// </summary>
        private string BackupFolder(out string backupFile)
        {
            // dir/bk followed by 30 "/b" levels: from there the 30 steps of Root end at dir/bk
            // instead of the root, so the database name leads on to dir/bk/tmp/shellX/Database.db.
            string folder = Path.Combine(dir, "bk" + string.Concat(Enumerable.Repeat("/b", 30)));
            Directory.CreateDirectory(folder);
            // That target folder is made in advance, so the program's copy has a folder to land
            // in.
            Directory.CreateDirectory(Path.Combine(dir, "bk", dir.TrimStart('/')));
            backupFile = Path.Combine(dir, "bk", dir.TrimStart('/'), "Database.db");
            return folder;
        }

        private static string[] Nodes(TreeView tree)
        {
            // Flattens two levels only, each root node followed by its children; deeper nodes are
            // not listed.
            return tree.Nodes.Cast<TreeNode>().SelectMany(node => new[] { node }.Concat(node.Nodes.Cast<TreeNode>()))
                .Select(node => node.Text + (node.ImageIndex == 2 || node.ImageIndex == 3 ? "*" : "")).ToArray();
        }

        private static int Count(string table)
        {
            // Counts rows by reading the whole table; table is joined into the SQL as given.
            return SQLiteDatabase.getObject().GetDataTable("SELECT * FROM " + table).Rows.Count;
        }

        private List<T> Open<T>() where T : Form
        {
            // A snapshot list of the open forms of type T.
            return Application.OpenForms.OfType<T>().ToList();
        }

        [Fact]
        public void FirstStartCreatesDatabaseAndIniAndOpensStoreSetupWithOneWelcome()
        {
            // The first start, with no INI file and no database in the folder.
            Start();

            Assert.True(File.Exists(Path.Combine(dir, "Database.db")));
            Assert.True(File.Exists(Path.Combine(dir, "DatabaseInit.db")));
            Assert.Equal("ENGLISH", InitIni.GetIniValue("FORM", "LANGUAGE"));
            Assert.IsType<SetStoreV>(main.form);
            Assert.Equal(new[] { DescList.FAVORITES, "Home" }, Nodes(main.TreeFavor));
            // The welcome help window may come up after Shown; one more DoEvents after it appears
            // gives any second window the chance to open before they are counted.
            Pump(() => Open<HelpV>().Count > 0);
            Application.DoEvents();
            // The intro text is the only message shown during the whole start.
            Assert.Equal(new[] { DescList.MSG_INTRO }, shown);
            Assert.Single(Open<HelpV>());
        }

        [Fact]
        public void LaterStartRestoresRegisterWindowAndSidebarAndClosingSavesThemAndBacksUp()
        {
            Start();
            // The first start and close create the database and the INI file, so the values
            // written below go into files that exist.
            Close();
            int store = Store("Main St");
            int reg = Register(store, "Till 1");
            string backupFile;
            InitIni.SetIniValue("ECR_INFO", "STORE_ID", store.ToString());
            InitIni.SetIniValue("ECR_INFO", "REG_ID", reg.ToString());
            InitIni.SetIniValue("FORM", "POSITIONX", "150");
            InitIni.SetIniValue("FORM", "POSITIONY", "90");
            InitIni.SetIniValue("FORM", "SIDEBAR", "False");
            InitIni.SetIniValue("DATABASE", "BACKUP_PATH", BackupFolder(out backupFile));
            // Auto backup "1" makes closing copy the database into the backup folder; the byte
            // comparison at the end checks that copy.
            InitIni.SetIniValue("DATABASE", "AUTO_BACKUP_OPTION", "1");

            Start();

            Assert.IsType<HomeV>(main.form);
            Assert.Equal("Till 1", main.selectedEcr.RegDesc);
            Assert.Equal(new[] { "Main St*", "Till 1*" }, Nodes(main.TreeConn));
            Assert.Equal(new Point(150, 90), main.Location);
            Assert.True(main.spSub.Panel1Collapsed);

            // Set before Close, so closing writes 900 and 500 into the INI file.
            main.Size = new Size(900, 500);
            Close();

            Assert.Equal("900", InitIni.GetIniValue("FORM", "WIDTH"));
            Assert.Equal("500", InitIni.GetIniValue("FORM", "HEIGHT"));
            Assert.Equal("False", InitIni.GetIniValue("FORM", "SIDEBAR"));
            Assert.Equal(reg.ToString(), InitIni.GetIniValue("ECR_INFO", "REG_ID"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "Database.db")), File.ReadAllBytes(backupFile));
        }

        [Fact]
        public void AStartWithRegistersOnlyInALaterStoreIsNoFirstStart()
        {
            Start();
            Close();
            // Taken after the first close, so any rewrite of DatabaseInit.db on the next start
            // changes these bytes.
            byte[] snapshot = File.ReadAllBytes(Path.Combine(dir, "DatabaseInit.db"));
            // A store without registers comes first and the register is in the second store; the
            // next start must still count as a later one.
            Store("Empty");
            Register(Store("Second"), "Till 2");

            Start();

            Assert.IsType<HomeV>(main.form);
            Assert.Equal(snapshot, File.ReadAllBytes(Path.Combine(dir, "DatabaseInit.db")));
        }

        [Fact]
        public void StoresAreAddedEditedAndDeletedWithTheirRegistersAndAnEmptyNameIsRefused()
        {
            Start();
            SetStoreV view = (SetStoreV)main.form;

            // An empty name is refused: the box shows the store-name label's text and no row is
            // written.
            Click(view, "btnCreate_Click");
            Assert.Equal(view.lblStoreName.Text, shown.Last());
            Assert.Equal(0, Count("TB_STORE"));

            view.txtStoreName.Text = "Main St";
            view.txtTel.Text = "555";
            Click(view, "btnCreate_Click");
            Assert.Equal(new[] { "Main St" }, view.lvStore.Items.Cast<ListViewItem>().Select(item => item.Text));

            // Selecting the row loads the store into the fields, as the telephone text shows.
            view.lvStore.Items[0].Selected = true;
            Assert.Equal("555", view.txtTel.Text);
            view.txtStoreName.Text = "Main Street";
            Click(view, "btnSave_Click");
            Assert.Equal(DescList.MSG_SAVED, shown.Last());
            Assert.Equal("Main Street", EcrInfo.GetStoreInfo(EcrInfo.GetAllStoreId()[0]).StoreDesc);
            Assert.Equal(new[] { "Main Street" }, Nodes(main.TreeConn));

            // The register is added behind the view's back; removing the store must delete it too.
            Register(EcrInfo.GetAllStoreId()[0], "Till 1");
            view.lvStore.Items[0].Selected = true;
            Click(view, "btnRemove_Click");
            Assert.Equal(0, Count("TB_STORE"));
            Assert.Equal(0, Count("TB_ECR"));
            Assert.Empty(Nodes(main.TreeConn));
        }

        [Fact]
        public void RegistersAreAddedEditedDeletedAndSelectedAndAnInvalidIpIsRefused()
        {
            Start();
            Store("Main St");
            // The store was added after Start, so the store view is opened again to reload its
            // list.
            main.ShowChildForm(MainFormV.FormList.SetStore);
            SetStoreV stores = (SetStoreV)main.form;
            Pump(() => stores.lvStore.Items.Count == 1);
            stores.lvStore.Items[0].Selected = true;
            Click(stores, "btnSelect_Click");
            // Selecting a store puts the register view into the right panel, not into main.form;
            // it is ready once the model list fills in.
            SetRegisterV view = main.spSub.Panel2.Controls.OfType<SetRegisterV>().Single();
            Pump(() => view.cmbModel.Text != "");

            view.txtRegName.Text = "Till 1";
            // Made with the view's default communication type, which the table shows as SERIAL for
            // the first row.
            Click(view, "btnCreate_Click");
            view.txtRegName.Text = "Till 2";
            view.rdoEthernet.Checked = true;
            // The first part is above 255, so the address is refused and TB_ECR still holds one
            // row.
            view.txtIPAddress.Text = "300.1.1.1";
            Click(view, "btnCreate_Click");
            Assert.Equal(DescList.MSG_INVALID_IP_ADDRESS_FORMAT, shown.Last());
            Assert.Equal(1, Count("TB_ECR"));
            view.txtIPAddress.Text = "127.0.0.2";
            Click(view, "btnCreate_Click");
            DataTable registers = SetRegisterM.SelectTable();
            Assert.Equal(new[] { "SERIAL", "ETHERNET" }, registers.Rows.Cast<DataRow>().Select(row => row["COMM_TYPE"].ToString()));
            Assert.Equal("127.0.0.2", registers.Rows[1]["IPADDR"]);
            Assert.Equal(new[] { "2 PORT", "2 PORT" }, registers.Rows.Cast<DataRow>().Select(row => row["SERIAL_PORT_COUNT"].ToString()));

            view.lvReg.Items[0].Selected = true;
            view.txtRegName.Text = "Till One";
            Click(view, "btnSave_Click");
            Assert.Equal(DescList.MSG_SAVED, shown.Last());
            // Removes the second register, leaving only the renamed first.
            view.lvReg.Items[1].Selected = true;
            Click(view, "btnRemove_Click");
            Assert.Equal(new[] { "Till One" }, view.lvReg.Items.Cast<ListViewItem>().Select(item => item.Text));

            view.lvReg.Items[0].Selected = true;
            // Selecting a register makes it the current one and brings back the Home view.
            Click(view, "btnSelect_Click");
            Assert.Equal("Till One", main.selectedEcr.RegDesc);
            Assert.IsType<HomeV>(main.form);
            Assert.Equal(new[] { "Main St*", "Till One*" }, Nodes(main.TreeConn));
        }

        [Fact]
        public void FavouritesAreAddedOpenedRenamedAndDeleted()
        {
            Start();
            // The favourite button on the current view (the store setup of a first start) adds it
            // as a second entry under the root.
            Click(main.form, "btnFavor_Click");
            Assert.Equal(new[] { DescList.FAVORITES, "Home", "SetStore" }, Nodes(main.TreeFavor));

            main.ShowChildForm(MainFormV.FormList.Home);
            // The second child of the root, the favourite just added after "Home".
            TreeNode node = main.TreeFavor.Nodes[0].Nodes[1];
            Click(main, "FavorTree_NodeMouseDoubleClick", main.TreeFavor, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            Assert.IsType<SetStoreV>(main.form);

            // The rename goes through the label-edit handler; the tree is rebuilt and Home shown,
            // so the node is looked up again before it is opened.
            Click(main, "FavorTree_AfterLabelEdit", main.TreeFavor, new NodeLabelEditEventArgs(node, "Stores"));
            main.Controller.UpdateFavorTreeview();
            main.ShowChildForm(MainFormV.FormList.Home);
            node = main.TreeFavor.Nodes[0].Nodes[1];
            Assert.Equal("Stores", node.Text);
            main.Controller.OpenFavorite(new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            Assert.IsType<SetStoreV>(main.form);

            // Deleted by its new name, leaving the tree as on a first start.
            main.Controller.DeleteFavorite("Stores");
            Assert.Equal(new[] { DescList.FAVORITES, "Home" }, Nodes(main.TreeFavor));
        }

        [Fact]
        public void ConnectionTreeDoubleClickSelectsARegisterAndTheSidebarToggles()
        {
            Start();
            int store = Store("Main St");
            Register(store, "Till 1");
            int reg = Register(store, "Till 2");
            // The rows were added outside the UI, so the tree is rebuilt to show them.
            main.Controller.UpdateConnTreeview();
            TreeNode node = main.TreeConn.Nodes[0].Nodes[1];
            main.TreeConn.SelectedNode = node;

            Click(main, "ConnTree_NodeMouseDoubleClick", main.TreeConn, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));

            Assert.Equal(reg, main.selectedEcr.RegId);
            // Double-clicking the second register moves the '*' from the first register to it.
            Assert.Equal(new[] { "Main St*", "Till 1", "Till 2*" }, Nodes(main.TreeConn));

            // Two clicks: the first collapses the sidebar and clears the theme flag, the second
            // restores both.
            Click(main, "SideBar_Click");
            Assert.True(main.spSub.Panel1Collapsed);
            Assert.False(ThemeInfo.FormSidebar);
            Click(main, "SideBar_Click");
            Assert.False(main.spSub.Panel1Collapsed);
            Assert.True(ThemeInfo.FormSidebar);
        }

        [Fact]
        public void RightClickOnARegisterWhileAStoreIsSelectedOffersItsCommands()
        {
            Start();
            int store = Store("Main St");
            int reg = Register(store, "Till 1");
            main.Controller.UpdateConnTreeview();
            // With the store node selected, the right-click on its register still makes that
            // register the controller's current one.
            main.TreeConn.SelectedNode = main.TreeConn.Nodes[0];
            TreeNode node = main.TreeConn.Nodes[0].Nodes[0];
            Point at = new Point(node.Bounds.X + 2, node.Bounds.Y + 2);

            Click(main, "TreeConn_NodeMouseClick", main.TreeConn, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, at.X, at.Y));

            Assert.Equal(reg, EcrInfo.GetRegIdwithDesc(store, main.Controller.ecr.RegDesc));
            // The menu is recorded and closed by Answer; its item texts are its last entry.
            Assert.Equal("Check Status|ECR Information", shown.Last());
        }

        [Fact]
        public void OptionSettingsAreSavedAndApplied()
        {
            Start();
            string backupFile;
            main.ShowChildForm(MainFormV.FormList.OptSetting);
            OptSettingV view = (OptSettingV)main.form;

            // Ticking auto backup with an empty path shows a prompt and unticks the box.
            view.chkDBBackupOption.Checked = true;
            Assert.Equal(DescList.MSG_INPUT_DB_BACKUP_PATH, shown.Last());
            Assert.False(view.chkDBBackupOption.Checked);

            view.cmbLanguage.Text = "GERMAN";
            view.cmbViewStyle.Text = "SINGLE";
            view.txtWebsite.Text = "http://shop.example";
            view.txtDBPath.Text = BackupFolder(out backupFile);
            view.chkDBBackupOption.Checked = true;
            Click(view, "btnSave_Click");

            Assert.Equal(DescList.MSG_SAVED, shown.Last());
            Assert.Equal("GERMAN", InitIni.GetIniValue("FORM", "LANGUAGE"));
            Assert.Equal("SINGLE", InitIni.GetIniValue("FORM", "VIEWSTYLE"));
            Assert.Equal("http://shop.example", InitIni.GetIniValue("VERSION_INFO", "WEBSITE"));
            Assert.Equal(view.txtDBPath.Text, InitIni.GetIniValue("DATABASE", "BACKUP_PATH"));
            Assert.Equal("1", InitIni.GetIniValue("DATABASE", "AUTO_BACKUP_OPTION"));
            // Saving applies "GERMAN" at once as the "de" UI culture of this thread.
            Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            // A new grid styled after saving shows the "SINGLE" view style as single cell borders.
            DataGridView grid = new DataGridView();
            ThemeInfo.SetDataGridViewStyle(grid);
            Assert.Equal(DataGridViewCellBorderStyle.Single, grid.CellBorderStyle);
            Assert.Equal("GERMAN", ((OptSettingV)main.form).cmbLanguage.Text);
        }

        [Fact]
        public void TheDatabaseIsBackedUpRestoredAndReset()
        {
            Start();
            string backupFile;
            Store("Kept");
            main.ShowChildForm(MainFormV.FormList.OptSetting);
            OptSettingV view = (OptSettingV)main.form;
            view.txtDBPath.Text = BackupFolder(out backupFile);

            // The backup lands in the file BackupFolder names, and the box says SUCCESS.
            Click(view, "btnDBBackUp_Click");
            Assert.Equal(DescList.SUCCESS, shown.Last());
            Assert.True(File.Exists(backupFile));

            // Added after the backup, so restoring must drop it and leave only "Kept".
            Store("Dropped");
            Click(view, "btnDBRestore_Click");
            Assert.Equal(new[] { "Kept" }, Nodes(main.TreeConn));

            // Reset empties the store table and the connection tree.
            Click(view, "btnDBReset_Click");
            Assert.Equal(0, Count("TB_STORE"));
            Assert.Empty(Nodes(main.TreeConn));
        }

        [Fact]
        public void HelpVersionAndHomeTilesOpenTheirViews()
        {
            Start();
            main.ShowChildForm(MainFormV.FormList.Home);

            // F1 through ProcessCmdKey and the help menu each open a help window for Home, so two
            // are counted.
            Click(main.form, "ProcessCmdKey", new Message(), Keys.F1);
            Click(main, "SubHelp_Click");
            Click(main, "SubVersion_Click");
            Assert.Equal(2, Open<HelpV>().Count(help => help.Controls[0].Text == DescList.HOME));
            Assert.Single(Open<VersionInfoV>());

            // The view expected for each tile by its index; entries 2 and 6 expect Home to stay
            // the current view.
            MainFormV.FormList[] tiles = { MainFormV.FormList.SetStore, MainFormV.FormList.ProgramUp, MainFormV.FormList.Home,
                MainFormV.FormList.ProgramDown, MainFormV.FormList.PgmIo, MainFormV.FormList.ReportUp,
                MainFormV.FormList.Home, MainFormV.FormList.OptSetting };
            for (int tile = 0; tile < tiles.Length; tile++)
            {
                // Home is shown again before each tile, so each selection starts from the same
                // list.
                main.ShowChildForm(MainFormV.FormList.Home);
                HomeV home = (HomeV)main.form;
                ((ListView)home.Controls.Find("lvMenuItem", true)[0]).Items[tile].Selected = true;
                Assert.Equal(tiles[tile], main.CurrentView);
            }
            // The select-register message appears exactly twice over the whole test.
            Assert.Equal(new[] { DescList.MSG_SELECT_REGISTER, DescList.MSG_SELECT_REGISTER }, shown.Where(text => text == DescList.MSG_SELECT_REGISTER));
        }
    }
}
