using System;

namespace Welvetro.MInfraIS2.Abstract
{
    /// <summary>
    /// RASEO_* options of a RAS phonebook entry.
    /// </summary>
    [Flags]
    public enum RasEntryOptions
    {
        None = 0,
    }
}
