namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// Information level of a NetServerGetInfo query.
    /// </summary>
    public enum NetServerInfoLevel
    {
        None = 0,
    }
}
