using System;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Server type bits of a NetBIOS host.
    /// </summary>
    [Flags]
    public enum NBServerType
    {
        None = 0,
    }
}
