namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Whether Windows connects a WLAN profile on its own (profile XML connectionMode auto/manual).
    /// </summary>
    public enum WLanProfileConnectionMode
    {
        WLAN_CONNECTION_MODE_AUTO = 0,
        Auto = WLAN_CONNECTION_MODE_AUTO,
        AutoConnectProfile = WLAN_CONNECTION_MODE_AUTO,
        WLAN_CONNECTION_MODE_MANUAL = 1,
    }
}
