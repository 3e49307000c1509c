namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Authentication of a WLAN profile (DOT11_AUTH_ALGORITHM); NONE when unknown.
    /// </summary>
    public enum Dot11AuthAlgorithm
    {
        NONE = 0,
        DOT11_AUTH_ALGO_80211_OPEN = 1,
        OPEN = DOT11_AUTH_ALGO_80211_OPEN,
        DOT11_AUTH_ALGO_WPA_PSK = 4,
        PSK = DOT11_AUTH_ALGO_WPA_PSK,
        DOT11_AUTH_ALGO_RSNA_PSK = 7,
        RSNA_PSK = DOT11_AUTH_ALGO_RSNA_PSK,
    }
}
