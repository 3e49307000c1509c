namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Log-in method of a WLAN hotspot: none (open) or WISPr.
    /// </summary>
    public enum WlanHotspotAuthentication
    {
        None = 0,
        Open = None,
        Whispr = 1,
        T_Mobile_HotSpot = Whispr,
    }
}
