namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// WAN connection status a TR-064 router reports (Unconfigured, Connecting, Authenticating, Connected,
    /// PendingDisconnect, Disconnecting, Disconnected). The other spellings used by the readers are aliases.
    /// </summary>
    public enum RTR_CONNECTION_STATUS
    {
        UnknownState = 0,
        UNKNOWN = UnknownState,
        NoInterNetConfig = 1,
        Connecting = 2,
        ExecutePHShake = 3,
        Connected = 4,
        RTR_CONNECTION_STATUS_CONNECTED = Connected,
        TR64_CONNECTED = Connected,
        PendingDisconnect = 5,
        Disconnecting = 6,
        Disconnected = 7,
        RTR_CONNECTION_STATUS_DISCONNECTED = Disconnected,
        NO_TR64_CONNECTED = Disconnected,
    }
}
