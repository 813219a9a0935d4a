using CodeBureau;

namespace Common.Define
{
    /// <summary>
    /// The program's shared constants. Several callers walk these enums with Enum.GetValues or cast
    /// a row index to them, so the member order is the order of those lists and each value has one
    /// name only.
    /// </summary>
    public class ConstDefine
    {
        /// <summary>
        /// The report kinds, in the row order of the poll and search lists. The string value is the
        /// code at the start of an exported report file name.
        /// </summary>
        public enum RptCmdList
        {
            [StringValue("FIN")]
            Financial,
            [StringValue("TIM")]
            Time,
            [StringValue("PLU")]
            Plu,
            [StringValue("CLK")]
            Clerk,
            [StringValue("GRP")]
            Group,
            [StringValue("DAY")]
            DayReport,
            [StringValue("STK")]
            StockReport,
            [StringValue("TRN")]
            TrainingFinancial,
            [StringValue("MNM")]
            MixMatch,
            [StringValue("MIN")]
            MinimumStock,
            [StringValue("BBV")]
            BestByValue,
            [StringValue("BBQ")]
            BestByQuantity,
            [StringValue("WBV")]
            WorstByValue,
            [StringValue("WBQ")]
            WorstByQuantity,
            [StringValue("EJ")]
            ElectronicJournal,
            [StringValue("TBL")]
            OpenTable,
            [StringValue("VOD")]
            VoidTransaction
        }

        /// <summary>
        /// The report period and reset: X reads, Z reads and clears; 1 is the daily, 2 the
        /// periodic total. Its name is what a report row stores in its TYPE column.
        /// </summary>
        public enum RptType
        {
            X1,
            X2,
            Z1,
            Z2
        }

        /// <summary>
        /// UPLOAD brings data into the database (from the register or a file); DOWNLOAD sends the
        /// database out (to the register or a file).
        /// </summary>
        public enum CommDirection
        {
            UPLOAD,
            DOWNLOAD
        }

        /// <summary>The tool bar buttons that AppLib_UI.CreateButtons makes.</summary>
        public enum BtnList
        {
            Favorite,
            Home,
            Back,
            Up,
            Down,
            Save,
            Excel,
            Copy,
            Paste,
            Import,
            Export,
            IPrint,
            Search,
            Create,
            Update,
            Remove,
            FileOpen,
            View,
            Reset,
            Help,
            Select,
            KeyCode,
            DescReset
        }

        /// <summary>The programs that go up from a register, in the row order of its list.</summary>
        public enum PgmUpCmdList
        {
            PLU,
            GROUP,
            TAX,
            OPTIONS,
            TIME_SCHEDULE,
            FUNCTION_KEY,
            CLERK,
            LOGO_DESCRIPTION,
            FINANCIAL_REPORT_LOGO,
            CLERK_REPORT_LOGO,
            STOCK,
            NLU,
            MACRO,
            PORT,
            KEYBOARD_LAYOUT,
            MIX_AND_MATCH,
            MEMORY_ALLOCATION
        }

        /// <summary>The programs that go down to a register, in the row order of its list.</summary>
        public enum PgmDownCmdList
        {
            PLUS,
            GROUP,
            TAX,
            OPTIONS,
            TIME_AND_DATE,
            FUNCTIONKEY,
            CLERK,
            LOGODESC,
            FINANCIAL_REPORT_LOGO,
            CLERK_REPORT_LOGO,
            PRESET,
            NLU,
            MACRO,
            PORT,
            KEYBOARD_LAYOUT,
            MIX_AND_MATCH
        }

        /// <summary>
        /// The option pages, in list order. The string value is the page name in the options
        /// table.
        /// </summary>
        public enum OptList
        {
            [StringValue("SYSTEM")]
            SYSTEM,
            [StringValue("PRINT")]
            PRINT,
            [StringValue("REPORT")]
            REPORT,
            [StringValue("TAX")]
            TAX,
            [StringValue("CURRENCY")]
            CURRENCY,
            [StringValue("ROUND")]
            ROUND,
            [StringValue("LOGO")]
            LOGO,
            [StringValue("KP")]
            KP,
            [StringValue("BARCODE")]
            BARCODE,
            [StringValue("EJ")]
            EJ,
            [StringValue("TRAIN")]
            TRAIN_MODE,
            [StringValue("TABLE")]
            TABLE,
            [StringValue("JOURNAL")]
            DETAIL
        }

        /// <summary>The editors of the edit program screen, in the order of its icons.</summary>
        public enum EditPgmList
        {
            PLU,
            GROUP,
            TAX,
            OPTIONS,
            TIME_SCHEDULE,
            FUNCTION_KEY,
            CLERK,
            LOGO_DESCRIPTION,
            STOCK,
            NLU,
            MACRO,
            KEYBOARD_LAYOUT,
            PORT,
            MIX_AND_MATCH,
            MEMORY_ALLOCATION,
            IMAGE_LOGO
        }

        /// <summary>
        /// Register key codes: PLU keys 1-300, digit keys 301-312, function keys from 313 (a
        /// function key's row is its code less 313), mode keys from 505. The string value of a
        /// function key is the group of its settings in FunctionKeyC.StatusTable.
        /// </summary>
        public enum FuncKeyList
        {
            PLU1 = 1,
            PLU300 = 300,
            NUMERIC0 = 310,
            NUMERIC00 = 311,
            NUMERIC00P = 312,
            [StringValue("NOSALE")]
            PLU_1 = 313,
            [StringValue("ONLYDESC")]
            DEPT = 314,
            [StringValue("CHKENDOR")]
            PLU_8 = 315,
            [StringValue("LEVEL")]
            PLU_9 = 316,
            [StringValue("ONLYDESC")]
            PLU_10 = 317,
            [StringValue("MODIFIER")]
            PLU_14 = 318,
            [StringValue("CHARGE")]
            PAPER_1 = 323,
            [StringValue("CHARGE")]
            PAPER_2 = 324,
            [StringValue("CHARGE")]
            PAPER_3 = 325,
            [StringValue("CHARGE")]
            PAPER_4 = 326,
            [StringValue("CHARGE")]
            PAPER_5 = 327,
            [StringValue("CHARGE")]
            PAPER_6 = 328,
            [StringValue("CHARGE")]
            PAPER_7 = 329,
            [StringValue("CHARGE")]
            PAPER_8 = 330,
            [StringValue("ONLYDESC")]
            RECALL_1 = 364,
            [StringValue("ONLYDESC")]
            RECALL_3 = 366,
            [StringValue("ONLYDESC")]
            BUFFER_1 = 368,
            [StringValue("ONLYDESC")]
            BUFFER_5 = 372,
            [StringValue("SUBTOTAL")]
            SBTL = 373,
            [StringValue("SUBTOTAL")]
            SBTL_1 = 374,
            [StringValue("ONLYDESC")]
            ET = 375,
            [StringValue("VALIDATION")]
            SEAT = 380,
            [StringValue("GUEST")]
            SEAT_1 = 381,
            [StringValue("CHKTRACK")]
            STOR_RECALL = 386,
            [StringValue("SERVICE")]
            PRINT_CHECK_SERVICE = 391,
            [StringValue("PRTCHK")]
            PRINT_CHECK = 392,
            [StringValue("ONLYDESC")]
            PRINT_CHECK_ON_RECEIPT = 395,
            REGMODE = 505,
            XMODE = 506,
            ZMODE = 507
        }

        /// <summary>The tiles of the home screen, in their order.</summary>
        public enum MenuList
        {
            SET_STORE,
            PROGRAM_UP,
            PROGRAM_EDIT,
            PROGRAM_DOWN,
            PGM_IO,
            REPORT_UP,
            REPORT_SEARCH,
            OPTION_SETTING
        }

        /// <summary>The kind of control a settings row shows; its name is the row's type text.</summary>
        public enum CONTROL_TYPE
        {
            CMB
        }

        /// <summary>How a register is reached; the name is the text of EcrInfo.CommType.</summary>
        public enum CommType
        {
            SERIAL
        }

        /// <summary>The register models, the first being the default. The string value is the model name.</summary>
        public enum ModelList
        {
            [StringValue("NR-500")]
            NR_500,
            [StringValue("NR-300")]
            NR_300,
            [StringValue("NR-400")]
            NR_400,
            [StringValue("ER-230EJ")]
            ER_230EJ,
            [StringValue("ER-260EJ")]
            ER_260EJ
        }

        public enum ProgramStep
        {
            Start
        }

        /// <summary>The keyboard layer; the macro screen shows the program key layer.</summary>
        public enum EcrKbType
        {
            MACRO = 0
        }
    }
}
