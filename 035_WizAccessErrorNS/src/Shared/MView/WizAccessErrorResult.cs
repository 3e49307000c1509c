namespace WizAccessErrorNS.Shared.MView
{
    /// <summary>
    /// How the wizard ended, read by 025 CallWizAccErr after it closed. The second names are
    /// those the caller tests; each is the value of the wizard's name for the same follow-up
    /// (open the router page, AAK, dial PPPoE, dial WLAN, connection wizard new/DSL/WLAN).
    /// </summary>
    public enum WizAccessErrorResult
    {
        undefined = 0,
        ErrorInpix,
        INetAvailable,
        StartOpenGatewayGUI,
        StartAAK,
        LANDSL_RasDial,
        WLAN_Dial,
        StartWizConnection4New,
        StartWizConnection4NewDSL,
        StartWizConnection4NewWLAN,
        BrowserStart_w_LTE_Availablity,
        BrowserStart_w_LTE_Sender_Map,
        InpixLorravex,
        StartEasySupport,
        EasySupportNotInstalled,

        WNCancel = undefined,
        WNUpdate_CPL = StartOpenGatewayGUI,
        WNUpdate_AAK = StartAAK,
        WNUpdate_PPPoE = LANDSL_RasDial,
        WNUpdate_WLAN = WLAN_Dial,
        WNUpdate_LTEUSB = StartWizConnection4New,
        WNUpdate_DSL = StartWizConnection4NewDSL,
        WNUpdate_WLANHS = StartWizConnection4NewWLAN,
    }
}
