namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// One access point as the NDIS BSSID list of Windows XP gives it. The agents read the list
    /// only through Native WiFi (WlanBssidEntryEx); this entry carries the same basic values.
    /// </summary>
    public sealed class NdisBssidEntryEx
    {
        public byte[] Bssid;
        public string Ssid;
        public int Rssi;
    }
}
