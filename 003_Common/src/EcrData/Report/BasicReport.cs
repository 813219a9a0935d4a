using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One line of a report that the register keeps without descriptions (financial, time, day):
    /// a count and a total in minor units. The line's description comes from its position.
    /// </summary>
    public abstract class BasicReport : EcrDataUnit
    {
        public int Count;
        public int Total;

        public override void Write(BinaryWriter writer)
        {
            writer.Write(Count);
            writer.Write(Total);
        }

        public override void Read(BinaryReader reader)
        {
            Count = reader.ReadInt32();
            Total = reader.ReadInt32();
        }
    }
}
