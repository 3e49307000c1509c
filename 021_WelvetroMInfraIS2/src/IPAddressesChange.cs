using System;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Which IP addresses of an adapter changed.
    /// </summary>
    [Flags]
    public enum IPAddressesChange
    {
        None = 0,
    }
}
