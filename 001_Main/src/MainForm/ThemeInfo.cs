/*
 * Holds the application's look and language as static, shared state, and pushes it onto WinForms
 * controls. SetTheme fills the color fields from one of two gray presets; the theming methods read
 * those fields and the font name to restyle a control tree or a DataGridView. SetTheme and
 * FontName must therefore be set before the theming methods run. SetLanguage and GetCultureCode
 * turn a language name into a culture code, and SetLanguage also applies it to the current thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.Resources;

namespace Main.MainForm
{
    public class ThemeInfo
    {
        public static bool FormFullscreen { get; set; }
        public static bool FormSidebar { get; set; }
        public static int FormSizeWidth { get; set; }
        public static int FormSizeHeight { get; set; }
        public static int FormPositionX { get; set; }
        public static int FormPositionY { get; set; }
        /// <summary>
        /// Set by SetTheme to whatever name it is given, even a name that matches no preset.
        /// </summary>
        public static string CurrentTheme { get; set; }
        /// <summary>
        /// The six color components stay 0 until SetTheme matches a preset, so theming before that
        /// paints black text on a black background.
        /// </summary>
        public static int BackColorR { get; set; }
        public static int BackColorG { get; set; }
        public static int BackColorB { get; set; }
        public static int FontColorR { get; set; }
        public static int FontColorG { get; set; }
        public static int FontColorB { get; set; }
        public static string FontName { get; set; }
        public static string FontStyle { get; set; }
        /// <summary>
        /// Read by SetDataGridViewStyle and matched against upper-case names such as "SINGLE
        /// HORIZONTAL"; any other value leaves grid borders as they are.
        /// </summary>
        public static string viewStyle { get; set; }

        public static void SetTheme(string _themeType)
        {
            ThemeInfo.CurrentTheme = _themeType;
            // Every channel is copied from the preset's R member, so the result is a gray. For
            // "BLACK" the background becomes 50,50,50 and the font 240,240,240. Any other name
            // matches no case and keeps the previous colors.
            switch (_themeType)
            {
                case "BLACK":
                    ThemeInfo.BackColorR =  Convert.ToInt16(ThemeInfo.BlackTheme.BackColorR);
                    ThemeInfo.BackColorG = Convert.ToInt16(ThemeInfo.BlackTheme.BackColorR);
                    ThemeInfo.BackColorB = Convert.ToInt16(ThemeInfo.BlackTheme.BackColorR);
                    ThemeInfo.FontColorR = Convert.ToInt16(ThemeInfo.BlackTheme.ForeColorR);
                    ThemeInfo.FontColorG = Convert.ToInt16(ThemeInfo.BlackTheme.ForeColorR);
                    ThemeInfo.FontColorB = Convert.ToInt16(ThemeInfo.BlackTheme.ForeColorR);
                    break;
                case "WHITE":
                    ThemeInfo.BackColorR = Convert.ToInt16(ThemeInfo.WhiteTheme.BackColorR);
                    ThemeInfo.BackColorG = Convert.ToInt16(ThemeInfo.WhiteTheme.BackColorR);
                    ThemeInfo.BackColorB = Convert.ToInt16(ThemeInfo.WhiteTheme.BackColorR);
                    ThemeInfo.FontColorR = Convert.ToInt16(ThemeInfo.WhiteTheme.ForeColorR);
                    ThemeInfo.FontColorG = Convert.ToInt16(ThemeInfo.WhiteTheme.ForeColorR);
                    ThemeInfo.FontColorB = Convert.ToInt16(ThemeInfo.WhiteTheme.ForeColorR);
                    break;
                
            }
        }

        /// <summary>
        /// Walks the tree depth-first and restyles every descendant of parent, but not parent
        /// itself.
        /// </summary>
        public static void SetThemeAllControls(Control parent)
        {
            Control c = null;
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                c = parent.Controls[i];
                // Color.FromArgb throws ArgumentException if a component lies outside 0–255. The
                // preset values are all inside that range.
                c.BackColor = Color.FromArgb((int)ThemeInfo.BackColorR, (int)ThemeInfo.BackColorG, (int)ThemeInfo.BackColorB);
                c.ForeColor = Color.FromArgb((int)ThemeInfo.FontColorR, (int)ThemeInfo.FontColorG, (int)ThemeInfo.FontColorB);
                // Only the font family changes. Size, style and unit are carried over from the
                // control's current font, so layouts sized for the old font keep their point
                // sizes.
                c.Font = new Font((string)ThemeInfo.FontName, (float)c.Font.Size, c.Font.Style, c.Font.Unit);
                // Recursion depth equals the nesting depth of containers such as panels and group
                // boxes.
                if (c.Controls.Count > 0) ThemeInfo.SetThemeAllControls(c);
            }
        }

        /// <summary>
        /// Like the theme walk, this sets every descendant but leaves parent's own Visible flag
        /// untouched.
        /// </summary>
        public static void SetAllControlsVisible(Control parent, bool value)
        {
            Control c = null;
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                c = parent.Controls[i];
                c.Visible = value;
                if (c.Controls.Count > 0) ThemeInfo.SetAllControlsVisible(c, value);
            }
        }

        /// <summary>
        /// Disables or enables each descendant individually rather than just the parent. This way
        /// each child's own Enabled value ends up equal to value, whatever it was before.
        /// </summary>
        public static void SetAllControlsEnable(Control parent, bool value)
        {
            Control c = null;
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                c = parent.Controls[i];
                c.Enabled = value;
                if (c.Controls.Count > 0) ThemeInfo.SetAllControlsEnable(c, value);
            }
        }

        /// <summary>
        /// Uses the same static colors and font name as SetThemeAllControls; call it after
        /// SetTheme.
        /// </summary>
        public static void SetThemeDataGridView(DataGridView _dgv)
        {
            _dgv.BackgroundColor = Color.FromArgb((int)ThemeInfo.BackColorR, (int)ThemeInfo.BackColorG, (int)ThemeInfo.BackColorB);
            _dgv.DefaultCellStyle.BackColor = Color.FromArgb((int)ThemeInfo.BackColorR, (int)ThemeInfo.BackColorG, (int)ThemeInfo.BackColorB);
            _dgv.DefaultCellStyle.ForeColor = Color.FromArgb((int)ThemeInfo.FontColorR, (int)ThemeInfo.FontColorG, (int)ThemeInfo.FontColorB);
            _dgv.Font = new Font((string)ThemeInfo.FontName, (float)_dgv.Font.Size, _dgv.Font.Style, _dgv.Font.Unit);
            // Grid lines take the background color, so they blend into the cells instead of
            // standing out.
            _dgv.GridColor = Color.FromArgb((int)ThemeInfo.BackColorR, (int)ThemeInfo.BackColorG, (int)ThemeInfo.BackColorB);
        }

        public static void SetDataGridViewStyle(DataGridView _dgv)
        {
            // A switch on a null viewStyle matches no case, so the border style is left unchanged.
            switch (viewStyle)
            {
                case "NONE":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.None;
                    break;
                case "RAISED":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
                    break;
                case "RAISED HORIZONTAL":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.RaisedHorizontal;
                    break;
                case "RAISED VERTICAL":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.RaisedVertical;
                    break;
                case "SINGLE":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.Single;
                    break;
                case "SINGLE HORIZONTAL":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
                    break;
                case "SINGLE VERTICAL":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
                    break;
                case "SUNKEN":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.Sunken;
                    break;
                case "SUNKEN HORIZONTAL":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.SunkenHorizontal;
                    break;
                case "SUNKEN VERTICAL":
                    _dgv.CellBorderStyle = DataGridViewCellBorderStyle.SunkenVertical;
                    break;
            }
        }

        /// <summary>
        /// Values are read through Convert.ToInt16 in SetTheme. Members sharing the value 50 or 240
        /// are legal in an enum.
        /// </summary>
        public enum BlackTheme
        {
            BackColorR = 50,
            BackColorG = 50,
            BackColorB = 50,
            ForeColorR = 240,
            ForeColorG = 240,
            ForeColorB = 240
        }

        public enum WhiteTheme
        {
            BackColorR = 165,
            BackColorG = 165,
            BackColorB = 165,
            ForeColorR = 50,
            ForeColorG = 50,
            ForeColorB = 50
        }

        /// <summary>
        /// Unknown or null names fall to the default and give "en-US". Changing CurrentUICulture
        /// decides which localized resources a ResourceManager picks for later lookups on this
        /// thread only. Other threads keep their own culture.
        /// </summary>
        public static void SetLanguage(string _language)
        {
            string strLanguage = string.Empty; 
            switch(_language)
            {
                case "ENGLISH":
                    strLanguage = "en-US"; break;
                case "SPANISH":
                    strLanguage = "es"; break;
                case "GERMAN":
                    strLanguage = "de"; break;
                case "FRENCH":
                    strLanguage = "fr"; break;
                case "SWEDISH":
                    strLanguage = "sv"; break;
                case "NORWEGIAN":
                    strLanguage = "no"; break;
                case "ENGLISH_UK":
                    strLanguage = "en-GB"; break;
                case "FINNISH":
                    strLanguage = "fi"; break;
                case "DUTCH":
                    strLanguage = "nl"; break;
                case "ARABIC":
                    strLanguage = "ar"; break;
                default:
                    strLanguage = "en-US"; break;
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(strLanguage);
        }

        /// <summary>
        /// Uses the same name-to-code table as SetLanguage but only returns the code without
        /// changing any thread culture. The two tables must be edited together to stay consistent.
        /// </summary>
        public static string GetCultureCode(string _language)
        {
            string rtnVal = string.Empty;
            switch (_language)
            {
                case "ENGLISH":
                    rtnVal = "en-US"; break;
                case "SPANISH":
                    rtnVal = "es"; break;
                case "GERMAN":
                    rtnVal = "de"; break;
                case "FRENCH":
                    rtnVal = "fr"; break;
                case "SWEDISH":
                    rtnVal = "sv"; break;
                case "NORWEGIAN":
                    rtnVal = "no"; break;
                case "ENGLISH_UK":
                    rtnVal = "en-GB"; break;
                case "FINNISH":
                    rtnVal = "fi"; break;
                case "DUTCH":
                    rtnVal = "nl"; break;
                case "ARABIC":
                    rtnVal = "ar"; break;
                default:
                    rtnVal = "en-US"; break;
            }
            return rtnVal;
        }
    }
}
