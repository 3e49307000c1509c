namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Kind of a connection object: local LAN, WLAN, WLAN hotspot, RAS dial-up (modem, mobile, VPN),
    /// router WAN link, the internet reachability check over HTTP, and the URL (mobile router) connection.
    /// The other spellings used by the readers are aliases.
    /// </summary>
    public enum ConnectionType
    {
        Unknown = 0,
        ctUnknown = Unknown,
        Local = 1,
        ctLan = Local,
        LAN = Local,
        Ethernet = Local,
        PPPoE = Local,
        WLAN = 2,
        WLan = WLAN,
        Wlan = WLAN,
        ctWlan = WLAN,
        ctWLan = WLAN,
        ConnWLAN = WLAN,
        AD_WLAN = WLAN,
        WlanDevice = WLAN,
        WLANHOTSPOT = 3,
        WLANHotSpot = WLANHOTSPOT,
        RAS = 4,
        GPRS = RAS,
        ctRas = RAS,
        RasPhoneBook = RAS,
        SmartPhone = RAS,
        VPN = RAS,
        Router = 5,
        ROUTER = Router,
        ctRouter = Router,
        TR064 = Router,
        Http = 6,
        ctINet = Http,
        IP = Http,
        WAN = Http,
        UrlConnection = 7,
    }
}
