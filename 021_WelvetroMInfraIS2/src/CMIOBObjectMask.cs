using System;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Which object kinds a client wants to be signalled.
    /// </summary>
    [Flags]
    public enum CMIOBObjectMask
    {
        None = 0,
        IPMac = 1,
        ComputerExtended = 2,
        MedienCenter = 4,
        RASEntry = 8,
        TR64Router = 16,
        UPnPDevice = 32,
        WLANProfile = 64,
        Connection = 128,
        Adapter = 256,
        WLanBssid = 512,
        All = 1023,
    }
}
