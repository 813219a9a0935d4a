namespace Common.EcrData
{
    /// <summary>
    /// The command of a packet: session commands, one command per unit type (its Getcmd), the
    /// image logo flash write and the report records. The program units lie in
    /// 0x00020000-0x00020011, which CommC.pgmUp sends with 0x00010000 added for an upload.
    /// </summary>
    public enum EcrDataCmd
    {
        // session
        ECHO = 0x00000001,
        EcrDisconect = 0x00000002,
        ConnectEcrCmd = 0x00000003,
        EcrInterfaceChangePassword = 0x00000010,
        EcrInterfaceSecurity = 0x00000011,

        // program units
        ECR_PGM_PLU = 0x00020000,
        ECR_PGM_GROUP = 0x00020001,
        ECR_PGM_TAX = 0x00020002,
        ECR_PGM_OPTIONS = 0x00020003,
        ECR_PGM_TIME_AND_DATE = 0x00020004,
        ECR_PGM_FUNCTION_KEY = 0x00020005,
        ECR_PGM_CLERK = 0x00020006,
        ECR_PGM_LOGO_DESCRIPTION = 0x00020007,
        ECR_PGM_LOGO_DESCRIPTION_3INCH = 0x00020008,
        ECR_PGM_FINANCIAL_REPORT_LOGO = 0x00020009,
        ECR_PGM_CLERK_REPORT_LOGO = 0x0002000A,
        ECR_PGM_STOCK = 0x0002000B,
        ECR_PGM_NLU = 0x0002000C,
        ECR_PGM_MACRO = 0x0002000D,
        ECR_PGM_COMMUNICATION_OPTION = 0x0002000E,
        ECR_PGM_KEYBOARD = 0x0002000F,
        ECR_PGM_MIX_AND_MATCH = 0x00020010,
        ECR_PGM_MEMORY_ALLOCATION = 0x00020011,
        ECR_PGM_MISCELLANEOUS = 0x00020012,
        // the register's network identity: uploaded at login and sent in UDP discovery
        ECR_PGM_ETHERNET = 0x00020013,

        // image logo flash write: start, data and end command of each, in this order
        IMAGE_LOGO_PRE = 0x00050000,
        IMAGE_LOGO_PRE_DATA = 0x00050001,
        IMAGE_LOGO_PRE_END = 0x00050002,
        IMAGE_LOGO_POST = 0x00050010,
        IMAGE_LOGO_POST_DATA = 0x00050011,
        IMAGE_LOGO_POST_END = 0x00050012,

        // named by CommC.convCommand2Max; no unit of this program carries them
        BillDenominationId = 0x00060000,
        BillDenominationInfo,
        CoinDenominationId,
        CoinDenominationInfo,
        EmployeeInformation,
        EmployeeView,
        EmployeePasswordInformation,
        EmployeeExitTime,
        MenuView,
        MenuItemView,
        MenuItemInformation,
        FunKey,
        KEYBOARD_MAP,
        OperationOption,
        NetworkSetup,
        OptionInformation,
        OperationMode,

        // report records (0x00040000 and on)
    }
}
