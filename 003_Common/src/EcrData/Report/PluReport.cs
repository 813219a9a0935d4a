/*
 * Lays out one PLU line for the PLU reports and, by inheritance, for the best and worst reports:
 * description text, a 64-bit unsigned PLU code, then count and total as 32-bit integers. The four
 * subclasses here differ only in their command.
 */
using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One PLU of a PLU or best/worst report: description, PLU code, count (x100) and total (minor
    /// units).
    /// </summary>
    public abstract class PluReport : EcrDataUnit
    {
        private const int DescriptionLength = 24;

        public string Description = "";
        public ulong PluCode;
        /// <summary>
        /// Scaled by 100, so 250 stands for 2.5 and a single item is 100.
        /// </summary>
        public int Count;
        public int Total;

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(PluCode);
            writer.Write(Count);
            writer.Write(Total);
        }

        /// <summary>
        /// Must read in Write's order, since the 8-byte code sits between the text and the two
        /// 4-byte numbers.
        /// </summary>
        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            PluCode = reader.ReadUInt64();
            Count = reader.ReadInt32();
            Total = reader.ReadInt32();
        }
    }

    public class PluReportX1 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_PLU_X1;
        }
    }

    public class PluReportX2 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_PLU_X2;
        }
    }

    public class PluReportZ1 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_PLU_Z1;
        }
    }

    public class PluReportZ2 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_PLU_Z2;
        }
    }
}
