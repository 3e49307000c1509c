namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Kind of an agent.
    /// </summary>
    public enum AgentType
    {
        Adapter = 0,
        AgentCompExtended = 1,
        HTTPAgent = 2,
        AT_IPMAC = 3,
        Router = 4,
        UPnPScanner = 5,
        WLan = 6,
        AgentRas = 7,
        SystemNetwork = 8,
        Arp = 9,
        HomePlug = 10,
        RouterI2 = 11,
        NetBios = 12,
        AgentINetAvailability = 13,
    }
}
