/*
 * Normal traffic: the serial link and every TCP session after the login.
 * Framed and read as every ProtoLowPacket is.
 */
namespace Common.protocolLow
{
    public class ProtoLowPacketOld : ProtoLowPacket
    {
        public ProtoLowPacketOld(PacketType packetType)
            : base(packetType)
        {
        }
    }
}
