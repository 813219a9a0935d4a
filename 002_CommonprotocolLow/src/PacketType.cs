/*
 * The kind of a packet, carried in the byte after the start byte. CMD marks a packet that is still
 * being read (the reply object while fillProtoCol fills it), so no packet on the wire carries it.
 */
namespace Common.protocolLow
{
    public enum PacketType : byte
    {
        CMD = 0x00,
        Request = 0x02,
        ENQ = 0x05,
        ACK = 0x06,
        EthernetInfo = 0x10
    }
}
