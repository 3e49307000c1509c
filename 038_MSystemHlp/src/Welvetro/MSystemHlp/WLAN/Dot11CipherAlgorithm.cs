namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Encryption of a WLAN profile or network (DOT11_CIPHER_ALGORITHM).
    /// </summary>
    public enum Dot11CipherAlgorithm
    {
        DOT11_CIPHER_ALGO_NONE = 0,
        None = DOT11_CIPHER_ALGO_NONE,
        NONE = DOT11_CIPHER_ALGO_NONE,
        WEP40 = 1,
        DOT11_CIPHER_ALGO_TKIP = 2,
        TKIP = DOT11_CIPHER_ALGO_TKIP,
        DOT11_CIPHER_ALGO_CCMP = 4,
        CCMP = DOT11_CIPHER_ALGO_CCMP,
        WEP104 = 5,
        WPA_Use_Group = 256,
        DOT11_CIPHER_ALGO_WEP = 257,
        WEP = DOT11_CIPHER_ALGO_WEP,
    }
}
