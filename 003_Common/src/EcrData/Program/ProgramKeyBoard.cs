using System.Collections.Generic;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The key code of every key position, for the normal layer (ProgramKey) and the shift layer
    /// (ShiftPgmKey): 90 positions each, the largest keyboard; smaller keyboards use the first.
    /// </summary>
    public class ProgramKeyBoard : EcrDataUnit
    {
        private const int KeyCount = 90;

        public List<ushort> ProgramKey = new List<ushort>(new ushort[KeyCount]);
        public List<ushort> ShiftPgmKey = new List<ushort>(new ushort[KeyCount]);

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
            return EcrDataCmd.ECR_PGM_KEYBOARD;
        }

        public override void Write(BinaryWriter writer)
        {
            for (int i = 0; i < KeyCount; i++)
                writer.Write(ProgramKey[i]);
            for (int i = 0; i < KeyCount; i++)
                writer.Write(ShiftPgmKey[i]);
        }

        public override void Read(BinaryReader reader)
        {
            for (int i = 0; i < KeyCount; i++)
                ProgramKey[i] = reader.ReadUInt16();
            for (int i = 0; i < KeyCount; i++)
                ShiftPgmKey[i] = reader.ReadUInt16();
        }
    }
}
