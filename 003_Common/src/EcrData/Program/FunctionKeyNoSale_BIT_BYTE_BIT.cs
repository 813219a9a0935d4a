namespace Common.EcrData.Program
{
    /// <summary>
    /// The function key kind that FunctionKeyM.GetFunctionKeyObject gives the codes
    /// 313 and 447. It has the form of FunctionKey.
    /// </summary>
    public class FunctionKeyNoSale_BIT_BYTE_BIT : FunctionKey
    {
    }
}
