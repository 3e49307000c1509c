namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_INTERFACE_STATE (wlanapi.h numbers).
    /// </summary>
    public enum WlanInterfaceState
    {
        Connected = 1,
        Associating = 5,
        Discovering = 6,
        Authenticating = 7,
    }
}
