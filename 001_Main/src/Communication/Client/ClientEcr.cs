/*
 * Opens an IPv4 TCP connection to a register at the given address and sends a connect command that
 * carries AcceptServer.password. It then reads the register's Ethernet settings through
 * CommC.pgmUp. The first settings entry and the open connection are wrapped in an EcrInfoWithMAC,
 * which is registered with the AcceptServer singleton and returned. On any failure the connection
 * is closed and the exception is thrown again.
 */
using Common;
using Common.EcrData;
using Common.EcrData.Program;
using Common.protocolLow;
using System;
using System.Net;
using System.Net.Sockets;

namespace Main.Communication.Client
{
    public class ClientEcr
    {
        const int serverPort = 23057;
        NetworkStream Stream;

        public EcrInfoWithMAC ConnectECR(string ip)
        {
            TcpIpClient tcpLow = null;
            Socket socket = null;

            try
            {
                AcceptServer server = AcceptServer.getObject();
                // IPAddress.Parse throws on malformed text, and that lands in the catch below.
                IPAddress ipAddress = IPAddress.Parse(ip);

                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint ipep = new IPEndPoint(ipAddress, serverPort);

                socket.Connect(ipep);

                tcpLow = new TcpIpClient(new TcpClient { Client = socket });

                ProtoLowSendRecvTcpIp_Server pc = new ProtoLowSendRecvTcpIp_Server(tcpLow);
                ProtoLowPacket reqPLow = new ProtoLowPacketSecure(PacketType.ENQ);
                reqPLow.Cmd = EcrDataCmd.ConnectEcrCmd;
                reqPLow.data = AcceptServer.password;

                // The reply replaces the request variable, but its contents are not inspected
                // before the upload continues.
                reqPLow = pc.sendRecvCmd(reqPLow);

                EcrData<EthernetCommInfo> config = new EcrData<EthernetCommInfo>();
                CommC c = new CommC(tcpLow);
                c.pgmUp(config);
                // This assumes the upload filled at least one entry; an empty DataUnit throws
                // here, and the catch closes the connection.
                EthernetCommInfo comm = config.DataUnit[0];

                EcrInfoWithMAC info = new EcrInfoWithMAC(comm, tcpLow);
                server.PutEcrInfoWithMAC(info);
                
                return (info);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                // The wrapper is closed once it exists; before that, only the raw socket needs
                // closing.
                if (tcpLow != null) tcpLow.Close();
                else if (socket != null) socket.Close();
                throw ex;
            }
        }
    }
}
