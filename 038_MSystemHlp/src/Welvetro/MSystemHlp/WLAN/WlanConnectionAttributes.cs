namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_CONNECTION_ATTRIBUTES as far as the program reads them: the interface state and the
    /// profile of the current connection.
    /// </summary>
    public struct WlanConnectionAttributes
    {
        public WlanInterfaceState isState;
        public string strProfileName;
    }
}
