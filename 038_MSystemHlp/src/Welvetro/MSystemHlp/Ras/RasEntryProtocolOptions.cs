using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASNP_* flags of RASENTRY.dwfNetProtocols. The tree only stores and compares the value, so no member is named.
    /// </summary>
    [Flags]
    public enum RasEntryProtocolOptions : uint
    {
    }
}
