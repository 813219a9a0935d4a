/*
 * A modeless help box for one view. It gets the name of a MainFormV.FormList member and shows the
 * title that the menus and home tiles give that view. With a centre point it opens centred there;
 * without one it opens in the middle of the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Main.Resources.Language;

namespace Main.MainForm
{
    public partial class HelpV : Form
    {
        /// <summary>
        /// With no position given, the box opens in the middle of the screen.
        /// </summary>
        public HelpV(string view)
        {
            InitializeComponent();
            InitializeView(view);
            // This is set after InitializeView and before Show, so it decides where the window
            // first appears.
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        public HelpV(string view, int x, int y)
        {
            InitializeComponent();
            InitializeView(view);
            // Manual is needed so that the Location set next is kept and not replaced by the
            // default placement.
            this.StartPosition = FormStartPosition.Manual;
            // Location is the top-left corner, so half the window's outer size is subtracted to
            // centre it on (x, y). For example, x = 600, y = 400 and a 370 by 190 window give a
            // corner at (415, 305).
            this.Location = new Point(x - this.Width / 2, y - this.Height / 2);
        }

        /// <summary>
        /// The title bar gets the localized help caption and the label gets the view's title.
        /// </summary>
        private void InitializeView(string view)
        {
            this.Text = DescList.HELP;
            this.lblHelp.Text = GetViewTitle(view);
        }

        /// <summary>
        /// A name that is not a FormList member is shown as it is.
        /// </summary>
        private static string GetViewTitle(string view)
        {
            MainFormV.FormList form;
            // Enum.TryParse also accepts numeric text. A string such as "3" parses to value 3 even
            // if no member has that value, and then falls to default, which returns the text
            // unchanged.
            if (!Enum.TryParse(view, out form))
            {
                return view;
            }

            // Each member handled here maps to the same DescList title the rest of the UI uses.
            // Any other value returns the name it was given.
            switch (form)
            {
                case MainFormV.FormList.Home: return DescList.HOME;
                case MainFormV.FormList.SetStore: return DescList.SET_REGISTER;
                case MainFormV.FormList.ProgramUp: return DescList.UP_PROGRAM;
                case MainFormV.FormList.ProgramDown: return DescList.DOWN_PROGRAM;
                case MainFormV.FormList.ProgramEdit: return DescList.EDIT_PROGRAM;
                case MainFormV.FormList.PgmIo: return DescList.CONVERT_PGM;
                case MainFormV.FormList.ReportUp: return DescList.POLL_REPORT;
                case MainFormV.FormList.ReportSearch: return DescList.VIEW_REPORT;
                case MainFormV.FormList.OptSetting: return DescList.SETTING;
                case MainFormV.FormList.EditPlu: return DescList.PLU;
                case MainFormV.FormList.EditGroup: return DescList.GROUP;
                case MainFormV.FormList.EditTax: return DescList.TAX;
                case MainFormV.FormList.EditOptions: return DescList.OPTIONS;
                case MainFormV.FormList.EditTimeAndDate: return DescList.TIME_SCHEDULE;
                case MainFormV.FormList.EditFunctionKey: return DescList.FUNCTION_KEY;
                case MainFormV.FormList.EditClerk: return DescList.CLERK;
                case MainFormV.FormList.EditLogo: return DescList.LOGO;
                case MainFormV.FormList.EditFinMsg: return DescList.FINANCIAL_REPORT_LOGO;
                case MainFormV.FormList.EditClkMsg: return DescList.CLERK_REPORT_LOGO;
                case MainFormV.FormList.EditStock: return DescList.STOCK;
                case MainFormV.FormList.EditNlu: return DescList.NLU;
                case MainFormV.FormList.EditMacro: return DescList.MACRO;
                case MainFormV.FormList.EditKbdLayout: return DescList.KEYBOARD_LAYOUT;
                case MainFormV.FormList.EditPort: return DescList.PORT;
                case MainFormV.FormList.EditMixAndMatch: return DescList.MIX_AND_MATCH;
                case MainFormV.FormList.MemoryAllocation: return DescList.MEMORY_ALLOCATION;
                case MainFormV.FormList.EditImageLogo: return DescList.IMAGE_LOGO;
                case MainFormV.FormList.Version: return DescList.VERSION;
                default: return view;
            }
        }
    }
}
