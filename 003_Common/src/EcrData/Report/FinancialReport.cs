namespace Common.EcrData.Report
{
    /// <summary>
    /// The financial report, one record class (and command) per report type; a unit per
    /// financial line, the grand total last.
    /// </summary>
    public class FinancialReportX1 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_FINANCIAL_X1;
        }
    }

    public class FinancialReportX2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_FINANCIAL_X2;
        }
    }

    public class FinancialReportZ1 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_FINANCIAL_Z1;
        }
    }

    public class FinancialReportZ2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_FINANCIAL_Z2;
        }
    }
}
