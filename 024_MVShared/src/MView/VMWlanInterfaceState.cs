/*
 * WLAN interface states with explicit, non-contiguous values (0, 1, 4, 7) plus two aliases. A cast
 * from any other integer still succeeds but matches no named member.
 */
namespace MVShared.MView
{
    public enum VMWlanInterfaceState
    {
        NotReady = 0,
        Connected = 1,
        Disconnected = 4,
        Authenticating = 7,

        InterfaceConnected = Connected,
        wlan_interface_state_disconnected = Disconnected,

    }
 
}
