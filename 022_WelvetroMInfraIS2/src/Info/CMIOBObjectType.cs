namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Kind of a CMIOB object.
    /// </summary>
    public enum CMIOBObjectType
    {
        IPMac = 0,
        ComputerExtended = 1,
        MedienCenter = 2,
        RASEntry = 3,
        TR64Router = 4,
        UPnPDevice = 5,
        WLANProfile = 6,
        Connection = 7,
        Adapter = 8,
        WLanBssid = 9,
    }
}
