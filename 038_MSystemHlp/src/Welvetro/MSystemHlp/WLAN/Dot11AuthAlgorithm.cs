namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// DOT11_AUTH_ALGORITHM (wlantypes.h numbers). An unsecured network (NONE) authenticates as
    /// open system; PSK is WPA-PSK.
    /// </summary>
    public enum Dot11AuthAlgorithm
    {
        Undefined = 0,
        DOT11_AUTH_ALGO_80211_OPEN = 1,
        OPEN = DOT11_AUTH_ALGO_80211_OPEN,
        NONE = DOT11_AUTH_ALGO_80211_OPEN,
        DOT11_AUTH_ALGO_WPA_PSK = 4,
        PSK = DOT11_AUTH_ALGO_WPA_PSK,
        DOT11_AUTH_ALGO_RSNA_PSK = 7,
        RSNA_PSK = DOT11_AUTH_ALGO_RSNA_PSK,
    }
}
