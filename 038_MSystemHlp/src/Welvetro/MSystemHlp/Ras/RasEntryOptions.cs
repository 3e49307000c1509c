using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASEO_* flags of RASENTRY.dwfOptions. The tree only stores and compares the value, so no member is named.
    /// </summary>
    [Flags]
    public enum RasEntryOptions : uint
    {
    }
}
