using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASFP_* value of RASENTRY.dwFramingProtocol. The tree only stores and compares the value, so no member is named.
    /// </summary>
    [Flags]
    public enum RasEntryFramingOptions : uint
    {
    }
}
