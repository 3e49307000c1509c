namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// Information level of a NetShareEnum query.
    /// </summary>
    public enum NetShareEnumLevel
    {
        None = 0,
        Level1 = 1,
    }
}
