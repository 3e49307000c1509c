namespace Welvetro.MSystemHlp.HSDB
{
    /// <summary>
    /// Search results of the hotspot database beyond the system error codes; callers compare them
    /// as SystemErrorCodes, so the values stay clear of those (customer bit set).
    /// </summary>
    public enum HotspotDBSearchErrors
    {
        EXTERNAL_DATABASE_NEEDS_UPDATE = 0x20000001
    }
}
