using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Common;
using Common.Define;
using Main.Initialization;
using Main.MainForm;
using Main.Resources.Language;
using Main.Setting;
using Xunit;
using static Tests.Views;

namespace Tests
{
    /// <summary>
    /// The main window the views are opened from, with an INI and a database of its own, so that
    /// the main window finds its database and makes none in the program's own folder.
    /// </summary>
    public class MainWindowFixture : IDisposable
    {
        public readonly MainFormV Main;

        protected MainWindowFixture(string name)
        {
            string db = Path.Combine(Path.GetTempPath(), name + Path.GetRandomFileName());
            string dir = db + "dir";
            Directory.CreateDirectory(dir);
            InitIni.iniPath = Path.Combine(dir, "config.ini");
            InitIni.Initialization();
            SQLiteDatabase.DbName = db;
            InitDatabase.CreateDefaultTable();
            Main = new MainFormV();
        }

        public void Dispose()
        {
            Main.Dispose();
        }
    }

    /// <summary>A register stand-in process (stubs/EcrStandIn) on a loopback address, whose output lines are kept.</summary>
    public class RegisterStandIn : IDisposable
    {
        private static int last = 10;
        public readonly string Ip;
        public readonly string Mac;
        protected readonly Process process;
        private readonly List<string> lines = new List<string>();

        /// <summary>The next address of the loopback network 127.0.NET.x that no stand-in has yet.</summary>
        public static string NextIp(int net)
        {
            return "127.0." + net + "." + Interlocked.Increment(ref last);
        }

        public static string MacOf(string ip)
        {
            return "00:10:" + string.Join(":", ip.Split('.').Select(part => int.Parse(part).ToString("X2")));
        }

        /// <param name="netns">the network namespace it runs in, or null for the test's own</param>
        public RegisterStandIn(string ip, string model, string options, string netns = null)
        {
            Ip = ip;
            Mac = MacOf(ip);
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Source()), "../stubs/EcrStandIn/bin/Debug/net48/EcrStandIn.exe"));
            string command = "\"" + exe + "\" " + Ip + " " + model + " V1.00 " + Mac + " " + options;
            ProcessStartInfo start = netns == null
                ? new ProcessStartInfo("mono", command)
                : new ProcessStartInfo("ip", "netns exec " + netns + " mono " + command);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardInput = true;
            process = Process.Start(start);
            ManualResetEvent listening = new ManualResetEvent(false);
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    lock (lines)
                        lines.Add(line);
                    if (line.Contains("listening"))
                        listening.Set();
                }
            });
            reader.IsBackground = true;
            reader.Start();
            Assert.True(listening.WaitOne(30000), "stand-in on " + Ip + " did not start");
        }

        private static string Source([CallerFilePath] string path = "")
        {
            return path;
        }

        public List<string> Lines(string part)
        {
            lock (lines)
                return lines.Where(line => line.Contains(part)).ToList();
        }

        /// <summary>Also a stand-in that was made to stop answering: a stopped process is killed as well.</summary>
        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// What the editor tests share: the main window on the fixture's database, a store with one
    /// register on a stand-in, the views they open, and a Down and Up through the stand-in.
    /// </summary>
    public abstract class EditorTests : IDisposable
    {
        protected const ConstDefine.CommDirection Up = ConstDefine.CommDirection.UPLOAD;
        protected const ConstDefine.CommDirection Down = ConstDefine.CommDirection.DOWNLOAD;
        protected readonly MainFormV main;
        protected readonly List<IDisposable> owned = new List<IDisposable>();
        protected string storeDesc;
        protected int store;
        protected int reg;

        protected EditorTests(MainWindowFixture fixture)
        {
            main = fixture.Main;
        }

        public virtual void Dispose()
        {
            foreach (IDisposable item in owned)
                item.Dispose();
        }

        /// <summary>A new store with one register on the stand-in, selected in the main window.</summary>
        protected void Store(string model, string keyboard, RegisterStandIn ecr, string printer = "2INCH,1ST", string ports = "2 PORT")
        {
            storeDesc = "EDITORS " + Path.GetRandomFileName();
            SetStoreM.InsertData(new EcrInfo { StoreDesc = storeDesc, Tel = "", Addr = "", Comment = "" });
            store = EcrInfo.GetAllStoreId().First(id => EcrInfo.GetStoreInfo(id).StoreDesc == storeDesc);
            SetRegisterM.InsertData(new EcrInfo
            {
                StoreId = store, RegDesc = "REG", Model = model, Keyboard = keyboard, Printer = printer,
                Version = "V1.00", CheckSum = "a/b/c", CommType = "ETHERNET", CommPort = "", BaudRate = "",
                IPAddr = ecr.Ip, MacAddr = ecr.Mac, ProtoVer = "1", SerialPortCount = ports
            });
            reg = EcrInfo.GetRegIdwithDesc(store, "REG");
            main.selectedEcr = EcrInfo.GetAllEcrInfo(store, reg);
            main.selectedEcr.StoreId = store;
            main.selectedEcr.RegId = reg;
        }

        protected T Open<T>(T view) where T : Form
        {
            owned.Add(view);
            view.Show();
            Application.DoEvents();
            return view;
        }

        /// <summary>Changes the database behind the program's back, as another editor would.</summary>
        protected void Spoil(string sql, object value)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@v", value);
                    cmd.Parameters.AddWithValue("@s", store);
                    cmd.Parameters.AddWithValue("@r", reg);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Down to the register, the database spoiled, then Up: what comes back is what went down.</summary>
        protected void DownSpoilUp(Form view, Action<ConstDefine.CommDirection> direction, string spoil, object value)
        {
            direction(Down);
            Work(view, "upDownWorker_DoWork");
            Assert.Equal(DescList.MSG_DOWNLOADED + "\r\n", Result(view));
            Spoil(spoil, value);
            direction(Up);
            Work(view, "upDownWorker_DoWork");
            Assert.Equal(DescList.MSG_UPLOADED + "\r\n", Result(view));
        }
    }

    /// <summary>What the tests do to the program's views: their controllers, workers and message boxes.</summary>
    public static class Views
    {
        /// <summary>The default program files of the model (or one of them) in the test host's folder.</summary>
        public static string Resource(string model, string file = "")
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", model, file);
        }

        /// <summary>
        /// A model whose default files an empty table is filled from. The program reads them from
        /// Application.StartupPath/Resource/MODEL, the test host's folder in a test run, so the model
        /// names this folder's copy relative to that.
        /// </summary>
        public static string Model(string model)
        {
            int depth = Path.Combine(Application.StartupPath, "Resource").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Length;
            return string.Concat(Enumerable.Repeat("../", depth)) + Resource(model).TrimStart('/');
        }

        public static object Controller(Form view)
        {
            return view.GetType().GetField("Controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        /// <summary>Runs the controller's worker as its button starts it, on this thread.</summary>
        public static void Work(Form view, string worker)
        {
            object controller = Controller(view);
            controller.GetType().GetMethod(worker, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(controller, new object[] { null, new DoWorkEventArgs(null) });
        }

        public static string Result(Form view)
        {
            object controller = Controller(view);
            return (string)controller.GetType().GetProperty("commResult").GetValue(controller);
        }

        public static void Call(Form view, string method)
        {
            object controller = Controller(view);
            controller.GetType().GetMethod(method, Type.EmptyTypes).Invoke(controller, null);
        }

        public static void Select(DataGridView grid, int row)
        {
            grid.CurrentCell = grid[0, row];
            Application.DoEvents();
        }

        public static void WaitFor(Func<bool> done, int tries = 600)
        {
            for (int i = 0; i < tries && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        /// <summary>Runs what the action starts, closing each message box it shows (answering No).</summary>
        public static void CloseMessageBoxes(Action action)
        {
            Answer(form => form.Close(), action);
        }

        /// <summary>Runs what the action starts, answering each message box it shows.</summary>
        public static void Answer(Action<Form> answer, Action action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name.Contains("MessageBox"))
                        answer(form);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
