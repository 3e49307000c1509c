using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASEO2_* flags of RASENTRY.dwfOptions2.
    /// </summary>
    [Flags]
    public enum RasEntryOptions2 : uint
    {
        SecureFileAndPrint = 0x1,
        SecureClientForMSNet = 0x2,
        Internet = 0x20,
        DisableNbtOverIP = 0x40,
    }
}
