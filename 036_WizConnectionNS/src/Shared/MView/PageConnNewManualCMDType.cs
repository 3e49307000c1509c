namespace WizConnectionNS.Shared.MView
{
    /// <summary>The connection kind chosen on the manual new-connection page.</summary>
    public enum PageConnNewManualCMDType
    {
        undefined = 0,
        WLAN,
        TalvoZoHS,
        ISDNModem,
        LANDSLPPPoE,
        LANDSLRouter,
    }
}
