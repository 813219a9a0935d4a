/*
 * The register link (issues 5 and 6): each job as the program runs it, against the register
 * stand-in (stubs/EcrStandIn) started as a process on a loopback address of its own. The network
 * search runs only inside two network namespaces that its test makes and deletes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Common.EcrData;
using Common.protocolLow;
using Main.Communication;
using Main.Communication.Network;
using Main.MainForm;
using Main.Setting;
using Xunit;
using static Tests.Views;
using Units = Common.EcrData.Program;

namespace Tests
{
    /// <summary>The main window whose controller and connection list the link jobs use.</summary>
    public class LinkFixture : MainWindowFixture
    {
        /// <summary>
        /// Each fixture passes its own name to MainWindowFixture, so one main window is shared by
        /// every test in this class.
        /// </summary>
        public LinkFixture() : base("link")
        {
        }
    }

    /// <summary>
    /// Tests in the "Database" collection are not run in parallel by xUnit, because they write the
    /// same database.
    /// </summary>
    [Collection("Database")]
    public class LinkTests : IClassFixture<LinkFixture>, IDisposable
    {
        private readonly MainFormV main;
        /// <summary>
        /// Registers and forms the test starts; Dispose closes them in reverse order, last opened
        /// first.
        /// </summary>
        private readonly List<IDisposable> owned = new List<IDisposable>();
        /// <summary>
        /// Set by Stored; StoredMacs reads the registers of this store, and the search test finds
        /// its tree node by this description.
        /// </summary>
        private int storeId;
        private string storeDesc;

        public LinkTests(LinkFixture fixture)
        {
            main = fixture.Main;
        }

        public void Dispose()
        {
            for (int i = owned.Count - 1; i >= 0; i--)
                owned[i].Dispose();
        }

        private RegisterStandIn Register(string ip, string options)
        {
            RegisterStandIn ecr = new RegisterStandIn(ip, "NR-300", options);
            owned.Add(ecr);
            return ecr;
        }

        /// <summary>A new store with one Ethernet register at the address, as Register setup stores it.</summary>
        private EcrInfo Stored(string ip)
        {
            // A random description makes the new store findable among the stores already in the
            // database, from which its id is read back.
            storeDesc = "LINK " + Path.GetRandomFileName();
            SetStoreM.InsertData(new EcrInfo { StoreDesc = storeDesc, Tel = "", Addr = "", Comment = "" });
            storeId = EcrInfo.GetAllStoreId().First(id => EcrInfo.GetStoreInfo(id).StoreDesc == storeDesc);
            SetRegisterM.InsertData(new EcrInfo
            {
                StoreId = storeId, RegDesc = "REG", Model = "NR-300", Keyboard = "35KEY", Printer = "2INCH,1ST",
                Version = "", CheckSum = "", CommType = "ETHERNET", CommPort = "", BaudRate = "",
                IPAddr = ip, MacAddr = RegisterStandIn.MacOf(ip), ProtoVer = "", SerialPortCount = "2 PORT"
            });
            // The register's id is looked up by its description "REG" within the new store; the
            // ids are then set on the returned info for callers that use StoreId and RegId.
            int regId = EcrInfo.GetRegIdwithDesc(storeId, "REG");
            EcrInfo ecr = EcrInfo.GetAllEcrInfo(storeId, regId);
            ecr.StoreId = storeId;
            ecr.RegId = regId;
            return ecr;
        }

        /// <summary>Runs a worker of the main window's controller as the connection tree's menu starts it; true on a communication error.</summary>
        private bool Work(string worker)
        {
            // Reset first, so a true value left by an earlier job can't be mistaken for a failure
            // of this one.
            main.Controller.commError = false;
            // The private worker is called directly on the test thread with a null sender, so it
            // has finished when Invoke returns.
            typeof(MainFormC).GetMethod(worker, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(main.Controller, new object[] { null, new DoWorkEventArgs(null) });
            return main.Controller.commError;
        }

        private bool Connected(string mac)
        {
            // Reads the connection list while holding a lock on that list.
            lock (main.connectEcr)
                return main.connectEcr.Any(ecr => ecr.MacAddr == mac);
        }

        private static void WaitFor(Func<bool> done)
        {
            Views.WaitFor(done, 200);
        }

        [Fact]
        public void CheckStatusSucceedsWithTheRegisterUpAndFailsWithItDown()
        {
            // Each test takes a new loopback address, so a register's session from another test
            // can't answer for it.
            string ip = RegisterStandIn.NextIp(13);
            main.Controller.ecr = Stored(ip);
            RegisterStandIn ecr = Register(ip, "");
            Assert.False(Work("checkStatusWorker_DoWork"));

            // After the register is closed, the test waits until the accept server has dropped its
            // session; only then must the status check fail.
            ecr.Dispose();
            WaitFor(() => AcceptServer.getObject().GetEcrInfoWithMAC(ecr.Mac) == null);
            Assert.True(Work("checkStatusWorker_DoWork"));

            // back on its address, the register is reached again: its old session went with it
            Register(ip, "");
            Assert.False(Work("checkStatusWorker_DoWork"));
        }

        [Fact]
        public void EcrInformationShowsWhatTheRegisterReports()
        {
            string ip = RegisterStandIn.NextIp(13);
            main.Controller.ecr = Stored(ip);
            Register(ip, "");

            Assert.False(Work("ECRInformationWorker_DoWork"));

            // The worker leaves what the register reported in the controller's private ecrInfo
            // field, read here by reflection.
            Units.EthernetCommInfo info = (Units.EthernetCommInfo)typeof(MainFormC)
                .GetField("ecrInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.Controller);
            // Model, version and checksum are the fixed values the register reports; address and
            // MAC must match the ones it was started with.
            Assert.Equal(new[] { "NR-300", "V1.00", "a/b/c", ip, RegisterStandIn.MacOf(ip) },
                new[] { info.Model, info.Version, info.CheckSum, info.IPAddr, info.MacAddr });
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            // The register is started with a password option, so the connection made with
            // AcceptServer.password is refused.
            RegisterStandIn ecr = Register(RegisterStandIn.NextIp(13), "--password 87654321");

            Exception refused = Assert.Throws<Exception>(() => new CommC(ecr.Ip, ecr.Mac, AcceptServer.password));

            Assert.Equal("Wrong Password", refused.Message);
            // A refused connection must leave no session behind for that MAC.
            Assert.Null(AcceptServer.getObject().GetEcrInfoWithMAC(ecr.Mac));
        }

        [Fact]
        public void ARegisterThatDialsTheAcceptServerIsServedOnItsSessionUntilItGoes()
        {
            string ip = RegisterStandIn.NextIp(13);
            EcrInfo stored = Stored(ip);
            // The stored address differs from the one the register uses, so the next check shows
            // that accepting its call writes the real address back.
            stored.IPAddr = "127.0.0.254";          // the register has been given a new address since
            SetRegisterM.UpdateData(stored);
            RegisterStandIn ecr = Register(ip, "--accept 127.0.0.1");
            WaitFor(() => AcceptServer.getObject().GetEcrInfoWithMAC(ecr.Mac) != null && Connected(ecr.Mac));
            Assert.Equal(ip, EcrInfo.GetAllEcrInfo(stored.StoreId, stored.RegId).IPAddr);
            // Counts the echo lines logged so far, so the next wait looks only for the one
            // sendEcho adds.
            int echoes = ecr.Lines("accept server 127.0.0.1: Request ECHO").Count;

            new CommC(ecr.Ip, ecr.Mac, AcceptServer.password).sendEcho();

            WaitFor(() => ecr.Lines("accept server 127.0.0.1: Request ECHO").Count == echoes + 1);
            // No "tcp " lines in the register's log: the echo went over the session the register
            // opened, not over a new direct connection.
            Assert.Empty(ecr.Lines("tcp "));

            ecr.Dispose();
            // Closing the register must clear both its accept server session and its entry in the
            // connection list.
            WaitFor(() => AcceptServer.getObject().GetEcrInfoWithMAC(ecr.Mac) == null && !Connected(ecr.Mac));
        }

        [Fact]
        public void AProgramSentDownReadsBackUpEqual()
        {
            RegisterStandIn ecr = Register(RegisterStandIn.NextIp(13), "");
            EcrData<Units.Plu> defaults = new EcrData<Units.Plu>();
            // The register's default PLU program file gives units of the right size and layout;
            // five of them are taken and altered.
            defaults.AddUnit(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "NR-300", "plu.pgm")));
            EcrData<Units.Plu> down = new EcrData<Units.Plu>();
            down.AddUnit(defaults.ToArray(0, 5));
            for (int i = 0; i < down.UnitCount; i++)
            {
                down.DataUnit[i].Description = "LINK " + i;
                // Distinct values per unit, so a reordered or lost unit shows in the comparison:
                // unit 0 gets price 5 and unit 4 gets 405.
                down.DataUnit[i].Price1 = (uint)(100 * i + 5);
            }
            // A plain TCP connection straight to the register, with no accept server; the finally
            // block closes it even when an assertion fails.
            TcpClient tcp = new TcpClient();
            tcp.Connect(ecr.Ip, 23057);
            TcpIpClient link = new TcpIpClient(tcp);
            try
            {
                CommC comm = new CommC(link);
                comm.pgmDown<Units.Plu>(down);
                EcrData<Units.Plu> up = comm.pgmUp<Units.Plu>(new EcrData<Units.Plu>());

                // The units are compared as raw bytes, so every field must come back exactly as it
                // was sent.
                Assert.Equal(down.ToArray(0, down.UnitCount), up.ToArray(0, up.UnitCount));
            }
            finally
            {
                link.Close();
            }
        }

        /// <summary>
        /// Linux flag values for setns, unshare and mount, used by InNetns; MS_PRIVATE is 1
        /// &lt;&lt; 18, or 262144.
        /// </summary>
        private const int CLONE_NEWNS = 0x00020000;
        private const int CLONE_NEWUTS = 0x04000000;
        private const int CLONE_NEWNET = 0x40000000;
        private const ulong MS_BIND = 4096;
        private const ulong MS_REC = 16384;
        private const ulong MS_PRIVATE = 1 << 18;

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int close(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern int setns(int fd, int nstype);

        [DllImport("libc", SetLastError = true)]
        private static extern int unshare(int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int mount(string source, string target, string fstype, ulong flags, IntPtr data);

        [DllImport("libc", SetLastError = true)]
        private static extern int sethostname(string name, IntPtr length);

        private static bool Ip(string arguments)
        {
            try
            {
                // Runs the iproute2 ip command. Standard error is read to its end before waiting,
                // so a full pipe can't hold the process up.
                ProcessStartInfo start = new ProcessStartInfo("ip", arguments);
                start.UseShellExecute = false;
                start.RedirectStandardError = true;
                Process ip = Process.Start(start);
                ip.StandardError.ReadToEnd();
                // False when the command runs longer than ten seconds or exits non-zero; the catch
                // below also gives false when ip can't be started.
                return ip.WaitForExit(10000) && ip.ExitCode == 0;
            }
            catch (Win32Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the action on a thread of its own in the network namespace, with the host name given
        /// resolving to the address given (own UTS and mount namespace, hosts file bound over
        /// /etc/hosts); the rest of the test process stays where it is. False when the thread can't
        /// enter them.
        /// </summary>
        private static bool InNetns(string netns, string host, string address, Action action)
        {
            string hosts = Path.Combine(Path.GetTempPath(), "hosts" + Path.GetRandomFileName());
            // The hosts file that is bound over /etc/hosts: localhost plus the given host name at
            // the given address.
            File.WriteAllText(hosts, "127.0.0.1 localhost\n" + address + " " + host + "\n");
            bool entered = false;
            Exception failed = null;
            Thread thread = new Thread(() =>
            {
                int fd = open("/var/run/netns/" + netns, 0);
                // The order matters, and the chain stops at the first failing step: first join the
                // network namespace, then take a private mount and UTS namespace. Mounts are made
                // private recursively, so binding the hosts file can't spread to the host. The
                // host name is set last.
                entered = fd >= 0 && setns(fd, CLONE_NEWNET) == 0
                    && unshare(CLONE_NEWNS | CLONE_NEWUTS) == 0
                    && mount(null, "/", null, MS_REC | MS_PRIVATE, IntPtr.Zero) == 0
                    && mount(hosts, "/etc/hosts", null, MS_BIND, IntPtr.Zero) == 0
                    && sethostname(host, (IntPtr)host.Length) == 0;
                // The namespace file descriptor is closed whether or not joining succeeded.
                if (fd >= 0)
                    close(fd);
                if (!entered)
                    return;
                try
                {
                    action();
                }
                catch (Exception err)
                {
                    // An exception from the action is kept and rethrown on the calling thread,
                    // where it fails the test.
                    failed = err;
                }
            });
            thread.Start();
            Assert.True(thread.Join(60000), "the search did not end");
            // The hosts file can be deleted here because the thread that bound it has ended.
            File.Delete(hosts);
            if (failed != null)
                throw new Exception("in the network namespace", failed);
            return entered;
        }

        private List<string> StoredMacs()
        {
            // MACADDR values of every register stored for the test's store, in table order.
            return SetRegisterM.SelectTable(storeId).Rows.Cast<DataRow>().Select(row => row["MACADDR"].ToString()).ToList();
        }

        [Fact]
        public void ASearchOffersAndAddsOnlyTheRegistersNotYetStored()
        {
            // the program's side 10.231.79.1, two registers on the other side of a veth pair
            string tag = "lk" + Process.GetCurrentProcess().Id;
            string pc = tag + "pc";
            string ecrs = tag + "ecr";
            try
            {
                Assert.True(Ip("netns add " + pc) && Ip("netns add " + ecrs)
                    && Ip("-n " + pc + " link add " + tag + "a type veth peer name " + tag + "b netns " + ecrs)
                    && Ip("-n " + pc + " addr add 10.231.79.1/24 brd + dev " + tag + "a")
                    && Ip("-n " + ecrs + " addr add 10.231.79.2/24 brd + dev " + tag + "b")
                    && Ip("-n " + ecrs + " addr add 10.231.79.3/24 brd + dev " + tag + "b")
                    && Ip("-n " + pc + " link set " + tag + "a up") && Ip("-n " + ecrs + " link set " + tag + "b up")
                    && Ip("-n " + pc + " link set lo up") && Ip("-n " + ecrs + " link set lo up"), "no network namespaces here");
                // The register at .2 is stored first, so of the two registers found, only .3 is
                // new.
                Stored("10.231.79.2");
                // The fourth argument starts these registers inside the register-side namespace.
                owned.Add(new RegisterStandIn("10.231.79.2", "NR-300", "", ecrs));
                owned.Add(new RegisterStandIn("10.231.79.3", "NR-300", "", ecrs));

                SetStoreV stores = new SetStoreV(main);
                owned.Add(stores);
                stores.Show();
                Application.DoEvents();
                // Selects the test's store in the store list by its position among GetAllStoreId,
                // which the register form then opens for.
                stores.lvStore.Items[Array.IndexOf(EcrInfo.GetAllStoreId(), storeId)].Selected = true;
                SetRegisterV registers = new SetRegisterV(main, stores);
                owned.Add(registers);
                object controller = typeof(SetRegisterV).GetField("Controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(registers);
                MethodInfo search = controller.GetType().GetMethod("searchWorker_DoWork", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo completed = controller.GetType().GetMethod("searchWorker_RunWorkerCompleted", BindingFlags.NonPublic | BindingFlags.Instance);
                Action searchAndAdd = () =>
                {
                    // The search runs inside the program-side namespace, where the host name
                    // resolves to 10.231.79.1.
                    Assert.True(InNetns(pc, tag + "host", "10.231.79.1", () => search.Invoke(controller, new object[] { null, new DoWorkEventArgs(null) })),
                        "can't enter the network namespace");
                    // The completion handler is called on this thread, and the form it shows is
                    // answered Yes, so the new registers are added.
                    Answer(form => form.DialogResult = DialogResult.Yes, () => completed.Invoke(controller, new object[] { null, new RunWorkerCompletedEventArgs(null, null, false) }));
                };

                searchAndAdd();
                List<EcrInfoWithEndPoint> found = (List<EcrInfoWithEndPoint>)controller.GetType()
                    .GetField("ecrinfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
                // The search reports both registers, including the one already stored.
                Assert.Equal(new[] { "10.231.79.2", "10.231.79.3" }, found.Select(ecr => ecr.Info.IPAddr).OrderBy(ip => ip));
                // Only one MAC is added, and the stored one is not repeated.
                Assert.Equal(new[] { RegisterStandIn.MacOf("10.231.79.2"), RegisterStandIn.MacOf("10.231.79.3") }, StoredMacs());
                TreeNode store = main.TreeConn.Nodes.Cast<TreeNode>().Single(node => node.Text == storeDesc);
                // The existing register keeps its description, and the added register appears
                // under its IP address.
                Assert.Equal(new[] { "REG", "10.231.79.3" }, store.Nodes.Cast<TreeNode>().Select(node => node.Text));

                // A second search must add nothing, as both registers are now stored.
                searchAndAdd();
                Assert.Equal(2, StoredMacs().Count);
            }
            finally
            {
                // Registers are closed before their namespace is deleted and removed from owned,
                // so Dispose doesn't close them again; the forms are left for Dispose.
                for (int i = owned.Count - 1; i >= 0; i--)
                {
                    if (owned[i] is RegisterStandIn)
                    {
                        owned[i].Dispose();
                        owned.RemoveAt(i);
                    }
                }
                Ip("netns del " + pc);
                Ip("netns del " + ecrs);
            }
        }
    }
}
