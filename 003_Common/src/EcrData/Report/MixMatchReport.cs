/*
 * Ties the mix and match report to four commands, one each for the X1, X2, Z1 and Z2 reports.
 * Every class inherits DescBasicReport's description, count and total layout and adds only its
 * Getcmd.
 */
namespace Common.EcrData.Report
{
    /// <summary>
    /// The mix and match report, one record class (and command) per report type.
    /// </summary>
    public class MixMatchReportX1 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_MIX_MATCH_X1;
        }
    }

    public class MixMatchReportX2 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_MIX_MATCH_X2;
        }
    }

    public class MixMatchReportZ1 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_MIX_MATCH_Z1;
        }
    }

    public class MixMatchReportZ2 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_MIX_MATCH_Z2;
        }
    }
}
