/*
 * Finds devices on the local IPv4 subnet over UDP and returns what each one reported, together
 * with the endpoint its reply came from. SearchECR builds a broadcast address from the host's own
 * IPv4 address. It sends one EthernetInfo request there on the send port and listens on the
 * receive port. Replies are collected until the receive call throws TimeoutException, which ends
 * the search normally. Any other exception propagates after both sockets are closed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using Common.protocolLow;
using Common.EcrData;
using Common.Library;
using Common.EcrData.Program;

namespace Main.Communication.Network
{
    /// <summary>
    /// Pairs the decoded info from one answering device with the remote endpoint its reply arrived
    /// from.
    /// </summary>
    public class EcrInfoWithEndPoint
    {
        public EthernetCommInfo Info;
        public EndPoint EndPoint;
    }

    public class EcrSearch
    {

        const int SendPort = 23058;
        const int RecvPort = 23059;

        /// <summary>
        /// Walks the host's DNS entry and keeps overwriting the result, so it returns the last IPv4
        /// address listed, or an empty string when there is none.
        /// </summary>
        private string CLIENTIP
        {
            get
            {
                IPHostEntry tempEntry = Dns.GetHostEntry(Dns.GetHostName());

                string sIP = string.Empty;

                for(int i = 0 ; i < tempEntry.AddressList.Length ; i ++)
                {
                    if(tempEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        sIP = tempEntry.AddressList[i].ToString();
                    }
                }

                return sIP;
            }
        }

        private IPAddress get_broadcast()
        {
            try
            {
                string sIP = CLIENTIP;
                sIP = sIP.Substring(0, sIP.LastIndexOf(".")+1);
                sIP += "255";
                return System.Net.IPAddress.Parse(sIP);
            }
            catch (Exception err)
            {
                return System.Net.IPAddress.Parse("127.0.0.1");
            }
        }

        public List<EcrInfoWithEndPoint> SearchECR()
        {
            List<EcrInfoWithEndPoint> tmpDataBuf = new List<EcrInfoWithEndPoint>();

            Socket r_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            Socket s_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            s_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);

            IPAddress broadcast = get_broadcast();

            IPEndPoint s_ipep = new IPEndPoint(broadcast, SendPort);

            try
            {
                // The receive socket is bound before the request goes out, so replies that arrive
                // right after the broadcast have a listener.
                r_socket.Bind(new IPEndPoint(IPAddress.Any, RecvPort));

                ProtoLowSendRecvUdp pslud = new ProtoLowSendRecvUdp(s_socket, r_socket, s_ipep);
                ProtoLowPacket lowPacket = new ProtoLowPacketSecure(PacketType.EthernetInfo);
                lowPacket.Cmd = EcrDataCmd.ECR_PGM_ETHERNET;
                pslud.sendCmd(lowPacket);

                // Only an exception from RecvCmd leaves this loop; a TimeoutException is the
                // expected exit. Replies whose packet type is not EthernetInfo are skipped and the
                // wait continues.
                while(true)
                {
                    lowPacket = (ProtoLowPacketSecure)pslud.RecvCmd(lowPacket);

                    if(lowPacket.PacketType == PacketType.EthernetInfo)
                    {
                        EthernetCommInfo temp = Lib_Convert.fromBytes<EthernetCommInfo>(lowPacket.data);
                        EcrInfoWithEndPoint data = new EcrInfoWithEndPoint();
                        data.Info = temp;
                        // RemoteEp is read right after the receive, so it is the sender of the
                        // packet just decoded.
                        data.EndPoint = pslud.RemoteEp;
                        tmpDataBuf.Add(data);
                    }
                }
            }
            catch(TimeoutException)
            {
                
            }
            finally
            {
                r_socket.Close();
                s_socket.Close();
            }

            return tmpDataBuf;
        }
    }
}
