namespace MCommon.Dialer
{
    /// <summary>
    /// Steps of a WLAN or hotspot connection, in the order a connection passes them.
    /// </summary>
    public enum WLANCONNSTATE
    {
        undef = 0,
        STARTSERVICE,
        SERVICESTARTED,
        CONNECTDEVICE,
        DEVICECONNECTED,
        ALLDEVICESCONNECTED,
        AUTHENTICATE,
        AUTHENTICATED,
        CONNECTED,
        DISCONNECTING,
        DISCONNECTED,
    }
}
