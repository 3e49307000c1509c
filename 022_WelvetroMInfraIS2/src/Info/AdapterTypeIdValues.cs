namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Win32_NetworkAdapter AdapterTypeId of an adapter.
    /// </summary>
    public enum AdapterTypeIdValues
    {
        Ethernet8023 = 0,
    }
}
