namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// connectionMode of a WLAN profile: connect by itself (auto) or only when asked (manual).
    /// </summary>
    public enum WLanProfileConnectionMode
    {
        WLAN_CONNECTION_MODE_AUTO = 0,
        Auto = WLAN_CONNECTION_MODE_AUTO,
        AutoConnectProfile = WLAN_CONNECTION_MODE_AUTO,
        WLAN_CONNECTION_MODE_MANUAL = 1,
    }
}
