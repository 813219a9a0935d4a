using System.Collections.Generic;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One macro: description and the key codes of its 51 steps, 0 after the last step. The form
    /// carries the first 51 entries of RelCode.
    /// </summary>
    public class Macro : EcrDataUnit
    {
        private const int DescriptionLength = 24;
        private const int StepCount = 51;

        public string Description = "";
        public List<ushort> RelCode = new List<ushort>(new ushort[StepCount]);

        public void SetRelCode(int _index, ushort _code)
        {
            RelCode[_index] = _code;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_MACRO;
        }

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            for (int i = 0; i < StepCount; i++)
                writer.Write(RelCode[i]);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            for (int i = 0; i < StepCount; i++)
                RelCode[i] = reader.ReadUInt16();
        }
    }
}
