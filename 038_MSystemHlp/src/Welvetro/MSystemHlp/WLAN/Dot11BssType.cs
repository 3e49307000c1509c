namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// BSS type of a WLAN network (DOT11_BSS_TYPE).
    /// </summary>
    public enum Dot11BssType
    {
        None = 0,
        Infrastructure = 1,
        BSS_INFRASTRUCTURE = Infrastructure,
    }
}
