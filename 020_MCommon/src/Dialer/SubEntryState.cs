namespace MCommon.Dialer
{
    /// <summary>
    /// A RAS sub entry (multilink) was connected (ADDED) or disconnected (REMOVED).
    /// </summary>
    public enum SubEntryState
    {
        ADDED = 0,
        REMOVED = 1,
    }
}
