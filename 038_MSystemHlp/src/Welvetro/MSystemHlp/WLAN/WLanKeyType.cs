namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// keyType of a WLAN profile's shared key (network key or pass phrase). The tree only stores and
    /// compares the value, so no member is named.
    /// </summary>
    public enum WLanKeyType
    {
        Undefined = 0,
    }
}
