using System;

namespace Welvetro.MSystemHlp.SystemNetwork
{
    /// <summary>
    /// What changed on an adapter between two reports of the system-network agent.
    /// </summary>
    [Flags]
    public enum AdapterInfoChanges
    {
        None = 0,
    }
}
