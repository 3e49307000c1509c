using System;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Access the user has to a WLAN profile (WLAN_READ_ACCESS ...).
    /// </summary>
    [Flags]
    public enum WlanAccessFlags
    {
        None = 0,
        ReadAccess = 131073,
    }
}
