namespace Welvetro
{
    /// <summary>
    /// Share type (STYPE_DISKTREE, STYPE_PRINTQ).
    /// </summary>
    public enum ShareType
    {
        Disc = 0,
        Disk = Disc,
        ST_DISKTREE = Disc,
        Print = 1,
    }
}
