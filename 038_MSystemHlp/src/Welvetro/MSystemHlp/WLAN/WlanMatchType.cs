namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Whether a profile matches the network it is offered for, and if not, why: its SSID is
    /// invalid, it is bound to one BSSID, it was configured by hand, or it is for a hidden SSID.
    /// </summary>
    public enum WlanMatchType
    {
        Valid = 0,
        WLanSsidInvalid,
        WLanBssid,
        WLanManual,
        WLanHiddenSsid,
    }
}
