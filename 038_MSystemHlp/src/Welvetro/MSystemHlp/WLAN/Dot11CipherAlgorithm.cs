namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// DOT11_CIPHER_ALGORITHM (wlantypes.h numbers); the short and the native spellings are aliases.
    /// </summary>
    public enum Dot11CipherAlgorithm
    {
        DOT11_CIPHER_ALGO_NONE = 0x00,
        None = DOT11_CIPHER_ALGO_NONE,
        NONE = DOT11_CIPHER_ALGO_NONE,
        WEP40 = 0x01,
        DOT11_CIPHER_ALGO_TKIP = 0x02,
        TKIP = DOT11_CIPHER_ALGO_TKIP,
        DOT11_CIPHER_ALGO_CCMP = 0x04,
        CCMP = DOT11_CIPHER_ALGO_CCMP,
        WEP104 = 0x05,
        WPA_Use_Group = 0x100,
        DOT11_CIPHER_ALGO_WEP = 0x101,
        WEP = DOT11_CIPHER_ALGO_WEP,
    }
}
