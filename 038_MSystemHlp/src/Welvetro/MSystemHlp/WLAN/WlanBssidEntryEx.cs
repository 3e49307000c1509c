namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// One access point of a Native WiFi BSS list: BSSID, SSID, signal, link quality, channel
    /// frequency (kHz) and BSS type.
    /// </summary>
    public sealed class WlanBssidEntryEx
    {
        public byte[] Bssid;
        public string Ssid;
        public int Rssi;
        public uint LinkQuality;
        public uint ChannelFrequency;
        public Dot11BssType BssType;

        /// <summary>
        /// The 802.11 channel of the centre frequency (2.4 GHz and 5 GHz bands).
        /// </summary>
        public int Channel
        {
            get
            {
                uint mhz = ChannelFrequency / 1000;
                if (mhz == 2484)
                    return 14;
                if (mhz >= 2412 && mhz < 2484)
                    return (int)(mhz - 2407) / 5;
                if (mhz >= 5000)
                    return (int)(mhz - 5000) / 5;
                return 0;
            }
        }
    }
}
