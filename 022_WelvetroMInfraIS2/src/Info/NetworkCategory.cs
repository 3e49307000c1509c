namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Windows network location category of a connection (unknown, public, private, domain).
    /// </summary>
    public enum NetworkCategory
    {
        NETWORK_UNKNOWN = 0,
        Public = 1,
        Private = 2,
        DomainAuthenticated = 3,
    }
}
