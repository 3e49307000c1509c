namespace MVShared.MView
{
    /// <summary>
    /// Kind of hotspot a BSSID belongs to.
    /// </summary>
    public enum VMWLanBssidType
    {
        undefined,
        GalraTiaHS,
        UnknownHS,
    }
}
