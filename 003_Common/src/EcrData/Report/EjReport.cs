using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One printed line of the electronic journal of a 2-inch printer: the line ('~' for a space),
    /// the consecutive number and the clerk number.
    /// </summary>
    public abstract class EjReport : EcrDataUnit
    {
        private const int LineLength = 32;

        public string Description = "";
        public int ConsNo;
        public int ClerkNo;

        public override void Write(BinaryWriter writer)
        {
            WriteText(writer, Description, LineLength);
            writer.Write(ConsNo);
            writer.Write(ClerkNo);
        }

        public override void Read(BinaryReader reader)
        {
            Description = ReadText(reader, LineLength);
            ConsNo = reader.ReadInt32();
            ClerkNo = reader.ReadInt32();
        }
    }

    public class EjReportX1 : EjReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_EJ_X1;
        }
    }

    public class EjReportZ1 : EjReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_EJ_Z1;
        }
    }
}
