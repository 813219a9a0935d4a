namespace Common.EcrData.Report
{
    /// <summary>
    /// The hourly report, one record class (and command) per report type; 24 hours, then the
    /// total.
    /// </summary>
    public class TimeReportX1 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TIME_X1;
        }
    }

    public class TimeReportX2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TIME_X2;
        }
    }

    public class TimeReportZ1 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TIME_Z1;
        }
    }

    public class TimeReportZ2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TIME_Z2;
        }
    }
}
