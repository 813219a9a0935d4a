using System.Collections.Generic;
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One function key (codes from 313): description, price (or HALO) and 48 status values,
    /// whose meaning depends on the key. FunctionKeyM picks a subclass by key code; every kind
    /// has this same form.
    /// </summary>
    public class FunctionKey : EcrDataUnit
    {
        private const int DescriptionLength = 24;
        private const int StatusCount = 48;

        public string Description = "";
        public uint Price;
        public List<ushort> Status = new List<ushort>(new ushort[StatusCount]);

        public int GetStatus(int _index)
        {
            return Status[_index];
        }

        public void SetStatus(int _index, int _value)
        {
            Status[_index] = (ushort)_value;
        }

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_FUNCTION_KEY;
        }

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(Price);
            for (int i = 0; i < StatusCount; i++)
                writer.Write(Status[i]);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            Price = reader.ReadUInt32();
            for (int i = 0; i < StatusCount; i++)
                Status[i] = reader.ReadUInt16();
        }
    }
}
