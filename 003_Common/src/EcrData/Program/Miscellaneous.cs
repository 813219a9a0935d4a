/*
 * Combines the NLU table, the communication settings of three ports and both key layers into one
 * unit. Write emits the 300 NLU codes as 8-byte values, then each port through
 * CommunicationOption.Write, then the 90 normal and 90 shifted key codes. Read consumes the same
 * sequence. The port objects are created once in the constructor and reused by every Read and
 * Write.
 */
using System.Collections.Generic;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// NLU slots, port settings and both key layers in one unit: 300 NLU codes, the settings of
    /// three ports and 90 keys per layer.
    /// </summary>
    public class Miscellaneous : EcrDataUnit
    {
        private const int NluCount = 300;
        private const int PortCount = 3;
        private const int KeyCount = 90;

        private ulong[] nluCode = new ulong[NluCount];
        /// <summary>
        /// Indexed by port number 0 to 2; the port accessors below delegate to the
        /// CommunicationOption at that index.
        /// </summary>
        private CommunicationOption[] port = new CommunicationOption[PortCount];
        public List<ushort> ProgramKey = new List<ushort>(new ushort[KeyCount]);
        public List<ushort> ShiftPgmKey = new List<ushort>(new ushort[KeyCount]);

        /// <summary>
        /// Without these instances, Write and Read would hit null entries. Read fills the existing
        /// objects instead of replacing them.
        /// </summary>
        public Miscellaneous()
        {
            for (int i = 0; i < PortCount; i++)
                port[i] = new CommunicationOption();
        }

        public ulong GetNluCode(int _index)
        {
            return nluCode[_index];
        }

        public void SetNluCode(int _index, ulong _code)
        {
            nluCode[_index] = _code;
        }

        /// <summary>
        /// A port outside 0 to 2 throws IndexOutOfRangeException before the option is looked up.
        /// </summary>
        public int GetCommOption(int _port, CommunicationOption.OptionType _type)
        {
            return port[_port].GetCommOption(_type);
        }

        public void SetCommOption(int _port, CommunicationOption.OptionType _type, int _value)
        {
            port[_port].SetCommOption(_type, _value);
        }

        public void SetProgramKey(int _index, ushort _code)
        {
            ProgramKey[_index] = _code;
        }

        public void SetShiftPgmKey(int _index, ushort _code)
        {
            ShiftPgmKey[_index] = _code;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_MISCELLANEOUS;
        }

        public override void Write(BinaryWriter writer)
        {
            // The stream size follows from the counts: 300 × 8 = 2400 bytes of codes, 3 × 13 × 2 =
            // 78 bytes of port settings and 180 × 2 = 360 bytes of keys, 2838 in all. Adding an
            // OptionType member grows each port block and shifts the key blocks.
            foreach (ulong code in nluCode)
                writer.Write(code);
            foreach (CommunicationOption option in port)
                option.Write(writer);
            for (int i = 0; i < KeyCount; i++)
                writer.Write(ProgramKey[i]);
            for (int i = 0; i < KeyCount; i++)
                writer.Write(ShiftPgmKey[i]);
        }

        public override void Read(BinaryReader reader)
        {
            for (int i = 0; i < NluCount; i++)
                nluCode[i] = reader.ReadUInt64();
            foreach (CommunicationOption option in port)
                option.Read(reader);
            for (int i = 0; i < KeyCount; i++)
                ProgramKey[i] = reader.ReadUInt16();
            for (int i = 0; i < KeyCount; i++)
                ShiftPgmKey[i] = reader.ReadUInt16();
        }
    }
}
