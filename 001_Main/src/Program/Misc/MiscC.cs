/*
 * Declares MiscC in Main.Program.Misc as an empty internal class without members.
 */
using Common;
using Common.Define;
using Main.AppLibrary;
using Main.MainForm;
using System.Windows.Forms;

namespace Main.Program.Misc
{
    #region Misc Model

    class MiscC
    {

    }
    #endregion

    #region Misc Controller
    #endregion
}
