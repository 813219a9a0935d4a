/*
 * Serialises one mix and match entry as the description slot of length 24, then a 16-bit Count and
 * a 32-bit Price, and reads them back in the same order.
 */
using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// One mix and match entry: description, quantity and price.
    /// </summary>
    public class MixAndMatch : EcrDataUnit
    {
        private const int DescriptionLength = 24;

        public string Description = "";
        /// <summary>
        /// Written as two bytes, so the quantity ranges from 0 to 65535.
        /// </summary>
        public ushort Count;
        public uint Price;

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_MIX_AND_MATCH;
        }

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(Count);
            writer.Write(Price);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            Count = reader.ReadUInt16();
            Price = reader.ReadUInt32();
        }
    }
}
