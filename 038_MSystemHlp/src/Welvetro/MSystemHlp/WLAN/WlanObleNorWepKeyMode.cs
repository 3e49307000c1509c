namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// How the user entered the WEP key of a router WLAN profile: as hex digits, or as ASCII text
    /// (kept as its hex form in the key material).
    /// </summary>
    public enum WlanObleNorWepKeyMode
    {
        HexWepKey = 0,
        ASCII,
    }
}
