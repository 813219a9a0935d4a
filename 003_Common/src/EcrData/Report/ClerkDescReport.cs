/*
 * Holds one clerk's description for the clerk reports. There is one subclass each for the X1, X2,
 * Z1 and Z2 reports, and they differ only in the command Getcmd returns.
 */
using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// The description of one clerk of a clerk report, one unit per clerk (TB_REP_CLERK_DESC).
    /// </summary>
    public abstract class ClerkDescReport : EcrDataUnit
    {
        /// <summary>
        /// Write and Read pass the same length, so the text takes the same room on both sides; it
        /// is the whole unit, since no other field is written.
        /// </summary>
        private const int DescriptionLength = 16;

        public string Description = "";

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
        }
    }

    public class ClerkDescReportX1 : ClerkDescReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_DESC_X1;
        }
    }

    public class ClerkDescReportX2 : ClerkDescReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_DESC_X2;
        }
    }

    public class ClerkDescReportZ1 : ClerkDescReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_DESC_Z1;
        }
    }

    public class ClerkDescReportZ2 : ClerkDescReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_DESC_Z2;
        }
    }
}
