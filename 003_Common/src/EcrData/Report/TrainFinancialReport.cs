namespace Common.EcrData.Report
{
    /// <summary>
    /// The training-mode financial report, one record class (and command) per report type;
    /// laid out as the financial report.
    /// </summary>
    public class TrainFinancialReportX1 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TRAIN_FINANCIAL_X1;
        }
    }

    public class TrainFinancialReportX2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TRAIN_FINANCIAL_X2;
        }
    }

    public class TrainFinancialReportZ1 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TRAIN_FINANCIAL_Z1;
        }
    }

    public class TrainFinancialReportZ2 : BasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_TRAIN_FINANCIAL_Z2;
        }
    }
}
