using System.IO;

namespace Common.EcrData.Program
{
    /// <summary>
    /// The description of one line of the clerk report, one unit per line.
    /// </summary>
    public class ClerkReportLogo : EcrDataUnit
    {
        private const int DescriptionLength = 24;

        public string Description = "";

        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_PGM_CLERK_REPORT_LOGO;
        }

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, DescriptionLength);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, DescriptionLength);
        }
    }
}
