namespace WizConnectionNS.Shared.MView
{
    /// <summary>The choice made on the connection-suggestion page.</summary>
    public enum PageConnNewCMDType
    {
        undefined = 0,
        AskConnNewManual,
        WLAN,
        TalvoZoHS,
        ISDNModem,
        LANDSL,
        Router,
        AAKReadyRouter,
        UnknownDefaultGW,
        WWLANWithWPS,
    }
}
