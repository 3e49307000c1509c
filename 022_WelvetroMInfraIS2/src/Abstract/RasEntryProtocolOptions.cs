using System;

namespace Welvetro.MInfraIS2.Abstract
{
    /// <summary>
    /// RASNP_* network protocols of a RAS phonebook entry.
    /// </summary>
    [Flags]
    public enum RasEntryProtocolOptions
    {
        None = 0,
    }
}
