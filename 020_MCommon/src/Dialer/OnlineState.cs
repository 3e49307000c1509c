namespace MCommon.Dialer
{
    /// <summary>
    /// Online state a dialer reports. ONLINE and OFFLINE are the final states of a dial or hangup;
    /// the other spellings of them are aliases.
    /// </summary>
    public enum OnlineState
    {
        OFFLINE = 0,
        eUnknown = OFFLINE,
        mbOnlineStateDisconnected = OFFLINE,
        ONLINE = 1,
        eStarted = ONLINE,
        mbOnlineStateConnected = ONLINE,
        CONNECTING = 2,
        DISCONNECTING = 3,
    }
}
