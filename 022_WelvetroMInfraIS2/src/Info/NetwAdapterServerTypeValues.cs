namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Which servers of an adapter are meant: the ones its IP configuration hands it (gateways, DNS, DHCP).
    /// </summary>
    public enum NetwAdapterServerTypeValues
    {
        mbntsvrtDynServer = 0,
    }
}
