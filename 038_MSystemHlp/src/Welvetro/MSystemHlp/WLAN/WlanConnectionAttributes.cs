namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_CONNECTION_ATTRIBUTES as far as the program reads them: the interface state, the
    /// profile and the access point (BSSID) of the current connection.
    /// </summary>
    public struct WlanConnectionAttributes
    {
        public WlanInterfaceState isState;
        public string strProfileName;
        public byte[] dot11Bssid;
    }
}
