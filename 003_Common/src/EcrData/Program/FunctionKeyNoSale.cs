namespace Common.EcrData.Program
{
    /// <summary>
    /// The function key kind that FunctionKeyM.GetFunctionKeyObject gives the codes
    /// 323-330, 333, 345, 346, 358-362, 373 and 451. It has the form of FunctionKey.
    /// </summary>
    public class FunctionKeyNoSale : FunctionKey
    {
    }
}
