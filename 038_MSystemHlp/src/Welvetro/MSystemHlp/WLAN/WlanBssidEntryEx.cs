using System;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// One access point of a Native WiFi BSS list: BSSID, SSID, signal, link quality, channel
    /// frequency (kHz), BSS type, capability information and the information elements of its
    /// beacon or probe response.
    /// </summary>
    public sealed class WlanBssidEntryEx
    {
        private const int PrivacyBit = 0x0010;
        private const byte RsnElement = 48;
        private const byte VendorElement = 221;

        public byte[] Bssid;
        public string Ssid;
        public int Rssi;
        public uint LinkQuality;
        public uint ChannelFrequency;
        public Dot11BssType BssType;
        public ushort CapabilityInformation;
        public byte[] InformationElements;

        /// <summary>
        /// Whether the access point announces WPS (vendor element, OUI 00:50:F2, type 4).
        /// </summary>
        public bool IsWpsAvailable
        {
            get { return FindElement(VendorElement, 0x04) != null; }
        }

        /// <summary>
        /// The strongest pairwise cipher of the RSN element (WPA2), else of the WPA element (OUI
        /// 00:50:F2, type 1); WEP when only the privacy bit is set; None for an open network.
        /// </summary>
        public Dot11CipherAlgorithm Cipher
        {
            get
            {
                byte[] rsn = FindElement(RsnElement, 0);
                byte[] wpa = rsn == null ? FindElement(VendorElement, 0x01) : null;
                if (rsn != null || wpa != null)
                {
                    byte[] element = rsn ?? wpa;
                    int at = rsn != null ? 2 + 4 : 4 + 2 + 4;
                    Dot11CipherAlgorithm cipher = Dot11CipherAlgorithm.TKIP;
                    int count = element.Length >= at + 2 ? element[at] | (element[at + 1] << 8) : 0;
                    for (int i = 0; i < count && element.Length >= at + 2 + (i + 1) * 4; i++)
                        if (element[at + 2 + i * 4 + 3] == (byte)Dot11CipherAlgorithm.CCMP)
                            cipher = Dot11CipherAlgorithm.CCMP;
                    return cipher;
                }
                return (CapabilityInformation & PrivacyBit) != 0 ? Dot11CipherAlgorithm.WEP : Dot11CipherAlgorithm.None;
            }
        }

        /// <summary>
        /// The body of the first element with this id (for the vendor element: with the OUI
        /// 00:50:F2 and this type), or null.
        /// </summary>
        private byte[] FindElement(byte id, byte vendorType)
        {
            byte[] ies = InformationElements ?? new byte[0];
            for (int pos = 0; pos + 2 <= ies.Length && pos + 2 + ies[pos + 1] <= ies.Length; pos += 2 + ies[pos + 1])
            {
                int len = ies[pos + 1];
                if (ies[pos] != id)
                    continue;
                if (id == VendorElement && (len < 4 || ies[pos + 2] != 0x00 || ies[pos + 3] != 0x50 || ies[pos + 4] != 0xF2 || ies[pos + 5] != vendorType))
                    continue;
                byte[] body = new byte[len];
                Array.Copy(ies, pos + 2, body, 0, len);
                return body;
            }
            return null;
        }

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
