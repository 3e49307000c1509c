using System;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// What an agent can be asked to do.
    /// </summary>
    [Flags]
    public enum CapabilitiesFlags
    {
        None = 0,
        NONE = None,
        Start = 1,
        Stop = 2,
        Abort = 4,
    }
}
