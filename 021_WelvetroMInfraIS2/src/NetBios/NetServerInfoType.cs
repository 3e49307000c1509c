using System;

namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// Server type bits (SV_TYPE_*) of a NetServerGetInfo result.
    /// </summary>
    [Flags]
    public enum NetServerInfoType
    {
        None = 0,
    }
}
