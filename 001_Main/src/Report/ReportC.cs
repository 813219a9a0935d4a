/*
 * Declares a callback type that takes one result string, for report code.
 */
namespace Main.Report
{
	public delegate void GetCommResult(string s);
}
