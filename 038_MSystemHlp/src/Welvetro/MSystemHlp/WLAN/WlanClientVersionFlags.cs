namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// The client version WlanOpenHandle is asked for: One for Windows XP, Two from Vista on.
    /// </summary>
    public enum WlanClientVersionFlags
    {
        One = 1,
        Two = 2,
    }
}
