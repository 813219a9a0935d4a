/*
 * Lays out one stock line as description text, a 64-bit unsigned PLU code and a 32-bit count, with
 * no total. The X1 and Z1 subclasses and the minimum stock report share it and differ only by
 * command.
 */
using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One item of a stock or minimum stock report: description, PLU code and count (x100).
    /// </summary>
    public abstract class StockReport : EcrDataUnit
    {
        private const int DescriptionLength = 24;

        public string Description = "";
        public ulong PluCode;
        /// <summary>
        /// Scaled by 100, so 1200 means 12 items.
        /// </summary>
        public int Count;

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(PluCode);
            writer.Write(Count);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            PluCode = reader.ReadUInt64();
            Count = reader.ReadInt32();
        }
    }

    public class StockReportX1 : StockReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_STOCK_X1;
        }
    }

    public class StockReportZ1 : StockReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_STOCK_Z1;
        }
    }
}
