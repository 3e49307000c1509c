using MVShared.View.Helper;

namespace WizConnectionNS.Shared.View.Helper
{
    /// <summary>
    /// IDs of the connection wizard's pages and frames (the page manager's, the view model
    /// factory's and the view factories' key; the pages look up their language resources by the
    /// number; pages that are no longer in the wizard kept theirs, hence the gaps). The navigation IDs take their shared values; the router page spellings without
    /// the PageID prefix are aliases.
    /// </summary>
    public enum PageIDWizConnection
    {
        NavTopBack = PageIDWellknown.NavTopBack,
        nothing = PageIDWellknown.nothing,
        PageWelcome = 1,
        PageINetAvailable = 2,
        PageWelcome2 = 3,
        PageINetAvailability = 4,
        PageConnNew = 5,
        PageConnNewManual = 6,
        PageWLANHSList = 7,
        PageCnfWLANProfileHS = 8,
        PageCnfWLANProfileManual = 9,
        PageCheckWLANConnection = 10,
        PageCnfTalvoZoHS = 11,
        PageCnfDialUp = 12,
        PageCnfDSL = 13,
        PageCnfRouterMode = 14,
        PageCnfRouterWLAN = 15,
        PageCnfRouterAAKBrowser = 16,
        PageCnfEMail = 17,
        PageCnfSELROLIAServicesOverview = 20,
        PageCnfSELROLIAServiceMedienCenterLogin = 21,
        PageCnfSELROLIAServiceMeineDiensteLogin = 22,
        NavigTop = 31,
        NavigBottom = 33,
        PageIDCnfRouterWLANSwitch = 23,
        PageIDCnfRouterPwd = 24,
        PageIDCnfRouterHint = 25,
        PageIDCnfRouterResult = 26,
        PageCnfRouterWLAN2 = 27,
        PageCnfWLANWPS = 28,
        PageCnfWLANWPSResult = 29,
        PageCnfWLANChannel = 30,
        WinMain = 34,
        PageCnfBandbreitenAnalyseLogin = 32,

        /// <summary>The router WLAN settings page of the router WLAN start mode.</summary>
        CnfRouterWLAN = PageCnfRouterWLAN2,
        CnfRouterWLANResult = PageIDCnfRouterResult,
        CnfRouterWLANSwitchON = PageIDCnfRouterHint,
    }
}
