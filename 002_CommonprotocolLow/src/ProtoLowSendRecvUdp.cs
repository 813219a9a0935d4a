/*
 * Sends packets as datagrams to one end point from the send socket and reads replies from the
 * receive socket, one packet per datagram. RecvCmd fills the given packet object with the next
 * datagram that holds a whole packet and keeps its sender in RemoteEp. A quiet receive socket
 * gives TimeoutException after 3 s, which also ends a network search. The sockets belong to the
 * caller, which closes them.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Common.protocolLow
{
    public class ProtoLowSendRecvUdp : ProtoLowSendRecv<ProtoLowPacket>
    {
        private Socket sendSocket;
        private Socket recvSocket;
        private IPEndPoint remote;
        private int TimeOutCount = 3000;

        public EndPoint RemoteEp { get; private set; }

        public ProtoLowSendRecvUdp(Socket _send, Socket _recv, IPEndPoint _remote)
        {
            this.sendSocket = _send;
            this.recvSocket = _recv;
            this.remote = _remote;
        }

        public void Dispose()
        {
        }

        public ProtoLowPacket sendRecvCmd(ProtoLowPacket _packet)
        {
            this.sendCmd(_packet);
            return this.RecvCmd(_packet);
        }

        public void sendCmd(ProtoLowPacket _packet)
        {
            this.sendSocket.SendTo(_packet.ToArray(), this.remote);
        }

        public ProtoLowPacket RecvCmd(ProtoLowPacket _packet)
        {
            byte[] recvBytes = new byte[65536];
            this.recvSocket.ReceiveTimeout = this.TimeOutCount;
            while (true)
            {
                EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                int recvByteCount;
                try
                {
                    recvByteCount = this.recvSocket.ReceiveFrom(recvBytes, ref sender);
                }
                catch (SocketException err)
                {
                    if (err.SocketErrorCode == SocketError.TimedOut || err.SocketErrorCode == SocketError.WouldBlock)
                        throw new TimeoutException("ProtocolLow UDP Receive Time Out");
                    throw;
                }

                _packet.Clear();
                _packet.PacketType = PacketType.CMD;
                for (int cnt = 0; cnt < recvByteCount; cnt++)
                {
                    if (_packet.fillProtoCol(recvBytes[cnt]))
                    {
                        this.RemoteEp = sender;
                        return _packet;
                    }
                }
            }
        }
    }
}
