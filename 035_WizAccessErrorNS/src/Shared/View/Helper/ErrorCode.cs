namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// Diagnosis codes of the access-error wizard: L = LAN adapter, W = WLAN adapter, H = hybrid
    /// (DSL + LTE) router; A/B/C are the stages of an escalating code. INIT is 0, the value of a
    /// fresh FADiagnosisErrorClass entry. The last three are the codes 025 reads besides.
    /// The name is the key prefix in the WizAccessErrorLoc dictionaries and the value sent in
    /// the usage reports.
    /// </summary>
    public enum ErrorCode
    {
        INIT = 0,

        L0000, L1000, L2000, L3000, L4000A, L4000B, L5200, L6210, L6220, L6330, L7200, L7310A, L7310B,
        L8000A, L8000B, L8100, L8110, L8200, L9100, L9310, L9410A, L9410B, L9420, L9421, L9422, L9423,

        W0000, W1000, W2000, W3000, W4000, W5220A, W5220B, W5310, W5320A, W5320B, W5320C, W5330, W6200,
        W6310A, W6310B, W7000A, W7000B, W7100, W7110, W7200, W8100, W8310, W8410A, W8410B, W8420, W8421,
        W8422, W8423,

        H0000, H1001, H1002, H1005, H1007, H1010, H1011, H1012, H1020, H1025, H1030, H1040A, H1040B, H1045,
        H1050, H1052, H1100, H1110, H1120, H9100, H9310, H9410A, H9410B, H9420, H9421, H9422, H9423,

        InstallDrivers,
        DiaLoginNoModemParam,
        EasySupportNotInstalled,
    }
}
