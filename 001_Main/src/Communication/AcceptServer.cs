/*
 * Accepts TCP connections from ECR devices on a fixed port, reads each device's Ethernet
 * communication info, and keeps a list of connected devices keyed by MAC address, raising events
 * when a device connects or disconnects. The single instance starts a background listener thread
 * that polls for pending connections. Each accepted client gets its own ConnectionHandler thread,
 * which uploads an EcrData<EthernetCommInfo> through CommC and passes the first entry back to
 * PutEcrInfoWithMAC. That method replaces any entry with the same MAC, subscribes to the client's
 * disconnect event and raises ConnectedEcr. HandlerDiscon closes and removes the matching entry
 * and raises DisConnectedEcr, while the IP-keyed socket and client dictionaries are filled and
 * read only by callers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common.protocolLow;
using Common.EcrData;
using Common.EcrData.Program;

namespace Main.Communication
{
    public class AcceptServer
    {
        public delegate void ConnectedEcrHandler(EcrInfoWithMAC info);
        public delegate void DisConnectedEcrHandler(EcrInfoWithMAC info);

        private const int port = 23056;

        public event ConnectedEcrHandler ConnectedEcr;

        public event DisConnectedEcrHandler DisConnectedEcr;


        public static byte[] password = Encoding.UTF8.GetBytes("12345678");


        private TcpListener clientListener;
        private Thread thr;

        /// <summary>
        /// Created when the class is first used, so the listener thread starts at that point;
        /// getObject always returns this same instance.
        /// </summary>
        private static AcceptServer _AcceptServer = new AcceptServer();

        /// <summary>
        /// Guards EthernetEcrList during MAC lookup, add-or-replace and removal.
        /// </summary>
        private object lockThis = new object();

        private List<EcrInfoWithMAC> EthernetEcrList = new List<EcrInfoWithMAC>();

        public Dictionary<IPAddress, Socket> SocketList = new Dictionary<IPAddress, Socket>();

        public Dictionary<IPAddress, TcpIpClient> ClientList = new Dictionary<IPAddress, TcpIpClient>();

        private AcceptServer()
        {
            thr = new Thread(ListenerThread);
            thr.Start();
        }

        public static AcceptServer getObject()
        {
            return _AcceptServer;
        }

        /// <summary>
        /// Closes the client of every listed device before stopping the listener thread.
        /// </summary>
        public void Abort()
        {
            EcrInfoWithMAC item = null;
            for (int i = 0; i < EthernetEcrList.Count; i++)
            {
                item = EthernetEcrList[i];
                item.Client.Close();
            }
            thr.Abort();
        }

        private void ListenerThread()
        {
            clientListener = new TcpListener(port);
            clientListener.Start();
            while (true)
            {
                // Polling Pending with 100 ms sleeps means AcceptTcpClient is only called when a
                // connection is already waiting, so it returns without blocking.
                if (!clientListener.Pending())
                {
                    Thread.Sleep(100);
                    continue;
                }
                TcpClient client = clientListener.AcceptTcpClient();
                TcpIpClient tcpClient = new TcpIpClient(client);
                ConnectionHandler connection = new ConnectionHandler(tcpClient);
                connection.ConnectEcr += new ConnectionHandler.ConnectEcrEventHandler(PutEcrInfoWithMAC);
                // A separate thread per connection lets the listener keep accepting while a
                // device's info is still being uploaded.
                Thread thr = new Thread(new ThreadStart(connection.clientHandler));
                thr.Start();
            }
        }

        public List<EcrInfoWithMAC> ConnectECR
        {
            get { return EthernetEcrList; }
        }

        public TcpIpClient GetClientWithIP(IPAddress ip)
        {
            TcpIpClient retvalue = null;
            ClientList.TryGetValue(ip, out retvalue);
            return retvalue;
        }

        public void PutClientWithIP(IPAddress ip, TcpIpClient client)
        {
            // Dictionary.Add throws ArgumentException if this IP is already registered.
            ClientList.Add(ip, client);
        }

        public Socket GetSocketWithIP(IPAddress ip)
        {
            Socket retvalue = null;
            SocketList.TryGetValue(ip, out retvalue);
            return retvalue;
        }

        public void PutSocketWithIP(IPAddress ip, Socket socket)
        {
            SocketList.Add(ip, socket);
        }

        public EcrInfoWithMAC GetEcrInfoWithMAC(string mac)
        {
            EcrInfoWithMAC retvalue = null;
            lock (lockThis)
            {
                for (int i = 0; i < EthernetEcrList.Count; i++)
                {
                    if (EthernetEcrList[i].Info.MacAddr == mac)
                    {
                        retvalue = EthernetEcrList[i];
                        break;
                    }
                }
            }
            return retvalue;
        }

        /// <summary>
        /// If a device with the same MAC is already listed, the old entry is removed and the new
        /// one appended. A reconnecting device therefore leaves one entry, not two.
        /// </summary>
        public void PutEcrInfoWithMAC(EcrInfoWithMAC info)
        {
            EcrInfoWithMAC item = GetEcrInfoWithMAC(info.Info.MacAddr);
            info.Client.DisconECR += new TcpIpClient.DisConnectEcrEventHandler(HandlerDiscon);
            lock (lockThis)
            {
                if (item != null)
                    EthernetEcrList.Remove(item);
                EthernetEcrList.Add(info);
            }
            if (ConnectedEcr != null)
                ConnectedEcr(info);
        }

        /// <summary>
        /// Matches by TcpIpClient reference; only the first match is closed and removed, and if
        /// none matches, no event is raised.
        /// </summary>
        private void HandlerDiscon(TcpIpClient client)
        {
            EcrInfoWithMAC item = null;
            for (int i = 0; i < EthernetEcrList.Count; i++)
            {
                if (EthernetEcrList[i].Client == client)
                {
                    item = EthernetEcrList[i];
                    item.Client.Close();

                    lock (lockThis)
                    {
                        EthernetEcrList.RemoveAt(i);
                    }
                    if (DisConnectedEcr != null)
                        DisConnectedEcr(item);
                    break;
                }
            }
        }
    }

    class ConnectionHandler
    {
        public delegate void ConnectEcrEventHandler(EcrInfoWithMAC info);
        public event ConnectEcrEventHandler ConnectEcr;

        private TcpIpClient Client;

        public ConnectionHandler(TcpIpClient client)
        {
            this.Client = client;
        }

        public void clientHandler()
        {
            // The device must send its info before it counts as connected. Only DataUnit[0] is
            // used, and any exception (including an empty DataUnit) closes the client without
            // raising ConnectEcr.
            EcrData<EthernetCommInfo> info = new EcrData<EthernetCommInfo>();
            try
            {
                CommC comm = new CommC(this.Client);
                comm.pgmUp<EthernetCommInfo>(info);

                EthernetCommInfo item = info.DataUnit[0];

                EcrInfoWithMAC tcpInfo = new EcrInfoWithMAC(item, this.Client);

                if (ConnectEcr != null)
                {
                    ConnectEcr(tcpInfo);
                }
            }
            catch (Exception)
            {
                Client.Close();
            }
        }
    }
}
