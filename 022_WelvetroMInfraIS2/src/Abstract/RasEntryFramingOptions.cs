using System;

namespace Welvetro.MInfraIS2.Abstract
{
    /// <summary>
    /// RASFP_* framing protocol of a RAS phonebook entry.
    /// </summary>
    [Flags]
    public enum RasEntryFramingOptions
    {
        None = 0,
    }
}
