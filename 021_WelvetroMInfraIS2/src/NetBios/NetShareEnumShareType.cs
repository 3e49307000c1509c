namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// Share type (STYPE_*) of a NetShareEnum entry.
    /// </summary>
    public enum NetShareEnumShareType
    {
        STYPE_DISKTREE = 0,
        STYPE_PRINTQ = 1,
    }
}
