/*
 * Register stand-in (stubs/EcrStandIn, not part of the program): a console program that plays one
 * cash register for the manager program, since no register exists here. It is built from the
 * program's own packet and unit classes (Common.protocolLow, Common.EcrData), so both sides frame
 * and lay out data alike. It listens on TCP 23057 at the address given (two stand-ins on two
 * addresses are two registers), can dial the program's accept server on TCP 23056, and answers the
 * UDP network search on 23058 by sending its EthernetCommInfo to the sender's address at port 23059.
 *
 *   mono EcrStandIn.exe ADDRESS MODEL VERSION MAC [--password 12345678] [--keyboard K] [--printer P]
 *                       [--accept HOST[:PORT]] [--sales FILE] [--sale "plu=1 qty=2" ...]
 *                       [--resource DIR] [--logo PATH]
 *
 * The register's EthernetCommInfo reports ADDRESS as its IP and "a/b/c" as its checksum. Its program
 * memory starts from DIR/MODEL/*.pgm (DIR defaults to the 001_Main/Resource folder of this source
 * tree). Its report totals come from the sales given (Sales.cs says how to write one). Image logos
 * are written to PATH-pre.bin / PATH-post.bin when a logo write ends, on the input line "logo" and
 * on exit ("quit" or Ctrl+C).
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common.EcrData;
using Common.EcrData.Program;
using Common.protocolLow;

namespace EcrStandIn
{
    public static class Program
    {
        private const int EcrPort = 23057;
        private const int AcceptServerPort = 23056;
        private const int SearchPort = 23058;
        private const int SearchReplyPort = 23059;

        private static readonly object logLock = new object();

        public static void Log(string text)
        {
            lock (logLock)
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
        }

        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: EcrStandIn ADDRESS MODEL VERSION MAC [--password P] [--keyboard K] [--printer P]"
                    + " [--accept HOST[:PORT]] [--sales FILE] [--sale SALE]... [--resource DIR] [--logo PATH]");
                return 2;
            }
            IPAddress address = IPAddress.Parse(args[0]);
            string password = Option(args, "--password", "12345678");
            string accept = Option(args, "--accept", null);

            EthernetCommInfo info = new EthernetCommInfo();
            info.IPAddr = args[0];
            info.Model = args[1];
            info.Version = args[2];
            info.MacAddr = args[3];
            info.KeyBoard = Option(args, "--keyboard", args[1] == "NR-500" ? "48KEY" : args[1].StartsWith("ER-") ? "DEFAULT" : "35KEY");
            info.Printer = Option(args, "--printer", "2INCH,1ST");
            info.CheckSum = "a/b/c";
            info.ProtocolVersion = "1";

            string resource = Path.Combine(Option(args, "--resource", SourceResourceDir()), args[1]);
            Register ecr = new Register(info, Encoding.UTF8.GetBytes(password), resource,
                Option(args, "--logo", Path.Combine(Directory.GetCurrentDirectory(), "ecr-" + args[0] + "-logo")));
            string sales = Option(args, "--sales", null);
            if (sales != null)
                ecr.Sales.Load(sales);
            for (int at = Array.IndexOf(args, "--sale"); at >= 4 && at + 1 < args.Length; at = Array.IndexOf(args, "--sale", at + 2))
                ecr.Sales.Add(args[at + 1]);

            Console.CancelKeyPress += (sender, e) => ecr.SaveLogos();

            TcpListener listener = new TcpListener(address, EcrPort);
            listener.Start();
            Log(info.Model + " " + info.Version + " " + info.MacAddr + " listening on " + address + ":" + EcrPort);
            Background(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Background(new Session(ecr, client, "tcp " + client.Client.RemoteEndPoint).Run);
                }
            });
            Background(() => AnswerSearch(ecr));
            if (accept != null)
                Background(() => DialAcceptServer(ecr, accept));

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim() == "logo")
                    ecr.SaveLogos();
            }
            if (line == null)
                Thread.Sleep(Timeout.Infinite);
            ecr.SaveLogos();
            return 0;
        }

        private static string Option(string[] args, string name, string otherwise)
        {
            int at = Array.IndexOf(args, name);
            return at >= 4 && at + 1 < args.Length ? args[at + 1] : otherwise;
        }

        private static void Background(ThreadStart work)
        {
            Thread thread = new Thread(work);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>The 001_Main/Resource folder of the source tree this program was built in.</summary>
        private static string SourceResourceDir()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string resource = Path.Combine(dir.FullName, "001_Main", "Resource");
                if (Directory.Exists(resource))
                    return resource;
            }
            return "Resource";
        }

        /// <summary>Keeps a connection to the program's accept server, dialling again when it ends.</summary>
        private static void DialAcceptServer(Register ecr, string server)
        {
            string[] hostPort = server.Split(':');
            int port = hostPort.Length > 1 ? int.Parse(hostPort[1]) : AcceptServerPort;
            while (true)
            {
                TcpClient client = new TcpClient(AddressFamily.InterNetwork);
                try
                {
                    client.Client.Bind(new IPEndPoint(IPAddress.Parse(ecr.Info.IPAddr), 0));
                    client.Connect(hostPort[0], port);
                }
                catch (SocketException err)
                {
                    Log("accept server " + server + ": " + err.Message);
                    client.Close();
                    Thread.Sleep(2000);
                    continue;
                }
                new Session(ecr, client, "accept server " + server).Run();
                Thread.Sleep(2000);
            }
        }

        /// <summary>Answers each network search with this register's EthernetCommInfo.</summary>
        private static void AnswerSearch(Register ecr)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Bind(new IPEndPoint(IPAddress.Any, SearchPort));
            byte[] buff = new byte[65536];
            while (true)
            {
                EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                int count = socket.ReceiveFrom(buff, ref sender);
                ProtoLowPacket request = new ProtoLowPacketSecure(PacketType.CMD);
                bool whole = false;
                for (int i = 0; i < count && !whole; i++)
                    whole = request.fillProtoCol(buff[i]);
                if (!whole || request.PacketType != PacketType.EthernetInfo || request.Cmd != EcrDataCmd.ECR_PGM_ETHERNET)
                    continue;

                ProtoLowPacket reply = new ProtoLowPacketSecure(PacketType.EthernetInfo);
                reply.Cmd = EcrDataCmd.ECR_PGM_ETHERNET;
                reply.data = ecr.ReadTable(EcrDataCmd.ECR_PGM_ETHERNET);
                IPEndPoint to = new IPEndPoint(((IPEndPoint)sender).Address, SearchReplyPort);
                socket.SendTo(reply.ToArray(), to);
                Log("search from " + sender + ": answered to " + to);
            }
        }
    }
}
