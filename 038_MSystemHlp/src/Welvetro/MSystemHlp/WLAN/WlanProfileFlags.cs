using System;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_PROFILE_* flags of a profile (all-user profile when None).
    /// </summary>
    [Flags]
    public enum WlanProfileFlags
    {
        None = 0,
    }
}
