namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Why an available WLAN profile does not simply match its network (Valid when it does).
    /// </summary>
    public enum WlanMatchType
    {
        Valid = 0,
        WLanSsidInvalid = 1,
        WLanBssid = 2,
        WLanManual = 3,
        WLanHiddenSsid = 4,
    }
}
