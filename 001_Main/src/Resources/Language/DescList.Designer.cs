namespace Main.Resources.Language {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DescList {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DescList() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Main.Resources.Language.DescList", typeof(DescList).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ACTIVATE_OPEN_DRAWER_ALARM {
            get {
                return ResourceManager.GetString("ACTIVATE_OPEN_DRAWER_ALARM", resourceCulture);
            }
        }
        
        internal static string ADD {
            get {
                return ResourceManager.GetString("ADD", resourceCulture);
            }
        }
        
        internal static string ADDRESS {
            get {
                return ResourceManager.GetString("ADDRESS", resourceCulture);
            }
        }
        
        internal static string ADD_GST_RATE {
            get {
                return ResourceManager.GetString("ADD_GST_RATE", resourceCulture);
            }
        }
        
        internal static string ADD_ON {
            get {
                return ResourceManager.GetString("ADD_ON", resourceCulture);
            }
        }
        
        internal static string ADD_TAX_RATE2 {
            get {
                return ResourceManager.GetString("ADD_TAX_RATE2", resourceCulture);
            }
        }
        
        internal static string ADD_TAX_RATE3 {
            get {
                return ResourceManager.GetString("ADD_TAX_RATE3", resourceCulture);
            }
        }
        
        internal static string ADD_TAX_RATE4 {
            get {
                return ResourceManager.GetString("ADD_TAX_RATE4", resourceCulture);
            }
        }
        
        internal static string ADD_TO_GROUP_TTL {
            get {
                return ResourceManager.GetString("ADD_TO_GROUP_TTL", resourceCulture);
            }
        }
        
        internal static string ADVANCE_THE_CONSECUTIVE {
            get {
                return ResourceManager.GetString("ADVANCE_THE_CONSECUTIVE", resourceCulture);
            }
        }
        
        internal static string AFFECT_DIGIT_OF_PLU {
            get {
                return ResourceManager.GetString("AFFECT_DIGIT_OF_PLU", resourceCulture);
            }
        }
        
        internal static string AFFECT_PLU {
            get {
                return ResourceManager.GetString("AFFECT_PLU", resourceCulture);
            }
        }
        
        internal static string ALLOW_COPY_VDA_RECEIPT {
            get {
                return ResourceManager.GetString("ALLOW_COPY_VDA_RECEIPT", resourceCulture);
            }
        }
        
        internal static string ALLOW_DIRECT_MULTIPLY {
            get {
                return ResourceManager.GetString("ALLOW_DIRECT_MULTIPLY", resourceCulture);
            }
        }
        
        internal static string ALLOW_DISCOUNTS {
            get {
                return ResourceManager.GetString("ALLOW_DISCOUNTS", resourceCulture);
            }
        }
        
        internal static string ALLOW_DOLLAR_ENTRY_ON_SCALEABLE {
            get {
                return ResourceManager.GetString("ALLOW_DOLLAR_ENTRY_ON_SCALEABLE", resourceCulture);
            }
        }
        
        internal static string ALLOW_MULTIPLE_RECEIPT {
            get {
                return ResourceManager.GetString("ALLOW_MULTIPLE_RECEIPT", resourceCulture);
            }
        }
        
        internal static string ALLOW_MULTI_CPN_WO_SUBTOTAL {
            get {
                return ResourceManager.GetString("ALLOW_MULTI_CPN_WO_SUBTOTAL", resourceCulture);
            }
        }
        
        internal static string ALLOW_ONLY_ONETIME_SBTL_ENTRY {
            get {
                return ResourceManager.GetString("ALLOW_ONLY_ONETIME_SBTL_ENTRY", resourceCulture);
            }
        }
        
        internal static string ALLOW_ONLY_ONE_CHKPER_TABLE {
            get {
                return ResourceManager.GetString("ALLOW_ONLY_ONE_CHKPER_TABLE", resourceCulture);
            }
        }
        
        internal static string ALLOW_OVER_TEND {
            get {
                return ResourceManager.GetString("ALLOW_OVER_TEND", resourceCulture);
            }
        }
        
        internal static string ALLOW_POST_TENDER {
            get {
                return ResourceManager.GetString("ALLOW_POST_TENDER", resourceCulture);
            }
        }
        
        internal static string ALLOW_P_MODE {
            get {
                return ResourceManager.GetString("ALLOW_P_MODE", resourceCulture);
            }
        }
        
        internal static string ALLOW_ROUNDING {
            get {
                return ResourceManager.GetString("ALLOW_ROUNDING", resourceCulture);
            }
        }
        
        internal static string ALLOW_ROUND_ON_CASH {
            get {
                return ResourceManager.GetString("ALLOW_ROUND_ON_CASH", resourceCulture);
            }
        }
        
        internal static string ALLOW_ROUND_ON_SUBT {
            get {
                return ResourceManager.GetString("ALLOW_ROUND_ON_SUBT", resourceCulture);
            }
        }
        
        internal static string ALLOW_SALE_WITH_ZERO_STOCK {
            get {
                return ResourceManager.GetString("ALLOW_SALE_WITH_ZERO_STOCK", resourceCulture);
            }
        }
        
        internal static string ALLOW_SECOND_RECEIPT {
            get {
                return ResourceManager.GetString("ALLOW_SECOND_RECEIPT", resourceCulture);
            }
        }
        
        internal static string ALLOW_S_MODE {
            get {
                return ResourceManager.GetString("ALLOW_S_MODE", resourceCulture);
            }
        }
        
        internal static string ALLOW_VOID_MODE {
            get {
                return ResourceManager.GetString("ALLOW_VOID_MODE", resourceCulture);
            }
        }
        
        internal static string ALLOW_X_REPORTS {
            get {
                return ResourceManager.GetString("ALLOW_X_REPORTS", resourceCulture);
            }
        }
        
        internal static string ALLOW_Z_MODE {
            get {
                return ResourceManager.GetString("ALLOW_Z_MODE", resourceCulture);
            }
        }
        
        internal static string ALLOW_Z_STOCK_REPORT {
            get {
                return ResourceManager.GetString("ALLOW_Z_STOCK_REPORT", resourceCulture);
            }
        }
        
        internal static string ALTERNATIVE_ZERO_PRICE_LEVEL {
            get {
                return ResourceManager.GetString("ALTERNATIVE_ZERO_PRICE_LEVEL", resourceCulture);
            }
        }
        
        internal static string AMOUNT {
            get {
                return ResourceManager.GetString("AMOUNT", resourceCulture);
            }
        }
        
        internal static string AMOUNT_PERCENT {
            get {
                return ResourceManager.GetString("AMOUNT_PERCENT", resourceCulture);
            }
        }
        
        internal static string AMOUNT_RATE {
            get {
                return ResourceManager.GetString("AMOUNT_RATE", resourceCulture);
            }
        }
        
        internal static string AMOUNT_TENDER_COMPULSORY {
            get {
                return ResourceManager.GetString("AMOUNT_TENDER_COMPULSORY", resourceCulture);
            }
        }
        
        internal static string AMT_OF_SALE {
            get {
                return ResourceManager.GetString("AMT_OF_SALE", resourceCulture);
            }
        }
        
        internal static string AMT_TENDERED {
            get {
                return ResourceManager.GetString("AMT_TENDERED", resourceCulture);
            }
        }
        
        internal static string AUTO_SCALE {
            get {
                return ResourceManager.GetString("AUTO_SCALE", resourceCulture);
            }
        }
        
        internal static string AUTO_SERVICE_CHECK {
            get {
                return ResourceManager.GetString("AUTO_SERVICE_CHECK", resourceCulture);
            }
        }
        
        internal static string AUTO_TARE {
            get {
                return ResourceManager.GetString("AUTO_TARE", resourceCulture);
            }
        }
        
        internal static string AVERAGE {
            get {
                return ResourceManager.GetString("AVERAGE", resourceCulture);
            }
        }
        
        internal static string BACK {
            get {
                return ResourceManager.GetString("BACK", resourceCulture);
            }
        }
        
        internal static string BARCODE {
            get {
                return ResourceManager.GetString("BARCODE", resourceCulture);
            }
        }
        
        internal static string BARCODE_TYPE {
            get {
                return ResourceManager.GetString("BARCODE_TYPE", resourceCulture);
            }
        }
        
        internal static string BAR_WEIGHT_TYPE {
            get {
                return ResourceManager.GetString("BAR_WEIGHT_TYPE", resourceCulture);
            }
        }
        
        internal static string BASE_CURRENCY {
            get {
                return ResourceManager.GetString("BASE_CURRENCY", resourceCulture);
            }
        }
        
        internal static string BAUDRATE {
            get {
                return ResourceManager.GetString("BAUDRATE", resourceCulture);
            }
        }
        
        internal static string BEEPER_ACTIVE {
            get {
                return ResourceManager.GetString("BEEPER_ACTIVE", resourceCulture);
            }
        }
        
        internal static string BEEPER_ACTIVE_IN_BATTERY_MODE {
            get {
                return ResourceManager.GetString("BEEPER_ACTIVE_IN_BATTERY_MODE", resourceCulture);
            }
        }
        
        internal static string BEST_PLU_QTY {
            get {
                return ResourceManager.GetString("BEST_PLU_QTY", resourceCulture);
            }
        }
        
        internal static string BEST_PLU_SALE {
            get {
                return ResourceManager.GetString("BEST_PLU_SALE", resourceCulture);
            }
        }
        
        internal static string BOLD_DESC_FOR_TOTAL_PAYMENT {
            get {
                return ResourceManager.GetString("BOLD_DESC_FOR_TOTAL_PAYMENT", resourceCulture);
            }
        }
        
        internal static string CALCULATE_GST {
            get {
                return ResourceManager.GetString("CALCULATE_GST", resourceCulture);
            }
        }
        
        internal static string CALCULATE_TAX2 {
            get {
                return ResourceManager.GetString("CALCULATE_TAX2", resourceCulture);
            }
        }
        
        internal static string CALCULATE_TAX3 {
            get {
                return ResourceManager.GetString("CALCULATE_TAX3", resourceCulture);
            }
        }
        
        internal static string CALCULATE_TAX4 {
            get {
                return ResourceManager.GetString("CALCULATE_TAX4", resourceCulture);
            }
        }
        
        internal static string CANANDIAN {
            get {
                return ResourceManager.GetString("CANANDIAN", resourceCulture);
            }
        }
        
        internal static string CASH_DECLA_REQ_BEFORE_REPORT {
            get {
                return ResourceManager.GetString("CASH_DECLA_REQ_BEFORE_REPORT", resourceCulture);
            }
        }
        
        internal static string CHARGE_POSTING {
            get {
                return ResourceManager.GetString("CHARGE_POSTING", resourceCulture);
            }
        }
        
        internal static string CHECK {
            get {
                return ResourceManager.GetString("CHECK", resourceCulture);
            }
        }
        
        internal static string CHECK_ASSIGNED_BY_REGISTER {
            get {
                return ResourceManager.GetString("CHECK_ASSIGNED_BY_REGISTER", resourceCulture);
            }
        }
        
        internal static string CHECK_CHANGE_LIMIT {
            get {
                return ResourceManager.GetString("CHECK_CHANGE_LIMIT", resourceCulture);
            }
        }
        
        internal static string CHECK_PRINT_COMPORT {
            get {
                return ResourceManager.GetString("CHECK_PRINT_COMPORT", resourceCulture);
            }
        }
        
        internal static string CHG_CLERK_DURING_A_RECEIPT {
            get {
                return ResourceManager.GetString("CHG_CLERK_DURING_A_RECEIPT", resourceCulture);
            }
        }
        
        internal static string CHG_CLERK_WITH_OUT_SIGN_OFF {
            get {
                return ResourceManager.GetString("CHG_CLERK_WITH_OUT_SIGN_OFF", resourceCulture);
            }
        }
        
        internal static string CLEAR_ALL {
            get {
                return ResourceManager.GetString("CLEAR_ALL", resourceCulture);
            }
        }
        
        internal static string CLEAR_ONE {
            get {
                return ResourceManager.GetString("CLEAR_ONE", resourceCulture);
            }
        }
        
        internal static string CLERK {
            get {
                return ResourceManager.GetString("CLERK", resourceCulture);
            }
        }
        
        internal static string CLERK_ENTRY {
            get {
                return ResourceManager.GetString("CLERK_ENTRY", resourceCulture);
            }
        }
        
        internal static string CLERK_INTERRUPT {
            get {
                return ResourceManager.GetString("CLERK_INTERRUPT", resourceCulture);
            }
        }
        
        internal static string CLERK_IS {
            get {
                return ResourceManager.GetString("CLERK_IS", resourceCulture);
            }
        }
        
        internal static string CLERK_REPORT {
            get {
                return ResourceManager.GetString("CLERK_REPORT", resourceCulture);
            }
        }
        
        internal static string CLERK_REPORT_LOGO {
            get {
                return ResourceManager.GetString("CLERK_REPORT_LOGO", resourceCulture);
            }
        }
        
        internal static string CODE {
            get {
                return ResourceManager.GetString("CODE", resourceCulture);
            }
        }
        
        internal static string COMBINE {
            get {
                return ResourceManager.GetString("COMBINE", resourceCulture);
            }
        }
        
        internal static string COMBINE_LIKE_ITEMS_ON_KP {
            get {
                return ResourceManager.GetString("COMBINE_LIKE_ITEMS_ON_KP", resourceCulture);
            }
        }
        
        internal static string COMMA {
            get {
                return ResourceManager.GetString("COMMA", resourceCulture);
            }
        }
        
        internal static string COMMUNICATION {
            get {
                return ResourceManager.GetString("COMMUNICATION", resourceCulture);
            }
        }
        
        internal static string COMM_TYPE {
            get {
                return ResourceManager.GetString("COMM_TYPE", resourceCulture);
            }
        }
        
        internal static string COMPULSORY_BEFORE_TENDERING {
            get {
                return ResourceManager.GetString("COMPULSORY_BEFORE_TENDERING", resourceCulture);
            }
        }
        
        internal static string COMPULSORY_CHECK_ENDORSEMENT {
            get {
                return ResourceManager.GetString("COMPULSORY_CHECK_ENDORSEMENT", resourceCulture);
            }
        }
        
        internal static string COMPULSORY_CONDIMENT_ENTRY {
            get {
                return ResourceManager.GetString("COMPULSORY_CONDIMENT_ENTRY", resourceCulture);
            }
        }
        
        internal static string COMPULSORY_FOR_ALL_SALES {
            get {
                return ResourceManager.GetString("COMPULSORY_FOR_ALL_SALES", resourceCulture);
            }
        }
        
        internal static string COMPULSORY_FOR_GUEST_CHECK {
            get {
                return ResourceManager.GetString("COMPULSORY_FOR_GUEST_CHECK", resourceCulture);
            }
        }
        
        internal static string COMPULSORY_SUBT_BEFORE_TENDER {
            get {
                return ResourceManager.GetString("COMPULSORY_SUBT_BEFORE_TENDER", resourceCulture);
            }
        }
        
        internal static string COMPULSORY_VALID {
            get {
                return ResourceManager.GetString("COMPULSORY_VALID", resourceCulture);
            }
        }
        
        internal static string COMP_AT_START_OF_SALE {
            get {
                return ResourceManager.GetString("COMP_AT_START_OF_SALE", resourceCulture);
            }
        }
        
        internal static string COMP_E_T_D_BEFORE_TENDERING {
            get {
                return ResourceManager.GetString("COMP_E_T_D_BEFORE_TENDERING", resourceCulture);
            }
        }
        
        internal static string COMP_NON_ADD_MATCH_DIGIT {
            get {
                return ResourceManager.GetString("COMP_NON_ADD_MATCH_DIGIT", resourceCulture);
            }
        }
        
        internal static string CONDENSE_JOURNAL_PRINT {
            get {
                return ResourceManager.GetString("CONDENSE_JOURNAL_PRINT", resourceCulture);
            }
        }
        
        internal static string CONDIMENT {
            get {
                return ResourceManager.GetString("CONDIMENT", resourceCulture);
            }
        }
        
        internal static string CONSOLIDATION_ON_CHECK_TRACK {
            get {
                return ResourceManager.GetString("CONSOLIDATION_ON_CHECK_TRACK", resourceCulture);
            }
        }
        
        internal static string CONVERT_PGM {
            get {
                return ResourceManager.GetString("CONVERT_PGM", resourceCulture);
            }
        }
        
        internal static string COPY {
            get {
                return ResourceManager.GetString("COPY", resourceCulture);
            }
        }
        
        internal static string COUNT {
            get {
                return ResourceManager.GetString("COUNT", resourceCulture);
            }
        }
        
        internal static string COUNTER_NOT_RESET {
            get {
                return ResourceManager.GetString("COUNTER_NOT_RESET", resourceCulture);
            }
        }
        
        internal static string CREATE {
            get {
                return ResourceManager.GetString("CREATE", resourceCulture);
            }
        }
        
        internal static string CURRENCY {
            get {
                return ResourceManager.GetString("CURRENCY", resourceCulture);
            }
        }
        
        internal static string CURRENCY_CONV {
            get {
                return ResourceManager.GetString("CURRENCY_CONV", resourceCulture);
            }
        }
        
        internal static string DATA_BITS {
            get {
                return ResourceManager.GetString("DATA_BITS", resourceCulture);
            }
        }
        
        internal static string DATETIME {
            get {
                return ResourceManager.GetString("DATETIME", resourceCulture);
            }
        }
        
        internal static string DATE_FORMAT {
            get {
                return ResourceManager.GetString("DATE_FORMAT", resourceCulture);
            }
        }
        
        internal static string DAY {
            get {
                return ResourceManager.GetString("DAY", resourceCulture);
            }
        }
        
        internal static string DDMMYY {
            get {
                return ResourceManager.GetString("DDMMYY", resourceCulture);
            }
        }
        
        internal static string DEACTIVATE_SPLIT_PRICING {
            get {
                return ResourceManager.GetString("DEACTIVATE_SPLIT_PRICING", resourceCulture);
            }
        }
        
        internal static string DECIMAL_NUM_FOR_WEIGHT {
            get {
                return ResourceManager.GetString("DECIMAL_NUM_FOR_WEIGHT", resourceCulture);
            }
        }
        
        internal static string DECIMAL_PLACE {
            get {
                return ResourceManager.GetString("DECIMAL_PLACE", resourceCulture);
            }
        }
        
        internal static string DELETE {
            get {
                return ResourceManager.GetString("DELETE", resourceCulture);
            }
        }
        
        internal static string DELETE_THE_PRE_POSTAMBLE {
            get {
                return ResourceManager.GetString("DELETE_THE_PRE_POSTAMBLE", resourceCulture);
            }
        }
        
        internal static string DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string DESC_PGM_METHOD {
            get {
                return ResourceManager.GetString("DESC_PGM_METHOD", resourceCulture);
            }
        }
        
        internal static string DETAIL {
            get {
                return ResourceManager.GetString("DETAIL", resourceCulture);
            }
        }
        
        internal static string DEVICE_FUNCTION {
            get {
                return ResourceManager.GetString("DEVICE_FUNCTION", resourceCulture);
            }
        }
        
        internal static string DIRECT_MULTIPLY_OVER_ONE_DIGIT {
            get {
                return ResourceManager.GetString("DIRECT_MULTIPLY_OVER_ONE_DIGIT", resourceCulture);
            }
        }
        
        internal static string DISABLE {
            get {
                return ResourceManager.GetString("DISABLE", resourceCulture);
            }
        }
        
        internal static string DISABLE_CASH_DECLARATION {
            get {
                return ResourceManager.GetString("DISABLE_CASH_DECLARATION", resourceCulture);
            }
        }
        
        internal static string DISABLE_LINE_FINE_ON_SLIP_PRINTER {
            get {
                return ResourceManager.GetString("DISABLE_LINE_FINE_ON_SLIP_PRINTER", resourceCulture);
            }
        }
        
        internal static string DISABLE_PROMO {
            get {
                return ResourceManager.GetString("DISABLE_PROMO", resourceCulture);
            }
        }
        
        internal static string DISABLE_RETURN_AND_VOID {
            get {
                return ResourceManager.GetString("DISABLE_RETURN_AND_VOID", resourceCulture);
            }
        }
        
        internal static string DISABLE_UNDER_TENDER {
            get {
                return ResourceManager.GetString("DISABLE_UNDER_TENDER", resourceCulture);
            }
        }
        
        internal static string DISABLE_X_REPORT {
            get {
                return ResourceManager.GetString("DISABLE_X_REPORT", resourceCulture);
            }
        }
        
        internal static string DISPLAY_4_LINE_IN_REG_MODE {
            get {
                return ResourceManager.GetString("DISPLAY_4_LINE_IN_REG_MODE", resourceCulture);
            }
        }
        
        internal static string DISPLAY_PLU {
            get {
                return ResourceManager.GetString("DISPLAY_PLU", resourceCulture);
            }
        }
        
        internal static string DISPLAY_TYPE {
            get {
                return ResourceManager.GetString("DISPLAY_TYPE", resourceCulture);
            }
        }
        
        internal static string DISP_ADD_PRICE_OF_LINKED_ITEM {
            get {
                return ResourceManager.GetString("DISP_ADD_PRICE_OF_LINKED_ITEM", resourceCulture);
            }
        }
        
        internal static string DOES_DRAWER_OPEN {
            get {
                return ResourceManager.GetString("DOES_DRAWER_OPEN", resourceCulture);
            }
        }
        
        internal static string DOT {
            get {
                return ResourceManager.GetString("DOT", resourceCulture);
            }
        }
        
        internal static string DOWN {
            get {
                return ResourceManager.GetString("DOWN", resourceCulture);
            }
        }
        
        internal static string DOWNLOAD {
            get {
                return ResourceManager.GetString("DOWNLOAD", resourceCulture);
            }
        }
        
        internal static string DOWN_PROGRAM {
            get {
                return ResourceManager.GetString("DOWN_PROGRAM", resourceCulture);
            }
        }
        
        internal static string DRAWER_LIMIT {
            get {
                return ResourceManager.GetString("DRAWER_LIMIT", resourceCulture);
            }
        }
        
        internal static string DRAWER_MUST_BE_SHUT_TO_SALE {
            get {
                return ResourceManager.GetString("DRAWER_MUST_BE_SHUT_TO_SALE", resourceCulture);
            }
        }
        
        internal static string DRAWER_OPEN_TIME {
            get {
                return ResourceManager.GetString("DRAWER_OPEN_TIME", resourceCulture);
            }
        }
        
        internal static string ECR_NOT_READY {
            get {
                return ResourceManager.GetString("ECR_NOT_READY", resourceCulture);
            }
        }
        
        internal static string EDIT_PROGRAM {
            get {
                return ResourceManager.GetString("EDIT_PROGRAM", resourceCulture);
            }
        }
        
        internal static string EFT {
            get {
                return ResourceManager.GetString("EFT", resourceCulture);
            }
        }
        
        internal static string EFT_PORT {
            get {
                return ResourceManager.GetString("EFT_PORT", resourceCulture);
            }
        }
        
        internal static string EFT_TYPE {
            get {
                return ResourceManager.GetString("EFT_TYPE", resourceCulture);
            }
        }
        
        internal static string EJ {
            get {
                return ResourceManager.GetString("EJ", resourceCulture);
            }
        }
        
        internal static string EJOURNAL_ENABLE {
            get {
                return ResourceManager.GetString("EJOURNAL_ENABLE", resourceCulture);
            }
        }
        
        internal static string EJ_PORT {
            get {
                return ResourceManager.GetString("EJ_PORT", resourceCulture);
            }
        }
        
        internal static string EJ_PRINTING {
            get {
                return ResourceManager.GetString("EJ_PRINTING", resourceCulture);
            }
        }
        
        internal static string EJ_SAVE_TO_SD {
            get {
                return ResourceManager.GetString("EJ_SAVE_TO_SD", resourceCulture);
            }
        }
        
        internal static string ENABLE_NOT_FOUND_PLU {
            get {
                return ResourceManager.GetString("ENABLE_NOT_FOUND_PLU", resourceCulture);
            }
        }
        
        internal static string ENDORSEMENT {
            get {
                return ResourceManager.GetString("ENDORSEMENT", resourceCulture);
            }
        }
        
        internal static string END_TIME {
            get {
                return ResourceManager.GetString("END_TIME", resourceCulture);
            }
        }
        
        internal static string ENFORCE_ON_ALL_SALES {
            get {
                return ResourceManager.GetString("ENFORCE_ON_ALL_SALES", resourceCulture);
            }
        }
        
        internal static string ENFORCE_ON_CHECK_TRACK {
            get {
                return ResourceManager.GetString("ENFORCE_ON_CHECK_TRACK", resourceCulture);
            }
        }
        
        internal static string ENTRY_ANY_TIME {
            get {
                return ResourceManager.GetString("ENTRY_ANY_TIME", resourceCulture);
            }
        }
        
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        internal static string ESSENTIAL_POINT {
            get {
                return ResourceManager.GetString("ESSENTIAL_POINT", resourceCulture);
            }
        }
        
        internal static string ETHERNET {
            get {
                return ResourceManager.GetString("ETHERNET", resourceCulture);
            }
        }
        
        internal static string EURO {
            get {
                return ResourceManager.GetString("EURO", resourceCulture);
            }
        }
        
        internal static string EVERY_DAY {
            get {
                return ResourceManager.GetString("EVERY_DAY", resourceCulture);
            }
        }
        
        internal static string EVERY_TIME {
            get {
                return ResourceManager.GetString("EVERY_TIME", resourceCulture);
            }
        }
        
        internal static string EXCEL {
            get {
                return ResourceManager.GetString("EXCEL", resourceCulture);
            }
        }
        
        internal static string EXCHANGE_RATE {
            get {
                return ResourceManager.GetString("EXCHANGE_RATE", resourceCulture);
            }
        }
        
        internal static string EXEMPT_GST {
            get {
                return ResourceManager.GetString("EXEMPT_GST", resourceCulture);
            }
        }
        
        internal static string EXEMPT_TAX2 {
            get {
                return ResourceManager.GetString("EXEMPT_TAX2", resourceCulture);
            }
        }
        
        internal static string EXEMPT_TAX3 {
            get {
                return ResourceManager.GetString("EXEMPT_TAX3", resourceCulture);
            }
        }
        
        internal static string EXEMPT_TAX4 {
            get {
                return ResourceManager.GetString("EXEMPT_TAX4", resourceCulture);
            }
        }
        
        internal static string EXPORT {
            get {
                return ResourceManager.GetString("EXPORT", resourceCulture);
            }
        }
        
        internal static string FAIL {
            get {
                return ResourceManager.GetString("FAIL", resourceCulture);
            }
        }
        
        internal static string FAVORITES {
            get {
                return ResourceManager.GetString("FAVORITES", resourceCulture);
            }
        }
        
        internal static string FILE {
            get {
                return ResourceManager.GetString("FILE", resourceCulture);
            }
        }
        
        internal static string FILE_OPEN {
            get {
                return ResourceManager.GetString("FILE_OPEN", resourceCulture);
            }
        }
        
        internal static string FINANCIAL {
            get {
                return ResourceManager.GetString("FINANCIAL", resourceCulture);
            }
        }
        
        internal static string FINANCIAL_REPORT {
            get {
                return ResourceManager.GetString("FINANCIAL_REPORT", resourceCulture);
            }
        }
        
        internal static string FINANCIAL_REPORT_LOGO {
            get {
                return ResourceManager.GetString("FINANCIAL_REPORT_LOGO", resourceCulture);
            }
        }
        
        internal static string FOOD_STAMP_ELIGIBLE {
            get {
                return ResourceManager.GetString("FOOD_STAMP_ELIGIBLE", resourceCulture);
            }
        }
        
        internal static string FRI {
            get {
                return ResourceManager.GetString("FRI", resourceCulture);
            }
        }
        
        internal static string FS_ELIGIBLE {
            get {
                return ResourceManager.GetString("FS_ELIGIBLE", resourceCulture);
            }
        }
        
        internal static string FULL {
            get {
                return ResourceManager.GetString("FULL", resourceCulture);
            }
        }
        
        internal static string FUNCTION_KEY {
            get {
                return ResourceManager.GetString("FUNCTION_KEY", resourceCulture);
            }
        }
        
        internal static string GAL {
            get {
                return ResourceManager.GetString("GAL", resourceCulture);
            }
        }
        
        internal static string GALLONAGE_ITEM {
            get {
                return ResourceManager.GetString("GALLONAGE_ITEM", resourceCulture);
            }
        }
        
        internal static string GLOBAL_ENTRY_LIMIT {
            get {
                return ResourceManager.GetString("GLOBAL_ENTRY_LIMIT", resourceCulture);
            }
        }
        
        internal static string GO_TO_WEBSITE {
            get {
                return ResourceManager.GetString("GO_TO_WEBSITE", resourceCulture);
            }
        }
        
        internal static string GRAND_TOTAL {
            get {
                return ResourceManager.GetString("GRAND_TOTAL", resourceCulture);
            }
        }
        
        internal static string GROSS {
            get {
                return ResourceManager.GetString("GROSS", resourceCulture);
            }
        }
        
        internal static string GROUP {
            get {
                return ResourceManager.GetString("GROUP", resourceCulture);
            }
        }
        
        internal static string GROUP1 {
            get {
                return ResourceManager.GetString("GROUP1", resourceCulture);
            }
        }
        
        internal static string GROUP2 {
            get {
                return ResourceManager.GetString("GROUP2", resourceCulture);
            }
        }
        
        internal static string GROUP3 {
            get {
                return ResourceManager.GetString("GROUP3", resourceCulture);
            }
        }
        
        internal static string GST_TAX1 {
            get {
                return ResourceManager.GetString("GST_TAX1", resourceCulture);
            }
        }
        
        internal static string GST_TAX2 {
            get {
                return ResourceManager.GetString("GST_TAX2", resourceCulture);
            }
        }
        
        internal static string GST_TAX3 {
            get {
                return ResourceManager.GetString("GST_TAX3", resourceCulture);
            }
        }
        
        internal static string HALO {
            get {
                return ResourceManager.GetString("HALO", resourceCulture);
            }
        }
        
        internal static string HARD {
            get {
                return ResourceManager.GetString("HARD", resourceCulture);
            }
        }
        
        internal static string HARD_CHECK_PRINT_PORT {
            get {
                return ResourceManager.GetString("HARD_CHECK_PRINT_PORT", resourceCulture);
            }
        }
        
        internal static string HASH {
            get {
                return ResourceManager.GetString("HASH", resourceCulture);
            }
        }
        
        internal static string HASH_IS {
            get {
                return ResourceManager.GetString("HASH_IS", resourceCulture);
            }
        }
        
        internal static string HELP {
            get {
                return ResourceManager.GetString("HELP", resourceCulture);
            }
        }
        
        internal static string HIDE {
            get {
                return ResourceManager.GetString("HIDE", resourceCulture);
            }
        }
        
        internal static string HOME {
            get {
                return ResourceManager.GetString("HOME", resourceCulture);
            }
        }
        
        internal static string HOME_CURRENCY {
            get {
                return ResourceManager.GetString("HOME_CURRENCY", resourceCulture);
            }
        }
        
        internal static string IMAGE_LOGO {
            get {
                return ResourceManager.GetString("IMAGE_LOGO", resourceCulture);
            }
        }
        
        internal static string IMPORT {
            get {
                return ResourceManager.GetString("IMPORT", resourceCulture);
            }
        }
        
        internal static string INHIBIT_NO_SALE_AFTER_NON_ADD {
            get {
                return ResourceManager.GetString("INHIBIT_NO_SALE_AFTER_NON_ADD", resourceCulture);
            }
        }
        
        internal static string INITIAL_FEEDING_LINE_ON_SLIP {
            get {
                return ResourceManager.GetString("INITIAL_FEEDING_LINE_ON_SLIP", resourceCulture);
            }
        }
        
        internal static string INVENTORY_ITEM {
            get {
                return ResourceManager.GetString("INVENTORY_ITEM", resourceCulture);
            }
        }
        
        internal static string IP_ADDRESS {
            get {
                return ResourceManager.GetString("IP_ADDRESS", resourceCulture);
            }
        }
        
        internal static string ITEM {
            get {
                return ResourceManager.GetString("ITEM", resourceCulture);
            }
        }
        
        internal static string JOURNAL_IS_OFF {
            get {
                return ResourceManager.GetString("JOURNAL_IS_OFF", resourceCulture);
            }
        }
        
        internal static string KEYBOARD {
            get {
                return ResourceManager.GetString("KEYBOARD", resourceCulture);
            }
        }
        
        internal static string KEYBOARD_LAYOUT {
            get {
                return ResourceManager.GetString("KEYBOARD_LAYOUT", resourceCulture);
            }
        }
        
        internal static string KEYBOARD_SHIFT {
            get {
                return ResourceManager.GetString("KEYBOARD_SHIFT", resourceCulture);
            }
        }
        
        internal static string KEY_CODE {
            get {
                return ResourceManager.GetString("KEY_CODE", resourceCulture);
            }
        }
        
        internal static string KEY_DISABLE {
            get {
                return ResourceManager.GetString("KEY_DISABLE", resourceCulture);
            }
        }
        
        internal static string KEY_IS_MANUAL_ENTRY {
            get {
                return ResourceManager.GetString("KEY_IS_MANUAL_ENTRY", resourceCulture);
            }
        }
        
        internal static string KEY_LIST {
            get {
                return ResourceManager.GetString("KEY_LIST", resourceCulture);
            }
        }
        
        internal static string KG {
            get {
                return ResourceManager.GetString("KG", resourceCulture);
            }
        }
        
        internal static string KP {
            get {
                return ResourceManager.GetString("KP", resourceCulture);
            }
        }
        
        internal static string KP_ENDING_FEEDING_LINE {
            get {
                return ResourceManager.GetString("KP_ENDING_FEEDING_LINE", resourceCulture);
            }
        }
        
        internal static string KP_INITIAL_FEEDING_LINE {
            get {
                return ResourceManager.GetString("KP_INITIAL_FEEDING_LINE", resourceCulture);
            }
        }
        
        internal static string KP_PORT1 {
            get {
                return ResourceManager.GetString("KP_PORT1", resourceCulture);
            }
        }
        
        internal static string KP_PORT2 {
            get {
                return ResourceManager.GetString("KP_PORT2", resourceCulture);
            }
        }
        
        internal static string KP_PORT3 {
            get {
                return ResourceManager.GetString("KP_PORT3", resourceCulture);
            }
        }
        
        internal static string KP_PORT_NUM_RCPT {
            get {
                return ResourceManager.GetString("KP_PORT_NUM_RCPT", resourceCulture);
            }
        }
        
        internal static string KP_START_NUMBER {
            get {
                return ResourceManager.GetString("KP_START_NUMBER", resourceCulture);
            }
        }
        
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        internal static string LAST_SOLD_DATE {
            get {
                return ResourceManager.GetString("LAST_SOLD_DATE", resourceCulture);
            }
        }
        
        internal static string LAUNDRY_FUNCTION {
            get {
                return ResourceManager.GetString("LAUNDRY_FUNCTION", resourceCulture);
            }
        }
        
        internal static string LB {
            get {
                return ResourceManager.GetString("LB", resourceCulture);
            }
        }
        
        internal static string LENGTH_OF_CHECK {
            get {
                return ResourceManager.GetString("LENGTH_OF_CHECK", resourceCulture);
            }
        }
        
        internal static string LENGTH_OF_FIELD1_PLU_CODE {
            get {
                return ResourceManager.GetString("LENGTH_OF_FIELD1_PLU_CODE", resourceCulture);
            }
        }
        
        internal static string LENGTH_OF_PRICE_OR_WEIGHT {
            get {
                return ResourceManager.GetString("LENGTH_OF_PRICE_OR_WEIGHT", resourceCulture);
            }
        }
        
        internal static string LINE {
            get {
                return ResourceManager.GetString("LINE", resourceCulture);
            }
        }
        
        internal static string LINK_PLU_CODE {
            get {
                return ResourceManager.GetString("LINK_PLU_CODE", resourceCulture);
            }
        }
        
        internal static string LOGO {
            get {
                return ResourceManager.GetString("LOGO", resourceCulture);
            }
        }
        
        internal static string LOGO_DESCRIPTION {
            get {
                return ResourceManager.GetString("LOGO_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LTR {
            get {
                return ResourceManager.GetString("LTR", resourceCulture);
            }
        }
        
        internal static string MACHINE_NUMBER {
            get {
                return ResourceManager.GetString("MACHINE_NUMBER", resourceCulture);
            }
        }
        
        internal static string MACRO {
            get {
                return ResourceManager.GetString("MACRO", resourceCulture);
            }
        }
        
        internal static string MAC_ADDRESS {
            get {
                return ResourceManager.GetString("MAC_ADDRESS", resourceCulture);
            }
        }
        
        internal static string MANUAL_SYMBOL {
            get {
                return ResourceManager.GetString("MANUAL_SYMBOL", resourceCulture);
            }
        }
        
        internal static string MAX_DIGIT {
            get {
                return ResourceManager.GetString("MAX_DIGIT", resourceCulture);
            }
        }
        
        internal static string MEMO {
            get {
                return ResourceManager.GetString("MEMO", resourceCulture);
            }
        }
        
        internal static string MEMORY {
            get {
                return ResourceManager.GetString("MEMORY", resourceCulture);
            }
        }
        
        internal static string MEMORY_ALLOCATION {
            get {
                return ResourceManager.GetString("MEMORY_ALLOCATION", resourceCulture);
            }
        }
        
        internal static string MINIMUM_STOCK {
            get {
                return ResourceManager.GetString("MINIMUM_STOCK", resourceCulture);
            }
        }
        
        internal static string MIX_AND_MATCH {
            get {
                return ResourceManager.GetString("MIX_AND_MATCH", resourceCulture);
            }
        }
        
        internal static string MMDDYY {
            get {
                return ResourceManager.GetString("MMDDYY", resourceCulture);
            }
        }
        
        internal static string MODEL {
            get {
                return ResourceManager.GetString("MODEL", resourceCulture);
            }
        }
        
        internal static string MODE_PASSWORD {
            get {
                return ResourceManager.GetString("MODE_PASSWORD", resourceCulture);
            }
        }
        
        internal static string MODIFIER {
            get {
                return ResourceManager.GetString("MODIFIER", resourceCulture);
            }
        }
        
        internal static string MON {
            get {
                return ResourceManager.GetString("MON", resourceCulture);
            }
        }
        
        internal static string MSG_DELETED {
            get {
                return ResourceManager.GetString("MSG_DELETED", resourceCulture);
            }
        }
        
        internal static string MSG_DOWNLOADED {
            get {
                return ResourceManager.GetString("MSG_DOWNLOADED", resourceCulture);
            }
        }
        
        internal static string MSG_EXPORT_SUCCESS {
            get {
                return ResourceManager.GetString("MSG_EXPORT_SUCCESS", resourceCulture);
            }
        }
        
        internal static string MSG_FILE_IS_NOT_EXIST {
            get {
                return ResourceManager.GetString("MSG_FILE_IS_NOT_EXIST", resourceCulture);
            }
        }
        
        internal static string MSG_INPUT_DB_BACKUP_PATH {
            get {
                return ResourceManager.GetString("MSG_INPUT_DB_BACKUP_PATH", resourceCulture);
            }
        }
        
        internal static string MSG_INPUT_REGISTER_NAME {
            get {
                return ResourceManager.GetString("MSG_INPUT_REGISTER_NAME", resourceCulture);
            }
        }
        
        internal static string MSG_INTRO {
            get {
                return ResourceManager.GetString("MSG_INTRO", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_FILE {
            get {
                return ResourceManager.GetString("MSG_INVALID_FILE", resourceCulture);
            }
        }
        
        internal static string MSG_INVALID_IP_ADDRESS_FORMAT {
            get {
                return ResourceManager.GetString("MSG_INVALID_IP_ADDRESS_FORMAT", resourceCulture);
            }
        }
        
        internal static string MSG_MACRO_DESC_EMPTY {
            get {
                return ResourceManager.GetString("MSG_MACRO_DESC_EMPTY", resourceCulture);
            }
        }
        
        internal static string MSG_NO_INVENTORY_ITEM {
            get {
                return ResourceManager.GetString("MSG_NO_INVENTORY_ITEM", resourceCulture);
            }
        }
        
        internal static string MSG_Q_ARE_YOU_SURE {
            get {
                return ResourceManager.GetString("MSG_Q_ARE_YOU_SURE", resourceCulture);
            }
        }
        
        internal static string MSG_Q_DB_BACKUP {
            get {
                return ResourceManager.GetString("MSG_Q_DB_BACKUP", resourceCulture);
            }
        }
        
        internal static string MSG_Q_DB_RESET {
            get {
                return ResourceManager.GetString("MSG_Q_DB_RESET", resourceCulture);
            }
        }
        
        internal static string MSG_Q_DB_RESTORE {
            get {
                return ResourceManager.GetString("MSG_Q_DB_RESTORE", resourceCulture);
            }
        }
        
        internal static string MSG_Q_OPEN_FILE {
            get {
                return ResourceManager.GetString("MSG_Q_OPEN_FILE", resourceCulture);
            }
        }
        
        internal static string MSG_Q_SAVED {
            get {
                return ResourceManager.GetString("MSG_Q_SAVED", resourceCulture);
            }
        }
        
        internal static string MSG_SAME_NAME_EXIST {
            get {
                return ResourceManager.GetString("MSG_SAME_NAME_EXIST", resourceCulture);
            }
        }
        
        internal static string MSG_SAVED {
            get {
                return ResourceManager.GetString("MSG_SAVED", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_ONLY_ONE_REPORT {
            get {
                return ResourceManager.GetString("MSG_SELECT_ONLY_ONE_REPORT", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_PROGRAM {
            get {
                return ResourceManager.GetString("MSG_SELECT_PROGRAM", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_REGISTER {
            get {
                return ResourceManager.GetString("MSG_SELECT_REGISTER", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_REPORT {
            get {
                return ResourceManager.GetString("MSG_SELECT_REPORT", resourceCulture);
            }
        }
        
        internal static string MSG_SELECT_STORE {
            get {
                return ResourceManager.GetString("MSG_SELECT_STORE", resourceCulture);
            }
        }
        
        internal static string MSG_UPLOADED {
            get {
                return ResourceManager.GetString("MSG_UPLOADED", resourceCulture);
            }
        }
        
        internal static string MSG_WELCOME_TO_ESPRESSO {
            get {
                return ResourceManager.GetString("MSG_WELCOME_TO_ESPRESSO", resourceCulture);
            }
        }
        
        internal static string NACK {
            get {
                return ResourceManager.GetString("NACK", resourceCulture);
            }
        }
        
        internal static string NEGATIVE {
            get {
                return ResourceManager.GetString("NEGATIVE", resourceCulture);
            }
        }
        
        internal static string NEGATIVE_BALANCE_IN_MGR_MODE {
            get {
                return ResourceManager.GetString("NEGATIVE_BALANCE_IN_MGR_MODE", resourceCulture);
            }
        }
        
        internal static string NEGATIVE_ITEM {
            get {
                return ResourceManager.GetString("NEGATIVE_ITEM", resourceCulture);
            }
        }
        
        internal static string NEGATIVE_SALE_MGR_ONLY {
            get {
                return ResourceManager.GetString("NEGATIVE_SALE_MGR_ONLY", resourceCulture);
            }
        }
        
        internal static string NET {
            get {
                return ResourceManager.GetString("NET", resourceCulture);
            }
        }
        
        internal static string NEW {
            get {
                return ResourceManager.GetString("NEW", resourceCulture);
            }
        }
        
        internal static string NLU {
            get {
                return ResourceManager.GetString("NLU", resourceCulture);
            }
        }
        
        internal static string NLU_CODE {
            get {
                return ResourceManager.GetString("NLU_CODE", resourceCulture);
            }
        }
        
        internal static string NO5_IS_MANUAL_TARE {
            get {
                return ResourceManager.GetString("NO5_IS_MANUAL_TARE", resourceCulture);
            }
        }
        
        internal static string NONADD {
            get {
                return ResourceManager.GetString("NONADD", resourceCulture);
            }
        }
        
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        internal static string NON_ADD_COMP {
            get {
                return ResourceManager.GetString("NON_ADD_COMP", resourceCulture);
            }
        }
        
        internal static string NON_ADD_ENTRY_COMPULSORY {
            get {
                return ResourceManager.GetString("NON_ADD_ENTRY_COMPULSORY", resourceCulture);
            }
        }
        
        internal static string NON_ADD_PROHIBIT {
            get {
                return ResourceManager.GetString("NON_ADD_PROHIBIT", resourceCulture);
            }
        }
        
        internal static string NORMAL {
            get {
                return ResourceManager.GetString("NORMAL", resourceCulture);
            }
        }
        
        internal static string NOT_COUNT_IN_MEM_IN_VOID_MODE {
            get {
                return ResourceManager.GetString("NOT_COUNT_IN_MEM_IN_VOID_MODE", resourceCulture);
            }
        }
        
        internal static string NOT_FOUND_PLU_TYPE {
            get {
                return ResourceManager.GetString("NOT_FOUND_PLU_TYPE", resourceCulture);
            }
        }
        
        internal static string NOT_INCREASE_RCPT_AT_CLK_IN_OUT {
            get {
                return ResourceManager.GetString("NOT_INCREASE_RCPT_AT_CLK_IN_OUT", resourceCulture);
            }
        }
        
        internal static string NOT_PRINT_IN_VOID_MODE {
            get {
                return ResourceManager.GetString("NOT_PRINT_IN_VOID_MODE", resourceCulture);
            }
        }
        
        internal static string NOT_PRINT_MSG_ON_JOURNAL {
            get {
                return ResourceManager.GetString("NOT_PRINT_MSG_ON_JOURNAL", resourceCulture);
            }
        }
        
        internal static string NOT_PRN_OPEN_AND_SERV_OPERATION {
            get {
                return ResourceManager.GetString("NOT_PRN_OPEN_AND_SERV_OPERATION", resourceCulture);
            }
        }
        
        internal static string NOT_USED_OPTION {
            get {
                return ResourceManager.GetString("NOT_USED_OPTION", resourceCulture);
            }
        }
        
        internal static string NO_ {
            get {
                return ResourceManager.GetString("NO_", resourceCulture);
            }
        }
        
        internal static string OLD {
            get {
                return ResourceManager.GetString("OLD", resourceCulture);
            }
        }
        
        internal static string ONCE_AFTER_Z_REPORT {
            get {
                return ResourceManager.GetString("ONCE_AFTER_Z_REPORT", resourceCulture);
            }
        }
        
        internal static string ONLY_ONE_X_RPT_BEF_CASH_DECL {
            get {
                return ResourceManager.GetString("ONLY_ONE_X_RPT_BEF_CASH_DECL", resourceCulture);
            }
        }
        
        internal static string ONLY_PRINT_FACTURA_ON_JOURNAL {
            get {
                return ResourceManager.GetString("ONLY_PRINT_FACTURA_ON_JOURNAL", resourceCulture);
            }
        }
        
        internal static string OPEN {
            get {
                return ResourceManager.GetString("OPEN", resourceCulture);
            }
        }
        
        internal static string OPENING_CLK_HAS_EXCLU_ACCESS {
            get {
                return ResourceManager.GetString("OPENING_CLK_HAS_EXCLU_ACCESS", resourceCulture);
            }
        }
        
        internal static string OPEN_DRAWER_IN_TRAIN_MODE {
            get {
                return ResourceManager.GetString("OPEN_DRAWER_IN_TRAIN_MODE", resourceCulture);
            }
        }
        
        internal static string OPEN_DRAWER_ON_POST_TENDER {
            get {
                return ResourceManager.GetString("OPEN_DRAWER_ON_POST_TENDER", resourceCulture);
            }
        }
        
        internal static string OPEN_DRAWER_WHEN_REPORTS_RUN {
            get {
                return ResourceManager.GetString("OPEN_DRAWER_WHEN_REPORTS_RUN", resourceCulture);
            }
        }
        
        internal static string OPEN_PRESET {
            get {
                return ResourceManager.GetString("OPEN_PRESET", resourceCulture);
            }
        }
        
        internal static string OPEN_TABLE {
            get {
                return ResourceManager.GetString("OPEN_TABLE", resourceCulture);
            }
        }
        
        internal static string OPTION {
            get {
                return ResourceManager.GetString("OPTION", resourceCulture);
            }
        }
        
        internal static string OPTIONS {
            get {
                return ResourceManager.GetString("OPTIONS", resourceCulture);
            }
        }
        
        internal static string OPT_DB_AUTO_BACKUP {
            get {
                return ResourceManager.GetString("OPT_DB_AUTO_BACKUP", resourceCulture);
            }
        }
        
        internal static string OVERLAY {
            get {
                return ResourceManager.GetString("OVERLAY", resourceCulture);
            }
        }
        
        internal static string OVERRIDEABLE {
            get {
                return ResourceManager.GetString("OVERRIDEABLE", resourceCulture);
            }
        }
        
        internal static string OVER_UNDER_TEND_IN_MGR_CONTROL {
            get {
                return ResourceManager.GetString("OVER_UNDER_TEND_IN_MGR_CONTROL", resourceCulture);
            }
        }
        
        internal static string OZ {
            get {
                return ResourceManager.GetString("OZ", resourceCulture);
            }
        }
        
        internal static string PARITY_CHECK {
            get {
                return ResourceManager.GetString("PARITY_CHECK", resourceCulture);
            }
        }
        
        internal static string PASSWORD {
            get {
                return ResourceManager.GetString("PASSWORD", resourceCulture);
            }
        }
        
        internal static string PASTE {
            get {
                return ResourceManager.GetString("PASTE", resourceCulture);
            }
        }
        
        internal static string PATH {
            get {
                return ResourceManager.GetString("PATH", resourceCulture);
            }
        }
        
        internal static string PBAL_IS_USED_D_THRU_RECALL {
            get {
                return ResourceManager.GetString("PBAL_IS_USED_D_THRU_RECALL", resourceCulture);
            }
        }
        
        internal static string PC {
            get {
                return ResourceManager.GetString("PC", resourceCulture);
            }
        }
        
        internal static string PCNT_AND_TAX_ROUNDING {
            get {
                return ResourceManager.GetString("PCNT_AND_TAX_ROUNDING", resourceCulture);
            }
        }
        
        internal static string PCNT_IS_NOT_AFFECT_TO_NET_SALE {
            get {
                return ResourceManager.GetString("PCNT_IS_NOT_AFFECT_TO_NET_SALE", resourceCulture);
            }
        }
        
        internal static string PERCENT {
            get {
                return ResourceManager.GetString("PERCENT", resourceCulture);
            }
        }
        
        internal static string PLEASE_WAIT {
            get {
                return ResourceManager.GetString("PLEASE_WAIT", resourceCulture);
            }
        }
        
        internal static string PLU {
            get {
                return ResourceManager.GetString("PLU", resourceCulture);
            }
        }
        
        internal static string PLU_CODE {
            get {
                return ResourceManager.GetString("PLU_CODE", resourceCulture);
            }
        }
        
        internal static string PLU_DESCRIPTION {
            get {
                return ResourceManager.GetString("PLU_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string POLE {
            get {
                return ResourceManager.GetString("POLE", resourceCulture);
            }
        }
        
        internal static string POLL_REPORT {
            get {
                return ResourceManager.GetString("POLL_REPORT", resourceCulture);
            }
        }
        
        internal static string POPUP {
            get {
                return ResourceManager.GetString("POPUP", resourceCulture);
            }
        }
        
        internal static string POPUP_ITEM {
            get {
                return ResourceManager.GetString("POPUP_ITEM", resourceCulture);
            }
        }
        
        internal static string POPUP_SALE {
            get {
                return ResourceManager.GetString("POPUP_SALE", resourceCulture);
            }
        }
        
        internal static string PORT {
            get {
                return ResourceManager.GetString("PORT", resourceCulture);
            }
        }
        
        internal static string POSITIVE {
            get {
                return ResourceManager.GetString("POSITIVE", resourceCulture);
            }
        }
        
        internal static string POSITIVE_NEGATIVE {
            get {
                return ResourceManager.GetString("POSITIVE_NEGATIVE", resourceCulture);
            }
        }
        
        internal static string POSTAMBLE {
            get {
                return ResourceManager.GetString("POSTAMBLE", resourceCulture);
            }
        }
        
        internal static string POSTAMBLE_IMAGE {
            get {
                return ResourceManager.GetString("POSTAMBLE_IMAGE", resourceCulture);
            }
        }
        
        internal static string POSTAMBLE_IMAGE_NO_ON_GUEST {
            get {
                return ResourceManager.GetString("POSTAMBLE_IMAGE_NO_ON_GUEST", resourceCulture);
            }
        }
        
        internal static string POSTAMBLE_IMAGE_NO_ON_RECEIPT {
            get {
                return ResourceManager.GetString("POSTAMBLE_IMAGE_NO_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string POST_FEED_LINE_RECEIPT {
            get {
                return ResourceManager.GetString("POST_FEED_LINE_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PREAMBLE {
            get {
                return ResourceManager.GetString("PREAMBLE", resourceCulture);
            }
        }
        
        internal static string PREAMBLE_IMAGE {
            get {
                return ResourceManager.GetString("PREAMBLE_IMAGE", resourceCulture);
            }
        }
        
        internal static string PREAMBLE_IMAGE_NO_ON_GUEST {
            get {
                return ResourceManager.GetString("PREAMBLE_IMAGE_NO_ON_GUEST", resourceCulture);
            }
        }
        
        internal static string PREAMBLE_IMAGE_NO_ON_RECEIPT {
            get {
                return ResourceManager.GetString("PREAMBLE_IMAGE_NO_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRESET {
            get {
                return ResourceManager.GetString("PRESET", resourceCulture);
            }
        }
        
        internal static string PRESET_OVERRIDE {
            get {
                return ResourceManager.GetString("PRESET_OVERRIDE", resourceCulture);
            }
        }
        
        internal static string PRESET_OVERRIDE_IN_MGR_CONTROL {
            get {
                return ResourceManager.GetString("PRESET_OVERRIDE_IN_MGR_CONTROL", resourceCulture);
            }
        }
        
        internal static string PRESET_OVERRIDE_IN_X_MODE_ONLY {
            get {
                return ResourceManager.GetString("PRESET_OVERRIDE_IN_X_MODE_ONLY", resourceCulture);
            }
        }
        
        internal static string PREVENT_PRICE_ZERO_SALE {
            get {
                return ResourceManager.GetString("PREVENT_PRICE_ZERO_SALE", resourceCulture);
            }
        }
        
        internal static string PRE_FEED_LINE_RECEIPT {
            get {
                return ResourceManager.GetString("PRE_FEED_LINE_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRICE {
            get {
                return ResourceManager.GetString("PRICE", resourceCulture);
            }
        }
        
        internal static string PRICE1 {
            get {
                return ResourceManager.GetString("PRICE1", resourceCulture);
            }
        }
        
        internal static string PRICE2 {
            get {
                return ResourceManager.GetString("PRICE2", resourceCulture);
            }
        }
        
        internal static string PRICE_CHANGE {
            get {
                return ResourceManager.GetString("PRICE_CHANGE", resourceCulture);
            }
        }
        
        internal static string PRICE_CHANGE_ITEM {
            get {
                return ResourceManager.GetString("PRICE_CHANGE_ITEM", resourceCulture);
            }
        }
        
        internal static string PRICE_LEVEL {
            get {
                return ResourceManager.GetString("PRICE_LEVEL", resourceCulture);
            }
        }
        
        internal static string PRICE_LEVEL2 {
            get {
                return ResourceManager.GetString("PRICE_LEVEL2", resourceCulture);
            }
        }
        
        internal static string PRINT {
            get {
                return ResourceManager.GetString("PRINT", resourceCulture);
            }
        }
        
        internal static string PRINTER {
            get {
                return ResourceManager.GetString("PRINTER", resourceCulture);
            }
        }
        
        internal static string PRINTER_PAPER_SENSOR_ACTIVE {
            get {
                return ResourceManager.GetString("PRINTER_PAPER_SENSOR_ACTIVE", resourceCulture);
            }
        }
        
        internal static string PRINTER_TYPE {
            get {
                return ResourceManager.GetString("PRINTER_TYPE", resourceCulture);
            }
        }
        
        internal static string PRINT_AT_REMOTE_PRINTER {
            get {
                return ResourceManager.GetString("PRINT_AT_REMOTE_PRINTER", resourceCulture);
            }
        }
        
        internal static string PRINT_CHECKS_ON_RP {
            get {
                return ResourceManager.GetString("PRINT_CHECKS_ON_RP", resourceCulture);
            }
        }
        
        internal static string PRINT_CHECK_AMT_IN_ENDORSEMENT {
            get {
                return ResourceManager.GetString("PRINT_CHECK_AMT_IN_ENDORSEMENT", resourceCulture);
            }
        }
        
        internal static string PRINT_CHECK_ON_RECEIPT {
            get {
                return ResourceManager.GetString("PRINT_CHECK_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRINT_CLERK {
            get {
                return ResourceManager.GetString("PRINT_CLERK", resourceCulture);
            }
        }
        
        internal static string PRINT_CLERK_NAME {
            get {
                return ResourceManager.GetString("PRINT_CLERK_NAME", resourceCulture);
            }
        }
        
        internal static string PRINT_CONSECUTIVE_NO {
            get {
                return ResourceManager.GetString("PRINT_CONSECUTIVE_NO", resourceCulture);
            }
        }
        
        internal static string PRINT_CURR_CONV_TOTAL {
            get {
                return ResourceManager.GetString("PRINT_CURR_CONV_TOTAL", resourceCulture);
            }
        }
        
        internal static string PRINT_CUSTOMER_INFO {
            get {
                return ResourceManager.GetString("PRINT_CUSTOMER_INFO", resourceCulture);
            }
        }
        
        internal static string PRINT_DATE {
            get {
                return ResourceManager.GetString("PRINT_DATE", resourceCulture);
            }
        }
        
        internal static string PRINT_DATE_ON_SERV_HARD_CHK {
            get {
                return ResourceManager.GetString("PRINT_DATE_ON_SERV_HARD_CHK", resourceCulture);
            }
        }
        
        internal static string PRINT_DOUBLE_HIGH_ALL_TOTAL_AMT {
            get {
                return ResourceManager.GetString("PRINT_DOUBLE_HIGH_ALL_TOTAL_AMT", resourceCulture);
            }
        }
        
        internal static string PRINT_DOUBLE_SIZE {
            get {
                return ResourceManager.GetString("PRINT_DOUBLE_SIZE", resourceCulture);
            }
        }
        
        internal static string PRINT_EJ_IN_TRAINING_MODE {
            get {
                return ResourceManager.GetString("PRINT_EJ_IN_TRAINING_MODE", resourceCulture);
            }
        }
        
        internal static string PRINT_INVOICE_AFTER_CASH {
            get {
                return ResourceManager.GetString("PRINT_INVOICE_AFTER_CASH", resourceCulture);
            }
        }
        
        internal static string PRINT_JOURNAL_IN_TRAIN_MODE {
            get {
                return ResourceManager.GetString("PRINT_JOURNAL_IN_TRAIN_MODE", resourceCulture);
            }
        }
        
        internal static string PRINT_KP_ORDER_ON_RECEIPT {
            get {
                return ResourceManager.GetString("PRINT_KP_ORDER_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRINT_LINE_ON_HARD_CHECK {
            get {
                return ResourceManager.GetString("PRINT_LINE_ON_HARD_CHECK", resourceCulture);
            }
        }
        
        internal static string PRINT_MACHINE_NO {
            get {
                return ResourceManager.GetString("PRINT_MACHINE_NO", resourceCulture);
            }
        }
        
        internal static string PRINT_MSG_ON_REMOTE_JOURNAL {
            get {
                return ResourceManager.GetString("PRINT_MSG_ON_REMOTE_JOURNAL", resourceCulture);
            }
        }
        
        internal static string PRINT_ON_CHECK {
            get {
                return ResourceManager.GetString("PRINT_ON_CHECK", resourceCulture);
            }
        }
        
        internal static string PRINT_ON_GUEST_CHECKS {
            get {
                return ResourceManager.GetString("PRINT_ON_GUEST_CHECKS", resourceCulture);
            }
        }
        
        internal static string PRINT_ON_JOURNAL {
            get {
                return ResourceManager.GetString("PRINT_ON_JOURNAL", resourceCulture);
            }
        }
        
        internal static string PRINT_ON_KP {
            get {
                return ResourceManager.GetString("PRINT_ON_KP", resourceCulture);
            }
        }
        
        internal static string PRINT_ON_NS {
            get {
                return ResourceManager.GetString("PRINT_ON_NS", resourceCulture);
            }
        }
        
        internal static string PRINT_ON_RECEIPT {
            get {
                return ResourceManager.GetString("PRINT_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRINT_PLU_NUMBER_ON_KP {
            get {
                return ResourceManager.GetString("PRINT_PLU_NUMBER_ON_KP", resourceCulture);
            }
        }
        
        internal static string PRINT_PLU_NUMBER_ON_TICKET {
            get {
                return ResourceManager.GetString("PRINT_PLU_NUMBER_ON_TICKET", resourceCulture);
            }
        }
        
        internal static string PRINT_PLU_ON_FINANCIAL_REPORT {
            get {
                return ResourceManager.GetString("PRINT_PLU_ON_FINANCIAL_REPORT", resourceCulture);
            }
        }
        
        internal static string PRINT_POSTAMBLE_IMG_IN_GUEST {
            get {
                return ResourceManager.GetString("PRINT_POSTAMBLE_IMG_IN_GUEST", resourceCulture);
            }
        }
        
        internal static string PRINT_POSTAMBLE_IMG_IN_RCPT {
            get {
                return ResourceManager.GetString("PRINT_POSTAMBLE_IMG_IN_RCPT", resourceCulture);
            }
        }
        
        internal static string PRINT_POSTAMBLE_IMG_ON_JOURNAL {
            get {
                return ResourceManager.GetString("PRINT_POSTAMBLE_IMG_ON_JOURNAL", resourceCulture);
            }
        }
        
        internal static string PRINT_POSTAMBLE_MESG_IN_GUEST {
            get {
                return ResourceManager.GetString("PRINT_POSTAMBLE_MESG_IN_GUEST", resourceCulture);
            }
        }
        
        internal static string PRINT_POSTAMBLE_MESG_IN_RCPT {
            get {
                return ResourceManager.GetString("PRINT_POSTAMBLE_MESG_IN_RCPT", resourceCulture);
            }
        }
        
        internal static string PRINT_PREAMBLE_IMG_IN_GUEST {
            get {
                return ResourceManager.GetString("PRINT_PREAMBLE_IMG_IN_GUEST", resourceCulture);
            }
        }
        
        internal static string PRINT_PREAMBLE_IMG_IN_RCPT {
            get {
                return ResourceManager.GetString("PRINT_PREAMBLE_IMG_IN_RCPT", resourceCulture);
            }
        }
        
        internal static string PRINT_PREAMBLE_IMG_ON_JOURNAL {
            get {
                return ResourceManager.GetString("PRINT_PREAMBLE_IMG_ON_JOURNAL", resourceCulture);
            }
        }
        
        internal static string PRINT_PREAMBLE_LOGO_ON_TICKET {
            get {
                return ResourceManager.GetString("PRINT_PREAMBLE_LOGO_ON_TICKET", resourceCulture);
            }
        }
        
        internal static string PRINT_PREAMBLE_MESG_IN_GUEST {
            get {
                return ResourceManager.GetString("PRINT_PREAMBLE_MESG_IN_GUEST", resourceCulture);
            }
        }
        
        internal static string PRINT_PREAMBLE_MESG_IN_RCPT {
            get {
                return ResourceManager.GetString("PRINT_PREAMBLE_MESG_IN_RCPT", resourceCulture);
            }
        }
        
        internal static string PRINT_PREAMBLE_MESG_ON_TICKET {
            get {
                return ResourceManager.GetString("PRINT_PREAMBLE_MESG_ON_TICKET", resourceCulture);
            }
        }
        
        internal static string PRINT_PRICE_ON_CHECK {
            get {
                return ResourceManager.GetString("PRINT_PRICE_ON_CHECK", resourceCulture);
            }
        }
        
        internal static string PRINT_PRICE_ON_JOURNAL {
            get {
                return ResourceManager.GetString("PRINT_PRICE_ON_JOURNAL", resourceCulture);
            }
        }
        
        internal static string PRINT_PRICE_ON_KP {
            get {
                return ResourceManager.GetString("PRINT_PRICE_ON_KP", resourceCulture);
            }
        }
        
        internal static string PRINT_PRICE_ON_RECEIPT {
            get {
                return ResourceManager.GetString("PRINT_PRICE_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRINT_QUANTITY_ON_RECEIPT {
            get {
                return ResourceManager.GetString("PRINT_QUANTITY_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRINT_RED_ON_KP {
            get {
                return ResourceManager.GetString("PRINT_RED_ON_KP", resourceCulture);
            }
        }
        
        internal static string PRINT_ROUND_AMOUNT_ON_KP {
            get {
                return ResourceManager.GetString("PRINT_ROUND_AMOUNT_ON_KP", resourceCulture);
            }
        }
        
        internal static string PRINT_SALE_ITEM_NO {
            get {
                return ResourceManager.GetString("PRINT_SALE_ITEM_NO", resourceCulture);
            }
        }
        
        internal static string PRINT_SMALL_FONT_EJ_REPORT {
            get {
                return ResourceManager.GetString("PRINT_SMALL_FONT_EJ_REPORT", resourceCulture);
            }
        }
        
        internal static string PRINT_SUBTOTAL_WHEN_PRESSED {
            get {
                return ResourceManager.GetString("PRINT_SUBTOTAL_WHEN_PRESSED", resourceCulture);
            }
        }
        
        internal static string PRINT_SUBTOTAL_WITHOUT_TAX {
            get {
                return ResourceManager.GetString("PRINT_SUBTOTAL_WITHOUT_TAX", resourceCulture);
            }
        }
        
        internal static string PRINT_TABLE_ONLY_WITH_PRINTCHECK {
            get {
                return ResourceManager.GetString("PRINT_TABLE_ONLY_WITH_PRINTCHECK", resourceCulture);
            }
        }
        
        internal static string PRINT_TAXABLE_TOTAL {
            get {
                return ResourceManager.GetString("PRINT_TAXABLE_TOTAL", resourceCulture);
            }
        }
        
        internal static string PRINT_TAX_AMOUNT {
            get {
                return ResourceManager.GetString("PRINT_TAX_AMOUNT", resourceCulture);
            }
        }
        
        internal static string PRINT_TAX_RATE {
            get {
                return ResourceManager.GetString("PRINT_TAX_RATE", resourceCulture);
            }
        }
        
        internal static string PRINT_TAX_SYMBOL {
            get {
                return ResourceManager.GetString("PRINT_TAX_SYMBOL", resourceCulture);
            }
        }
        
        internal static string PRINT_TIME {
            get {
                return ResourceManager.GetString("PRINT_TIME", resourceCulture);
            }
        }
        
        internal static string PRINT_TOTAL_AMT_OF_PLU_ON_KP {
            get {
                return ResourceManager.GetString("PRINT_TOTAL_AMT_OF_PLU_ON_KP", resourceCulture);
            }
        }
        
        internal static string PRINT_TRAIN_TOTAL_IN_FINANCIAL {
            get {
                return ResourceManager.GetString("PRINT_TRAIN_TOTAL_IN_FINANCIAL", resourceCulture);
            }
        }
        
        internal static string PRINT_VAT_BREAKDOWN {
            get {
                return ResourceManager.GetString("PRINT_VAT_BREAKDOWN", resourceCulture);
            }
        }
        
        internal static string PRINT_Z_COUNTER_ON_REPORT {
            get {
                return ResourceManager.GetString("PRINT_Z_COUNTER_ON_REPORT", resourceCulture);
            }
        }
        
        internal static string PRIORITY_PRINT_BY_GROUP_ON_KP {
            get {
                return ResourceManager.GetString("PRIORITY_PRINT_BY_GROUP_ON_KP", resourceCulture);
            }
        }
        
        internal static string PROGRAM_LIST {
            get {
                return ResourceManager.GetString("PROGRAM_LIST", resourceCulture);
            }
        }
        
        internal static string PROMPT {
            get {
                return ResourceManager.GetString("PROMPT", resourceCulture);
            }
        }
        
        internal static string PROMPT_FOR_PRICEIF_PRICE_ZERO {
            get {
                return ResourceManager.GetString("PROMPT_FOR_PRICEIF_PRICE_ZERO", resourceCulture);
            }
        }
        
        internal static string PROMPT_WHEN_EJ_BUFF_IS_FULL {
            get {
                return ResourceManager.GetString("PROMPT_WHEN_EJ_BUFF_IS_FULL", resourceCulture);
            }
        }
        
        internal static string PRT_ALLOW_Z_FIN_WITH_OPTN_CLK_INT {
            get {
                return ResourceManager.GetString("PRT_ALLOW_Z_FIN_WITH_OPTN_CLK_INT", resourceCulture);
            }
        }
        
        internal static string PRT_AUDACTION_ON_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_AUDACTION_ON_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_AVG_AMT_CUST_ON_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_AVG_AMT_CUST_ON_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_AVG_ITEM_CUST_ON_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_AVG_ITEM_CUST_ON_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_CHECK_NO_LINE_ON_GUEST_CHECK {
            get {
                return ResourceManager.GetString("PRT_CHECK_NO_LINE_ON_GUEST_CHECK", resourceCulture);
            }
        }
        
        internal static string PRT_CLERK_REPT_AFTER_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_CLERK_REPT_AFTER_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_DOUBLE_FIN_REPORT {
            get {
                return ResourceManager.GetString("PRT_DOUBLE_FIN_REPORT", resourceCulture);
            }
        }
        
        internal static string PRT_EURO_AMOUNT_CHANGE {
            get {
                return ResourceManager.GetString("PRT_EURO_AMOUNT_CHANGE", resourceCulture);
            }
        }
        
        internal static string PRT_EURO_AMOUNT_INPUT_AMT {
            get {
                return ResourceManager.GetString("PRT_EURO_AMOUNT_INPUT_AMT", resourceCulture);
            }
        }
        
        internal static string PRT_EURO_AMOUNT_TOTAL {
            get {
                return ResourceManager.GetString("PRT_EURO_AMOUNT_TOTAL", resourceCulture);
            }
        }
        
        internal static string PRT_GRAND_TOTAL {
            get {
                return ResourceManager.GetString("PRT_GRAND_TOTAL", resourceCulture);
            }
        }
        
        internal static string PRT_GRAND_TOTAL_ON_X_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_GRAND_TOTAL_ON_X_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_GRAND_TOTAL_ON_Z_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_GRAND_TOTAL_ON_Z_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_GROSS_TOTAL_ON_X_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_GROSS_TOTAL_ON_X_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_GROSS_TOTAL_ON_Z_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_GROSS_TOTAL_ON_Z_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_GROUP_DETAIL_ON_KP {
            get {
                return ResourceManager.GetString("PRT_GROUP_DETAIL_ON_KP", resourceCulture);
            }
        }
        
        internal static string PRT_GROUP_ON_FINANCIAL_REPORT {
            get {
                return ResourceManager.GetString("PRT_GROUP_ON_FINANCIAL_REPORT", resourceCulture);
            }
        }
        
        internal static string PRT_GROUP_TOTAL_AFTER_TENDER {
            get {
                return ResourceManager.GetString("PRT_GROUP_TOTAL_AFTER_TENDER", resourceCulture);
            }
        }
        
        internal static string PRT_GUEST_CHECK_AT_FINALIZED {
            get {
                return ResourceManager.GetString("PRT_GUEST_CHECK_AT_FINALIZED", resourceCulture);
            }
        }
        
        internal static string PRT_INVOICE_IN_CHECK_RECEIPT {
            get {
                return ResourceManager.GetString("PRT_INVOICE_IN_CHECK_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRT_INVOICE_IN_EXT_CHECK_RCPT {
            get {
                return ResourceManager.GetString("PRT_INVOICE_IN_EXT_CHECK_RCPT", resourceCulture);
            }
        }
        
        internal static string PRT_MEDIA_TOTALS_ON_CLERK_REPT {
            get {
                return ResourceManager.GetString("PRT_MEDIA_TOTALS_ON_CLERK_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_NEGATIVE_ITEM_ON_FIN_REPT {
            get {
                return ResourceManager.GetString("PRT_NEGATIVE_ITEM_ON_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string PRT_PCNT_OF_SALES_ON_PLU_REPORT {
            get {
                return ResourceManager.GetString("PRT_PCNT_OF_SALES_ON_PLU_REPORT", resourceCulture);
            }
        }
        
        internal static string PRT_PLU_BY_PRICE_LEVEL_REPORT {
            get {
                return ResourceManager.GetString("PRT_PLU_BY_PRICE_LEVEL_REPORT", resourceCulture);
            }
        }
        
        internal static string PRT_PLU_NUM_ON_PLU_REPORT {
            get {
                return ResourceManager.GetString("PRT_PLU_NUM_ON_PLU_REPORT", resourceCulture);
            }
        }
        
        internal static string PRT_PLU_ON_RECEIPT {
            get {
                return ResourceManager.GetString("PRT_PLU_ON_RECEIPT", resourceCulture);
            }
        }
        
        internal static string PRT_PRE_LOGO_ON_ORDER_IN_RCPT {
            get {
                return ResourceManager.GetString("PRT_PRE_LOGO_ON_ORDER_IN_RCPT", resourceCulture);
            }
        }
        
        internal static string PRT_PRE_MSG_ON_ORDER_IN_RCPT {
            get {
                return ResourceManager.GetString("PRT_PRE_MSG_ON_ORDER_IN_RCPT", resourceCulture);
            }
        }
        
        internal static string PRT_RECEIPT_WHEN_SIGN_ON_OFF {
            get {
                return ResourceManager.GetString("PRT_RECEIPT_WHEN_SIGN_ON_OFF", resourceCulture);
            }
        }
        
        internal static string PRT_TABLE_SERV_IN_REPORT {
            get {
                return ResourceManager.GetString("PRT_TABLE_SERV_IN_REPORT", resourceCulture);
            }
        }
        
        internal static string PRT_TAX_FOR_LAST_SERVICED_ITEMS {
            get {
                return ResourceManager.GetString("PRT_TAX_FOR_LAST_SERVICED_ITEMS", resourceCulture);
            }
        }
        
        internal static string PRT_TRAIN_CLK_START_END_MESSAGE {
            get {
                return ResourceManager.GetString("PRT_TRAIN_CLK_START_END_MESSAGE", resourceCulture);
            }
        }
        
        internal static string PRT_TRAIN_MODE_TITLE {
            get {
                return ResourceManager.GetString("PRT_TRAIN_MODE_TITLE", resourceCulture);
            }
        }
        
        internal static string PRT_VAT_BREAKDOWN_ON_CLK_RPT {
            get {
                return ResourceManager.GetString("PRT_VAT_BREAKDOWN_ON_CLK_RPT", resourceCulture);
            }
        }
        
        internal static string PRT_VAT_BREAKDOWN_ON_FIN_RPT {
            get {
                return ResourceManager.GetString("PRT_VAT_BREAKDOWN_ON_FIN_RPT", resourceCulture);
            }
        }
        
        internal static string PRT_VOID_AND_RTN_ON_CHECK_BILL {
            get {
                return ResourceManager.GetString("PRT_VOID_AND_RTN_ON_CHECK_BILL", resourceCulture);
            }
        }
        
        internal static string PRT_WHEN_POLLING_REPORTS {
            get {
                return ResourceManager.GetString("PRT_WHEN_POLLING_REPORTS", resourceCulture);
            }
        }
        
        internal static string PUSH {
            get {
                return ResourceManager.GetString("PUSH", resourceCulture);
            }
        }
        
        internal static string QUANTITY {
            get {
                return ResourceManager.GetString("QUANTITY", resourceCulture);
            }
        }
        
        internal static string QUANTITY1 {
            get {
                return ResourceManager.GetString("QUANTITY1", resourceCulture);
            }
        }
        
        internal static string QUANTITY2 {
            get {
                return ResourceManager.GetString("QUANTITY2", resourceCulture);
            }
        }
        
        internal static string QUESTION {
            get {
                return ResourceManager.GetString("QUESTION", resourceCulture);
            }
        }
        
        internal static string QUICK {
            get {
                return ResourceManager.GetString("QUICK", resourceCulture);
            }
        }
        
        internal static string RATE {
            get {
                return ResourceManager.GetString("RATE", resourceCulture);
            }
        }
        
        internal static string REGISTER_NAME {
            get {
                return ResourceManager.GetString("REGISTER_NAME", resourceCulture);
            }
        }
        
        internal static string REG_MODE {
            get {
                return ResourceManager.GetString("REG_MODE", resourceCulture);
            }
        }
        
        internal static string REMOTE_JOURNAL {
            get {
                return ResourceManager.GetString("REMOTE_JOURNAL", resourceCulture);
            }
        }
        
        internal static string REMOVE {
            get {
                return ResourceManager.GetString("REMOVE", resourceCulture);
            }
        }
        
        internal static string RENAME {
            get {
                return ResourceManager.GetString("RENAME", resourceCulture);
            }
        }
        
        internal static string REPLACE {
            get {
                return ResourceManager.GetString("REPLACE", resourceCulture);
            }
        }
        
        internal static string REPORT {
            get {
                return ResourceManager.GetString("REPORT", resourceCulture);
            }
        }
        
        internal static string REPORT_LIST {
            get {
                return ResourceManager.GetString("REPORT_LIST", resourceCulture);
            }
        }
        
        internal static string REQ_AT_START_OF_SALE {
            get {
                return ResourceManager.GetString("REQ_AT_START_OF_SALE", resourceCulture);
            }
        }
        
        internal static string REQ_X_MODE_TO_OPEN_CLOSE_CHECK {
            get {
                return ResourceManager.GetString("REQ_X_MODE_TO_OPEN_CLOSE_CHECK", resourceCulture);
            }
        }
        
        internal static string RESET {
            get {
                return ResourceManager.GetString("RESET", resourceCulture);
            }
        }
        
        internal static string RESET_GRAND_TOTAL_AFT_Z_FIN_REPORT {
            get {
                return ResourceManager.GetString("RESET_GRAND_TOTAL_AFT_Z_FIN_REPORT", resourceCulture);
            }
        }
        
        internal static string RESET_GST_AFT_SERVICE_HARD_CHK {
            get {
                return ResourceManager.GetString("RESET_GST_AFT_SERVICE_HARD_CHK", resourceCulture);
            }
        }
        
        internal static string RESET_ORDER_NO_AFT_Z1_REPORT {
            get {
                return ResourceManager.GetString("RESET_ORDER_NO_AFT_Z1_REPORT", resourceCulture);
            }
        }
        
        internal static string RESET_RECEIPT_NO_AFT_Z_FIN_REPORT {
            get {
                return ResourceManager.GetString("RESET_RECEIPT_NO_AFT_Z_FIN_REPORT", resourceCulture);
            }
        }
        
        internal static string RESET_TICKET_NO_AFT_Z1_REPORT {
            get {
                return ResourceManager.GetString("RESET_TICKET_NO_AFT_Z1_REPORT", resourceCulture);
            }
        }
        
        internal static string RESET_Z_CNT_AFT_Z1_CLERK_RPT {
            get {
                return ResourceManager.GetString("RESET_Z_CNT_AFT_Z1_CLERK_RPT", resourceCulture);
            }
        }
        
        internal static string RESET_Z_CNT_AFT_Z1_FIN_RPT {
            get {
                return ResourceManager.GetString("RESET_Z_CNT_AFT_Z1_FIN_RPT", resourceCulture);
            }
        }
        
        internal static string RESET_Z_CNT_AFT_Z1_GROUP_RPT {
            get {
                return ResourceManager.GetString("RESET_Z_CNT_AFT_Z1_GROUP_RPT", resourceCulture);
            }
        }
        
        internal static string RESET_Z_CNT_AFT_Z1_PLU_RPT {
            get {
                return ResourceManager.GetString("RESET_Z_CNT_AFT_Z1_PLU_RPT", resourceCulture);
            }
        }
        
        internal static string RESET_Z_CNT_AFT_Z1_TIME_RPT {
            get {
                return ResourceManager.GetString("RESET_Z_CNT_AFT_Z1_TIME_RPT", resourceCulture);
            }
        }
        
        internal static string RESET_Z_CNT_AFT_Z2_DAILY_RPT {
            get {
                return ResourceManager.GetString("RESET_Z_CNT_AFT_Z2_DAILY_RPT", resourceCulture);
            }
        }
        
        internal static string ROUND {
            get {
                return ResourceManager.GetString("ROUND", resourceCulture);
            }
        }
        
        internal static string ROUND_DOWN {
            get {
                return ResourceManager.GetString("ROUND_DOWN", resourceCulture);
            }
        }
        
        internal static string ROUND_TABLE {
            get {
                return ResourceManager.GetString("ROUND_TABLE", resourceCulture);
            }
        }
        
        internal static string ROUND_TABLE_END {
            get {
                return ResourceManager.GetString("ROUND_TABLE_END", resourceCulture);
            }
        }
        
        internal static string ROUND_TABLE_TYPE {
            get {
                return ResourceManager.GetString("ROUND_TABLE_TYPE", resourceCulture);
            }
        }
        
        internal static string ROUND_TABLE_VALUE {
            get {
                return ResourceManager.GetString("ROUND_TABLE_VALUE", resourceCulture);
            }
        }
        
        internal static string ROUND_UP {
            get {
                return ResourceManager.GetString("ROUND_UP", resourceCulture);
            }
        }
        
        internal static string ROUND_UP_0_005 {
            get {
                return ResourceManager.GetString("ROUND_UP_0_005", resourceCulture);
            }
        }
        
        internal static string RS_232C_PORT_POWER_ON {
            get {
                return ResourceManager.GetString("RS_232C_PORT_POWER_ON", resourceCulture);
            }
        }
        
        internal static string SALE {
            get {
                return ResourceManager.GetString("SALE", resourceCulture);
            }
        }
        
        internal static string SALE_ITEM {
            get {
                return ResourceManager.GetString("SALE_ITEM", resourceCulture);
            }
        }
        
        internal static string SAT {
            get {
                return ResourceManager.GetString("SAT", resourceCulture);
            }
        }
        
        internal static string SAVE {
            get {
                return ResourceManager.GetString("SAVE", resourceCulture);
            }
        }
        
        internal static string SAVE_AS {
            get {
                return ResourceManager.GetString("SAVE_AS", resourceCulture);
            }
        }
        
        internal static string SCALABLE {
            get {
                return ResourceManager.GetString("SCALABLE", resourceCulture);
            }
        }
        
        internal static string SCALE {
            get {
                return ResourceManager.GetString("SCALE", resourceCulture);
            }
        }
        
        internal static string SCALE_TYPE {
            get {
                return ResourceManager.GetString("SCALE_TYPE", resourceCulture);
            }
        }
        
        internal static string SCANNER {
            get {
                return ResourceManager.GetString("SCANNER", resourceCulture);
            }
        }
        
        internal static string SCAN_CHECK {
            get {
                return ResourceManager.GetString("SCAN_CHECK", resourceCulture);
            }
        }
        
        internal static string SCAN_PLU_NAME_AND_PRICE {
            get {
                return ResourceManager.GetString("SCAN_PLU_NAME_AND_PRICE", resourceCulture);
            }
        }
        
        internal static string SD_PGM_BACKUP {
            get {
                return ResourceManager.GetString("SD_PGM_BACKUP", resourceCulture);
            }
        }
        
        internal static string SD_REP_BACKUP {
            get {
                return ResourceManager.GetString("SD_REP_BACKUP", resourceCulture);
            }
        }
        
        internal static string SEARCH {
            get {
                return ResourceManager.GetString("SEARCH", resourceCulture);
            }
        }
        
        internal static string SELECT {
            get {
                return ResourceManager.GetString("SELECT", resourceCulture);
            }
        }
        
        internal static string SELECT_IMAGE_FILE {
            get {
                return ResourceManager.GetString("SELECT_IMAGE_FILE", resourceCulture);
            }
        }
        
        internal static string SEND_DESCRIPTION_TO_KP {
            get {
                return ResourceManager.GetString("SEND_DESCRIPTION_TO_KP", resourceCulture);
            }
        }
        
        internal static string SEND_ONLY_NEG_ENTRIES_TO_EJ {
            get {
                return ResourceManager.GetString("SEND_ONLY_NEG_ENTRIES_TO_EJ", resourceCulture);
            }
        }
        
        internal static string SEND_ORDER_TO_KP_AT_SUBTOTAL {
            get {
                return ResourceManager.GetString("SEND_ORDER_TO_KP_AT_SUBTOTAL", resourceCulture);
            }
        }
        
        internal static string SEND_RESET_REPORT_TO_EJ {
            get {
                return ResourceManager.GetString("SEND_RESET_REPORT_TO_EJ", resourceCulture);
            }
        }
        
        internal static string SEND_TO_EFT {
            get {
                return ResourceManager.GetString("SEND_TO_EFT", resourceCulture);
            }
        }
        
        internal static string SEND_TO_KP {
            get {
                return ResourceManager.GetString("SEND_TO_KP", resourceCulture);
            }
        }
        
        internal static string SEND_TO_KP_IN_TRAIN_MODE {
            get {
                return ResourceManager.GetString("SEND_TO_KP_IN_TRAIN_MODE", resourceCulture);
            }
        }
        
        internal static string SEND_TO_KP_IN_VOID_MODE {
            get {
                return ResourceManager.GetString("SEND_TO_KP_IN_VOID_MODE", resourceCulture);
            }
        }
        
        internal static string SEPARATOR_TYPE {
            get {
                return ResourceManager.GetString("SEPARATOR_TYPE", resourceCulture);
            }
        }
        
        internal static string SERIAL {
            get {
                return ResourceManager.GetString("SERIAL", resourceCulture);
            }
        }
        
        internal static string SERIAL_PORT_COUNT {
            get {
                return ResourceManager.GetString("SERIAL_PORT_COUNT", resourceCulture);
            }
        }
        
        internal static string SETTING {
            get {
                return ResourceManager.GetString("SETTING", resourceCulture);
            }
        }
        
        internal static string SET_REGISTER {
            get {
                return ResourceManager.GetString("SET_REGISTER", resourceCulture);
            }
        }
        
        internal static string SHOW {
            get {
                return ResourceManager.GetString("SHOW", resourceCulture);
            }
        }
        
        internal static string SIDEBAR {
            get {
                return ResourceManager.GetString("SIDEBAR", resourceCulture);
            }
        }
        
        internal static string SINGLE_ITEM {
            get {
                return ResourceManager.GetString("SINGLE_ITEM", resourceCulture);
            }
        }
        
        internal static string SKIP_PRT_OF_CONSEC_ON_CHECK {
            get {
                return ResourceManager.GetString("SKIP_PRT_OF_CONSEC_ON_CHECK", resourceCulture);
            }
        }
        
        internal static string SKIP_ZERO_TOTALS_ON_CLERK_REPT {
            get {
                return ResourceManager.GetString("SKIP_ZERO_TOTALS_ON_CLERK_REPT", resourceCulture);
            }
        }
        
        internal static string SKIP_ZERO_TOTALS_ON_FIN_REPT {
            get {
                return ResourceManager.GetString("SKIP_ZERO_TOTALS_ON_FIN_REPT", resourceCulture);
            }
        }
        
        internal static string SKIP_ZERO_TOTALS_ON_PLU_REPT {
            get {
                return ResourceManager.GetString("SKIP_ZERO_TOTALS_ON_PLU_REPT", resourceCulture);
            }
        }
        
        internal static string SLEEP_MODE_TIME_SET_SECONDS {
            get {
                return ResourceManager.GetString("SLEEP_MODE_TIME_SET_SECONDS", resourceCulture);
            }
        }
        
        internal static string SLIP_OUTPUT_PORT {
            get {
                return ResourceManager.GetString("SLIP_OUTPUT_PORT", resourceCulture);
            }
        }
        
        internal static string SOFT {
            get {
                return ResourceManager.GetString("SOFT", resourceCulture);
            }
        }
        
        internal static string SOLAR_CALENDER {
            get {
                return ResourceManager.GetString("SOLAR_CALENDER", resourceCulture);
            }
        }
        
        internal static string SPACE {
            get {
                return ResourceManager.GetString("SPACE", resourceCulture);
            }
        }
        
        internal static string SPLIT_PRICE {
            get {
                return ResourceManager.GetString("SPLIT_PRICE", resourceCulture);
            }
        }
        
        internal static string START_TIME {
            get {
                return ResourceManager.GetString("START_TIME", resourceCulture);
            }
        }
        
        internal static string STATUS {
            get {
                return ResourceManager.GetString("STATUS", resourceCulture);
            }
        }
        
        internal static string STAYDOWN {
            get {
                return ResourceManager.GetString("STAYDOWN", resourceCulture);
            }
        }
        
        internal static string STAY_DOWN {
            get {
                return ResourceManager.GetString("STAY_DOWN", resourceCulture);
            }
        }
        
        internal static string STOCK {
            get {
                return ResourceManager.GetString("STOCK", resourceCulture);
            }
        }
        
        internal static string STOCK_PROGRAM_BY_PC_SD_USB {
            get {
                return ResourceManager.GetString("STOCK_PROGRAM_BY_PC_SD_USB", resourceCulture);
            }
        }
        
        internal static string STOP_BITS {
            get {
                return ResourceManager.GetString("STOP_BITS", resourceCulture);
            }
        }
        
        internal static string STOP_WHEN_EJ_BUFF_IS_FULL {
            get {
                return ResourceManager.GetString("STOP_WHEN_EJ_BUFF_IS_FULL", resourceCulture);
            }
        }
        
        internal static string STORE_NAME {
            get {
                return ResourceManager.GetString("STORE_NAME", resourceCulture);
            }
        }
        
        internal static string SUBTRACT {
            get {
                return ResourceManager.GetString("SUBTRACT", resourceCulture);
            }
        }
        
        internal static string SUCCESS {
            get {
                return ResourceManager.GetString("SUCCESS", resourceCulture);
            }
        }
        
        internal static string SUN {
            get {
                return ResourceManager.GetString("SUN", resourceCulture);
            }
        }
        
        internal static string SUPPRESS_NEW_BALANCE_RECEIPT {
            get {
                return ResourceManager.GetString("SUPPRESS_NEW_BALANCE_RECEIPT", resourceCulture);
            }
        }
        
        internal static string SURPRESS_BITMAP_IN_PGM_X_Z {
            get {
                return ResourceManager.GetString("SURPRESS_BITMAP_IN_PGM_X_Z", resourceCulture);
            }
        }
        
        internal static string SURPRESS_PRT_OF_LAST_REPT_DATE {
            get {
                return ResourceManager.GetString("SURPRESS_PRT_OF_LAST_REPT_DATE", resourceCulture);
            }
        }
        
        internal static string SWEDISH {
            get {
                return ResourceManager.GetString("SWEDISH", resourceCulture);
            }
        }
        
        internal static string SYSTEM {
            get {
                return ResourceManager.GetString("SYSTEM", resourceCulture);
            }
        }
        
        internal static string TABLE {
            get {
                return ResourceManager.GetString("TABLE", resourceCulture);
            }
        }
        
        internal static string TARE_WEIGHT {
            get {
                return ResourceManager.GetString("TARE_WEIGHT", resourceCulture);
            }
        }
        
        internal static string TARE_WEIGHT_COMPULSORY {
            get {
                return ResourceManager.GetString("TARE_WEIGHT_COMPULSORY", resourceCulture);
            }
        }
        
        internal static string TAX {
            get {
                return ResourceManager.GetString("TAX", resourceCulture);
            }
        }
        
        internal static string TAX1_SHIFT {
            get {
                return ResourceManager.GetString("TAX1_SHIFT", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_GST {
            get {
                return ResourceManager.GetString("TAXABLE_BY_GST", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_RATE1 {
            get {
                return ResourceManager.GetString("TAXABLE_BY_RATE1", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_RATE2 {
            get {
                return ResourceManager.GetString("TAXABLE_BY_RATE2", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_RATE3 {
            get {
                return ResourceManager.GetString("TAXABLE_BY_RATE3", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_RATE4 {
            get {
                return ResourceManager.GetString("TAXABLE_BY_RATE4", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_TAX2 {
            get {
                return ResourceManager.GetString("TAXABLE_BY_TAX2", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_TAX3 {
            get {
                return ResourceManager.GetString("TAXABLE_BY_TAX3", resourceCulture);
            }
        }
        
        internal static string TAXABLE_BY_TAX4 {
            get {
                return ResourceManager.GetString("TAXABLE_BY_TAX4", resourceCulture);
            }
        }
        
        internal static string TAX_AMT {
            get {
                return ResourceManager.GetString("TAX_AMT", resourceCulture);
            }
        }
        
        internal static string TAX_TYPE {
            get {
                return ResourceManager.GetString("TAX_TYPE", resourceCulture);
            }
        }
        
        internal static string TEL {
            get {
                return ResourceManager.GetString("TEL", resourceCulture);
            }
        }
        
        internal static string TENDER_VALID_AMT {
            get {
                return ResourceManager.GetString("TENDER_VALID_AMT", resourceCulture);
            }
        }
        
        internal static string THU {
            get {
                return ResourceManager.GetString("THU", resourceCulture);
            }
        }
        
        internal static string TIME {
            get {
                return ResourceManager.GetString("TIME", resourceCulture);
            }
        }
        
        internal static string TIME_OUT {
            get {
                return ResourceManager.GetString("TIME_OUT", resourceCulture);
            }
        }
        
        internal static string TIME_SCHEDULE {
            get {
                return ResourceManager.GetString("TIME_SCHEDULE", resourceCulture);
            }
        }
        
        internal static string TIP_ADDED_TO_NET_AND_GROSS {
            get {
                return ResourceManager.GetString("TIP_ADDED_TO_NET_AND_GROSS", resourceCulture);
            }
        }
        
        internal static string TOTAL {
            get {
                return ResourceManager.GetString("TOTAL", resourceCulture);
            }
        }
        
        internal static string TOTAL_SIZE {
            get {
                return ResourceManager.GetString("TOTAL_SIZE", resourceCulture);
            }
        }
        
        internal static string TOTAL_USED {
            get {
                return ResourceManager.GetString("TOTAL_USED", resourceCulture);
            }
        }
        
        internal static string TRAIN_CLERK {
            get {
                return ResourceManager.GetString("TRAIN_CLERK", resourceCulture);
            }
        }
        
        internal static string TRAIN_FINANCIAL {
            get {
                return ResourceManager.GetString("TRAIN_FINANCIAL", resourceCulture);
            }
        }
        
        internal static string TRAIN_MODE {
            get {
                return ResourceManager.GetString("TRAIN_MODE", resourceCulture);
            }
        }
        
        internal static string TRAIN_MODE_PASSWORD {
            get {
                return ResourceManager.GetString("TRAIN_MODE_PASSWORD", resourceCulture);
            }
        }
        
        internal static string TRIPLE_MULTIPLICATION {
            get {
                return ResourceManager.GetString("TRIPLE_MULTIPLICATION", resourceCulture);
            }
        }
        
        internal static string TUE {
            get {
                return ResourceManager.GetString("TUE", resourceCulture);
            }
        }
        
        internal static string TWO_LINE_PRINT_ON_KP {
            get {
                return ResourceManager.GetString("TWO_LINE_PRINT_ON_KP", resourceCulture);
            }
        }
        
        internal static string TYPE {
            get {
                return ResourceManager.GetString("TYPE", resourceCulture);
            }
        }
        
        internal static string UNDER_MANAGER_CONTROL {
            get {
                return ResourceManager.GetString("UNDER_MANAGER_CONTROL", resourceCulture);
            }
        }
        
        internal static string UNDER_MGR_CONTROL {
            get {
                return ResourceManager.GetString("UNDER_MGR_CONTROL", resourceCulture);
            }
        }
        
        internal static string UP {
            get {
                return ResourceManager.GetString("UP", resourceCulture);
            }
        }
        
        internal static string UPDATE {
            get {
                return ResourceManager.GetString("UPDATE", resourceCulture);
            }
        }
        
        internal static string UPLOAD {
            get {
                return ResourceManager.GetString("UPLOAD", resourceCulture);
            }
        }
        
        internal static string UP_PROGRAM {
            get {
                return ResourceManager.GetString("UP_PROGRAM", resourceCulture);
            }
        }
        
        internal static string USE_RECEIPT_AS_DETAIL {
            get {
                return ResourceManager.GetString("USE_RECEIPT_AS_DETAIL", resourceCulture);
            }
        }
        
        internal static string USE_SPOOL {
            get {
                return ResourceManager.GetString("USE_SPOOL", resourceCulture);
            }
        }
        
        internal static string USE_TAXABLE_DESC_OF_FIN_ON_RCPT {
            get {
                return ResourceManager.GetString("USE_TAXABLE_DESC_OF_FIN_ON_RCPT", resourceCulture);
            }
        }
        
        internal static string USE_THOUSAND_SEPARATOR {
            get {
                return ResourceManager.GetString("USE_THOUSAND_SEPARATOR", resourceCulture);
            }
        }
        
        internal static string USE_Z_P_S_MODE_PASSWORD {
            get {
                return ResourceManager.GetString("USE_Z_P_S_MODE_PASSWORD", resourceCulture);
            }
        }
        
        internal static string UTILITY {
            get {
                return ResourceManager.GetString("UTILITY", resourceCulture);
            }
        }
        
        internal static string VALUE {
            get {
                return ResourceManager.GetString("VALUE", resourceCulture);
            }
        }
        
        internal static string VALUE_OF_AFFECTED_DIGIT {
            get {
                return ResourceManager.GetString("VALUE_OF_AFFECTED_DIGIT", resourceCulture);
            }
        }
        
        internal static string VAT {
            get {
                return ResourceManager.GetString("VAT", resourceCulture);
            }
        }
        
        internal static string VAT_SHIFT_AFFECT_WHOLE_RECEIPT {
            get {
                return ResourceManager.GetString("VAT_SHIFT_AFFECT_WHOLE_RECEIPT", resourceCulture);
            }
        }
        
        internal static string VERSION {
            get {
                return ResourceManager.GetString("VERSION", resourceCulture);
            }
        }
        
        internal static string VIEW {
            get {
                return ResourceManager.GetString("VIEW", resourceCulture);
            }
        }
        
        internal static string VIEW_REPORT {
            get {
                return ResourceManager.GetString("VIEW_REPORT", resourceCulture);
            }
        }
        
        internal static string VOID {
            get {
                return ResourceManager.GetString("VOID", resourceCulture);
            }
        }
        
        internal static string VOLUME_UNIT {
            get {
                return ResourceManager.GetString("VOLUME_UNIT", resourceCulture);
            }
        }
        
        internal static string WARNING {
            get {
                return ResourceManager.GetString("WARNING", resourceCulture);
            }
        }
        
        internal static string WARNING_BELOW_MINIMUM_STOCK {
            get {
                return ResourceManager.GetString("WARNING_BELOW_MINIMUM_STOCK", resourceCulture);
            }
        }
        
        internal static string WEBSITE {
            get {
                return ResourceManager.GetString("WEBSITE", resourceCulture);
            }
        }
        
        internal static string WED {
            get {
                return ResourceManager.GetString("WED", resourceCulture);
            }
        }
        
        internal static string WEIGHT {
            get {
                return ResourceManager.GetString("WEIGHT", resourceCulture);
            }
        }
        
        internal static string WORST_PLU_QTY {
            get {
                return ResourceManager.GetString("WORST_PLU_QTY", resourceCulture);
            }
        }
        
        internal static string WORST_PLU_SALE {
            get {
                return ResourceManager.GetString("WORST_PLU_SALE", resourceCulture);
            }
        }
        
        internal static string X_MODE {
            get {
                return ResourceManager.GetString("X_MODE", resourceCulture);
            }
        }
        
        internal static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
        
        internal static string YYMMDD {
            get {
                return ResourceManager.GetString("YYMMDD", resourceCulture);
            }
        }
        
        internal static string ZERO_SALE_MGR_ONLY {
            get {
                return ResourceManager.GetString("ZERO_SALE_MGR_ONLY", resourceCulture);
            }
        }
        
        internal static string Z_MODE {
            get {
                return ResourceManager.GetString("Z_MODE", resourceCulture);
            }
        }
    }
}
