/*
 * One packet of the register link, the same on serial, TCP and UDP:
 *   STX 0x02 | PacketType u8 | Cmd i32 | BlockCount u16 | BlockIndex u16 | Max u16 | Len u16 | data[Len] | ETX 0x03
 * Integers are little-endian and a null data goes out as Len 0. ToArray writes the fields as they
 * stand and changes nothing, so it may be called more than once per send. fillProtoCol reads a
 * packet one byte at a time: it waits for STX, takes the 13 header bytes and Len data bytes, and
 * expects ETX. A frame whose second byte is no packet type, or that lacks its ETX, is dropped and
 * the bytes after its STX are searched again for the next STX.
 */
using System;
using System.Collections.Generic;
using Common.EcrData;

namespace Common.protocolLow
{
    public abstract class ProtoLowPacket
    {
        public const byte STX = 0x02;
        public const byte ETX = 0x03;
        private const int HeaderLength = 14;

        public PacketType PacketType { get; set; }
        public EcrDataCmd Cmd { get; set; }
        public byte[] data { get; set; }
        public ushort BlockCount { get; set; }
        public ushort BlockIndex { get; set; }
        public ushort Max { get; set; }

        /// <summary>
        /// The bytes of the packet being read, from its STX on.
        /// </summary>
        private List<byte> frame = new List<byte>();

        protected ProtoLowPacket(PacketType packetType)
        {
            this.PacketType = packetType;
        }

        public byte[] ToArray()
        {
            int length = this.data == null ? 0 : this.data.Length;
            byte[] buff = new byte[HeaderLength + length + 1];

            buff[0] = STX;
            buff[1] = (byte)this.PacketType;
            Array.Copy(BitConverter.GetBytes((int)this.Cmd), 0, buff, 2, 4);
            Array.Copy(BitConverter.GetBytes(this.BlockCount), 0, buff, 6, 2);
            Array.Copy(BitConverter.GetBytes(this.BlockIndex), 0, buff, 8, 2);
            Array.Copy(BitConverter.GetBytes(this.Max), 0, buff, 10, 2);
            Array.Copy(BitConverter.GetBytes((ushort)length), 0, buff, 12, 2);
            if (length > 0)
                Array.Copy(this.data, 0, buff, HeaderLength, length);
            buff[HeaderLength + length] = ETX;

            return buff;
        }

        public void Clear()
        {
            this.PacketType = PacketType.CMD;
            this.Cmd = 0;
            this.data = null;
            this.BlockCount = 0;
            this.BlockIndex = 0;
            this.Max = 0;
            this.frame.Clear();
        }

        /// <summary>
        /// Takes the next received byte. Returns true when it completes a packet, whose fields then
        /// hold what was read.
        /// </summary>
        public bool fillProtoCol(byte recvData)
        {
            if (this.frame.Count == 0 && recvData != STX)
                return false;
            this.frame.Add(recvData);

            if (this.frame.Count == 2 && (recvData == (byte)PacketType.CMD || !Enum.IsDefined(typeof(PacketType), recvData)))
                return this.resync();
            if (this.frame.Count < HeaderLength)
                return false;
            int length = this.frame[12] | (this.frame[13] << 8);
            if (this.frame.Count < HeaderLength + length + 1)
                return false;
            if (recvData != ETX)
                return this.resync();

            byte[] buff = this.frame.ToArray();
            this.frame.Clear();
            this.PacketType = (PacketType)buff[1];
            this.Cmd = (EcrDataCmd)BitConverter.ToInt32(buff, 2);
            this.BlockCount = BitConverter.ToUInt16(buff, 6);
            this.BlockIndex = BitConverter.ToUInt16(buff, 8);
            this.Max = BitConverter.ToUInt16(buff, 10);
            this.data = new byte[length];
            Array.Copy(buff, HeaderLength, this.data, 0, length);
            return true;
        }

        /// <summary>
        /// Drops the frame being read and reads its bytes after the STX again.
        /// </summary>
        private bool resync()
        {
            byte[] buff = this.frame.ToArray();
            this.frame.Clear();
            for (int cnt = 1; cnt < buff.Length; cnt++)
            {
                if (this.fillProtoCol(buff[cnt]))
                    return true;
            }
            return false;
        }
    }
}
