namespace Common.EcrData.Report
{
    /// <summary>
    /// The minimum stock report: the items below their minimum stock.
    /// </summary>
    public class MinumStockReportX1 : StockReport
    {
        public override EcrDataCmd Getcmd()
        {
            return EcrDataCmd.ECR_RPT_MINIMUM_STOCK_X1;
        }
    }
}
