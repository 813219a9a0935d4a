/*
 * Ties the void report to four commands, one each for the X1, X2, Z1 and Z2 reports. Each class
 * keeps DescBasicReport's description, count and total layout and adds only its Getcmd.
 */
namespace Common.EcrData.Report
{
    /// <summary>
    /// The void report, one record class (and command) per report type.
    /// </summary>
    public class VoidReportX1 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_VOID_X1;
        }
    }

    public class VoidReportX2 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_VOID_X2;
        }
    }

    public class VoidReportZ1 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_VOID_Z1;
        }
    }

    public class VoidReportZ2 : DescBasicReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_VOID_Z2;
        }
    }
}
