/*
 * The password, the ENQ connect, the UDP network search and the UDP link.
 * Framed and read as every ProtoLowPacket is.
 */
namespace Common.protocolLow
{
    public class ProtoLowPacketSecure : ProtoLowPacket
    {
        public ProtoLowPacketSecure(PacketType packetType)
            : base(packetType)
        {
        }
    }
}
