namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Key type of a WLAN profile's shared key.
    /// </summary>
    public enum WLanKeyType
    {
        None = 0,
    }
}
