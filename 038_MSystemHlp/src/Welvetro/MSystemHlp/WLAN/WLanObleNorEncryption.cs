namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Encryption of a router WLAN profile (<see cref="WlanObleNorProfile"/>); the spellings of one
    /// encryption are aliases.
    /// </summary>
    public enum WLanObleNorEncryption
    {
        Unencrypted = 0,
        WEP,
        WPA_PSK,
        WPA2,
        WPAMix,

        None = Unencrypted,
        ENCR_WLANOBLENOR_None = Unencrypted,
        Wep = WEP,
        ENCR_WLANOBLENOR_Wep = WEP,
        Wpa = WPA_PSK,
        ENCR_WLANOBLENOR_WPAPSK = WPA_PSK,
        Wpa2 = WPA2,
        ENCR_WLANOBLENOR_WPA2PSK = WPA2,
        WpaMix = WPAMix,
        ENCR_WLANOBLENOR_WPAMIXPSK = WPAMix,
    }
}
