/*
 * The image logo flash write: a start, data chunks of flash address + length + bytes, an end.
 * Framed and read as every ProtoLowPacket is.
 */
namespace Common.protocolLow
{
    public class ProtoLowPacketOldFlashWrite : ProtoLowPacket
    {
        public ProtoLowPacketOldFlashWrite(PacketType packetType)
            : base(packetType)
        {
        }
    }
}
