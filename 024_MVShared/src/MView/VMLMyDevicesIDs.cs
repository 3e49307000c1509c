/*
 * Enums that describe connections and network devices: the kind of a new connection, its state and
 * type, custom dial options, a powerline status and an HTTP device type. Each enum numbers its
 * primary members implicitly from 0. Aliases are appended that reuse those values, so several
 * names compare equal.
 */
namespace MVShared.MView
{
    /// <summary>
    /// undefined = 0 is the default. Each alias gives a second name to one of the nine primary
    /// values, so an equality test accepts either name.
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
        WLANWithWPS,

        tr64Unconfigurated = AAKReadyRouter,
        tr64FreshNoVPNFromWizard = LANDSLRouter,
        pppoeLan = LANDSLPPPoE,
        unknownDefaultGW = UnkownDefaultGW,
        wlanWPS = WLANWithWPS,
        wlanHotSpotTalvoZo = TalvoZoHS,
        modemISDNAnalog = ISDNModem,
    }

    /// <summary>
    /// Connecting and SwitchingState are both WaitingForIP (1). Once one of them is assigned, code
    /// cannot tell which name was used.
    /// </summary>
    public enum VMConnectionState
    {
        None,
        WaitingForIP,
        Connected,
        Disconnected,
        L2MediaWLanDown,
        Disconnecting,
        ErrorConnecting,

        Connecting = WaitingForIP,
        SwitchingState = WaitingForIP,
    }

    /// <summary>
    /// Aliases fold many names onto seven values. For example, WAN, Ras and PhoneBook all equal RAS
    /// (4), and a switch may label only one of them.
    /// </summary>
    public enum VMConnectionType
    {
        None,
        LAN,
        HotSpotFake,
        WLANProfile,
        RAS,
        WLANBssid,
        Favorite,

        Lan = LAN, Connection_Ethernet = LAN, Connection_IOS = LAN,
        Ras = RAS, RasPhone = RAS, RasToss = RAS, WAN = RAS, PhoneBook = RAS, VmTypePppoE = RAS,
        WLan = WLANProfile, Wlan = WLANProfile, WLAN = WLANProfile, Connection_WLAN = WLANProfile,
        WLanNonTalvoZo = WLANProfile, WifiHomeLan = WLANProfile, Windows7WLAN = WLANProfile,
        WLanHS = WLANBssid, VmType11HotSpot = WLANBssid,
        TMHS = HotSpotFake, VmType11 = HotSpotFake, WLanTalvoZo = HotSpotFake, WLANHS = HotSpotFake, WLAN_Hotspot = HotSpotFake,
    }
    
    /// <summary>
    /// The two aliases mean values 1 and 2. NoCustomDial = 0 remains the default.
    /// </summary>
    public enum VMCustomDialOptions
    {
        NoCustomDial,
        CustomDialLORRAVEX,
        CustomDialUnknown,
        CustomDialTOSw,
        CustomDialTOSwAD,

        InternalDialOnly = CustomDialLORRAVEX,
        CustomDialOnly = CustomDialUnknown,
    }


    /// <summary>
    /// Unpaired equals UnreachableDevice, which is 0, so an unset field of this type reads as
    /// unreachable.
    /// </summary>
    public enum VMDNetworkDevicePlcStatus
    {
        UnreachableDevice,
        LocalDevice,
        RemoteDevice,
        Unknown,
        Error,

        Unpaired = UnreachableDevice,
    }

    /// <summary>
    /// Unknown is an alias of none (0), so the default value matches both names.
    /// </summary>
    public enum MVNetworkDeviceHTTPDeviceType
    {
        none,
        Speedport_W_100_Bridge,
        Speedport_W_100_Bridge_RouterAdapter,
        Speedport_W_100_Bridge_MediaReceiverAdapter,
        Speedport_Router,
        FRITZ_Box,
        SpeedportLTE,

        Unknown = none,
        Speedport = Speedport_Router,
        TelekomRouter = Speedport_Router,
    }

}
