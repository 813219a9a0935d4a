using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One line of a group, mix and match or void report: description, count and total (minor
    /// units).
    /// </summary>
    public abstract class DescBasicReport : EcrDataUnit
    {
        private const int DescriptionLength = 24;

        public string Description = "";
        public int Count;
        public int Total;

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(Count);
            writer.Write(Total);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            Count = reader.ReadInt32();
            Total = reader.ReadInt32();
        }
    }
}
