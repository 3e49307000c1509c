using System;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_*_ACCESS rights the current user has on a profile.
    /// </summary>
    [Flags]
    public enum WlanAccessFlags
    {
        ReadAccess = 0x00020001,
    }
}
