/*
 * Gives each best or worst PLU report its own record type. All eight inherit PluReport's
 * description, PLU code, count and total layout unchanged and differ only in the command Getcmd
 * returns, so the class chosen decides which command a unit belongs to.
 */
namespace Common.EcrData.Report
{
    /// <summary>
    /// The best and worst PLUs by sales value and by quantity, one record class (and command)
    /// per report type.
    /// </summary>
    public class BestByValueX1 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_BEST_BY_VALUE_X1;
        }
    }

    public class BestByValueX2 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_BEST_BY_VALUE_X2;
        }
    }

    public class BestByQuantityX1 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_BEST_BY_QUANTITY_X1;
        }
    }

    public class BestByQuantityX2 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_BEST_BY_QUANTITY_X2;
        }
    }

    /// <summary>
    /// The worst lists reuse the best lists' record; no field in a unit says which ranking it came
    /// from, only its command does.
    /// </summary>
    public class WorstByValueX1 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_WORST_BY_VALUE_X1;
        }
    }

    public class WorstByValueX2 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_WORST_BY_VALUE_X2;
        }
    }

    public class WorstByQuantityX1 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_WORST_BY_QUANTITY_X1;
        }
    }

    public class WorstByQuantityX2 : PluReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_WORST_BY_QUANTITY_X2;
        }
    }
}
