using System.IO;

namespace Common.EcrData.Report
{
    /// <summary>
    /// One line of a clerk report (TB_REP_CLERK): the clerk's number, then the count and total of
    /// BasicReport. The lines of all clerks come in one upload, clerk after clerk.
    /// </summary>
    public abstract class ClerkReport : BasicReport
    {
        public int ClerkNum;

        public override void Write(BinaryWriter writer)
        {
            writer.Write(ClerkNum);
            base.Write(writer);
        }

        public override void Read(BinaryReader reader)
        {
            ClerkNum = reader.ReadInt32();
            base.Read(reader);
        }
    }

    public class ClerkReportX1 : ClerkReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_X1;
        }
    }

    public class ClerkReportX2 : ClerkReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_X2;
        }
    }

    public class ClerkReportZ1 : ClerkReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_Z1;
        }
    }

    public class ClerkReportZ2 : ClerkReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_CLERK_Z2;
        }
    }
}
