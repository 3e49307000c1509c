namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// DOT11_BSS_TYPE (wlantypes.h numbers).
    /// </summary>
    public enum Dot11BssType
    {
        Undefined = 0,
        BSS_INFRASTRUCTURE = 1,
        Infrastructure = BSS_INFRASTRUCTURE,
    }
}
