/*
 * Edits the option settings of one selected register. OptionsTable describes every grid row,
 * grouped by category, and drives a two-grid view. Values are read from and written to TempBuf, an
 * in-memory Options buffer, which is saved to the database or transferred to or from the register.
 * LoadForm fills TempBuf from the database, or first imports a default options file, then builds
 * the category list, the chosen category's rows, their values, and the rows that category's
 * hide-list removes. SaveTempBuf returns grid edits to TempBuf, Save persists them, and UpDown
 * runs a transfer whose messages reach commResult through the CommResult event. Within a category,
 * grid row i always shows option index i + 1, so the order of OptionsTable rows and of the index
 * enums must agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using System.Windows.Forms;
using CodeBureau;

namespace Main.Program
{
    public partial class OptionsC
    {
        /// <summary>
        /// Option indexes of the SYSTEM category. A member's numeric value is the index handed to
        /// TempBuf, and the grid row that shows it sits at that value minus one. RESERVED0 takes 0,
        /// so BEEPER_ACTIVE is 1 and matches the first SYSTEM descriptor in OptionsTable. Members
        /// from STORE_NAME (80) on are not byte slots: GetOptionValue and SetMiscData route them to
        /// named fields and slot arrays of TempBuf. Adding or removing a member shifts every later
        /// index, so the SYSTEM descriptors must change in step.
        /// </summary>
        public enum SysOptIdx
        {
            RESERVED0,
            BEEPER_ACTIVE,
            BEEPER_ACTIVE_IN_BATTERY_MODE,
            CLERK_ENTRY,
            CLERK_IS,
            CLERK_INTERRUPT,
            /// <summary>
            /// Value 6, grid row 5. UpdateControls reads it on every row pass and keeps it in the
            /// public DecimalPlace field.
            /// </summary>
            DECIMAL_PLACE,
            DATE_FORMAT,
            DESC_PGM_METHOD,
            DRAWER_MUST_BE_SHUT_TO_SALE,
            ACTIVATE_OPEN_DRAWER_ALARM,
            DRAWER_OPEN_TIME,
            ALLOW_POST_TENDER,
            OPEN_DRAWER_ON_POST_TENDER,
            GLOBAL_ENTRY_LIMIT,
            ALLOW_MULTIPLE_RECEIPT,
            DEACTIVATE_SPLIT_PRICING,
            ALLOW_DIRECT_MULTIPLY,
            DIRECT_MULTIPLY_OVER_ONE_DIGIT,
            TRIPLE_MULTIPLICATION,
            DISP_ADD_PRICE_OF_LINKED_ITEM,
            PROMPT_FOR_PRICEIF_PRICE_ZERO,
            COMPULSORY_SUBT_BEFORE_TENDER,
            ENABLE_NOT_FOUND_PLU,
            NOT_FOUND_PLU_TYPE,
            NEGATIVE_SALE_MGR_ONLY,
            ZERO_SALE_MGR_ONLY,
            MODIFIER,
            PRICE_LEVEL,
            KEYBOARD_SHIFT,
            VAT_SHIFT_AFFECT_WHOLE_RECEIPT,
            HASH_IS,
            PCNT_IS_NOT_AFFECT_TO_NET_SALE,
            NOT_COUNT_IN_MEM_IN_VOID_MODE,
            TENDER_VALID_AMT,
            DISABLE_CASH_DECLARATION,
            ALLOW_SALE_WITH_ZERO_STOCK,
            WARNING_BELOW_MINIMUM_STOCK,
            STOCK_PROGRAM_BY_PC_SD_USB,
            USE_Z_P_S_MODE_PASSWORD,
            PRINTER_PAPER_SENSOR_ACTIVE,
            RS_232C_PORT_POWER_ON,
            DISPLAY_4_LINE_IN_REG_MODE,
            SLEEP_MODE_TIME_SET_SECONDS,
            LAUNDRY_FUNCTION,
            SOLAR_CALENDER,
            CHG_CLERK_WITH_OUT_SIGN_OFF,
            CHG_CLERK_DURING_A_RECEIPT,
            /// <summary>
            /// Index values 48 to 54 have a second use in SYSTEM's hide-list: UpdateNotUsedOption
            /// maps a stored 48 to 54 onto the rows from STORE_NAME down, not onto the rows of
            /// these spare members.
            /// </summary>
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            /// <summary>
            /// Value 55, grid row 54. UpdateDgvList uses it to decide whether the DETAIL category
            /// is listed for one model with a 2INCH,1ST printer, and UpdateDgvOption hides this row
            /// for that model with a 2INCH,2ST printer.
            /// </summary>
            USE_RECEIPT_AS_DETAIL,
            NOT_INCREASE_RCPT_AT_CLK_INOUT,
            RESET_TRANSAC_AFTER_CLR_TOTAL,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79,
            /// <summary>
            /// First index read from a named field rather than a byte slot. Indexes 80 to 92 cover
            /// the store name, the drawer and check-change limits, five tare weights, the machine
            /// number and four mode passwords.
            /// </summary>
            STORE_NAME,
            DRAWER_LIMIT,
            CHECK_CHANGE_LIMIT,
            /// <summary>
            /// Tare weights 1 to 5 (indexes 83 to 87) map to zero-based tare slots 0 to 4 in both
            /// GetOptionValue and SetMiscData.
            /// </summary>
            TARE_WEIGHT1,
            TARE_WEIGHT2,
            TARE_WEIGHT3,
            TARE_WEIGHT4,
            TARE_WEIGHT5,
            MACHINE_NUMBER,
            /// <summary>
            /// Mode passwords X, Z, P and S (indexes 89 to 92) map to password slots 0 to 3 in that
            /// order.
            /// </summary>
            X_MODE_PASSWORD,
            Z_MODE_PASSWORD,
            P_MODE_PASSWORD,
            S_MODE_PASSWORD
        }
        /// <summary>
        /// PRINT option indexes, with the same row rule (row = value − 1). Values 1 to 79 are byte
        /// slots read with GetPrintOption. HOME_CURRENCY (80) to CURRENCY_CONV4 (84) are
        /// currency-logo slots 0 to 4, handled as text by GetOptionValue and SetMiscData.
        /// </summary>
        public enum PrtOptIdx
        {
            RESERVED0,
            PRINT_DATE,
            PRINT_TIME,
            PRINT_MACHINE_NO,
            PRINT_CLERK_NAME,
            PRINT_CONSECUTIVE_NO,
            PRINT_SALE_ITEM_NO,
            PRT_PLU_ON_RECEIPT,
            USE_THOUSAND_SEPARATOR,
            /// <summary>
            /// Combo option at index 9: COMMA is stored as 0, SPACE as 1 and DOT as 2, in the order
            /// its descriptor lists the choices.
            /// </summary>
            SEPARATOR_TYPE,
            PRT_RECEIPT_WHEN_SIGN_ON_OFF,
            ALLOW_SECOND_RECEIPT,
            PRINT_SUBTOTAL_WHEN_PRESSED,
            PRINT_SUBTOTAL_WITHOUT_TAX,
            PRT_GROUP_TOTAL_AFTER_TENDER,
            VOLUME_UNIT,
            NOT_PRINT_IN_VOID_MODE,
            SURPRESS_BITMAP_IN_PGM_X_Z,
            PRE_FEED_LINE_RECEIPT,
            POST_FEED_LINE_RECEIPT,
            PRINT_INVOICE_AFTER_CASH,
            PRINT_DOUBLE_HIGH_ALL_TOTAL_AMT,
            MISC22,
            PRINT_CUSTOMER_INFO,
            SCAN_PLU_NAME_AND_PRICE,
            NOT_PRN_OPEN_AND_SERV_OPERATION,
            ALLOW_COPY_VDA_RECEIPT,
            BOLD_DESC_FOR_TOTAL_PAYMENT,
            PRINT_QUANTITY_ON_RECEIPT,
            USE_TAXABLE_DESC_OF_FIN_ON_RCPT,
            SCAN_ONLY_PLU_PRICE,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79,
            /// <summary>
            /// Index 80, currency-logo slot 0. The four conversion entries that follow are slots 1
            /// to 4.
            /// </summary>
            HOME_CURRENCY,
            CURRENCY_CONV1,
            CURRENCY_CONV2,
            CURRENCY_CONV3,
            CURRENCY_CONV4
        }
        /// <summary>
        /// REPORT option indexes, all byte slots. Neither GetOptionValue nor SetMiscData has a
        /// special case for this category, so each of the 79 REPORT rows is read and written
        /// through GetReportOption and SetReportOption at row + 1.
        /// </summary>
        public enum RptOptIdx
        {
            RESERVED0,
            CASH_DECLA_REQ_BEFORE_REPORT,
            ONLY_ONE_X_RPT_BEF_CASH_DECL,
            DISABLE_X_REPORT,
            OPEN_DRAWER_WHEN_REPORTS_RUN,
            SURPRESS_PRT_OF_LAST_REPT_DATE,
            RESET_RECEIPT_NO_AFT_Z_REPORT,
            RESET_GRAND_TOTAL_AFT_Z_REPORT,
            RESET_Z_CNT_AFT_Z1_FIN_RPT,
            RESET_Z_CNT_AFT_Z1_TIME_RPT,
            RESET_Z_CNT_AFT_Z1_PLU_RPT,
            RESET_Z_CNT_AFT_Z1_CLERK_RPT,
            RESET_Z_CNT_AFT_Z1_GROUP_RPT,
            RESET_Z_CNT_AFT_Z2_DAILY_RPT,
            RESET_ORDER_NO_AFT_Z1_REPORT,
            RESET_TICKET_NO_AFT_Z1_REPORT,
            PRINT_Z_COUNTER_ON_REPORT,
            SKIP_ZERO_TOTALS_ON_FIN_REPT,
            PRT_NEGATIVE_ITEM_ON_FIN_REPT,
            PRT_AUDACTION_ON_FIN_REPT,
            PRT_AVG_ITEM_CUST_ON_FIN_REPT,
            PRT_AVG_AMT_CUST_ON_FIN_REPT,
            PRT_CLERK_REPT_AFTER_FIN_REPT,
            PRT_DOUBLE_FIN_REPORT,
            PRT_GROSS_TOTAL_ON_X_FIN_REPT,
            PRT_GROSS_TOTAL_ON_Z_FIN_REPT,
            PRT_GRAND_TOTAL_ON_X_FIN_REPT,
            PRT_GRAND_TOTAL_ON_Z_FIN_REPT,
            PRT_GRAND_TOTAL,
            SKIP_ZERO_TOTALS_ON_CLERK_REPT,
            PRT_MEDIA_TOTALS_ON_CLERK_REPT,
            SKIP_ZERO_TOTALS_ON_PLU_REPT,
            PRT_PLU_NUM_ON_PLU_REPORT,
            PRT_PCNT_OF_SALES_ON_PLU_REPORT,
            PRT_PLU_BY_PRICE_LEVEL_REPORT,
            ALLOW_Z_STOCK_REPORT,
            PRT_WHEN_POLLING_REPORTS,
            PRINT_PLU_ON_FINANCIAL_REPORT,
            PRINT_TRAIN_TOTAL_IN_FINANCIAL,
            PRT_VAT_BREAKDOWN_ON_FIN_RPT,
            PRT_VAT_BREAKDOWN_ON_CLK_RPT,
            PRT_GROUP_ON_FINANCIAL_REPORT,
            PRT_ALLOW_Z_FIN_WITH_OPTN_CLK_INT,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }
        /// <summary>
        /// TAX option indexes, all byte slots. The spare names do not match their numbers: MISC10
        /// follows TAX1_SHIFT (8) and so has the value 9, and the last spare, MISC79, is 78. The
        /// TAX list therefore has 78 rows.
        /// </summary>
        public enum TaxOptIdx
        {
            RESERVED0,
            PRINT_TAX_SYMBOL,
            PRINT_TAX_AMOUNT,
            PRINT_TAXABLE_TOTAL,
            PRINT_TAX_RATE,
            PRINT_VAT_BREAKDOWN,
            TAX_AMT,
            /// <summary>
            /// Value 7. Its descriptor is of kind NUO, so UpdateControls shows the stored byte as
            /// plain digits rather than as a checkbox or a choice.
            /// </summary>
            TAX_SYMBOL,
            TAX1_SHIFT,
            MISC10,
            MISC11,
            MISC12,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }
        /// <summary>
        /// CURRENCY option indexes, all byte slots read via GetCurrencyOption. After
        /// PRINT_CURR_CONV_TOTAL (5) the spare names run one ahead of their values: MISC7 is 6 and
        /// MISC79 is 78, so CURRENCY also has 78 rows.
        /// </summary>
        public enum CurOptIdx
        {
            RESERVED0,
            PRT_EURO_AMOUNT_TOTAL,
            PRT_EURO_AMOUNT_INPUT_AMT,
            PRT_EURO_AMOUNT_CHANGE,
            /// <summary>
            /// Value 4. Its combo stores HOME as 0 and EURO as 1.
            /// </summary>
            BASE_CURRENCY,
            PRINT_CURR_CONV_TOTAL,
            MISC7,
            MISC8,
            MISC9,
            MISC10,
            MISC11,
            MISC12,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }
        /// <summary>
        /// ROUND option indexes. Values 1 to 79 are byte slots. ROUND_TABLE_END1 (80) to
        /// ROUND_TABLE_VALUE5 (89) alternate between end and value for round-table slots 0 to 4.
        /// Example: 83 is ROUND_TABLE_VALUE2, so it reads GetRoundValue(1) and its grid row is 82.
        /// </summary>
        public enum RndOptIdx
        {
            RESERVED0,
            /// <summary>
            /// Value 1. Its combo maps ROUND_TABLE, SWEDISH and the third choice to 0, 1 and 2.
            /// </summary>
            ROUND_TABLE_TYPE,
            MISC2,
            ALLOW_ROUND_ON_SUBT,
            ALLOW_ROUND_ON_CASH,
            PCNT_AND_TAX_ROUNDING,
            SPLIT_PRICE,
            MISC7,
            MISC8,
            MISC9,
            MISC10,
            MISC11,
            MISC12,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79,
            /// <summary>
            /// From here on, index 80 + 2k reads GetRoundEnd(k) and index 81 + 2k reads
            /// GetRoundValue(k), for k from 0 to 4, both parsed back as signed int.
            /// </summary>
            ROUND_TABLE_END1,
            ROUND_TABLE_VALUE1,
            ROUND_TABLE_END2,
            ROUND_TABLE_VALUE2,
            ROUND_TABLE_END3,
            ROUND_TABLE_VALUE3,
            ROUND_TABLE_END4,
            ROUND_TABLE_VALUE4,
            ROUND_TABLE_END5,
            ROUND_TABLE_VALUE5
        }
        /// <summary>
        /// LOGO option indexes, all byte slots read through GetLogoOption. Indexes 9 to 12 hold
        /// image numbers edited as text, and the rest are checkboxes or spares.
        /// </summary>
        public enum LogOptIdx
        {
            RESERVED0,
            PRINT_PREAMBLE_MESG_IN_RCPT,
            PRINT_POSTAMBLE_MESG_IN_RCPT,
            PRINT_PREAMBLE_MESG_IN_GUEST,
            PRINT_POSTAMBLE_MESG_IN_GUEST,
            PRINT_PREAMBLE_IMG_IN_RCPT,
            PRINT_POSTAMBLE_IMG_IN_RCPT,
            PRINT_PREAMBLE_IMG_IN_GUEST,
            PRINT_POSTAMBLE_IMG_IN_GUEST,
            PREAMBLE_IMAGE_NO_ON_RECEIPT,
            POSTAMBLE_IMAGE_NO_ON_RECEIPT,
            PREAMBLE_IMAGE_NO_ON_GUEST,
            POSTAMBLE_IMAGE_NO_ON_GUEST,
            PRT_PRE_MSG_ON_ORDER_IN_RCPT,
            PRINT_PREAMBLE_MESG_ON_TICKET,
            PRT_PRE_LOGO_ON_ORDER_IN_RCPT,
            PRINT_PREAMBLE_LOGO_ON_TICKET,
            /// <summary>
            /// Value 17. Its OptionsTable row carries a label for a remote-journal message, but
            /// reads and writes still go to logo byte slot 17.
            /// </summary>
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }
        /// <summary>
        /// KP option indexes. Values 1 to 79 are byte slots. KP_START_NUMBER (80) is the uint
        /// KpStartNum field, read and written outside the byte getters and setters.
        /// </summary>
        public enum KpOptIdx
        {
            RESERVED0,
            PRINT_KP_ORDER_ON_RECEIPT,
            PRINT_PRICE_ON_KP,
            SEND_TO_KP_IN_VOID_MODE,
            SEND_ORDER_TO_KP_AT_SUBTOTAL,
            COMBINE_LIKE_ITEMS_ON_KP,
            PRIORITY_PRINT_BY_GROUP_ON_KP,
            PRT_GROUP_DETAIL_ON_KP,
            TWO_LINE_PRINT_ON_KP,
            PRINT_PLU_NUMBER_ON_KP,
            PRINT_PLU_NUMBER_ON_TICKET,
            PRINT_TOTAL_AMT_OF_PLU_ON_KP,
            PRINT_ROUND_AMOUNT_ON_KP,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79,
            /// <summary>
            /// Value 80, the 80th KP row (row 79), after the 67 spares that pad the list from 13 to
            /// 79.
            /// </summary>
            KP_START_NUMBER
        }
        /// <summary>
        /// BARCODE option indexes, all byte slots. BARCODE_TYPE and BAR_WEIGHT_TYPE are combo rows
        /// whose byte is the position of the chosen item. The two length options and the decimal
        /// count are text rows whose byte is the typed number itself.
        /// </summary>
        public enum BarOptIdx
        {
            RESERVED0,
            BARCODE_TYPE,
            LENGTH_OF_FIELD1_PLU_CODE,
            LENGTH_OF_PRICE_OR_WEIGHT,
            DECIMAL_NUM_FOR_WEIGHT,
            BAR_WEIGHT_TYPE,
            MISC6,
            MISC7,
            MISC8,
            MISC9,
            MISC10,
            MISC11,
            MISC12,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }
        /// <summary>
        /// EJ option indexes, all byte slots read through GetEJOption.
        /// </summary>
        public enum EjOptIdx
        {
            RESERVED0,
            EJOURNAL_ENABLE,
            PROMPT_WHEN_EJ_BUFF_IS_FULL,
            STOP_WHEN_EJ_BUFF_IS_FULL,
            SEND_ONLY_NEG_ENTRIES_TO_EJ,
            SEND_RESET_REPORT_TO_EJ,
            EJ_PRINTING,
            /// <summary>
            /// Value 7, grid row 6. On a three-port register UpdateDgvOption rewrites this row's
            /// label so the range it shows is 0 to 3.
            /// </summary>
            EJ_PORT,
            PRINT_SMALL_FONT_EJ_REPORT,
            EJ_SAVE_TO_SD,
            MISC10,
            MISC11,
            MISC12,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }
        /// <summary>
        /// TRAIN_MODE option indexes. Values 1 to 79 are byte slots. TRAIN_MODE_PASSWORD (80) is
        /// the uint TrainPassword field.
        /// </summary>
        public enum TraOptIdx
        {
            RESERVED0,
            OPEN_DRAWER_IN_TRAIN_MODE,
            PRT_TRAIN_MODE_TITLE,
            SEND_TO_KP_IN_TRAIN_MODE,
            PRINT_JOURNAL_IN_TRAIN_MODE,
            /// <summary>
            /// A spare slot between named options. Its OptionsTable row keeps
            /// PRT_TRAIN_CLK_START_END_MESSAGE at index 6.
            /// </summary>
            MISC5,
            PRT_TRAIN_CLK_START_END_MESSAGE,
            PRINT_EJ_IN_TRAINING_MODE,
            MISC8,
            MISC9,
            MISC10,
            MISC11,
            MISC12,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79,
            /// <summary>
            /// Value 80, read from TrainPassword by GetOptionValue and parsed back as uint by
            /// SetMiscData.
            /// </summary>
            TRAIN_MODE_PASSWORD
        }
        /// <summary>
        /// TABLE option indexes, all byte slots read with GetTableOption and written with
        /// SetTableOption.
        /// </summary>
        public enum TabOptIdx
        {
            RESERVED0,
            CHARGE_POSTING,
            REQ_X_MODE_TO_OPEN_CLOSE_CHECK,
            CONSOLIDATION_ON_CHECK_TRACK,
            PRT_VOID_AND_RTN_ON_CHECK_BILL,
            PRT_GUEST_CHECK_AT_FINALIZED,
            PRINT_DATE_ON_SERV_HARD_CHK,
            SUPPRESS_NEW_BALANCE_RECEIPT,
            PRT_TABLE_SERV_IN_REPORT,
            COMP_E_T_D_BEFORE_TENDERING,
            /// <summary>
            /// Indexes 10 and 11 have TXT rows, so their bytes are shown as digits. SaveTempBuf
            /// parses them back with Convert.ToInt16, because SetMiscData has no TABLE case.
            /// </summary>
            PRT_INVOICE_IN_CHECK_RECEIPT,
            PRT_INVOICE_IN_EXT_CHECK_RCPT,
            PRINT_TABLE_ONLY_WITH_PRINTCHECK,
            RESET_GST_AFT_SERVICE_HARD_CHK,
            PRT_TAX_FOR_LAST_SERVICED_ITEMS,
            PRT_CHECK_NO_LINE_ON_GUEST_CHECK,
            DISABLE_LINE_FINE_ON_SLIP_PRINTER,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }
        /// <summary>
        /// Indexes of the category OptList.DETAIL, whose descriptors carry the tag JOURNAL. Its
        /// values go through GetJournaOption and SetJournaOption. UpdateNotUsedOption hides rows 0,
        /// 4, 5 and 6 (indexes 1, 5, 6 and 7), or only row 6, depending on the printer string.
        /// </summary>
        public enum JrnOptIdx
        {
            RESERVED0,
            JOURNAL_IS_OFF,
            CONDENSE_JOURNAL_PRINT,
            NOT_PRINT_MSG_ON_JOURNAL,
            USE_SPOOL,
            PRINT_PREAMBLE_IMG_ON_JOURNAL,
            PRINT_POSTAMBLE_IMG_ON_JOURANL,
            ONLY_PRINT_FACTURA_ON_JOURNAL,
            MISC8,
            MISC9,
            MISC10,
            MISC11,
            MISC12,
            MISC13,
            MISC14,
            MISC15,
            MISC16,
            MISC17,
            MISC18,
            MISC19,
            MISC20,
            MISC21,
            MISC22,
            MISC23,
            MISC24,
            MISC25,
            MISC26,
            MISC27,
            MISC28,
            MISC29,
            MISC30,
            MISC31,
            MISC32,
            MISC33,
            MISC34,
            MISC35,
            MISC36,
            MISC37,
            MISC38,
            MISC39,
            MISC40,
            MISC41,
            MISC42,
            MISC43,
            MISC44,
            MISC45,
            MISC46,
            MISC47,
            MISC48,
            MISC49,
            MISC50,
            MISC51,
            MISC52,
            MISC53,
            MISC54,
            MISC55,
            MISC56,
            MISC57,
            MISC58,
            MISC59,
            MISC60,
            MISC61,
            MISC62,
            MISC63,
            MISC64,
            MISC65,
            MISC66,
            MISC67,
            MISC68,
            MISC69,
            MISC70,
            MISC71,
            MISC72,
            MISC73,
            MISC74,
            MISC75,
            MISC76,
            MISC77,
            MISC78,
            MISC79
        }

        /// <summary>
        /// Display name of each category for the category list, made of the localized category
        /// word, a space and the localized word for option. UpdateDgvList looks each name up by
        /// key, but it walks the dictionary only by its count.
        /// </summary>
        public Dictionary<ConstDefine.OptList, string> OPTIONLIST;
        /// <summary>
        /// Row descriptors for every category in display order. Element [0] is the category tag
        /// GetControlsTable matches, and [1] is the row kind: CHK, CMB, TXT, or NUO for spare
        /// slots. Element [2] is the label. CMB rows then list their choices in stored-value order,
        /// and most TXT rows add one number string that goes to the grid builder with the rest of
        /// the row.
        /// </summary>
        public List<string[]> OptionsTable;
        /// <summary>
        /// Register being edited. Its store and register ids key the database rows. Its model,
        /// printer, serial-port count and connection fields decide which rows are visible and which
        /// channel a transfer opens.
        /// </summary>
        private Main.MainForm.EcrInfo SelectedEcr;
        /// <summary>
        /// View holding the category list grid (dgvList), the option grid (dgvOption), the panel
        /// that LoadForm shows or hides, and the transfer direction.
        /// </summary>
        private OptionsV View;
        /// <summary>
        /// Working copy of the register's options. It is null until LoadForm finds stored data, so
        /// every method that reads it must run after that. SaveTempBuf writes grid edits into it,
        /// SaveData persists it and reads it back, and a successful transfer reloads it.
        /// </summary>
        private Options TempBuf;
        /// <summary>
        /// Value of the SYSTEM option DECIMAL_PLACE as an int, refreshed by UpdateControls each
        /// time it fills the grid.
        /// </summary>
        public int DecimalPlace;
        /// <summary>
        /// Set by SaveTempBuf after any complete pass over the grid, even when no value differed,
        /// and cleared only by SaveData. CheckValueChanged and UpDown use it to decide whether to
        /// offer a save.
        /// </summary>
        public bool valueChanged = false;

        /// <summary>
        /// Messages from the current transfer, one per line ending in CR LF. UpDownData clears it
        /// first, and the transfer completion handler compares it with a single expected success
        /// line.
        /// </summary>
        public string commResult { get; set; }

        /// <summary>
        /// Raised by UpDownData on the worker thread with one status message. The constructor
        /// attaches GetCommResult, which appends that message to commResult.
        /// </summary>
        public event GetCommResult CommResult;
        /// <summary>
        /// Monitor object for appends to commResult.
        /// </summary>
        private object lockThis;

        /// <summary>
        /// Builds the category names and the full descriptor table, then stores the view and the
        /// register. Nothing is read from the database here, so LoadForm must run before any method
        /// that touches TempBuf.
        /// </summary>
        public OptionsC(OptionsV _view, Main.MainForm.EcrInfo _selectedEcr)
        {
            // Thirteen entries, one per category shown in the list. UpdateDgvList adds one list
            // row per entry and fetches each name by key.
            OPTIONLIST = new Dictionary<ConstDefine.OptList,string>();
            OPTIONLIST.Add(ConstDefine.OptList.SYSTEM, Resources.Language.DescList.SYSTEM + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.PRINT, Resources.Language.DescList.PRINT + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.REPORT, Resources.Language.DescList.REPORT + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.TAX, Resources.Language.DescList.TAX + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.CURRENCY, Resources.Language.DescList.CURRENCY + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.ROUND, Resources.Language.DescList.ROUND + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.LOGO, Resources.Language.DescList.LOGO + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.KP, Resources.Language.DescList.KP + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.BARCODE, Resources.Language.DescList.BARCODE + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.EJ, Resources.Language.DescList.EJ + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.TRAIN_MODE, Resources.Language.DescList.TRAIN_MODE + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.TABLE, Resources.Language.DescList.TABLE + " " + Resources.Language.DescList.OPTION);
            OPTIONLIST.Add(ConstDefine.OptList.DETAIL, Resources.Language.DescList.DETAIL + " " + Resources.Language.DescList.OPTION);

            // Descriptors are appended category by category, in option-index order.
            // GetControlsTable filters by tag but keeps this order, which is what ties row i to
            // option index i + 1.
            OptionsTable = new List<string[]>();

            // First SYSTEM descriptor, index 1. Checkbox rows have only tag, kind and label.
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.BEEPER_ACTIVE });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.BEEPER_ACTIVE_IN_BATTERY_MODE });
            // Combo row at index 3. UpdateControls shows arr[value + 3], so a stored 0 displays
            // PUSH and a stored 1 displays CODE. SaveTempBuf writes back the chosen item's
            // position.
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.CLERK_ENTRY, Resources.Language.DescList.PUSH, Resources.Language.DescList.CODE });
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.CLERK_IS, Resources.Language.DescList.STAYDOWN, Resources.Language.DescList.POPUP });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.CLERK_INTERRUPT});
            // TXT row at index 6. The range appears only in the label text, and the trailing "1"
            // travels with the row to the grid builder.
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.DECIMAL_PLACE + " (0-3)", "1" });
            // Stored 0, 1 or 2 selects MMDDYY, DDMMYY or YYMMDD. A stored 2, for example, displays
            // arr[5].
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.DATE_FORMAT, Resources.Language.DescList.MMDDYY, Resources.Language.DescList.DDMMYY, Resources.Language.DescList.YYMMDD });
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.DESC_PGM_METHOD, Resources.Language.DescList.OVERLAY, Resources.Language.DescList.CODE });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.DRAWER_MUST_BE_SHUT_TO_SALE});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.ACTIVATE_OPEN_DRAWER_ALARM});
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.DRAWER_OPEN_TIME + " (0-99)", "2" });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.ALLOW_POST_TENDER});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.OPEN_DRAWER_ON_POST_TENDER});
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.GLOBAL_ENTRY_LIMIT + " (0-14)", "2" });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.ALLOW_MULTIPLE_RECEIPT});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.DEACTIVATE_SPLIT_PRICING});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.ALLOW_DIRECT_MULTIPLY});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.DIRECT_MULTIPLY_OVER_ONE_DIGIT});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.TRIPLE_MULTIPLICATION});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.DISP_ADD_PRICE_OF_LINKED_ITEM});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.PROMPT_FOR_PRICEIF_PRICE_ZERO});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.COMPULSORY_SUBT_BEFORE_TENDER});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.ENABLE_NOT_FOUND_PLU});
            // Combo row at index 24: QUICK is 0 and FULL is 1.
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.NOT_FOUND_PLU_TYPE, Resources.Language.DescList.QUICK, Resources.Language.DescList.FULL });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.NEGATIVE_SALE_MGR_ONLY});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.ZERO_SALE_MGR_ONLY});
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.MODIFIER, Resources.Language.DescList.POPUP_ITEM, Resources.Language.DescList.POPUP_SALE, Resources.Language.DescList.STAY_DOWN });
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.PRICE_LEVEL, Resources.Language.DescList.POPUP_ITEM, Resources.Language.DescList.POPUP_SALE, Resources.Language.DescList.STAY_DOWN });
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.KEYBOARD_SHIFT, Resources.Language.DescList.POPUP_ITEM, Resources.Language.DescList.POPUP_SALE, Resources.Language.DescList.STAY_DOWN });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.VAT_SHIFT_AFFECT_WHOLE_RECEIPT});
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.HASH_IS, Resources.Language.DescList.NONADD, Resources.Language.DescList.NORMAL });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.PCNT_IS_NOT_AFFECT_TO_NET_SALE});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.NOT_COUNT_IN_MEM_IN_VOID_MODE});
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.TENDER_VALID_AMT, Resources.Language.DescList.AMT_TENDERED, Resources.Language.DescList.AMT_OF_SALE });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.DISABLE_CASH_DECLARATION});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.ALLOW_SALE_WITH_ZERO_STOCK});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.WARNING_BELOW_MINIMUM_STOCK});
            OptionsTable.Add(new string[] { "SYSTEM", "CMB", Resources.Language.DescList.STOCK_PROGRAM_BY_PC_SD_USB, Resources.Language.DescList.ADD, Resources.Language.DescList.SUBTRACT, Resources.Language.DescList.REPLACE });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.USE_Z_P_S_MODE_PASSWORD});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.PRINTER_PAPER_SENSOR_ACTIVE});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.RS_232C_PORT_POWER_ON});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.DISPLAY_4_LINE_IN_REG_MODE});
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.SLEEP_MODE_TIME_SET_SECONDS, "3" });
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.LAUNDRY_FUNCTION});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.SOLAR_CALENDER});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.CHG_CLERK_WITH_OUT_SIGN_OFF});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.CHG_CLERK_DURING_A_RECEIPT});
            // Spare SYSTEM slots 48 to 54 keep their row positions so that later rows stay
            // aligned. UpdateControls shows them as raw numbers.
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC54" });
            // Index 55, read by UpdateDgvList to decide whether DETAIL is listed, and hidden as
            // row 54 by UpdateDgvOption for one model and printer pair.
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.USE_RECEIPT_AS_DETAIL});
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", Resources.Language.DescList.NOT_INCREASE_RCPT_AT_CLK_IN_OUT});
            // This label is a literal string rather than a resource entry, so it is shown the same
            // in every language.
            OptionsTable.Add(new string[] { "SYSTEM", "CHK", "RESET_TRANSAC_AFTER_CLR_TOTAL" });
            // Spares 58 to 79 pad SYSTEM to 79 rows, so that STORE_NAME lands on index 80 and on
            // grid row 79.
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "SYSTEM", "NUO", "MISC79" });
            // Rows for indexes 80 to 92. Their values come from named TempBuf fields through
            // GetOptionValue and go back through SetMiscData. SYSTEM hide-list values 48 to 53
            // remove them in groups.
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.STORE_NAME, "8" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.DRAWER_LIMIT, "8" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.CHECK_CHANGE_LIMIT, "8" });
            // The five tare-weight rows share one resource label with the numbers 1 to 5 appended,
            // and map to tare slots 0 to 4.
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.TARE_WEIGHT + " 1", "4" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.TARE_WEIGHT + " 2", "4" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.TARE_WEIGHT + " 3", "4" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.TARE_WEIGHT + " 4", "4" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.TARE_WEIGHT + " 5", "4" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", Resources.Language.DescList.MACHINE_NUMBER, "5" });
            // Mode-password rows for X, Z, P and S, built from a letter plus the shared label, map
            // to password slots 0 to 3.
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", "X " + Resources.Language.DescList.MODE_PASSWORD, "6" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", "Z " + Resources.Language.DescList.MODE_PASSWORD, "6" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", "P " + Resources.Language.DescList.MODE_PASSWORD, "6" });
            OptionsTable.Add(new string[] { "SYSTEM", "TXT", "S " + Resources.Language.DescList.MODE_PASSWORD, "6" });
                                                      
            // PRINT descriptors cover indexes 1 to 84: 79 byte rows followed by five currency text
            // rows.
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_DATE});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_TIME});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_MACHINE_NO});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_CLERK_NAME});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_CONSECUTIVE_NO});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_SALE_ITEM_NO});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRT_PLU_ON_RECEIPT });
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.USE_THOUSAND_SEPARATOR});
            // Combo row at index 9: COMMA 0, SPACE 1, DOT 2.
            OptionsTable.Add(new string[] { "PRINT", "CMB", Resources.Language.DescList.SEPARATOR_TYPE, Resources.Language.DescList.COMMA, Resources.Language.DescList.SPACE, Resources.Language.DescList.DOT });
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRT_RECEIPT_WHEN_SIGN_ON_OFF});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.ALLOW_SECOND_RECEIPT});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_SUBTOTAL_WHEN_PRESSED});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_SUBTOTAL_WITHOUT_TAX});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRT_GROUP_TOTAL_AFTER_TENDER });
            // Combo row at index 15: GAL is 0 and LTR is 1.
            OptionsTable.Add(new string[] { "PRINT", "CMB", Resources.Language.DescList.VOLUME_UNIT, Resources.Language.DescList.GAL, Resources.Language.DescList.LTR });
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.NOT_PRINT_IN_VOID_MODE});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.SURPRESS_BITMAP_IN_PGM_X_Z});
            // Feed-line counts are TXT rows backed by byte slots. SetMiscData returns false for
            // them, so their text is parsed with Convert.ToInt16 and written through
            // SetPrintOption.
            OptionsTable.Add(new string[] { "PRINT", "TXT", Resources.Language.DescList.PRE_FEED_LINE_RECEIPT + " (0-5)", "1" });
            OptionsTable.Add(new string[] { "PRINT", "TXT", Resources.Language.DescList.POST_FEED_LINE_RECEIPT + " (0-5)", "1" });
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_INVOICE_AFTER_CASH});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_DOUBLE_HIGH_ALL_TOTAL_AMT});
            // Spare index 22 sits between named rows and keeps PRINT_CUSTOMER_INFO at 23.
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_CUSTOMER_INFO});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.SCAN_PLU_NAME_AND_PRICE});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.NOT_PRN_OPEN_AND_SERV_OPERATION});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.ALLOW_COPY_VDA_RECEIPT});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.BOLD_DESC_FOR_TOTAL_PAYMENT});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.PRINT_QUANTITY_ON_RECEIPT});
            OptionsTable.Add(new string[] { "PRINT", "CHK", Resources.Language.DescList.USE_TAXABLE_DESC_OF_FIN_ON_RCPT});
            // This label is a literal rather than a resource entry, so it is not translated.
            OptionsTable.Add(new string[] { "PRINT", "CHK", "SCAN_ONLY_PLU_PRICE" });
            // Spares 31 to 79 pad PRINT so that HOME_CURRENCY lands on index 80.
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "PRINT", "NUO", "MISC79" });
            // Currency text rows at indexes 80 to 84. The number string is produced by
            // 5.ToString() and is the same "5" the other rows write as a literal.
            OptionsTable.Add(new string[] { "PRINT", "TXT", Resources.Language.DescList.HOME_CURRENCY, 5.ToString() });
            OptionsTable.Add(new string[] { "PRINT", "TXT", Resources.Language.DescList.CURRENCY_CONV + " 1", 5.ToString() });
            OptionsTable.Add(new string[] { "PRINT", "TXT", Resources.Language.DescList.CURRENCY_CONV + " 2", 5.ToString() });
            OptionsTable.Add(new string[] { "PRINT", "TXT", Resources.Language.DescList.CURRENCY_CONV + " 3", 5.ToString() });
            OptionsTable.Add(new string[] { "PRINT", "TXT", Resources.Language.DescList.CURRENCY_CONV + " 4", 5.ToString() });

            // REPORT descriptors cover indexes 1 to 79 and are all byte rows.
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.CASH_DECLA_REQ_BEFORE_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.ONLY_ONE_X_RPT_BEF_CASH_DECL});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.DISABLE_X_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.OPEN_DRAWER_WHEN_REPORTS_RUN});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.SURPRESS_PRT_OF_LAST_REPT_DATE});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_RECEIPT_NO_AFT_Z_FIN_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_GRAND_TOTAL_AFT_Z_FIN_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_Z_CNT_AFT_Z1_FIN_RPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_Z_CNT_AFT_Z1_TIME_RPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_Z_CNT_AFT_Z1_PLU_RPT });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_Z_CNT_AFT_Z1_CLERK_RPT });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_Z_CNT_AFT_Z1_GROUP_RPT });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_Z_CNT_AFT_Z2_DAILY_RPT });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_ORDER_NO_AFT_Z1_REPORT });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.RESET_TICKET_NO_AFT_Z1_REPORT });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRINT_Z_COUNTER_ON_REPORT });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.SKIP_ZERO_TOTALS_ON_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_NEGATIVE_ITEM_ON_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_AUDACTION_ON_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_AVG_ITEM_CUST_ON_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_AVG_AMT_CUST_ON_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_CLERK_REPT_AFTER_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_DOUBLE_FIN_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_GROSS_TOTAL_ON_X_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_GROSS_TOTAL_ON_Z_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_GRAND_TOTAL_ON_X_FIN_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_GRAND_TOTAL_ON_Z_FIN_REPT});
            // Combo row at index 28: NET is stored as 0 and GROSS as 1.
            OptionsTable.Add(new string[] { "REPORT", "CMB", Resources.Language.DescList.PRT_GRAND_TOTAL, Resources.Language.DescList.NET, Resources.Language.DescList.GROSS });
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.SKIP_ZERO_TOTALS_ON_CLERK_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_MEDIA_TOTALS_ON_CLERK_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.SKIP_ZERO_TOTALS_ON_PLU_REPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_PLU_NUM_ON_PLU_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_PCNT_OF_SALES_ON_PLU_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_PLU_BY_PRICE_LEVEL_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.ALLOW_Z_STOCK_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_WHEN_POLLING_REPORTS});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRINT_PLU_ON_FINANCIAL_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRINT_TRAIN_TOTAL_IN_FINANCIAL});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_VAT_BREAKDOWN_ON_FIN_RPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_VAT_BREAKDOWN_ON_CLK_RPT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_GROUP_ON_FINANCIAL_REPORT});
            OptionsTable.Add(new string[] { "REPORT", "CHK", Resources.Language.DescList.PRT_ALLOW_Z_FIN_WITH_OPTN_CLK_INT});
            // Spares 43 to 79 complete the REPORT list at 79 rows.
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "REPORT", "NUO", "MISC79" });

            // TAX descriptors cover indexes 1 to 78.
            OptionsTable.Add(new string[] { "TAX", "CHK", Resources.Language.DescList.PRINT_TAX_SYMBOL});
            OptionsTable.Add(new string[] { "TAX", "CHK", Resources.Language.DescList.PRINT_TAX_AMOUNT});
            OptionsTable.Add(new string[] { "TAX", "CHK", Resources.Language.DescList.PRINT_TAXABLE_TOTAL });
            OptionsTable.Add(new string[] { "TAX", "CHK", Resources.Language.DescList.PRINT_TAX_RATE });
            OptionsTable.Add(new string[] { "TAX", "CHK", Resources.Language.DescList.PRINT_VAT_BREAKDOWN });
            // Combo row at index 6: ITEM is 0 and COMBINE is 1.
            OptionsTable.Add(new string[] { "TAX", "CMB", Resources.Language.DescList.TAX_AMT, Resources.Language.DescList.ITEM, Resources.Language.DescList.COMBINE });
            // Index 7 is a NUO row with a literal label, so its byte is shown as digits.
            OptionsTable.Add(new string[] { "TAX", "NUO", "TAX SYMBOL" });
            OptionsTable.Add(new string[] { "TAX", "CHK", Resources.Language.DescList.TAX1_SHIFT });
            // The spare labels restart at MISC10 for index 9, one behind the label number,
            // matching the TaxOptIdx names.
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC10" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC11" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC12" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "TAX", "NUO", "MISC79" });

            // CURRENCY descriptors cover indexes 1 to 78.
            OptionsTable.Add(new string[] { "CURRENCY", "CHK", Resources.Language.DescList.PRT_EURO_AMOUNT_TOTAL });
            OptionsTable.Add(new string[] { "CURRENCY", "CHK", Resources.Language.DescList.PRT_EURO_AMOUNT_INPUT_AMT });
            OptionsTable.Add(new string[] { "CURRENCY", "CHK", Resources.Language.DescList.PRT_EURO_AMOUNT_CHANGE });
            // Combo row at index 4: HOME is 0 and EURO is 1.
            OptionsTable.Add(new string[] { "CURRENCY", "CMB", Resources.Language.DescList.BASE_CURRENCY, Resources.Language.DescList.HOME, Resources.Language.DescList.EURO});
            OptionsTable.Add(new string[] { "CURRENCY", "CHK", Resources.Language.DescList.PRINT_CURR_CONV_TOTAL });                       
            // The spare labels begin at MISC7 for index 6 and continue to MISC79 for index 78.
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC7" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC8" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC9" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC10" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC11" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC12" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "CURRENCY", "NUO", "MISC79" });

            // ROUND descriptors: combo rows at indexes 1, 5 and 6, a spare at 2, checkboxes at 3
            // and 4, spares through 79, then ten round-table text rows at 80 to 89.
            OptionsTable.Add(new string[] { "ROUND", "CMB", Resources.Language.DescList.ROUND_TABLE_TYPE, Resources.Language.DescList.ROUND_TABLE, Resources.Language.DescList.SWEDISH, Resources.Language.DescList.CANANDIAN});
            // Index 2 is a spare between the table type and the rounding checkboxes.
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC2" });
            OptionsTable.Add(new string[] { "ROUND", "CHK", Resources.Language.DescList.ALLOW_ROUND_ON_SUBT});
            OptionsTable.Add(new string[] { "ROUND", "CHK", Resources.Language.DescList.ALLOW_ROUND_ON_CASH});
            // PCNT_AND_TAX_ROUNDING and SPLIT_PRICE use the same three choices, stored as 0, 1 or
            // 2 in the listed order.
            OptionsTable.Add(new string[] { "ROUND", "CMB", Resources.Language.DescList.PCNT_AND_TAX_ROUNDING, Resources.Language.DescList.ROUND_UP_0_005, Resources.Language.DescList.ROUND_UP, Resources.Language.DescList.ROUND_DOWN });
            OptionsTable.Add(new string[] { "ROUND", "CMB", Resources.Language.DescList.SPLIT_PRICE, Resources.Language.DescList.ROUND_UP_0_005, Resources.Language.DescList.ROUND_UP, Resources.Language.DescList.ROUND_DOWN });
            // Spares 7 to 79 pad ROUND so that the round-table rows start at index 80.
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC7" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC8" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC9" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC10" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC11" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC12" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "ROUND", "NUO", "MISC79" });
            // Round-table rows alternate end and value. Row 79 is index 80, GetRoundEnd(0), and
            // row 80 is index 81, GetRoundValue(0).
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_END + " 1", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_VALUE + " 1", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_END + " 2", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_VALUE + " 2", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_END + " 3", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_VALUE + " 3", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_END + " 4", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_VALUE + " 4", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_END + " 5", "3" });
            OptionsTable.Add(new string[] { "ROUND", "TXT", Resources.Language.DescList.ROUND_TABLE_VALUE + " 5", "3" });

            // LOGO descriptors cover indexes 1 to 79: eight checkboxes, four image-number text
            // rows, five checkboxes and spares.
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_PREAMBLE_MESG_IN_RCPT});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_POSTAMBLE_MESG_IN_RCPT});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_PREAMBLE_MESG_IN_GUEST});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_POSTAMBLE_MESG_IN_GUEST});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_PREAMBLE_IMG_IN_RCPT});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_POSTAMBLE_IMG_IN_RCPT});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_PREAMBLE_IMG_IN_GUEST});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_POSTAMBLE_IMG_IN_GUEST});
            // Image-number rows at indexes 9 to 12 are bytes. Their text is parsed with
            // Convert.ToInt16, since SetMiscData has no LOGO case.
            OptionsTable.Add(new string[] { "LOGO", "TXT", Resources.Language.DescList.PREAMBLE_IMAGE_NO_ON_RECEIPT + " (0-20)", "2" });
            OptionsTable.Add(new string[] { "LOGO", "TXT", Resources.Language.DescList.POSTAMBLE_IMAGE_NO_ON_RECEIPT + " (0-20)", "2" });
            OptionsTable.Add(new string[] { "LOGO", "TXT", Resources.Language.DescList.PREAMBLE_IMAGE_NO_ON_GUEST + " (0-20)", "2" });
            OptionsTable.Add(new string[] { "LOGO", "TXT", Resources.Language.DescList.POSTAMBLE_IMAGE_NO_ON_GUEST + " (0-20)", "2" });
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRT_PRE_MSG_ON_ORDER_IN_RCPT });
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_PREAMBLE_MESG_ON_TICKET});
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRT_PRE_LOGO_ON_ORDER_IN_RCPT });
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_PREAMBLE_LOGO_ON_TICKET});
            // Index 17. This label differs from the LogOptIdx name at the same value, but the row
            // still reads and writes logo slot 17.
            OptionsTable.Add(new string[] { "LOGO", "CHK", Resources.Language.DescList.PRINT_MSG_ON_REMOTE_JOURNAL });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "LOGO", "NUO", "MISC79" });

            // KP descriptors cover indexes 1 to 80: twelve checkboxes, spares 13 to 79, then
            // KP_START_NUMBER.
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRINT_KP_ORDER_ON_RECEIPT});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRINT_PRICE_ON_KP});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.SEND_TO_KP_IN_VOID_MODE});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.SEND_ORDER_TO_KP_AT_SUBTOTAL});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.COMBINE_LIKE_ITEMS_ON_KP});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRIORITY_PRINT_BY_GROUP_ON_KP});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRT_GROUP_DETAIL_ON_KP});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.TWO_LINE_PRINT_ON_KP});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRINT_PLU_NUMBER_ON_KP});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRINT_PLU_NUMBER_ON_TICKET});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRINT_TOTAL_AMT_OF_PLU_ON_KP});
            OptionsTable.Add(new string[] { "KP", "CHK", Resources.Language.DescList.PRINT_ROUND_AMOUNT_ON_KP});
            // Spares 13 to 79 pad KP so that the start-number row is index 80.
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "KP", "NUO", "MISC79" });
            // Index 80, read from and written to the uint KpStartNum field rather than a KP byte
            // slot.
            OptionsTable.Add(new string[] { "KP", "TXT", Resources.Language.DescList.KP_START_NUMBER, "6" });

            // BARCODE descriptors cover indexes 1 to 79. Index 1 stores NONE, PRICE or WEIGHT as
            // 0, 1 or 2.
            OptionsTable.Add(new string[] { "BARCODE", "CMB", Resources.Language.DescList.BARCODE_TYPE, Resources.Language.DescList.NONE, Resources.Language.DescList.PRICE, Resources.Language.DescList.WEIGHT });
            // Length and decimal rows at indexes 2 to 4 are bytes edited as text. Their ranges
            // appear only in the labels.
            OptionsTable.Add(new string[] { "BARCODE", "TXT", Resources.Language.DescList.LENGTH_OF_FIELD1_PLU_CODE + " (4-5)", "1" });
            OptionsTable.Add(new string[] { "BARCODE", "TXT", Resources.Language.DescList.LENGTH_OF_PRICE_OR_WEIGHT + " (4-5)", "1" });
            OptionsTable.Add(new string[] { "BARCODE", "TXT", Resources.Language.DescList.DECIMAL_NUM_FOR_WEIGHT + " (0-3)", "1" });
            // Combo row at index 5: LB 0, KG 1, OZ 2.
            OptionsTable.Add(new string[] { "BARCODE", "CMB", Resources.Language.DescList.BAR_WEIGHT_TYPE, Resources.Language.DescList.LB, Resources.Language.DescList.KG, Resources.Language.DescList.OZ });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC6" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC7" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC8" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC9" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC10" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC11" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC12" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "BARCODE", "NUO", "MISC79" });

            // EJ descriptors cover indexes 1 to 79.
            OptionsTable.Add(new string[] { "EJ", "CHK", Resources.Language.DescList.EJOURNAL_ENABLE});
            OptionsTable.Add(new string[] { "EJ", "CHK", Resources.Language.DescList.PROMPT_WHEN_EJ_BUFF_IS_FULL});
            OptionsTable.Add(new string[] { "EJ", "CHK", Resources.Language.DescList.STOP_WHEN_EJ_BUFF_IS_FULL});
            OptionsTable.Add(new string[] { "EJ", "CHK", Resources.Language.DescList.SEND_ONLY_NEG_ENTRIES_TO_EJ });
            OptionsTable.Add(new string[] { "EJ", "CHK", Resources.Language.DescList.SEND_RESET_REPORT_TO_EJ});
            // Combo row at index 6: OLD is 0 and NEW is 1.
            OptionsTable.Add(new string[] { "EJ", "CMB", Resources.Language.DescList.EJ_PRINTING, Resources.Language.DescList.OLD, Resources.Language.DescList.NEW });
            // Index 7, grid row 6. UpdateDgvOption replaces this label on a three-port register.
            OptionsTable.Add(new string[] { "EJ", "TXT", Resources.Language.DescList.EJ_PORT + " (0-2)", "1" });
            OptionsTable.Add(new string[] { "EJ", "CHK", Resources.Language.DescList.PRINT_SMALL_FONT_EJ_REPORT});
            // Combo row at index 9: NONE 0, EVERY_TIME 1, ONCE_AFTER_Z_REPORT 2.
            OptionsTable.Add(new string[] { "EJ", "CMB", Resources.Language.DescList.EJ_SAVE_TO_SD, Resources.Language.DescList.NONE, Resources.Language.DescList.EVERY_TIME, Resources.Language.DescList.ONCE_AFTER_Z_REPORT });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC10" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC11" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC12" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "EJ", "NUO", "MISC79" });

            // TRAIN descriptors serve OptList.TRAIN_MODE, so the string StringEnum attaches to
            // that enum value must equal this tag exactly, or the category shows no rows.
            OptionsTable.Add(new string[] { "TRAIN", "CHK", Resources.Language.DescList.OPEN_DRAWER_IN_TRAIN_MODE});
            OptionsTable.Add(new string[] { "TRAIN", "CHK", Resources.Language.DescList.PRT_TRAIN_MODE_TITLE});
            OptionsTable.Add(new string[] { "TRAIN", "CHK", Resources.Language.DescList.SEND_TO_KP_IN_TRAIN_MODE});
            OptionsTable.Add(new string[] { "TRAIN", "CHK", Resources.Language.DescList.PRINT_JOURNAL_IN_TRAIN_MODE});
            // Spare index 5 keeps the next two checkboxes at indexes 6 and 7.
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC5" });
            OptionsTable.Add(new string[] { "TRAIN", "CHK", Resources.Language.DescList.PRT_TRAIN_CLK_START_END_MESSAGE});
            OptionsTable.Add(new string[] { "TRAIN", "CHK", Resources.Language.DescList.PRINT_EJ_IN_TRAINING_MODE});
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC8" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC9" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC10" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC11" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC12" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "TRAIN", "NUO", "MISC79" });
            // Index 80, read from and written to TrainPassword.
            OptionsTable.Add(new string[] { "TRAIN", "TXT", Resources.Language.DescList.TRAIN_MODE_PASSWORD, "6" });

            // TABLE descriptors cover indexes 1 to 79.
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.CHARGE_POSTING });
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.REQ_X_MODE_TO_OPEN_CLOSE_CHECK});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.CONSOLIDATION_ON_CHECK_TRACK});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.PRT_VOID_AND_RTN_ON_CHECK_BILL});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.PRT_GUEST_CHECK_AT_FINALIZED});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.PRINT_DATE_ON_SERV_HARD_CHK });
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.SUPPRESS_NEW_BALANCE_RECEIPT });
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.PRT_TABLE_SERV_IN_REPORT});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.COMP_E_T_D_BEFORE_TENDERING});
            // These two TXT rows have no fourth element, so only tag, kind and label reach the
            // grid builder. Their values are bytes parsed with Convert.ToInt16.
            OptionsTable.Add(new string[] { "TABLE", "TXT", Resources.Language.DescList.PRT_INVOICE_IN_CHECK_RECEIPT });
            OptionsTable.Add(new string[] { "TABLE", "TXT", Resources.Language.DescList.PRT_INVOICE_IN_EXT_CHECK_RCPT });
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.PRINT_TABLE_ONLY_WITH_PRINTCHECK});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.RESET_GST_AFT_SERVICE_HARD_CHK});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.PRT_TAX_FOR_LAST_SERVICED_ITEMS});
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.PRT_CHECK_NO_LINE_ON_GUEST_CHECK });
            OptionsTable.Add(new string[] { "TABLE", "CHK", Resources.Language.DescList.DISABLE_LINE_FINE_ON_SLIP_PRINTER});
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "TABLE", "NUO", "MISC79" });
            
            // JOURNAL descriptors serve OptList.DETAIL and cover indexes 1 to 79. The tag must
            // match the string StringEnum gives DETAIL.
            OptionsTable.Add(new string[] { "JOURNAL", "CHK", Resources.Language.DescList.JOURNAL_IS_OFF});
            OptionsTable.Add(new string[] { "JOURNAL", "CHK", Resources.Language.DescList.CONDENSE_JOURNAL_PRINT });
            OptionsTable.Add(new string[] { "JOURNAL", "CHK", Resources.Language.DescList.NOT_PRINT_MSG_ON_JOURNAL});
            OptionsTable.Add(new string[] { "JOURNAL", "CHK", Resources.Language.DescList.USE_SPOOL});
            OptionsTable.Add(new string[] { "JOURNAL", "CHK", Resources.Language.DescList.PRINT_PREAMBLE_IMG_ON_JOURNAL});
            OptionsTable.Add(new string[] { "JOURNAL", "CHK", Resources.Language.DescList.PRINT_POSTAMBLE_IMG_ON_JOURNAL});
            // Index 7, grid row 6, is hidden for every printer by UpdateNotUsedOption when DETAIL
            // is shown.
            OptionsTable.Add(new string[] { "JOURNAL", "CHK", Resources.Language.DescList.ONLY_PRINT_FACTURA_ON_JOURNAL});
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC8" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC9" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC10" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC11" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC12" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC13" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC14" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC15" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC16" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC17" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC18" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC19" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC20" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC21" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC22" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC23" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC24" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC25" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC26" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC27" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC28" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC29" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC30" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC31" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC32" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC33" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC34" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC35" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC36" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC37" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC38" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC39" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC40" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC41" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC42" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC43" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC44" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC45" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC46" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC47" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC48" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC49" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC50" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC51" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC52" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC53" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC54" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC55" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC56" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC57" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC58" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC59" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC60" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC61" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC62" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC63" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC64" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC65" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC66" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC67" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC68" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC69" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC70" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC71" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC72" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC73" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC74" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC75" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC76" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC77" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC78" });
            OptionsTable.Add(new string[] { "JOURNAL", "NUO", "MISC79" });

            // The lock exists before the handler is attached, so GetCommResult always finds it.
            this.lockThis = new object();
            // The view and register are kept for the lifetime of the controller. Every later
            // method reads them without null checks.
            this.View = _view;
            this.SelectedEcr = _selectedEcr;

            // Attaching the private handler gives CommResult a subscriber, which UpDownData relies
            // on when it invokes the event directly.
            CommResult += new GetCommResult(GetCommResult);
        }
        /// <summary>
        /// Reports whether the database holds any option rows for the store and register, by
        /// counting the rows OptionsM.SelectTable returns. It is static, so it needs no loaded
        /// controller.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            // The whole table is fetched only to test whether it is empty.
            System.Data.DataTable tmpDt = OptionsM.SelectTable(_storeid, _regid);
            if (tmpDt.Rows.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Entry point for showing the editor. With stored rows it shows the editor panel and fills
        /// both grids with the SYSTEM category. Without them it hides the panel and starts the
        /// default import, whose completion calls LoadForm again.
        /// </summary>
        public void LoadForm()
        {
            // The check runs each time, so a call made after a successful import takes this
            // branch.
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                // TempBuf must be loaded before the four calls below, because UpdateDgvList,
                // UpdateControls and UpdateNotUsedOption all read it.
                TempBuf = OptionsM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                
                // Grid rows must exist before UpdateControls fills them and before
                // UpdateNotUsedOption hides some, so these calls keep this order.
                UpdateDgvList();
                UpdateDgvOption(ConstDefine.OptList.SYSTEM);
                UpdateControls(ConstDefine.OptList.SYSTEM);
                UpdateNotUsedOption(ConstDefine.OptList.SYSTEM);
            }
            else
            {
                // The panel stays hidden while defaults are imported, so no grid is shown over an
                // empty buffer.
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                // Runs on a background worker and returns at once.
                CreateDefaultData();
            }
        }

        /// <summary>
        /// Rebuilds the option grid with one row per descriptor of the category, then applies
        /// model-specific visibility and label changes. Values are filled later by UpdateControls.
        /// </summary>
        public void UpdateDgvOption(ConstDefine.OptList _opt)
        {
            try
            {
                // The descriptors come back in table order, so row i of the grid belongs to option
                // index i + 1.
                List<string[]> arrList = GetControlsTable(_opt);

                AppLibrary.AppLib_UI.InitializeDataGridView(View.dgvOption, arrList.Count, 275, 120);

                // The grid builder gets the whole descriptor of each row, including CMB choices
                // and the number strings of TXT rows.
                AppLibrary.AppLib_UI.CreateDataGridView(View.dgvOption, arrList);

                // For this model and printer pair only, SYSTEM row 54 (USE_RECEIPT_AS_DETAIL,
                // index 55) is hidden.
                if (SelectedEcr.Model == "NR-500" && SelectedEcr.Printer == "2INCH,2ST" && _opt == ConstDefine.OptList.SYSTEM)
                {
                    View.dgvOption.Rows[54].Visible = false;
                }

                // On a three-port register the EJ_PORT label in column 0 of row 6 is replaced so
                // its range reads 0 to 3 instead of 0 to 2.
                if (SelectedEcr.SerialPortCount == "3 PORT" && _opt == ConstDefine.OptList.EJ)
                {
                    View.dgvOption[0, 6].Value = Resources.Language.DescList.EJ_PORT + " (0-3)";
                }
            }
            catch (Exception ex)
            {
                // Any error is shown with its stack trace and then swallowed, which can leave the
                // grid partly built.
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                return;
            }
        }

        /// <summary>
        /// Fills the value column of the option grid from TempBuf. Row i is read as index i + 1 and
        /// shown as a bool for CHK rows, as the matching choice for CMB rows, and as the raw string
        /// for other kinds. The first failure ends the loop, so later rows keep whatever the grid
        /// builder put there.
        /// </summary>
        public void UpdateControls(ConstDefine.OptList _opt)
        {
            try
            {
                // The same filtered list UpdateDgvOption used, so row positions line up.
                List<string[]> arrList = GetControlsTable(_opt);

                View.dgvOption.ClearSelection();

                for (int i = 0; i < arrList.Count; i++)
                {
                    // Row i shows option i + 1 because index 0 is RESERVED0 in every category.
                    string val = GetOptionValue(_opt, i + 1);
                    string[] arr = arrList[i];

                    // The descriptor kind, not the cell type, chooses how the value is shown here.
                    // SaveTempBuf later goes by the cell type instead.
                    string optType = arr[1];

                    // Recomputed on every row although it does not depend on i, and read from
                    // SYSTEM whichever category is shown.
                    DecimalPlace = Convert.ToInt32(GetOptionValue(ConstDefine.OptList.SYSTEM, (int)SysOptIdx.DECIMAL_PLACE));

                    if (optType == "CHK")
                    {
                        // Any nonzero byte shows as checked. A stored 2 displays true, and a later
                        // SaveTempBuf writes it back as 1.
                        int v = Convert.ToInt32(val);

                        View.dgvOption[1, i].Value = Convert.ToBoolean(v);                        
                    }
                    else if (optType == "CMB")
                    {
                        int v = Convert.ToInt32(val);

                        // Choices start at arr[3], so stored value v selects arr[v + 3]. Example:
                        // DATE_FORMAT stored as 2 shows arr[5], YYMMDD. A stored value past the
                        // last choice throws IndexOutOfRangeException and ends the pass.
                        View.dgvOption[1, i].Value = arr[v + 3];
                    }
                    else
                    {                        
                        // TXT and NUO rows show GetOptionValue's string unchanged, such as a store
                        // name or a decimal uint.
                        View.dgvOption[1, i].Value = val.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with their stack trace and swallowed, leaving the rest of the
                // rows unset.
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                return;
            }
        }

        /// <summary>
        /// Hides rows named by the category's hide-list, held in byte slots 80 to 99 of that
        /// category. Each slot holds an option index, and the list ends at the first 0 or at a
        /// value larger than the grid's row count. Example: PRINT slots 80 and 81 holding 22 and 0
        /// hide row 21 (index 22) and stop. DETAIL has no hide-list and only gets the printer-based
        /// rows at the end.
        /// </summary>
        public void UpdateNotUsedOption(ConstDefine.OptList _opt)
        {
            // First hide-list slot. The loop reads at most 20 entries, up to slot 99.
            int itemNum = 80;
            // Declared outside the loop, so for a category with no case below it stays 0 and ends
            // the loop at once.
            int argVal = 0;

            for (int i = itemNum; i < 100; i++)
            {
                // Every category except DETAIL reads its byte slot i through the same getter
                // GetOptionValue uses for ordinary indexes.
                switch (_opt)
                {
                    case ConstDefine.OptList.SYSTEM:
                        argVal = Convert.ToInt32(TempBuf.GetSystemOption(i));
                        break;
                    case ConstDefine.OptList.PRINT:
                        argVal = Convert.ToInt32(TempBuf.GetPrintOption(i));
                        break;
                    case ConstDefine.OptList.REPORT:
                        argVal = Convert.ToInt32(TempBuf.GetReportOption(i));
                        break;
                    case ConstDefine.OptList.TAX:
                        argVal = Convert.ToInt32(TempBuf.GetTaxOption(i));
                        break;
                    case ConstDefine.OptList.CURRENCY:
                        argVal = Convert.ToInt32(TempBuf.GetCurrencyOption(i));
                        break;
                    case ConstDefine.OptList.ROUND:
                        argVal = Convert.ToInt32(TempBuf.GetRoundOption(i));
                        break;
                    case ConstDefine.OptList.LOGO:
                        argVal = Convert.ToInt32(TempBuf.GetLogoOption(i));
                        break;
                    case ConstDefine.OptList.KP:
                        argVal = Convert.ToInt32(TempBuf.GetKPOption(i));
                        break;
                    case ConstDefine.OptList.BARCODE:
                        argVal = Convert.ToInt32(TempBuf.GetBarcodeOption(i));
                        break;
                    case ConstDefine.OptList.EJ:
                        argVal = Convert.ToInt32(TempBuf.GetEJOption(i));
                        break;
                    case ConstDefine.OptList.TRAIN_MODE:
                        argVal = Convert.ToInt32(TempBuf.GetTrainModeOption(i));
                        break;
                    case ConstDefine.OptList.TABLE:
                        argVal = Convert.ToInt32(TempBuf.GetTableOption(i));
                        break;
                }

                // A 0 ends the list. A value above RowCount would point past the last row, so it
                // also ends the list instead of throwing. Example: CURRENCY has 78 rows, so a
                // stored 79 stops here.
                if (argVal == 0 || View.dgvOption.RowCount < argVal)
                    break;

                // The current cell is cleared before each hide, so the row being hidden never
                // holds it.
                View.dgvOption.CurrentCell = null;

                // In SYSTEM, hide-list values 48 to 54 do not hide their own spare rows. They hide
                // groups among rows 79 to 91, which show indexes 80 to 92.
                if(_opt == ConstDefine.OptList.SYSTEM && argVal >= 48 && argVal <= 54)
                {
                    if (argVal == 48)
                        View.dgvOption.Rows[79].Visible = false;
                    if (argVal == 49)
                        View.dgvOption.Rows[80].Visible = false;
                    if (argVal == 50)
                        View.dgvOption.Rows[81].Visible = false;
                    // Value 51 hides rows 82 to 86, the five tare weights (indexes 83 to 87), in
                    // one chained assignment.
                    if (argVal == 51)
                        View.dgvOption.Rows[82].Visible = View.dgvOption.Rows[83].Visible = View.dgvOption.Rows[84].Visible = View.dgvOption.Rows[85].Visible = View.dgvOption.Rows[86].Visible = false;
                    if (argVal == 52)
                        View.dgvOption.Rows[87].Visible = false;
                    // Value 53 hides rows 88 to 91, the X, Z, P and S passwords (indexes 89 to
                    // 92).
                    if (argVal == 53)
                        View.dgvOption.Rows[88].Visible = View.dgvOption.Rows[89].Visible = View.dgvOption.Rows[90].Visible = View.dgvOption.Rows[91].Visible = false;
                    // Value 54 hides nothing. The continue moves straight to the next slot, so
                    // later entries still apply.
                    if (argVal == 54)
                        continue;
                }
                else
                {
                    // The ordinary case: value v hides grid row v − 1, the row that shows option
                    // v. Example: REPORT slot 80 holding 43 hides row 42.
                    View.dgvOption.Rows[argVal - 1].Visible = false;
                }
            }
            
            // Printer-dependent rows of the journal category, applied after the hide-list loop,
            // which does nothing for DETAIL.
            if(_opt == ConstDefine.OptList.DETAIL)
            {
                // With a 2INCH,1ST printer, rows 0, 4, 5 and 6 are hidden: JOURNAL_IS_OFF, the
                // preamble and postamble image options, and the factura-only option.
                if (SelectedEcr.Printer == "2INCH,1ST")
                {
                    View.dgvOption.CurrentCell = null;
                    View.dgvOption.Rows[0].Visible = false;
                    View.dgvOption.Rows[4].Visible = false;
                    View.dgvOption.Rows[5].Visible = false;
                    View.dgvOption.Rows[6].Visible = false;
                }
                else
                {
                    // Any other printer string hides only row 6, ONLY_PRINT_FACTURA_ON_JOURNAL.
                    View.dgvOption.Rows[6].Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns the descriptors whose first element equals the string StringEnum attaches to the
        /// category, in table order. The list holds references to the same arrays as OptionsTable.
        /// A category whose string matches no tag yields an empty list, and then a grid with no
        /// rows.
        /// </summary>
        public List<string[]> GetControlsTable(ConstDefine.OptList _opt)
        {
            List<string[]> tmpList = new List<string[]>();

            // The category string, such as the tag on the descriptors, is compared
            // case-sensitively with ==.
            string opt = StringEnum.GetStringValue(_opt);

            for (int i = 0; i < OptionsTable.Count; i++)
            {
                string[] arr = OptionsTable[i];

                // Only element [0] is compared, so the row kind and the label play no part in the
                // selection.
                if (opt == arr[0])
                {
                    tmpList.Add(OptionsTable[i]);
                }
            }
            return tmpList;
        }

        /// <summary>
        /// Binds the category list to a one-column DataTable of display names, then hides the
        /// categories a model does not offer. TempBuf must already be loaded for the branch that
        /// reads USE_RECEIPT_AS_DETAIL.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                System.Data.DataTable tmpDt = new System.Data.DataTable();

                string tmpString = string.Empty;

                // The single column takes the localized TYPE header and holds one display name per
                // row.
                tmpDt.Columns.Add(Resources.Language.DescList.TYPE);

                // Enum.GetValues returns the values sorted by numeric value. Row i shows the name
                // of the i-th value, so list row i matches (OptList)i, the cast SaveTempBuf uses,
                // only while the enum is numbered 0, 1, 2 and so on in this order.
                Array EnumValues = Enum.GetValues(typeof(ConstDefine.OptList));   
              
                for (int i = 0; i < OPTIONLIST.Count; i++)
                {
                    // Positions past the end of the enum would throw here. OPTIONLIST's count must
                    // not exceed the number of OptList values.
                    ConstDefine.OptList opt = (ConstDefine.OptList)EnumValues.GetValue(i);
                    // TryGetValue leaves tmpString null for a missing key, so such a category gets
                    // a row with no text rather than an error.
                    OPTIONLIST.TryGetValue(opt, out tmpString);
                    tmpDt.Rows.Add(new object[] { tmpString });
                }

                // Binding replaces any earlier rows, so repeated calls do not stack entries.
                View.dgvList.DataSource = tmpDt;

                int x = 0;

                AppLibrary.AppLib_UI.CreateDgvColumn(View.dgvList, x++, Resources.Language.DescList.TYPE, 370, DataGridViewContentAlignment.MiddleLeft);

                // Rows 11 and 12 are TABLE and DETAIL under the ordering above. The four models
                // listed get neither category.
                switch (SelectedEcr.Model)
                {
                    case "ER-230EJ":
                    case "ER-260EJ":
                    case "NR-300":
                    case "NR-400":
                        View.dgvList.Rows[11].Visible = false;
                        View.dgvList.Rows[12].Visible = false;
                        break;
                    case "NR-500":
                        // For this model, DETAIL is listed with a 2INCH,1ST printer only when
                        // USE_RECEIPT_AS_DETAIL is set. With other printers its visibility is left
                        // as bound.
                        if (SelectedEcr.Printer == "2INCH,1ST")
                        {
                            // The byte is compared as its decimal string, so only a stored 1 lists
                            // DETAIL. A stored 2 would hide it.
                            if (GetOptionValue(ConstDefine.OptList.SYSTEM, (int)SysOptIdx.USE_RECEIPT_AS_DETAIL) == "1")
                                View.dgvList.Rows[12].Visible = true;
                            else
                                View.dgvList.Rows[12].Visible = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                return;
            }
        }

        /// <summary>
        /// Reads one option from TempBuf as a string. Indexes 80 and up in SYSTEM, PRINT, ROUND, KP
        /// and TRAIN_MODE come from named fields or slot arrays. Every other index is a byte from
        /// the category's getter, formatted in decimal. A category not handled returns an empty
        /// string, and a null TempBuf throws NullReferenceException.
        /// </summary>
        public string GetOptionValue(ConstDefine.OptList _opt, int _index)
        {
            string ret = string.Empty;

            if (_opt == ConstDefine.OptList.SYSTEM)
            {
                // Casting an int to an enum never fails, so an index that names no member falls to
                // the default branch and is read as a byte slot.
                switch ((SysOptIdx)_index)
                {
                    case SysOptIdx.STORE_NAME:
                        // The store name is already a string and is returned as stored.
                        ret = TempBuf.StoreName;
                        break;
                    case SysOptIdx.DRAWER_LIMIT:
                        {
                            // Limits and tare weights are uints shown as plain digits, and no
                            // decimal point is put back. Example: SetMiscData stores a drawer
                            // limit typed as 100.00 as 10000, and this shows 10000.
                            uint b = TempBuf.DrawerLimit;
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.CHECK_CHANGE_LIMIT:
                        {
                            uint b = TempBuf.CheckChgLimit;
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.TARE_WEIGHT1:
                        {
                            // Tare weights 1 to 5 read zero-based slots 0 to 4.
                            uint b = TempBuf.GetTareWeight(0);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.TARE_WEIGHT2:
                        {
                            uint b = TempBuf.GetTareWeight(1);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.TARE_WEIGHT3:
                        {
                            uint b = TempBuf.GetTareWeight(2);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.TARE_WEIGHT4:
                        {
                            uint b = TempBuf.GetTareWeight(3);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.TARE_WEIGHT5:
                        {
                            uint b = TempBuf.GetTareWeight(4);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.MACHINE_NUMBER:
                        {
                            // The machine number is a uint, shown without padding.
                            uint b = TempBuf.MachineNum;
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.X_MODE_PASSWORD:
                        {
                            // Mode passwords X, Z, P and S read slots 0 to 3. Leading zeros are
                            // not kept, so a stored 12 displays as 12 even if it was typed as
                            // 0012.
                            uint b = TempBuf.GetModePassword(0);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.Z_MODE_PASSWORD:
                        {
                            uint b = TempBuf.GetModePassword(1);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.P_MODE_PASSWORD:
                        {
                            uint b = TempBuf.GetModePassword(2);
                            ret = b.ToString();
                        }
                        break;
                    case SysOptIdx.S_MODE_PASSWORD:
                        {
                            uint b = TempBuf.GetModePassword(3);
                            ret = b.ToString();
                        }
                        break;
                    default:
                        {
                            // All other SYSTEM indexes, including the spares and RESERVED0, are
                            // single bytes, so values run from 0 to 255.
                            byte b = TempBuf.GetSystemOption(_index);
                            ret = b.ToString();
                        }
                        break;
                }
            }
            else if (_opt == ConstDefine.OptList.PRINT)
            {
                switch ((PrtOptIdx)_index)
                {
                    case PrtOptIdx.HOME_CURRENCY:
                        // Currency logos use slot 0 for the home currency and slots 1 to 4 for the
                        // conversions. ToString is applied to whatever GetCurrencyLogo returns.
                        ret = TempBuf.GetCurrencyLogo(0).ToString();
                        break;
                    case PrtOptIdx.CURRENCY_CONV1:
                        ret = TempBuf.GetCurrencyLogo(1).ToString();
                        break;
                    case PrtOptIdx.CURRENCY_CONV2:
                        ret = TempBuf.GetCurrencyLogo(2).ToString();
                        break;
                    case PrtOptIdx.CURRENCY_CONV3:
                        ret = TempBuf.GetCurrencyLogo(3).ToString();
                        break;
                    case PrtOptIdx.CURRENCY_CONV4:
                        ret = TempBuf.GetCurrencyLogo(4).ToString();
                        break;
                    default:
                        {
                            // Byte indexes 1 to 79, and any other value, read a print byte slot.
                            byte b = TempBuf.GetPrintOption(_index);
                            ret = b.ToString();
                        }
                        break;
                }
            }
            else if (_opt == ConstDefine.OptList.REPORT)
            {
                // REPORT, TAX, CURRENCY, LOGO, BARCODE, EJ, TABLE and DETAIL have no named fields,
                // so each index reads one byte directly.
                byte b = TempBuf.GetReportOption(_index);
                ret = b.ToString();
            }
            else if (_opt == ConstDefine.OptList.TAX)
            {
                byte b = TempBuf.GetTaxOption(_index);
                ret = b.ToString();
            }
            else if (_opt == ConstDefine.OptList.CURRENCY)
            {
                byte b = TempBuf.GetCurrencyOption(_index);
                ret = b.ToString();
            }
            else if (_opt == ConstDefine.OptList.ROUND)
            {
                switch ((RndOptIdx)_index)
                {
                    case RndOptIdx.ROUND_TABLE_END1:
                        {
                            // Round-table ends and values are ints, so a negative value is shown
                            // with its sign.
                            int b = TempBuf.GetRoundEnd(0);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE1:
                        {
                            int b = TempBuf.GetRoundValue(0);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_END2:
                        {
                            int b = TempBuf.GetRoundEnd(1);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE2:
                        {
                            int b = TempBuf.GetRoundValue(1);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_END3:
                        {
                            int b = TempBuf.GetRoundEnd(2);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE3:
                        {
                            int b = TempBuf.GetRoundValue(2);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_END4:
                        {
                            int b = TempBuf.GetRoundEnd(3);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE4:
                        {
                            int b = TempBuf.GetRoundValue(3);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_END5:
                        {
                            int b = TempBuf.GetRoundEnd(4);
                            ret = b.ToString();
                        }
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE5:
                        {
                            int b = TempBuf.GetRoundValue(4);
                            ret = b.ToString();
                        }
                        break;
                    default:
                        {
                            byte b = TempBuf.GetRoundOption(_index);
                            ret = b.ToString();
                        }
                        break;
                }                
            }
            else if (_opt == ConstDefine.OptList.LOGO)
            {
                byte b = TempBuf.GetLogoOption(_index);
                ret = b.ToString();
            }
            else if (_opt == ConstDefine.OptList.KP)
            {
                KpOptIdx tmp = (KpOptIdx)_index;

                // Only index 80 leaves the byte slots, for the uint start number.
                if (tmp == KpOptIdx.KP_START_NUMBER)
                {
                    uint b = TempBuf.KpStartNum;
                    ret = b.ToString();
                }
                else
                {
                    byte b = TempBuf.GetKPOption(_index);
                    ret = b.ToString();
                }
            }
            else if (_opt == ConstDefine.OptList.BARCODE)
            {
                byte b = TempBuf.GetBarcodeOption(_index);
                ret = b.ToString();
            }
            else if (_opt == ConstDefine.OptList.EJ)
            {
                byte b = TempBuf.GetEJOption(_index);
                ret = b.ToString();
            }
            else if (_opt == ConstDefine.OptList.TRAIN_MODE)
            {
                TraOptIdx tmp = (TraOptIdx)_index;

                if (tmp == TraOptIdx.TRAIN_MODE_PASSWORD)
                {
                    // Only index 80 leaves the byte slots, for the uint training password.
                    uint b = TempBuf.TrainPassword;
                    ret = b.ToString();
                }
                else
                {
                    byte b = TempBuf.GetTrainModeOption(_index);
                    ret = b.ToString();
                }
            }
            else if (_opt == ConstDefine.OptList.TABLE)
            {
                byte b = TempBuf.GetTableOption(_index);
                ret = b.ToString();
            }
            else if (_opt == ConstDefine.OptList.DETAIL)
            {
                // DETAIL reads journal bytes through GetJournaOption, with no index outside the
                // byte slots.
                byte b = TempBuf.GetJournaOption(_index);
                ret = b.ToString();
            }

            // Stays empty for a category none of the branches handle.
            return ret;
        }

        /// <summary>
        /// Imports the model's default options file on a background worker while the main form is
        /// disabled and a wait notice is shown. The completion handler re-enables the form and
        /// calls LoadForm again.
        /// </summary>
        public void CreateDefaultData()
        {
            System.ComponentModel.BackgroundWorker createWorker = new System.ComponentModel.BackgroundWorker();
            createWorker.DoWork += createWorker_DoWork;
            createWorker.RunWorkerCompleted += createWorker_RunWorkerCompleted;

            // The wait notice opens here and closes only in the completion handler, whichever way
            // the import ends.
            MainForm.MainFormV.ShowPlzWait();
            // Disabling the main form blocks input while the worker uses the database for this
            // store and register.
            View.mainFormV.Enabled = false;
            // Returns immediately. The worker's DoWork runs on a thread-pool thread.
            createWorker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Resource folder for the register's model. The default file is options.pgm inside it.
            string sPath = AppLibrary.AppLib_UI.GetResourcePath(SelectedEcr.Model);
            // The channel is built on the file path instead of a port or address, and PgmUpDown
            // runs in the UPLOAD direction for this store and register, the same call UpDownData
            // makes toward a live register.
            OptionsM.PgmUpDown(new Communication.CommC(sPath + "/options.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, ConstDefine.CommDirection.UPLOAD);
        }

        /// <summary>
        /// Runs on the UI thread. The form is re-enabled first so it is usable whether or not the
        /// import failed.
        /// </summary>
        private void createWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            // An exception thrown by PgmUpDown in DoWork arrives here as e.Error, and the panel
            // stays hidden.
            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                // Shows the panel again before LoadForm, which checks IsThereData once more and
                // loads the imported rows when they are there.
                MainForm.ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                LoadForm();
                MainForm.MainFormV.ClosePlzWait();
            }
        }

        /// <summary>
        /// Offers to save pending grid edits. Save runs in the background, so this returns before
        /// the save completes.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged)
                if (MainForm.MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == DialogResult.Yes)
                    Save();
        }

        /// <summary>
        /// Copies the option grid back into TempBuf for the category selected in the list grid. The
        /// grid must still show that category's rows, because row i is written to index i + 1 of
        /// the category taken from the list selection. Checkbox cells become 0 or 1 and combo cells
        /// their item position. Other cells go to SetMiscData first and otherwise to the byte
        /// setter.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                // SelectedRows[0] throws when the list has no selected row. The catch shows the
                // error and TempBuf is left unchanged.
                int currentRow = View.dgvList.SelectedRows[0].Index;

                // The list row index is cast straight to OptList, so row order must equal the
                // enum's numbering.
                ConstDefine.OptList modeName = (ConstDefine.OptList)currentRow;

                // The descriptor list is used only for its count, which must match the number of
                // grid rows.
                List<string[]> arrList = GetControlsTable(modeName);
                int rowCnt = arrList.Count;
                // i walks the grid rows and j = i + 1 is the option index written.
                for (int i = 0, j = 1; i < rowCnt; i++, j++)
                {
                    
                    // The cell's runtime type chooses the branch, so the grid builder's choice of
                    // cell class decides how a row is saved.
                    if (View.dgvOption[1, i].GetType() == typeof(DataGridViewCheckBoxCell))
                    {
                        // Convert.ToBoolean of a null value gives false, so an empty checkbox cell
                        // is stored as 0.
                        bool val = Convert.ToBoolean(View.dgvOption[1, i].Value);

                        SetOptionData(modeName, j, Convert.ToInt16(val));
                    }
                    else if (View.dgvOption[1, i].GetType() == typeof(DataGridViewComboBoxCell))
                    {
                        DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)View.dgvOption[1, i];

                        // IndexOf gives the item's position. That matches UpdateControls' arr[v +
                        // 3] display when the items are the descriptor's choices in order. A value
                        // not among the items yields -1, which is passed to SetOptionData
                        // unchanged.
                        int val = cb.Items.IndexOf(View.dgvOption[1, i].Value);

                        SetOptionData(modeName, j, val);
                    }
                    else
                    {
                        // Text cells go to SetMiscData first. It returns true only for the indexes
                        // held in named fields, and its conversions throw on text that does not
                        // parse. A null cell value throws here, at ToString.
                        if (!SetMiscData(modeName, j, View.dgvOption[1, i].Value.ToString()))
                        {
                            // Plain byte options are parsed with Convert.ToInt16, and the int is
                            // handed to the setter as parsed. Non-numeric text throws and ends the
                            // pass.
                            SetOptionData(modeName, j, Convert.ToInt16(View.dgvOption[1, i].Value));
                        }
                    }
                }
                // Reached only when every row converted. After an exception, the rows before it
                // are already in TempBuf but valueChanged is not set.
                valueChanged = true;
            }
            catch (Exception ex)
            {
                MainForm.MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
                return;
            }
        }

        /// <summary>
        /// Persists TempBuf on a background worker, with the main form disabled and a wait notice
        /// shown, and reports the outcome in the completion handler.
        /// </summary>
        public void Save()
        {
            System.ComponentModel.BackgroundWorker saveWorker = new System.ComponentModel.BackgroundWorker();
            saveWorker.DoWork += saveWorker_DoWork;
            saveWorker.RunWorkerCompleted += saveWorker_RunWorkerCompleted;

            MainForm.MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Replaces the register's stored options: it deletes them, inserts TempBuf wrapped as the
        /// only unit of an EcrData, then reads them back into TempBuf. It runs on a worker thread
        /// and touches no controls. If a step throws, the exception reaches the completion handler
        /// and valueChanged stays true.
        /// </summary>
        private void SaveData()
        {
            // The stored rows are removed before the insert, so the new set comes only from
            // TempBuf.
            OptionsM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);

            EcrData<Options> eData = new EcrData<Options>();

            // TempBuf is the single unit of the container passed to InsertData.
            eData.AddUnit(TempBuf);

            OptionsM.InsertData(eData, SelectedEcr.StoreId, SelectedEcr.RegId);

            // Reading back means later edits start from what the database now holds.
            TempBuf = OptionsM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

            // Cleared only after delete, insert and reload have all returned.
            valueChanged = false;
        }

        /// <summary>
        /// Runs on the worker thread. Exceptions are not caught here and so reach e.Error.
        /// </summary>
        private void saveWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// Runs on the UI thread. It re-enables the form and replaces the wait notice with an error
        /// or a saved message. The grids are not rebuilt, so they keep showing the values just
        /// saved.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                // The success message is shown only when SaveData raised nothing.
                MainForm.MainFormV.ClosePlzWait(Resources.Language.DescList.MSG_SAVED, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the text of one TXT row into its named field or slot array when the index lives
        /// outside the byte options, and returns true. For any other index it writes nothing and
        /// returns false, so SaveTempBuf falls back to SetOptionData. Conversion errors are not
        /// caught and reach SaveTempBuf's handler.
        /// </summary>
        private bool SetMiscData(ConstDefine.OptList _opt, int _index, string _value)
        {
            bool ret = false;

            if (_opt == ConstDefine.OptList.SYSTEM)
            {
                switch ((SysOptIdx)_index)
                {
                    // The store name is stored as typed, with no length check here.
                    case SysOptIdx.STORE_NAME:
                        TempBuf.StoreName = _value;
                        ret = true;
                        break;
                    case SysOptIdx.DRAWER_LIMIT:
                        // Dots are removed before parsing, so "12.50" is stored as 1250. Negative
                        // text throws OverflowException and letters throw FormatException.
                        TempBuf.DrawerLimit = Convert.ToUInt32(_value.Replace(".",""));
                        ret = true;
                        break;
                    case SysOptIdx.CHECK_CHANGE_LIMIT:
                        TempBuf.CheckChgLimit = Convert.ToUInt32(_value.Replace(".", ""));
                        ret = true;
                        break;
                    case SysOptIdx.TARE_WEIGHT1:
                        // Tare weights strip dots the same way: "0.250" becomes "0250", which
                        // parses to 250.
                        TempBuf.SetTareWeight(0, Convert.ToUInt32(_value.Replace(".", "")));
                        ret = true;
                        break;
                    case SysOptIdx.TARE_WEIGHT2:
                        TempBuf.SetTareWeight(1, Convert.ToUInt32(_value.Replace(".", "")));
                        ret = true;
                        break;
                    case SysOptIdx.TARE_WEIGHT3:
                        TempBuf.SetTareWeight(2, Convert.ToUInt32(_value.Replace(".", "")));
                        ret = true;
                        break;
                    case SysOptIdx.TARE_WEIGHT4:
                        TempBuf.SetTareWeight(3, Convert.ToUInt32(_value.Replace(".", "")));
                        ret = true;
                        break;
                    case SysOptIdx.TARE_WEIGHT5:
                        TempBuf.SetTareWeight(4, Convert.ToUInt32(_value.Replace(".", "")));
                        ret = true;
                        break;
                    case SysOptIdx.MACHINE_NUMBER:
                        // No dots are stripped here, so "1.5" throws FormatException.
                        TempBuf.MachineNum = Convert.ToUInt32(_value);
                        ret = true;
                        break;
                    case SysOptIdx.X_MODE_PASSWORD:
                        // Passwords parse as uint, so "0012" is stored as 12 and GetOptionValue
                        // later shows 12.
                        TempBuf.SetModePassword(0, Convert.ToUInt32(_value));
                        ret = true;
                        break;
                    case SysOptIdx.Z_MODE_PASSWORD:
                        TempBuf.SetModePassword(1, Convert.ToUInt32(_value));
                        ret = true;
                        break;
                    case SysOptIdx.P_MODE_PASSWORD:
                        TempBuf.SetModePassword(2, Convert.ToUInt32(_value));
                        ret = true;
                        break;
                    case SysOptIdx.S_MODE_PASSWORD:
                        TempBuf.SetModePassword(3, Convert.ToUInt32(_value));
                        ret = true;
                        break;
                }
            }
            else if (_opt == ConstDefine.OptList.PRINT)
            {
                switch ((PrtOptIdx)_index)
                {
                    case PrtOptIdx.HOME_CURRENCY:
                        // Currency-logo text is stored as typed, with no conversion.
                        TempBuf.SetCurrencyLogo(0, _value);
                        ret = true;
                        break;
                    case PrtOptIdx.CURRENCY_CONV1:
                        TempBuf.SetCurrencyLogo(1, _value);
                        ret = true;
                        break;
                    case PrtOptIdx.CURRENCY_CONV2:
                        TempBuf.SetCurrencyLogo(2, _value);
                        ret = true;
                        break;
                    case PrtOptIdx.CURRENCY_CONV3:
                        TempBuf.SetCurrencyLogo(3, _value);
                        ret = true;
                        break;
                    case PrtOptIdx.CURRENCY_CONV4:
                        TempBuf.SetCurrencyLogo(4, _value);
                        ret = true;
                        break;
                }
            }
            else if (_opt == ConstDefine.OptList.ROUND)
            {
                switch ((RndOptIdx)_index)
                {
                    case RndOptIdx.ROUND_TABLE_END1:                        
                        // Round-table entries parse as signed int without removing dots, so "-5"
                        // is accepted and "0.05" throws.
                        TempBuf.SetRoundEnd(0, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE1:
                        TempBuf.SetRoundValue(0, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_END2:
                        TempBuf.SetRoundEnd(1, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE2:
                        TempBuf.SetRoundValue(1, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_END3:
                        TempBuf.SetRoundEnd(2, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE3:
                        TempBuf.SetRoundValue(2, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_END4:
                        TempBuf.SetRoundEnd(3, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE4:
                        TempBuf.SetRoundValue(3, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_END5:
                        TempBuf.SetRoundEnd(4, Convert.ToInt32(_value));
                        ret = true;
                        break;
                    case RndOptIdx.ROUND_TABLE_VALUE5:
                        TempBuf.SetRoundValue(4, Convert.ToInt32(_value));
                        ret = true;
                        break;
                }

            }
            else if (_opt == ConstDefine.OptList.KP)
            {
                KpOptIdx tmp = (KpOptIdx)_index;
                if (tmp == KpOptIdx.KP_START_NUMBER)
                {
                    // The KP start number parses as uint, rejecting negative and non-numeric text.
                    TempBuf.KpStartNum = Convert.ToUInt32(_value);
                    ret = true;
                }
            }
            else if (_opt == ConstDefine.OptList.TRAIN_MODE)
            {
                TraOptIdx tmp = (TraOptIdx)_index;
                if (tmp == TraOptIdx.TRAIN_MODE_PASSWORD)
                {
                    // The training password parses as uint, like the mode passwords.
                    TempBuf.TrainPassword = Convert.ToUInt32(_value);
                    ret = true;
                }
            }
            // False also covers every category without a case here, so their TXT rows are always
            // saved as bytes.
            return ret;
        }

        /// <summary>
        /// Routes a byte-option write to the category's setter on TempBuf. A category not listed
        /// writes nothing. The index and value pass through unchanged, including the -1 a combo
        /// cell gives for an unknown item.
        /// </summary>
        private void SetOptionData(ConstDefine.OptList _optType, int _index, int _value)
        {
            switch (_optType)
            {
                case ConstDefine.OptList.SYSTEM:
                    TempBuf.SetSystemOption(_index, _value);
                    break;
                case ConstDefine.OptList.PRINT:
                    TempBuf.SetPrintOption(_index, _value);
                    break;
                case ConstDefine.OptList.REPORT:
                    TempBuf.SetReportOption(_index, _value);
                    break;
                case ConstDefine.OptList.TAX:
                    TempBuf.SetTaxOption(_index, _value);
                    break;
                case ConstDefine.OptList.CURRENCY:
                    TempBuf.SetCurrencyOption(_index, _value);
                    break;
                case ConstDefine.OptList.ROUND:
                    TempBuf.SetRoundOption(_index, _value);
                    break;
                case ConstDefine.OptList.LOGO:
                    TempBuf.SetLogoOption(_index, _value);
                    break;
                case ConstDefine.OptList.KP:
                    TempBuf.SetKPOption(_index, _value);
                    break;
                case ConstDefine.OptList.BARCODE:
                    TempBuf.SetBarcodeOption(_index, _value);
                    break;
                case ConstDefine.OptList.EJ:
                    TempBuf.SetEJOption(_index, _value);
                    break;
                case ConstDefine.OptList.TRAIN_MODE:
                    TempBuf.SetTrainModeOption(_index, _value);
                    break;
                case ConstDefine.OptList.TABLE:
                    TempBuf.SetTableOption(_index, _value);
                    break;
                // DETAIL writes journal bytes, matching the GetJournaOption read in
                // GetOptionValue.
                case ConstDefine.OptList.DETAIL:
                    TempBuf.SetJournaOption(_index, _value);
                    break;
            }
        }

        /// <summary>
        /// Handler attached to CommResult. It appends the message plus CR LF to commResult under
        /// lockThis, since the event is raised on a worker thread. Example: one successful upload
        /// leaves MSG_UPLOADED + "\r\n", the exact string the completion handler checks for.
        /// </summary>
        private void GetCommResult(string m)
        {
            // The lock makes each append a single read-modify-write of the string.
            lock (lockThis)
            {
                commResult += m + "\r\n";
            }
        }

        /// <summary>
        /// Starts a transfer in View.CommDirection on a background worker. For a DOWNLOAD with
        /// pending edits the user is asked first, and a yes runs SaveData before the transfer on
        /// the same worker. Any other answer or direction transfers the stored data as is. Both
        /// paths end in upDownWorker_RunWorkerCompleted.
        /// </summary>
        public void UpDown()
        {
            // The && chain shows the question only when the direction is DOWNLOAD and valueChanged
            // is set.
            if (View.CommDirection == ConstDefine.CommDirection.DOWNLOAD && valueChanged && MainForm.MainFormV.ShowQuestionMsg(Resources.Language.DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                // One worker does both steps, so the transfer starts only after SaveData has
                // returned.
                System.ComponentModel.BackgroundWorker saveDownWorker = new System.ComponentModel.BackgroundWorker();
                saveDownWorker.DoWork += saveDownWorker_DoWork;
                saveDownWorker.RunWorkerCompleted += upDownWorker_RunWorkerCompleted;

                MainForm.MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                saveDownWorker.RunWorkerAsync();
            }
            else
            {
                // Unsaved edits are not written on this path. A successful transfer ends in
                // LoadForm, which replaces TempBuf with the stored options.
                System.ComponentModel.BackgroundWorker upDownWorker = new System.ComponentModel.BackgroundWorker();
                upDownWorker.DoWork += upDownWorker_DoWork;
                upDownWorker.RunWorkerCompleted += upDownWorker_RunWorkerCompleted;

                MainForm.MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                upDownWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Saves, then transfers, so the transfer starts from the options just stored. An exception
        /// from SaveData skips the transfer and surfaces as e.Error.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        /// <summary>
        /// Opens a channel to the register, runs PgmUpDown for this store and register in the
        /// view's direction, and reports one line through CommResult. Every exception is caught and
        /// reported as its message, so transfer failures never set the worker's e.Error.
        /// </summary>
        private void UpDownData()
        {
            // Starts as null so the finally block can run even when a constructor throws.
            Communication.CommC commC = null;
            // Cleared before the transfer, so the completion handler sees only this run's lines.
            commResult = string.Empty;
            try
            {
                // CommType is compared as text with the SERIAL enum name. Any other value takes
                // the network path, using the IP and MAC fields and the password held by
                // AcceptServer.
                if (SelectedEcr.CommType == ConstDefine.CommType.SERIAL.ToString())
                    commC = new Communication.CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                else
                    commC = new Communication.CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, Communication.AcceptServer.password);

                // The direction comes from the view, and the same call serves both upload and
                // download.
                OptionsM.PgmUpDown(commC, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                // The direction is checked again only to choose the success message.
                if (View.CommDirection == ConstDefine.CommDirection.UPLOAD)
                    CommResult(Resources.Language.DescList.MSG_UPLOADED);
                else
                    CommResult(Resources.Language.DescList.MSG_DOWNLOADED);
            }
            catch (Exception ex)
            {
                // Failure text goes through the same event, so commResult then holds the exception
                // message instead of a success line.
                CommResult(ex.Message);
            }
            finally
            {
                // Only serial channels are disposed. If the constructor threw, commC is null and
                // the empty catch absorbs the resulting exception, so the first error stays the
                // one reported.
                try
                {
                    if (SelectedEcr.CommType == ConstDefine.CommType.SERIAL.ToString())
                        commC.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Plain transfer without a save. UpDownData catches its own errors, so e.Error stays null
        /// on this path.
        /// </summary>
        private void upDownWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Runs on the UI thread and sorts the outcome three ways. An e.Error, which only SaveData
        /// on the save-first path produces, is an error. A commResult equal to exactly one success
        /// line reloads the form. Anything else, such as an exception message, is shown as an
        /// error.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            // Only the save-first worker can set e.Error, since UpDownData catches everything
            // else.
            if (e.Error != null)
            {
                MainForm.MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else if (commResult == Resources.Language.DescList.MSG_UPLOADED + "\r\n" || commResult == Resources.Language.DescList.MSG_DOWNLOADED + "\r\n")
            {
                // The success text is shown with an information icon before the reload.
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                // LoadForm reloads TempBuf and rebuilds both grids with the SYSTEM category,
                // whichever category was open before.
                LoadForm();
            }
            else
            {
                // Non-matching text, including any extra line in commResult, is shown as an error
                // and the grids are left as they were.
                MainForm.MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }
    }
}
