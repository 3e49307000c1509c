namespace MCommon.Dialer
{
    /// <summary>
    /// Result of a WLAN or hotspot (WISPr portal) step; NONE is success.
    /// </summary>
    public enum WLANERRES
    {
        NONE = 0,
        FAIL,
        USERBREAK,
        TIMEOUT,
        NOMEM,
        NOIPADDR,
        NOTCONNECTED,
        STILLCONNECTED,
        UNEXP_NET_ERR,
        NAVIGATE_NOTOK,
        PARSING,
        IEOFFLINESTATE,
        EXPECTEDREDIRECTIONMISSES,
        PROVSESSHANDLERIDNOTSUPP,
        PROVIDERHTTPSCERTEXPINVAL,
        LOGINDATAMISSING,
        WLANAPIERROR,
        WLANAPI_CONNECTIONATTEMPTFAIL,
        WPAX_INCOMPATIBLE_SETTINGS,
        WPAX_AUTHTIMEOUT,
        TALVOZO_WRONGCREDENTIALS,
        TALVOZO_ACCESSNOTGRANTED,
        TALVOZO_NOMOREACCOUNT,
        TALVOZO_SYSERROR,
        TALVOZO_OTHER,
    }
}
