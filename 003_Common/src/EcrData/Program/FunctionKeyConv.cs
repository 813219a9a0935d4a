namespace Common.EcrData.Program
{
    /// <summary>
    /// The function key kind that FunctionKeyM.GetFunctionKeyObject gives the codes
    /// 336-339, 382, 409, 450 and 453. It has the form of FunctionKey.
    /// </summary>
    public class FunctionKeyConv : FunctionKey
    {
    }
}
