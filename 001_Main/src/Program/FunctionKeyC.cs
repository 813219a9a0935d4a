/*
 * Edits the function-key program of one register. Each key's record is loaded from the local store
 * into an in-memory buffer and shown as a list of keys plus an option grid for the chosen key;
 * grid edits are written back into the buffer, which is then saved or transferred to and from the
 * register. A key's grid layout comes from the StatusTable rows whose group name equals the key's
 * string value, and its buffer slot is the key code minus 313, so UpdateControls and SaveTempBuf
 * must walk the same rows in the same order. LoadForm runs first and, when the store is empty,
 * fills it from the model's default program file on a background worker and reloads. Save and
 * UpDown also run on BackgroundWorker threads with the main form disabled, and valueChanged links
 * edits to the save prompts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.AppLibrary;
using Main.MainForm;
using Main.Resources.Language;
using CodeBureau;
using System.Data;
using Main.Communication;
using System.ComponentModel;
using FuncKeyList = Common.Define.ConstDefine.FuncKeyList;
using CommDirection = Common.Define.ConstDefine.CommDirection;

namespace Main.Program
{
    /// <summary>
    /// SelectedEcr is assigned only in the constructor, so every database query and transfer made
    /// by this controller targets that one store and register pair.
    /// </summary>
    class FunctionKeyC
    {
        /// <summary>
        /// Supplies the store id, register id, model string, serial port count and connection
        /// settings; the model and port-count strings decide which keys are listed, which rows are
        /// hidden and which port ranges are labelled.
        /// </summary>
        private MainForm.EcrInfo SelectedEcr;

        /// <summary>
        /// Holds every function-key record of the register, indexed by key code minus 313: code 320
        /// is DataUnit[7]. It stays null until LoadForm finds stored data, and SaveData replaces it
        /// with a fresh read after writing.
        /// </summary>
        private EcrData<FunctionKey> TempBuf;
        /// <summary>
        /// View whose dgvList lists the keys by code and description and whose dgvOption shows one
        /// key's settings, with labels in column 0 and values in column 1.
        /// </summary>
        private FunctionKeyV View;

        /// <summary>
        /// SaveTempBuf sets this after writing the grid back into TempBuf and SaveData clears it;
        /// CheckValueChanged and UpDown ask about saving only while it is true.
        /// </summary>
        public bool valueChanged = false;

        public int DecimalPlace { get; set; }

        /// <summary>
        /// Layout of every key's option grid. Element 0 is the group name compared with the key's
        /// StringEnum value; element 1 is the row kind (TXT text, CHK check box, CMB combo, NUO row
        /// left as built); element 2 is the label. Most TXT rows carry a maximum length as element
        /// 3, and CMB rows list their choices from element 3 on, in the order of the stored status
        /// value. Within a group, rows appear in grid order, and the status index of a row is its
        /// position after the leading description rows, so inserting or removing a row shifts every
        /// later status.
        /// </summary>
        public List<string[]> StatusTable = new List<string[]>()
        {
            new string[] { "ONLYDESC", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "BASIC", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "BASIC", "TXT", DescList.HALO, "7" },
            new string[] { "CASH", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CASH", "TXT", DescList.HALO, "7" },
            new string[] { "CASH", "CHK", DescList.AMOUNT_TENDER_COMPULSORY },
            new string[] { "CASH", "CHK", DescList.OVER_UNDER_TEND_IN_MGR_CONTROL },
            new string[] { "CASH", "CHK", DescList.DISABLE_UNDER_TENDER },
            new string[] { "CASH", "CHK", DescList.DOES_DRAWER_OPEN },
            new string[] { "CASH", "CHK", DescList.EXEMPT_GST },
            new string[] { "CASH", "CHK", DescList.EXEMPT_TAX2 },
            new string[] { "CASH", "CHK", DescList.EXEMPT_TAX3 },
            new string[] { "CASH", "CHK", DescList.EXEMPT_TAX4 },
            new string[] { "CASH", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "CHECK", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CHECK", "TXT", DescList.HALO, "7" },
            new string[] { "CHECK", "CHK", DescList.AMOUNT_TENDER_COMPULSORY },
            new string[] { "CHECK", "CHK", DescList.OVER_UNDER_TEND_IN_MGR_CONTROL },
            new string[] { "CHECK", "CHK", DescList.DISABLE_UNDER_TENDER },
            new string[] { "CHECK", "CHK", DescList.DOES_DRAWER_OPEN },
            new string[] { "CHECK", "CHK", DescList.EXEMPT_GST },
            new string[] { "CHECK", "CHK", DescList.EXEMPT_TAX2 },
            new string[] { "CHECK", "CHK", DescList.EXEMPT_TAX3 },
            new string[] { "CHECK", "CHK", DescList.EXEMPT_TAX4 },
            new string[] { "CHECK", "CHK", DescList.COMPULSORY_CHECK_ENDORSEMENT },
            new string[] { "CHECK", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "CHKCASH", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CHKCASH", "TXT", DescList.HALO, "7" },
            new string[] { "CHKCASH", "CHK", DescList.KEY_DISABLE },
            new string[] { "CHKCASH", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "CHKCASH", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "CHKCASH", "CHK", DescList.COMPULSORY_CHECK_ENDORSEMENT },
            new string[] { "CHKENDOR", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CHKENDOR", "CHK", DescList.KEY_DISABLE },
            new string[] { "CHKENDOR", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "CHKENDOR", "CHK", DescList.PRINT_CHECK_AMT_IN_ENDORSEMENT },
            new string[] { "CHKENDOR", "CHK", DescList.PRINT_DATE },
            new string[] { "CHKENDOR", "CHK", DescList.PRINT_TIME },
            new string[] { "CHKENDOR", "CHK", DescList.PRINT_CLERK },
            new string[] { "CHKENDOR", "CHK", DescList.PRINT_CONSECUTIVE_NO },
            new string[] { "CHKENDOR", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKENDOR", "TXT", DescList.SLIP_OUTPUT_PORT + " (0-2)", "1" },
            new string[] { "PERCENT", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "PERCENT", "TXT", DescList.AMOUNT_RATE, "6" },
            new string[] { "PERCENT", "CMB", DescList.AMOUNT_PERCENT, DescList.PERCENT, DescList.AMOUNT },
            new string[] { "PERCENT", "CHK", DescList.KEY_DISABLE },
            new string[] { "PERCENT", "CHK", DescList.UNDER_MGR_CONTROL },
            new string[] { "PERCENT", "CMB", DescList.OPEN_PRESET, DescList.PRESET, DescList.OPEN },
            new string[] { "PERCENT", "CMB", DescList.SALE_ITEM, DescList.ITEM, DescList.SALE },
            new string[] { "PERCENT", "CHK", DescList.OVERRIDEABLE },
            new string[] { "PERCENT", "CMB", DescList.POSITIVE_NEGATIVE, DescList.NEGATIVE, DescList.POSITIVE },
            new string[] { "PERCENT", "CHK", DescList.TAXABLE_BY_GST },
            new string[] { "PERCENT", "CHK", DescList.TAXABLE_BY_TAX2 },
            new string[] { "PERCENT", "CHK", DescList.TAXABLE_BY_TAX3 },
            new string[] { "PERCENT", "CHK", DescList.TAXABLE_BY_TAX4 },
            new string[] { "PERCENT", "NUO", DescList.FS_ELIGIBLE },
            new string[] { "PERCENT", "CHK", DescList.ALLOW_ONLY_ONETIME_SBTL_ENTRY },
            new string[] { "PERCENT", "CHK", DescList.ALLOW_MULTI_CPN_WO_SUBTOTAL },
            new string[] { "PERCENT", "CHK", DescList.PRESET_OVERRIDE_IN_X_MODE_ONLY },
            new string[] { "PERCENT", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "PERCENT", "CHK", DescList.NON_ADD_ENTRY_COMPULSORY },
            new string[] { "CANCEL", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CANCEL", "TXT", DescList.HALO, "7" },
            new string[] { "CANCEL", "CHK", DescList.KEY_DISABLE },
            new string[] { "CANCEL", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "CANCEL", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "NOSALE", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "NOSALE", "TXT", DescList.NONADD + " " + DescList.DESCRIPTION, "24" },
            new string[] { "NOSALE", "CHK", DescList.KEY_DISABLE },
            new string[] { "NOSALE", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "NOSALE", "CHK", DescList.INHIBIT_NO_SALE_AFTER_NON_ADD },
            new string[] { "NOSALE", "CHK", DescList.COMP_AT_START_OF_SALE },
            new string[] { "NOSALE", "CHK", DescList.PRINT_ON_NS },
            new string[] { "NOSALE", "CHK", DescList.NON_ADD_PROHIBIT },
            new string[] { "NOSALE", "CHK", DescList.COMP_NON_ADD_MATCH_DIGIT },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "TXT", DescList.MAX_DIGIT + " (0-8)", "1" },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "NOSALE", "NUO", DescList.PRINT_ON_RECEIPT },
            new string[] { "NOSALE", "CHK", DescList.PRINT_ON_CHECK },
            new string[] { "PROMO", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "PROMO", "CHK", DescList.KEY_DISABLE },
            new string[] { "PROMO", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "PROMO", "CHK", DescList.TAXABLE_BY_GST },
            new string[] { "PROMO", "CHK", DescList.TAXABLE_BY_TAX2 },
            new string[] { "PROMO", "CHK", DescList.TAXABLE_BY_TAX3 },
            new string[] { "PROMO", "CHK", DescList.TAXABLE_BY_TAX4 },
            new string[] { "CHARGE", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CHARGE", "TXT", DescList.HALO, "7" },
            new string[] { "CHARGE", "CHK", DescList.AMOUNT_TENDER_COMPULSORY },
            new string[] { "CHARGE", "CHK", DescList.OVER_UNDER_TEND_IN_MGR_CONTROL },
            new string[] { "CHARGE", "CHK", DescList.DISABLE_UNDER_TENDER },
            new string[] { "CHARGE", "CHK", DescList.DOES_DRAWER_OPEN },
            new string[] { "CHARGE", "CHK", DescList.ALLOW_OVER_TEND },
            new string[] { "CHARGE", "CHK", DescList.NON_ADD_ENTRY_COMPULSORY },
            new string[] { "CHARGE", "CHK", DescList.EXEMPT_GST },
            new string[] { "CHARGE", "CHK", DescList.EXEMPT_TAX2 },
            new string[] { "CHARGE", "CHK", DescList.EXEMPT_TAX3 },
            new string[] { "CHARGE", "CHK", DescList.EXEMPT_TAX4 },
            new string[] { "CHARGE", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "CHARGE", "CHK", DescList.SEND_TO_EFT },
            new string[] { "CHARGE", "CHK", DescList.ALLOW_ROUNDING },
            new string[] { "CHARGE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHARGE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHARGE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHARGE", "TXT", DescList.EFT_PORT + "(0-3)" },
            new string[] { "CONV", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CONV", "TXT", DescList.EXCHANGE_RATE, "7" },
            new string[] { "CONV", "TXT", DescList.DECIMAL_PLACE + " (0-4)", "1" },
            new string[] { "ADDCHK", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "ADDCHK", "CHK", DescList.KEY_DISABLE },
            new string[] { "ADDCHK", "CHK", DescList.COMPULSORY_BEFORE_TENDERING },
            new string[] { "ADDCHK", "CHK", DescList.ADVANCE_THE_CONSECUTIVE },
            new string[] { "ADDCHK", "CHK", DescList.DELETE_THE_PRE_POSTAMBLE },
            new string[] { "ADDCHK", "CHK", DescList.EXEMPT_GST },
            new string[] { "ADDCHK", "CHK", DescList.EXEMPT_TAX2 },
            new string[] { "ADDCHK", "CHK", DescList.EXEMPT_TAX3 },
            new string[] { "ADDCHK", "CHK", DescList.EXEMPT_TAX4 },
            new string[] { "ADDCHK", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "TAXEXEMPT", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "TAXEXEMPT", "CHK", DescList.EXEMPT_GST },
            new string[] { "TAXEXEMPT", "CHK", DescList.EXEMPT_TAX2 },
            new string[] { "TAXEXEMPT", "CHK", DescList.EXEMPT_TAX3 },
            new string[] { "TAXEXEMPT", "CHK", DescList.EXEMPT_TAX4 },
            new string[] { "TAXEXEMPT", "CHK", DescList.NON_ADD_COMP },
            new string[] { "TAXEXEMPT", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "SUBTOTAL", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "SUBTOTAL", "CHK", DescList.KEY_DISABLE },
            new string[] { "LEVEL", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "LEVEL", "CHK", DescList.SEND_DESCRIPTION_TO_KP },
            new string[] { "LEVEL", "CHK", DescList.KEY_DISABLE },
            new string[] { "LEVEL", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "LEVEL", "CHK", DescList.PRINT_ON_GUEST_CHECKS },
            new string[] { "LEVEL", "CHK", DescList.PRINT_ON_RECEIPT },
            new string[] { "LEVEL", "CHK", DescList.PREVENT_PRICE_ZERO_SALE },
            new string[] { "LEVEL", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "LEVEL", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "LEVEL", "TXT", DescList.ALTERNATIVE_ZERO_PRICE_LEVEL + " (0-2)", "1" },
            new string[] { "MODIFIER", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "MODIFIER", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "MODIFIER", "CHK", DescList.AFFECT_PLU },
            new string[] { "MODIFIER", "CHK", DescList.PRINT_ON_RECEIPT },
            new string[] { "MODIFIER", "CHK", DescList.PRINT_ON_GUEST_CHECKS },
            new string[] { "MODIFIER", "CHK", DescList.PRINT_ON_KP },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "TXT", DescList.AFFECT_DIGIT_OF_PLU + " (0-14)", "2" },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "MODIFIER", "TXT", DescList.VALUE_OF_AFFECTED_DIGIT + " (0-9)", "1" },
            new string[] { "SCALE", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "SCALE", "CHK", DescList.KEY_DISABLE },
            new string[] { "SCALE", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "SCALE", "CHK", DescList.KEY_IS_MANUAL_ENTRY },
            new string[] { "SCALE", "CHK", DescList.TARE_WEIGHT_COMPULSORY },
            new string[] { "SCALE", "CHK", DescList.ALLOW_DOLLAR_ENTRY_ON_SCALEABLE },
            new string[] { "SCALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "SCALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "SCALE", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "SCALE", "CMB", DescList.MANUAL_SYMBOL, "LB", "KG", "OZ" },
            new string[] { "TARE", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "TARE", "CHK", DescList.KEY_DISABLE },
            new string[] { "TARE", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "TARE", "CHK", DescList.NO5_IS_MANUAL_TARE },
            new string[] { "ALPHATEXT", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "ALPHATEXT", "NUO", DescList.HALO, "7" },
            new string[] { "ALPHATEXT", "CHK", DescList.PRINT_ON_KP },
            new string[] { "ALPHATEXT", "CHK", DescList.PRINT_ON_RECEIPT },
            new string[] { "ALPHATEXT", "CHK", DescList.PRINT_ON_GUEST_CHECKS },
            new string[] { "ALPHATEXT", "CHK", DescList.PRINT_DOUBLE_SIZE },
            new string[] { "PRICECHG", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "PRICECHG", "NUO", DescList.HALO, "7" },
            new string[] { "PRICECHG", "CMB", DescList.PRICE_CHANGE, DescList.NONE, DescList.YES, DescList.PROMPT },
            new string[] { "PRICECHG", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRICECHG", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRICECHG", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRICECHG", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRICECHG", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRICECHG", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRICECHG", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRICECHG", "CHK", DescList.KEY_DISABLE },
            new string[] { "PRICECHG", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "VALIDATION", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "VALIDATION", "NUO", DescList.HALO, "7" },
            new string[] { "VALIDATION", "TXT", DescList.SLIP_OUTPUT_PORT + " (0-2)", "1" },
            new string[] { "VALIDATION", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "VALIDATION", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "VALIDATION", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "VALIDATION", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "VALIDATION", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "VALIDATION", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "VALIDATION", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "VALIDATION", "CHK", DescList.KEY_DISABLE },
            new string[] { "VALIDATION", "CHK", DescList.ALLOW_MULTIPLE_RECEIPT },
            new string[] { "CHKTRACK", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "CHKTRACK", "NUO", DescList.HALO, "7" },
            new string[] { "CHKTRACK", "CHK", DescList.KEY_DISABLE },
            new string[] { "CHKTRACK", "CHK", DescList.COMPULSORY_FOR_ALL_SALES },
            new string[] { "CHKTRACK", "CHK", DescList.OPENING_CLK_HAS_EXCLU_ACCESS },
            new string[] { "CHKTRACK", "CHK", DescList.PRINT_ON_RECEIPT },
            new string[] { "CHKTRACK", "CHK", DescList.PRINT_CHECKS_ON_RP },
            new string[] { "CHKTRACK", "CHK", DescList.ALLOW_ONLY_ONE_CHKPER_TABLE },
            new string[] { "CHKTRACK", "CHK", DescList.CHECK_ASSIGNED_BY_REGISTER },
            new string[] { "CHKTRACK", "CHK", DescList.PBAL_IS_USED_D_THRU_RECALL },
            new string[] { "CHKTRACK", "TXT", DescList.LENGTH_OF_CHECK + " (0-9)", "1" },
            new string[] { "CHKTRACK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKTRACK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKTRACK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKTRACK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKTRACK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKTRACK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKTRACK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "CHKTRACK", "CHK", DescList.SCAN_CHECK },
            new string[] { "CHKTRACK", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "TABLE", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "TABLE", "NUO", DescList.HALO, "7" },
            new string[] { "TABLE", "CHK", DescList.ENFORCE_ON_CHECK_TRACK },
            new string[] { "TABLE", "CHK", DescList.ENFORCE_ON_ALL_SALES },
            new string[] { "TABLE", "CHK", DescList.PRINT_AT_REMOTE_PRINTER },
            new string[] { "PBAL", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "PBAL", "NUO", DescList.HALO, "7" },
            new string[] { "PBAL", "CHK", DescList.ENTRY_ANY_TIME },
            new string[] { "PBAL", "CHK", DescList.REQ_AT_START_OF_SALE },
            new string[] { "PBAL", "CHK", DescList.PRINT_ON_CHECK },
            new string[] { "GUEST", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "GUEST", "NUO", DescList.HALO, "7" },
            new string[] { "GUEST", "CHK", DescList.COMPULSORY_FOR_GUEST_CHECK },
            new string[] { "GUEST", "CHK", DescList.COMPULSORY_FOR_ALL_SALES },
            new string[] { "GUEST", "CHK", DescList.PRINT_AT_REMOTE_PRINTER },
            new string[] { "TIP", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "TIP", "NUO", DescList.HALO, "7" },
            new string[] { "TIP", "CMB", DescList.AMOUNT_PERCENT, DescList.PERCENT, DescList.AMOUNT },
            new string[] { "TIP", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "TIP", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "TIP", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "TIP", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "TIP", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "TIP", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "TIP", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "TIP", "CHK", DescList.KEY_DISABLE },
            new string[] { "TIP", "CHK", DescList.UNDER_MANAGER_CONTROL },
            new string[] { "TIP", "CHK", DescList.ADD_GST_RATE },
            new string[] { "TIP", "CHK", DescList.ADD_TAX_RATE2 },
            new string[] { "TIP", "CHK", DescList.ADD_TAX_RATE3 },
            new string[] { "TIP", "CHK", DescList.ADD_TAX_RATE4 },
            new string[] { "TIP", "CHK", DescList.TIP_ADDED_TO_NET_AND_GROSS },
            new string[] { "SERVICE", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "SERVICE", "NUO", DescList.HALO, "7" },
            new string[] { "SERVICE", "CHK", DescList.NON_ADD_COMP },
            new string[] { "SERVICE", "CHK", DescList.PRINT_ON_RECEIPT },
            new string[] { "SERVICE", "CHK", DescList.NEGATIVE_BALANCE_IN_MGR_MODE },
            new string[] { "SERVICE", "CHK", DescList.CALCULATE_GST },
            new string[] { "SERVICE", "CHK", DescList.CALCULATE_TAX2 },
            new string[] { "SERVICE", "CHK", DescList.CALCULATE_TAX3 },
            new string[] { "SERVICE", "CHK", DescList.CALCULATE_TAX4 },
            new string[] { "SERVICE", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "SERVICE", "TXT", DescList.HARD_CHECK_PRINT_PORT + " (0-2)" },
            new string[] { "PRTCHK", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "PRTCHK", "NUO", DescList.HALO, "7" },
            new string[] { "PRTCHK", "TXT", DescList.CHECK_PRINT_COMPORT + " (0-2)", "1" },
            new string[] { "PRTCHK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRTCHK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRTCHK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRTCHK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRTCHK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRTCHK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRTCHK", "NUO", DescList.NOT_USED_OPTION },
            new string[] { "PRTCHK", "CHK", DescList.AUTO_SERVICE_CHECK },
            new string[] { "PRTCHK", "CHK", DescList.PRINT_CHECK_ON_RECEIPT },
            new string[] { "PRTCHK", "CHK", DescList.SKIP_PRT_OF_CONSEC_ON_CHECK },
            new string[] { "ANALYSIS", "TXT", DescList.DESCRIPTION, "24" },
            new string[] { "ANALYSIS", "NUO", DescList.HALO, "7" },
            new string[] { "ANALYSIS", "CHK", DescList.EXEMPT_GST },
            new string[] { "ANALYSIS", "CHK", DescList.EXEMPT_TAX2 },
            new string[] { "ANALYSIS", "CHK", DescList.EXEMPT_TAX3 },
            new string[] { "ANALYSIS", "CHK", DescList.EXEMPT_TAX4 },
            new string[] { "ANALYSIS", "CHK", DescList.COMPULSORY_VALID },
            new string[] { "MACRO", "CHK", DescList.UNDER_MANAGER_CONTROL },
        };

        /// <summary>
        /// Both arguments are kept for the controller's life; nothing here reads data, so LoadForm
        /// must be called before the grids show anything.
        /// </summary>
        public FunctionKeyC(FunctionKeyV _view, EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            // UpDownData raises CommResult to report its outcome; without this subscription the
            // event would be null and raising it would throw instead of filling commResult.
            CommResult += new GetCommResult(GetCommResult);
        }

        /// <summary>
        /// True when the store holds at least one function-key row for this store and register
        /// pair; LoadForm uses it to choose between showing data and creating defaults.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable dt = FunctionKeyM.SelectTable(_storeid, _regid);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Entry point for showing the screen, and also the reload step after default creation and
        /// after a successful transfer.
        /// </summary>
        public void LoadForm()
        {
            if (IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                // TempBuf must be loaded before UpdateControls, which reads the key's record from
                // it.
                TempBuf = FunctionKeyM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
                // The list is bound first, then the option grid is built with its labels for the
                // first key, and only then does UpdateControls fill the value column of that grid.
                UpdateDgvList();
                UpdateDgvOption(FuncKeyList.PLU_1);
                UpdateControls(FuncKeyList.PLU_1);
            }
            else
            {
                // The options panel stays hidden while the default program is being created;
                // createWorker_RunWorkerCompleted shows it again and calls LoadForm.
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
                CreateDefaultData();
            }
        }


        /// <summary>
        /// Binds the key list from the store and hides the keys that CheckNotUsedFunctionKey
        /// rejects for this model.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                DataTable dtList = FunctionKeyM.SelectList(SelectedEcr.StoreId, SelectedEcr.RegId);

                View.dgvList.DataSource = dtList;

                // col++ places the code in column 0 and the description in column 1; SaveTempBuf
                // reads the code from Cells[0] and writes the description to column 1, so this
                // order matters.
                int col = 0;
                AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.CODE, 50, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(View.dgvList, col++, DescList.DESCRIPTION, 320, DataGridViewContentAlignment.MiddleLeft);
                // Row i is taken as key code 313 + i, so SelectList must return the keys in code
                // order from 313 with no gaps; for example, row 6 is code 319, which matches none
                // of the ranges below and is hidden.
                for (int i = 0; i < dtList.Rows.Count; i++ )
                {
                    if (!CheckNotUsedFunctionKey(313 + i))
                    { View.dgvList.Rows[i].Visible = false; }
                }
            }
            catch (Exception ex)
            {
                // Any failure while binding or hiding rows is shown to the user with its stack
                // trace, and the screen stays as far as it got.
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Returns true when the key code lies in the ranges listed for the register's model;
        /// UpdateDgvList hides the rows for which it returns false. Several model checks below
        /// share the same ranges.
        /// </summary>
        public bool CheckNotUsedFunctionKey(int _funcCode)
        {
            bool Check = false;
            if (SelectedEcr.Model == "ER-230EJ")
            {
                // For this model, codes 313 to 318 are accepted and 319 is not; for example, 409
                // is accepted on its own between the 395 and 444 bounds used elsewhere.
                if((_funcCode >= 313 && _funcCode <= 318) || (_funcCode >= 320 && _funcCode <= 333) ||
                    (_funcCode >= 336 && _funcCode <= 340)|| (_funcCode >= 345 && _funcCode <= 346) ||
                    (_funcCode >= 357 && _funcCode <= 362)|| (_funcCode >= 364 && _funcCode <= 366) ||
                    (_funcCode >= 368 && _funcCode <= 375)|| (_funcCode >= 380 && _funcCode <= 382) ||
                    (_funcCode >= 386 && _funcCode <= 395) || (_funcCode == 409))
                {Check = true;}
            }

            if (SelectedEcr.Model == "ER-260EJ")
            {
                if ((_funcCode >= 313 && _funcCode <= 318) || (_funcCode >= 320 && _funcCode <= 333) ||
                    (_funcCode >= 336 && _funcCode <= 340) || (_funcCode >= 345 && _funcCode <= 346) ||
                    (_funcCode >= 357 && _funcCode <= 362) || (_funcCode >= 364 && _funcCode <= 366) ||
                    (_funcCode >= 368 && _funcCode <= 375) || (_funcCode >= 380 && _funcCode <= 382) ||
                    (_funcCode >= 386 && _funcCode <= 395) || (_funcCode == 409))
                { Check = true; }
            }

            // These two models stop the 380 range at 381, while the other branches include 382.
            if (SelectedEcr.Model == "NR-300" || SelectedEcr.Model == "NR-400")
            {
                if ((_funcCode >= 313 && _funcCode <= 318) || (_funcCode >= 320 && _funcCode <= 333) ||
                    (_funcCode >= 336 && _funcCode <= 340) || (_funcCode >= 345 && _funcCode <= 346) ||
                    (_funcCode >= 357 && _funcCode <= 362) || (_funcCode >= 364 && _funcCode <= 366) ||
                    (_funcCode >= 368 && _funcCode <= 375) || (_funcCode >= 380 && _funcCode <= 381) ||
                    (_funcCode >= 386 && _funcCode <= 395) || (_funcCode == 409))
                { Check = true; }
            }

            // This model also accepts codes 444 to 453, on top of the ranges shared with the other
            // branches.
            if (SelectedEcr.Model == "NR-500")
            {
                if ((_funcCode >= 313 && _funcCode <= 318) || (_funcCode >= 320 && _funcCode <= 333) ||
                     (_funcCode >= 336 && _funcCode <= 340) || (_funcCode >= 345 && _funcCode <= 346) ||
                     (_funcCode >= 357 && _funcCode <= 362) || (_funcCode >= 364 && _funcCode <= 366) ||
                     (_funcCode >= 368 && _funcCode <= 375) || (_funcCode >= 380 && _funcCode <= 382) ||
                    (_funcCode >= 386 && _funcCode <= 395) || (_funcCode == 409) || (_funcCode >= 444 && _funcCode <= 453))
                { Check = true; }
            }
            // Stays false for a model string that none of the checks above matches, so every row
            // of the list is hidden for such a model.
            return Check;
        }

        /// <summary>
        /// Rebuilds the option grid for one key: the row count and the labels come from
        /// GetControlsTable, and the value column is left for UpdateControls to fill.
        /// </summary>
        public void UpdateDgvOption(FuncKeyList _funcKey)
        {
            try
            {
                List<string[]> List = GetControlsTable(_funcKey);
                // Sizes the grid to exactly one row per table entry, which is the row count
                // UpdateControls and SaveTempBuf expect when they walk by index.
                AppLib_UI.InitializeDataGridView(View.dgvOption, List.Count, 275, 120);
                AppLib_UI.CreateDataGridView(View.dgvOption, List);

                // When the register has three serial ports, port labels on some keys are rewritten
                // to show a 0-3 range instead of 0-2. The fixed row indexes are the positions of
                // those port rows: 18 equals ChargeIdx.EFT_PORT, 9 equals
                // ServiceIdx.HARD_CHECK_PRINT_PORT and ChkEndorseleIdx.SLIP_OUTPUT_PORT, and 1
                // equals ValidIdx.SLIP_OUTPUT_PORT and PrintChkIdx.CHECK_PRINT_COMPORT.
                if (SelectedEcr.SerialPortCount == "3 PORT")
                {
                    switch (_funcKey)
                    {
                        case FuncKeyList.PAPER_1:
                        case FuncKeyList.PAPER_2:
                        case FuncKeyList.PAPER_3:
                        case FuncKeyList.PAPER_4:
                        case FuncKeyList.PAPER_5:
                        case FuncKeyList.PAPER_6:
                        case FuncKeyList.PAPER_7:
                        case FuncKeyList.PAPER_8:
                            // Only the label in column 0 changes; the stored value and the value
                            // column are untouched.
                            View.dgvOption[0, 18].Value = DescList.EFT_PORT + " (0-3)";
                            break;

                        case FuncKeyList.PLU_8:
                            View.dgvOption[0, 9].Value = DescList.SLIP_OUTPUT_PORT + " (0-3)";
                            break;

                        case FuncKeyList.SEAT:
                            View.dgvOption[0, 1].Value = DescList.SLIP_OUTPUT_PORT + " (0-3)";
                            break;

                        case FuncKeyList.PRINT_CHECK:
                            View.dgvOption[0, 1].Value = DescList.CHECK_PRINT_COMPORT + " (0-3)";
                            break;

                        case FuncKeyList.PRINT_CHECK_SERVICE:
                            View.dgvOption[0, 9].Value = DescList.HARD_CHECK_PRINT_PORT + " (0-3)";
                            break;
                    }
                }
                
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Collects, in table order, the StatusTable rows whose group name equals the key's string
        /// value; the returned arrays are the same instances held in StatusTable.
        /// </summary>
        public List<string[]> GetControlsTable(FuncKeyList _funcKey)
        {
            List<string[]> List = new List<string[]>();
            string Model = SelectedEcr.Model;
            // StringEnum reads the string value attached to the enum member, which is what the
            // first element of each table row is compared against.
            string FuncKeyName = StringEnum.GetStringValue(_funcKey);

            for (int i = 0; i < StatusTable.Count; i++)
            {
                string[] Table = StatusTable[i];
                if (FuncKeyName == Table[0])
                {
                    List.Add(StatusTable[i]);
                }
            }
            // A key without a string value matches no group, because no row has a null group name;
            // such a key gets the first two table rows, the ONLYDESC and BASIC description rows,
            // so its grid still has description rows.
            if (FuncKeyName == null)
            {
                List.Add(StatusTable[0]);
                List.Add(StatusTable[1]);
            }
            return List;
        }

        /// <summary>
        /// Fills column 1 of the option grid from the key's record in TempBuf. UpdateDgvOption must
        /// already have built the grid for the same key, since values are written by row index.
        /// </summary>
        public void UpdateControls(FuncKeyList _code)
        {
            try
            {
                int Row = 0;
                // Key codes start at 313 in the buffer; for example, a code of 330 reads
                // DataUnit[17].
                int Idx  = Convert.ToInt32 (_code) - 313;

                FunctionKey Fk = TempBuf.DataUnit[Idx];
                List<string[]> List = GetControlsTable(_code);

                // For this set of keys the grid starts with description rows only: one
                // description, or for PLU_1 a second row that shows and edits the DEPT key's
                // description. Every other key starts with a description row followed by a price
                // row. SaveTempBuf repeats the same test, and the two must stay identical.
                if (_code == FuncKeyList.DEPT || _code == FuncKeyList.PLU_1 || _code == FuncKeyList.PLU_10 || _code == FuncKeyList.PLU_8 || _code == FuncKeyList.PLU_9 || _code == FuncKeyList.PLU_14 ||
                    (_code >= FuncKeyList.BUFFER_1 && _code <= FuncKeyList.BUFFER_5) || (_code == FuncKeyList.SBTL || _code == FuncKeyList.SBTL_1 || _code == FuncKeyList.ET || (_code >= FuncKeyList.RECALL_1 && _code <= FuncKeyList.RECALL_3) ||
                        _code == FuncKeyList.SEAT || _code == FuncKeyList.SEAT_1 ||
                        (_code >= FuncKeyList.STOR_RECALL && _code <= FuncKeyList.PRINT_CHECK_ON_RECEIPT)))
                {
                    View.dgvOption[1, Row++].Value = Fk.Description;

                    if (_code == FuncKeyList.PLU_1)
                    {
                        // The DEPT record is found with the same code-minus-313 rule as any other
                        // key.
                        int IdxDept = Convert.ToInt32(FuncKeyList.DEPT) - 313;
                        View.dgvOption[1, Row++].Value = TempBuf.DataUnit[IdxDept].Description;
                    }
                }
                else
                {
                    View.dgvOption[1, Row++].Value = Fk.Description;
                    // The second table row of these keys is shown with the record's Price, not
                    // with a status value.
                    View.dgvOption[1, Row++].Value = Fk.Price;
                }
                
                // Row continues from the description rows, while i counts status slots from 0.
                // Both advance together on every row, NUO rows included, so for a key with two
                // leading rows the third table row reads status 0 and the fourth reads status 1.
                for (int i = 0; Row < List.Count; Row++, i++)
                {
                    string[] ChildList = List[Row];
                    string Type = ChildList[1];

                    switch (Type)
                    {
                        // NUO rows keep whatever CreateDataGridView put in them, but they still
                        // use up a status slot.
                        case "NUO":
                            break;

                        case "CHK":
                            // A nonzero status shows as checked and zero as unchecked.
                            View.dgvOption[1, Row].Value = Convert.ToBoolean(Fk.GetStatus(i));
                            break;

                        case "CMB":
                            // Choices start at element 3 of the row, so the status value picks the
                            // choice. For the PERCENT amount/percent row, status 0 shows PERCENT
                            // and status 1 shows AMOUNT; a status past the last choice throws and
                            // is reported by the catch.
                            View.dgvOption[1, Row].Value = ChildList[Fk.GetStatus(i) + 3];
                            break;

                        case "TXT":
                            // TXT rows after the leading rows show the raw status number, for
                            // example a port or digit setting.
                            View.dgvOption[1, Row].Value = Fk.GetStatus(i);
                            break;
                    }
                }

                // For every model except the one compared here, one row of the PLU_9 and PLU_14
                // grids and one row of the SEAT_1 grid are hidden after being filled; hiding does
                // not change their values, so SaveTempBuf still writes them back.
                if (SelectedEcr.Model != "NR-500")
                {
                    if (_code == FuncKeyList.PLU_9 || _code == FuncKeyList.PLU_14)
                    {
                        View.dgvOption.Rows[4].Visible = false;
                    }

                    if (_code == FuncKeyList.SEAT_1)
                    {
                        View.dgvOption.Rows[3].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Fills an empty store from the model's default program file on a worker thread; the main
        /// form is disabled and a wait box is shown until the completed handler runs.
        /// </summary>
        public void CreateDefaultData()
        {
            BackgroundWorker createWorker = new BackgroundWorker();
            createWorker.DoWork += new DoWorkEventHandler(createWorker_DoWork);
            createWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            // Disabling the main form keeps the user from starting another action while the worker
            // writes to the store.
            View.mainFormV.Enabled = false;
            createWorker.RunWorkerAsync();
        }

        private void createWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string resourcePath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            // Builds a CommC from the model's function.pgm resource file and runs the same
            // PgmUpDown call used for register transfers, in the UPLOAD direction, so the file's
            // contents go into the store for this store and register pair.
            FunctionKeyM.PgmUpDown(new CommC(resourcePath + "/function.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, CommDirection.UPLOAD);
        }

        private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The completed handler runs on the thread that started the worker, so the form is
            // re-enabled before either message is shown, whether the work failed or not.
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                // An exception thrown by the worker arrives here as e.Error; the panel stays
                // hidden and no reload is attempted.
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                // LoadForm now checks the store again and, when the upload stored rows, loads and
                // shows them.
                LoadForm();
                MainFormV.ClosePlzWait();
            }
        }

        /// <summary>
        /// Offers to save pending edits; Save runs on a worker, so this returns before the save has
        /// finished.
        /// </summary>
        public void CheckValueChanged()
        {
            if (valueChanged)
            {
                if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Copies the option grid of the selected key back into its TempBuf record, which is the
        /// reverse of UpdateControls. It needs a selected list row whose code matches the grid
        /// currently shown; with no selection, SelectedRows[0] throws and the catch reports it.
        /// </summary>
        public void SaveTempBuf()
        {
            try
            {
                int RowIndex = View.dgvList.SelectedRows[0].Index;
                // The key code is read from column 0 of the selected list row, and the buffer
                // index is that code minus 313, as in UpdateControls.
                int FuncKey = Convert .ToInt32 (View.dgvList.SelectedRows[0].Cells[0].Value);
                int Idx  = Convert.ToInt32(View.dgvList.SelectedRows[0].Cells[0].Value) - 313;
                int Row = 0;

                List<string[]> List = GetControlsTable((FuncKeyList)FuncKey);

                // This is the same key set that UpdateControls tests, so the leading rows are read
                // back in the order they were written: description only, plus the DEPT description
                // for PLU_1.
                if (FuncKey == Convert.ToInt32 (FuncKeyList.DEPT) || FuncKey == Convert.ToInt32(FuncKeyList.PLU_1) || 
                    FuncKey == Convert.ToInt32(FuncKeyList.PLU_10) || FuncKey == Convert.ToInt32(FuncKeyList.PLU_8) || 
                    FuncKey == Convert.ToInt32(FuncKeyList.PLU_9) || FuncKey == Convert.ToInt32(FuncKeyList.PLU_14) ||
                    (FuncKey >= Convert.ToInt32(FuncKeyList.BUFFER_1) && FuncKey <= Convert.ToInt32(FuncKeyList.BUFFER_5)) ||
                    (FuncKey == Convert.ToInt32(FuncKeyList.SBTL) || FuncKey == Convert.ToInt32(FuncKeyList.SBTL_1) || 
                    FuncKey == Convert.ToInt32(FuncKeyList.ET) || (FuncKey >= Convert.ToInt32(FuncKeyList.RECALL_1) && FuncKey <= Convert.ToInt32(FuncKeyList.RECALL_3)) ||
                    FuncKey == Convert.ToInt32(FuncKeyList.SEAT) || FuncKey == Convert.ToInt32(FuncKeyList.SEAT_1) || 
                    (FuncKey >= Convert.ToInt32(FuncKeyList.STOR_RECALL) && FuncKey <= Convert.ToInt32(FuncKeyList.PRINT_CHECK_ON_RECEIPT)))
                    )
                {
                    TempBuf.DataUnit[Idx].Description = View.dgvOption[1, Row++].Value.ToString();

                    if (FuncKey == Convert.ToInt32(FuncKeyList.PLU_1))
                    {
                        int IdxDept = Convert.ToInt32(FuncKeyList.DEPT) - 313;
                        // The second grid row of PLU_1 belongs to the DEPT record, so editing it
                        // renames the DEPT key in the buffer.
                        TempBuf.DataUnit[IdxDept].Description = View.dgvOption[1, Row++].Value.ToString();
                    }
                }
                else
                {
                    TempBuf.DataUnit[Idx].Description = View.dgvOption[1, Row++].Value.ToString();
                    // The decimal point is removed before parsing, so "12.50" is stored as 1250;
                    // text that does not parse, or a negative value, throws and is reported by the
                    // catch.
                    TempBuf.DataUnit[Idx].Price = Convert.ToUInt32(View.dgvOption[1, Row++].Value.ToString().Replace(".", ""));
                }


                // Unlike UpdateControls, Row advances inside each case and i advances once per
                // row, so status slot i still lines up with the same row.
                for (int i = 0; Row < List.Count; i++)
                {
                    string[] ChildList = List[Row];
                    string Type = ChildList[1];

                    switch (Type)
                    {
                        case "NUO":
                            // NUO rows are skipped without writing, so their stored status values
                            // stay as they were.
                            Row++;
                            break;

                        case "CHK":
                            // A checked box is stored as 1 and an unchecked one as 0.
                            TempBuf.DataUnit[Idx].SetStatus(i, Convert.ToInt16(Convert.ToBoolean(View.dgvOption[1, Row++].Value)));
                            break;

                        case "CMB":
                            // GetComboItemIndex turns the shown choice back into a status value
                            // using the same table row that UpdateControls indexed into.
                            TempBuf.DataUnit[Idx].SetStatus(i, AppLib_UI.GetComboItemIndex(ChildList, View.dgvOption[1, Row++].Value.ToString()));
                            break;

                        case "TXT":
                            // A value that does not convert throws part-way through the loop;
                            // fields already written in this pass stay in TempBuf, and
                            // valueChanged keeps its earlier value.
                            TempBuf.DataUnit[Idx].SetStatus(i, Convert.ToInt16(View.dgvOption[1, Row++].Value));
                            break;
                    }
                }

                // Copies the new description into the list so that it matches the buffer without
                // rebinding from the store.
                View.dgvList[1, RowIndex].Value = TempBuf.DataUnit[Idx].Description;
                valueChanged = true;
            }
            catch (Exception ex)
            {
                MainFormV.ShowWarningMsg(ex.Message + "\r\n\r\n" + ex.StackTrace + "\r\n");
            }
        }

        /// <summary>
        /// Writes TempBuf to the store on a worker thread, with the same disable-and-wait pattern
        /// as CreateDefaultData.
        /// </summary>
        public void Save()
        {
            BackgroundWorker saveWorker = new BackgroundWorker();
            saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            saveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread from Save and from saveDownWorker_DoWork. An exception from any
        /// step stops the remaining steps and leaves valueChanged set.
        /// </summary>
        public void SaveData()
        {
            // Deleting all of the register's rows before inserting the whole buffer means the
            // store holds exactly the buffer's records rather than a merge with the old ones.
            FunctionKeyM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            FunctionKeyM.InsertData(TempBuf, SelectedEcr.StoreId, SelectedEcr.RegId);
            // After the write the buffer is read back, so later edits start from what the store
            // returned.
            TempBuf = FunctionKeyM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
            valueChanged = false;
        }

        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
        }

        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else
            {
                // A failure is shown with an error icon; on success the store has been written and
                // valueChanged has already been cleared by SaveData.
                MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Information);
            }
        }

        #region UpDown
        /// <summary>
        /// Starts a transfer between the store and the register in the direction chosen on the
        /// view. Only a download with pending edits asks about saving first, and answering yes
        /// saves and transfers on the same worker.
        /// </summary>
        public void UpDown()
        {
            // The question is asked only when both earlier conditions hold. Answering no falls
            // through to the plain transfer; PgmUpDown receives only the store and register ids
            // and not TempBuf, so unsaved grid edits are not part of that transfer.
            if (View.CommDirection == CommDirection.DOWNLOAD && valueChanged && MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
            {
                BackgroundWorker saveDownWorker = new BackgroundWorker();
                saveDownWorker.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                saveDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                saveDownWorker.RunWorkerAsync();
            }
            else
            {
                BackgroundWorker upDownWorker = new BackgroundWorker();
                upDownWorker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
                upDownWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                MainFormV.ShowPlzWait();
                View.mainFormV.Enabled = false;
                upDownWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// SaveData runs before UpDownData, so the download sends what was just written. If
        /// SaveData throws, the transfer does not run and the error reaches the completed handler
        /// through e.Error.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        /// <summary>
        /// Opens a connection from the register's settings, runs the transfer, and reports exactly
        /// one message through CommResult: a success text for the direction, or the exception's
        /// message. Errors are caught here, so a failed transfer does not set e.Error in the
        /// completed handler.
        /// </summary>
        private void UpDownData()
        {
            CommC Comm = null;
            // Clearing commResult first lets the completed handler compare it with a single
            // success message.
            commResult = string.Empty;

            try
            {
                // Serial registers connect by port and baud rate; all others use the IP address,
                // the MAC address and the server password.
                if (SelectedEcr.CommType == "SERIAL")
                {
                    Comm = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    Comm = new CommC(SelectedEcr.IPAddr, SelectedEcr.MacAddr, AcceptServer.password);
                }

                FunctionKeyM.PgmUpDown(Comm, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                if (View.CommDirection == CommDirection.UPLOAD)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception ex)
            {
                // The exception text replaces the success message, so the completed handler sees a
                // result that matches neither success string and shows it as an error.
                CommResult(ex.Message);
            }
            finally
            {
                try
                {
                    // Only serial connections are disposed here; the empty catch absorbs any
                    // failure from Dispose, including the case where Comm is still null because
                    // the constructor threw.
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        Comm.Dispose();
                    }
                }
                catch { }
            }
        }
        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }

        /// <summary>
        /// Shared completion handler for both transfer workers; it decides the outcome from
        /// commResult, since UpDownData catches its own exceptions.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;
            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Error);
            }
            else if (commResult == DescList.MSG_UPLOADED + "\r\n" || commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                // Success means commResult holds exactly one success message and its line break,
                // for example MSG_UPLOADED + "\r\n". LoadForm then re-reads the store, which an
                // upload has just changed.
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Information);
                LoadForm();
            }
            else
            {
                // Any other text, such as an exception message with its line break, is shown as an
                // error and the screen is not reloaded.
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Raised from the worker thread by UpDownData; the constructor attaches GetCommResult,
        /// which collects the text for upDownWorker_RunWorkerCompleted.
        /// </summary>
        public event GetCommResult CommResult;
        public string commResult { get; set; }
        /// <summary>
        /// Appends each reported message and a line break under lockThis, so that reports raised
        /// from the worker thread do not interleave.
        /// </summary>
        private void GetCommResult(string s)
        {
            lock (lockThis)
            {
                commResult = commResult + s + "\r\n";
            }
        }
        #endregion
        /// <summary>
        /// Instance field initialisers run before the constructor body, so the lock object exists
        /// before any transfer can report.
        /// </summary>
        private object lockThis = new object();

        /// <summary>
        /// Reads the system decimal-place option for this register and returns 2 when the register
        /// has no option rows. The local variable shadows the DecimalPlace property, which this
        /// method does not assign.
        /// </summary>
        public int GetDecimalPlace()
        {
            int Idx = 6;
            int DecimalPlace = 2;
            DataTable dtFunction = OptionsM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            if (dtFunction.Rows.Count > 0)
            {
   
                // Index 6 of the OPT_SYSTEM column is passed through to OptionsM exactly as given.
                DecimalPlace = OptionsM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, Idx, OptionsM.OptionsColumns.OPT_SYSTEM);
            }

            return DecimalPlace;
        }

        /// <summary>
        /// Positions follow the CHKTRACK rows of StatusTable with the HALO row left out:
        /// KEY_DISABLE is 1 here and the third CHKTRACK row, and LENGTH_OF_CHECK is 9.
        /// </summary>
        public enum ChktrackIdx
        {
            DESCRIPTION,
            KEY_DISABLE,
            COMPULSORY_FOR_ALL_SALES,
            OPENING_CLK_HAS_EXCLU_ACCESS,
            PRINT_ON_RECEIPT,
            PRINT_CHECKS_ON_RP,
            ALLOW_ONLY_ONE_CHKPER_TABLE,
            CHECK_ASSIGNED_BY_REGISTER,
            PBAL_IS_USED_D_THRU_RECALL,
            LENGTH_OF_CHECK,
        }

        /// <summary>
        /// Positions follow the PRTCHK rows with the HALO row left out: the seven not-used entries
        /// fill 2 to 8, so AUTO_SERVICE_CHECK lands on 9.
        /// </summary>
        public enum PrintChkIdx
        {
            DESCRIPTION,
            CHECK_PRINT_COMPORT,
            NOT_USED_OPTION_0_2,
            NOT_USED_OPTION_0_3,
            NOT_USED_OPTION_0_4,
            NOT_USED_OPTION_0_5,
            NOT_USED_OPTION_0_6, 
            NOT_USED_OPTION_0_7, 
            NOT_USED_OPTION_0_8, 
            AUTO_SERVICE_CHECK,
            PRINT_CHECK_ON_RECEIPT,
            SKIP_PRT_OF_CONSEC_ON_CHECK,
        }

        /// <summary>
        /// Positions follow the VALIDATION rows with the HALO row left out; SLIP_OUTPUT_PORT is 1
        /// and KEY_DISABLE is 9.
        /// </summary>
        public enum ValidIdx
        {
            DESCRIPTION,
            SLIP_OUTPUT_PORT,
            NOT_USED_OPTION_0_2,
            NOT_USED_OPTION_0_3,
            NOT_USED_OPTION_0_4,
            NOT_USED_OPTION_0_5,
            NOT_USED_OPTION_0_6,
            NOT_USED_OPTION_0_7,
            NOT_USED_OPTION_0_8,
            KEY_DISABLE,
            ALLOW_MULTIPLE_RECEIPT,
        }

        /// <summary>
        /// Positions match the first eleven NOSALE rows one for one, from DESCRIPTION at 0 to
        /// MAX_DIGIT at 10.
        /// </summary>
        public enum NosaleIdx
        {
            DESCRIPTION,
            NONADD_DESCRIPTION,
            KEY_DISABLE,
            UNDER_MANAGER_CONTROL,
            INHIBIT_NO_SALE_AFTER_NON_ADD,
            COMP_AT_START_OF_SALE,
            PRINT_ON_NS,
            NON_ADD_PROHIBIT,
            COMP_NON_ADD_MATCH_DIGIT,
            NOT_USED_OPTION_0_8,
            MAX_DIGIT,
        }

        /// <summary>
        /// Positions match the CHARGE rows one for one, HALO included; EFT_PORT at 18 is the row
        /// index that UpdateDgvOption relabels for three-port registers.
        /// </summary>
        public enum ChargeIdx
        {
            DESCRIPTION,
            HALO,
            AMOUNT_TENDER_COMPULSORY,
            OVER_UNDER_TEND_IN_MGR_CONTROL,
            DISABLE_UNDER_TENDER,
            DOES_DRAWER_OPEN,
            ALLOW_OVER_TEND,
            NON_ADD_ENTRY_COMPULSORY,
            EXEMPT_TAX1,
            EXEMPT_TAX2,
            EXEMPT_TAX3,
            EXEMPT_TAX4,
            COMPULSORY_VALID,
            SEND_TO_EFT,
            ALLOW_ROUNDING,
            NOT_USED_OPTION_1_6,
            NOT_USED_OPTION_1_7,
            NOT_USED_OPTION_1_8,
            EFT_PORT
        }

        /// <summary>
        /// Positions match the three CONV rows: DESCRIPTION, EXCHANGE_RATE, then DECIMAL_PLACE.
        /// </summary>
        public enum ConvIdx
        {
            DESCRIPTION,
            EXCHANGE_RATE,
            DECIMAL_PLACE,
        }

        /// <summary>
        /// AFFECT_DIGIT_OF_PLU at 9 and VALUE_OF_AFFECTED_DIGIT at 17 sit at the same positions as
        /// the matching MODIFIER rows of StatusTable.
        /// </summary>
        public enum ModIdx
        {
            DESCRIPTION,
            UNDER_MANAGER_CONTROL,
            AFFECT_PLU,
            PRINT_ON_RECEIPT,
            NOT_USED_OPTION_0_4,
            NOT_USED_OPTION_0_5,
            NOT_USED_OPTION_0_6,
            NOT_USED_OPTION_0_7,
            NOT_USED_OPTION_0_8,
            AFFECT_DIGIT_OF_PLU,
            NOT_USED_OPTION_1_2,
            NOT_USED_OPTION_1_3,
            NOT_USED_OPTION_1_4,
            NOT_USED_OPTION_1_5,
            NOT_USED_OPTION_1_6,
            NOT_USED_OPTION_1_7,
            NOT_USED_OPTION_1_8,
            VALUE_OF_AFFECTED_DIGIT,
        }

        /// <summary>
        /// Positions match the LEVEL rows one for one, ending with ALTERNATIVE_ZERO_PRICE_LEVEL at
        /// 9.
        /// </summary>
        public enum LevelIdx
        {
            DESCRIPTION,
            SEND_DESCRIPTION_TO_KP,
            KEY_DISABLE,
            UNDER_MANAGER_CONTROL,
            PRINT_ON_GUEST_CHECKS,
            PRINT_ON_RECEIPT,
            PREVENT_PRICE_ZERO_SALE,
            NOT_USED_OPTION_0_7,
            NOT_USED_OPTION_0_8,
            ALTERNATIVE_ZERO_PRICE_LEVEL, 
        }

        /// <summary>
        /// Positions follow the ALPHATEXT rows with the HALO row left out, so PRINT_ON_KP is 1.
        /// </summary>
        public enum AlphaTextIdx
        {
            DESCRIPTION,
            PRINT_ON_KP,
            PRINT_ON_RECEIPT,
            PRINT_ON_GUEST_CHECKS,
            PRINT_DOUBLE_SIZE,
        }

        /// <summary>
        /// Positions follow the SERVICE rows with the HALO row left out; HARD_CHECK_PRINT_PORT is
        /// 9, the row index that UpdateDgvOption relabels for PRINT_CHECK_SERVICE.
        /// </summary>
        public enum ServiceIdx
        {
            DESCRIPTION,
            NON_ADD_COMP,
            PRINT_ON_RECEIPT,
            NEGATIVE_BALANCE_IN_MGR_MODE,
            CALCULATE_TAX1,
            CALCULATE_TAX2,
            CALCULATE_TAX3,
            CALCULATE_TAX4,
            COMPULSORY_VALID,
            HARD_CHECK_PRINT_PORT,
        }

        /// <summary>
        /// Positions match the CHKENDOR rows one for one, so SLIP_OUTPUT_PORT is 9.
        /// </summary>
        public enum ChkEndorseleIdx
        {
            DESCRIPTION,
            KEY_DISABLE,
            UNDER_MANAGER_CONTROL,
            PRINT_CHECK_AMT_IN_ENDORSEMENT,
            PRINT_DATE,
            PRINT_TIME,
            PRINT_CLERK,
            PRINT_CONSECUTIVE_NO,
            NOT_USED_OPTION_0_8,
            SLIP_OUTPUT_PORT,
        }
    }
}
