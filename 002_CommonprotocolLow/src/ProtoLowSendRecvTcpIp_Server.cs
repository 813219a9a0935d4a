/*
 * Sends packets over a TcpIpClient and builds each reply byte by byte from the client's receive
 * queue into the same packet object. It keeps no state of its own, so several of these may work
 * over one client in turn, and Dispose leaves the shared client open: only its owner closes it.
 * Like the serial link, it waits 15 s for the next byte of a reply before throwing
 * TimeoutException.
 */
namespace Common.protocolLow
{
    public class ProtoLowSendRecvTcpIp_Server : ProtoLowSendRecv<ProtoLowPacket>
    {
        private TcpIpClient client;
        private int TimeOutCount = 15000;

        public ProtoLowSendRecvTcpIp_Server(TcpIpClient _client)
        {
            this.client = _client;
        }

        public void Dispose()
        {
        }

        public ProtoLowPacket sendRecvCmd(ProtoLowPacket _packet)
        {
            this.sendCmd(_packet);

            _packet.Clear();
            _packet.PacketType = PacketType.CMD;
            while (_packet.fillProtoCol(this.client.Receive(this.TimeOutCount)) == false)
            {
            }
            return _packet;
        }

        public void sendCmd(ProtoLowPacket _packet)
        {
            this.client.Send(_packet.ToArray());
        }
    }
}
