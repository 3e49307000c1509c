namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The WLAN channel to set and the router password that authorises it.
    /// </summary>
    public sealed class TSetWLANChannelData
    {
        public string m_strRouterpwd;
        public uint m_uiChannel;
    }
}
