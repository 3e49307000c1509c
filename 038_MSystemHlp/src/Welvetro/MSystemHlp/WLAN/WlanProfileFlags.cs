using System;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_PROFILE_* flags of a profile.
    /// </summary>
    [Flags]
    public enum WlanProfileFlags
    {
        None = 0,
    }
}
