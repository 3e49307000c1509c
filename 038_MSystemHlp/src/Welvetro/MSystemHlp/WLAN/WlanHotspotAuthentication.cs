namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// How a WLAN network asks for a login: not at all (None, Open), or through a WISPr portal
    /// (Whispr; the provider's own hotspots use it).
    /// </summary>
    public enum WlanHotspotAuthentication
    {
        None = 0,
        Open = None,
        Whispr = 1,
        T_Mobile_HotSpot = Whispr,
    }
}
