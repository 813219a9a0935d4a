namespace Common.EcrData.Report
{
    /// <summary>
    /// The daily report, one record class (and command) per report type it is polled with; the
    /// days of the month, then the total.
    /// </summary>
    public class DayReportX2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_DAY_X2;
        }
    }

    public class DayReportZ2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_DAY_Z2;
        }
    }
}
