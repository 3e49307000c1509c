namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// State of a WLAN connection object. The other spellings used by the readers are aliases.
    /// </summary>
    public enum WlanConnectionState
    {
        NotReady = 0,
        wlan_not_ready = NotReady,
        Connected = 1,
        CONNECTED = Connected,
        connected = Connected,
        WLANCONNECTED = Connected,
        WlanConnected = Connected,
        wlan_connected = Connected,
        IsConnectedToWlan = Connected,
        SSID = Connected,
        IP = Connected,
        wlan_connection_mode_profile = Connected,
        wlan_connection_mode_auto = Connected,
        Connecting = 2,
        wlan_connecting = Connecting,
        Disconnected = 3,
        DISCONNECTED = Disconnected,
        DID_NOT_CONCENT = 4,
        wlan_ihvnotstarted = 5,
    }
}
