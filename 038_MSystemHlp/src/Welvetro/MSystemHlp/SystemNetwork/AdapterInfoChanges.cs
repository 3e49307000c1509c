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
        Added = 1,
        Removed = 2,
        State = 4,
        IPAddress = 8,
        Gateway = 16,
        DNSServer = 32,
        Name = 64,
    }
}
