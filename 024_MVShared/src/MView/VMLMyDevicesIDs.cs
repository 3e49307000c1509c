namespace MVShared.MView
{
    /// <summary>
    /// Kind of new connection offered to the user; undefined is the default value.
    /// </summary>
    public enum VMConnectionNewType
    {
        undefined,
        WLAN,
        TalvoZoHS,
        ISDNModem,
        LANDSLPPPoE,
        LANDSLRouter,
        AAKReadyRouter,
        UnkownDefaultGW,
        WLANWithWPS
    }

    /// <summary>
    /// State of a connection; L2MediaWLanDown marks the wireless link layer as down.
    /// </summary>
    public enum VMConnectionState
    {
        None,
        WaitingForIP,
        Connected,
        Disconnected,
        L2MediaWLanDown
    }

    /// <summary>
    /// How a connection is represented: LAN, wireless profile, wireless BSSID, dial-up (RAS), or a
    /// hotspot entry.
    /// </summary>
    public enum VMConnectionType
    {
        None,
        LAN,
        HotSpotFake,
        WLANProfile,
        RAS,
        WLANBssid
    }
    
    public enum VMCustomDialOptions
    {
        NoCustomDial,
        CustomDialLORRAVEX,
        CustomDialUnknown,
        CustomDialTOSw,
        CustomDialTOSwAD,
    }

    /// <summary>
    /// Where a powerline device sits relative to this computer.
    /// </summary>
    public enum VMDNetworkDevicePlcStatus
    {
        UnreachableDevice,
        LocalDevice,
        RemoteDevice,
    }

    public enum MVNetworkDeviceHTTPDeviceType
    {
        none,
        Speedport_W_100_Bridge,
        Speedport_W_100_Bridge_RouterAdapter,
        Speedport_W_100_Bridge_MediaReceiverAdapter,
        Speedport_Router,
        FRITZ_Box
    }
}
