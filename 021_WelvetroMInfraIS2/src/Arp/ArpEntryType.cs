namespace Welvetro.MInfraIS2.Arp
{
    /// <summary>
    /// Type of an ARP table row (MIB_IPNET_TYPE), cast from the native value.
    /// </summary>
    public enum ArpEntryType
    {
        Other = 1,
        Invalid = 2,
        Dynamic = 3,
        Static = 4,
    }
}
