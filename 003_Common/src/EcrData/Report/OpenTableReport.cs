/*
 * Lays out one open check as a description text followed by check number, clerk number and amount,
 * each a 32-bit integer. The X1 and Z1 subclasses share this layout and differ only in their
 * command.
 */
using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One open check: the clerk's description, the check number, the clerk number and the amount
    /// (minor units).
    /// </summary>
    public abstract class OpenTableReport : EcrDataUnit
    {
        private const int DescriptionLength = 16;

        public string Description = "";
        public int CheckNo;
        public int ClerkNum;
        public int Amount;

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
            writer.Write(CheckNo);
            writer.Write(ClerkNum);
            writer.Write(Amount);
        }

        /// <summary>
        /// Mirrors Write field for field; since all three numbers are 32-bit, reading them in
        /// another order would swap values without any error.
        /// </summary>
        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
            CheckNo = reader.ReadInt32();
            ClerkNum = reader.ReadInt32();
            Amount = reader.ReadInt32();
        }
    }

    public class OpenTableReportX1 : OpenTableReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_OPEN_TABLE_X1;
        }
    }

    public class OpenTableReportZ1 : OpenTableReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_OPEN_TABLE_Z1;
        }
    }
}
