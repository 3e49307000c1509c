namespace Welvetro.RtrAgent
{
    /// <summary>
    /// LAN error codes of a web detection result.
    /// </summary>
    public enum Status
    {
        EINTERNAL = 0xCD,
    }
}
