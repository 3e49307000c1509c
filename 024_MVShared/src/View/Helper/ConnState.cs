/*
 * Connection state, with Connected = 0 as the default, and connection type. In ConnType, Nothing
 * is last (3), so the default 0 of that type is LAN, not Nothing.
 */
namespace MVShared.View.Helper
{
    public enum ConnState
    {
        Connected,
        Disconnected,
        LimitedConnectivity
    }

    public enum ConnType
    {
        LAN,
        WLAN,
        RAS,
        Nothing
    }
}
