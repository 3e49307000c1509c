namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Interface version a client registers with.
    /// </summary>
    public enum IFVersion
    {
        IF_100 = 100,
        v100 = IF_100,
        IF_101 = 101,
    }
}
