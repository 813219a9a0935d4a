namespace Common.EcrData.Report
{
    /// <summary>
    /// The group report, one record class (and command) per report type; a unit per group.
    /// </summary>
    public class GroupReportX1 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_GROUP_X1;
        }
    }

    public class GroupReportX2 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_GROUP_X2;
        }
    }

    public class GroupReportZ1 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_GROUP_Z1;
        }
    }

    public class GroupReportZ2 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_GROUP_Z2;
        }
    }
}
