namespace MCommon.LocalShare
{
    /// <summary>
    /// ACE type of a share's access entry (Win32_ACE.AceType).
    /// </summary>
    public enum AccessControlEntryType
    {
        AccessAllowed = 0,
        AccessDenied = 1,
        Audit = 2
    }
}
