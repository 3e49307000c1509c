using System;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Kind of a network adapter.
    /// </summary>
    [Flags]
    public enum AdapterOptions
    {
        None = 0,
        LAN = 1,
        WLAN = 2,
        WlanAdapter = WLAN,
        VPN = 4,
    }
}
