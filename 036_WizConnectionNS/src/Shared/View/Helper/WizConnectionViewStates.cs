namespace WizConnectionNS.Shared.View.Helper
{
    /// <summary>
    /// The language resources' name for the page IDs: each view state has the value of its page
    /// in <see cref="PageIDWizConnection"/>.
    /// </summary>
    public class WizConnectionViewStates
    {
        public enum ViewStateEnum
        {
            PageWelcome1 = PageIDWizConnection.PageWelcome,
            PageINetAvailable = PageIDWizConnection.PageINetAvailable,
            PageWelcome2 = PageIDWizConnection.PageWelcome2,
            PageINetAvailability = PageIDWizConnection.PageINetAvailability,
            PageConnNew = PageIDWizConnection.PageConnNew,
            PageConnNewManual = PageIDWizConnection.PageConnNewManual,
            PageWLANHSList = PageIDWizConnection.PageWLANHSList,
            PageCnfWLANProfileHS = PageIDWizConnection.PageCnfWLANProfileHS,
            PageCnfWLANProfileManual = PageIDWizConnection.PageCnfWLANProfileManual,
            PageCheckWLANConnection = PageIDWizConnection.PageCheckWLANConnection,
            PageCnfTalvoZoHS = PageIDWizConnection.PageCnfTalvoZoHS,
            PageCnfDialUp = PageIDWizConnection.PageCnfDialUp,
            PageCnfDSL = PageIDWizConnection.PageCnfDSL,
            PageCnfRouterMode = PageIDWizConnection.PageCnfRouterMode,
            PageCnfRouterWLAN = PageIDWizConnection.PageCnfRouterWLAN,
            PageCnfRouterAAKBrowser = PageIDWizConnection.PageCnfRouterAAKBrowser,
            PageCnfEMail = PageIDWizConnection.PageCnfEMail,
            PageCnfSELROLIAServicesOverview = PageIDWizConnection.PageCnfSELROLIAServicesOverview,
            PageCnfSELROLIAServiceMedienCenterLogin = PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin,
            PageCnfSELROLIAServiceMeineDiensteLogin = PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin,
            PageCnfBandbreitenAnalyseLogin = PageIDWizConnection.PageCnfBandbreitenAnalyseLogin,
            PageCnfRouterWLANSwitch = PageIDWizConnection.PageIDCnfRouterWLANSwitch,
            PageCnfRouterPwd = PageIDWizConnection.PageIDCnfRouterPwd,
            PageCnfRouterHint = PageIDWizConnection.PageIDCnfRouterHint,
            PageCnfRouterResult = PageIDWizConnection.PageIDCnfRouterResult,
            PageCnfRouterWLAN2 = PageIDWizConnection.PageCnfRouterWLAN2,
            ViewStateCmdButton = PageIDWizConnection.NavigBottom,
            PageCnfWLANWPS = PageIDWizConnection.PageCnfWLANWPS,
            PageCnfWLANWPSResult = PageIDWizConnection.PageCnfWLANWPSResult,
            PageCnfWLANChannel = PageIDWizConnection.PageCnfWLANChannel,
        }
    }
}
