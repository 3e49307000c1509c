using System;
using MVShared.MView.BaseClasses;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Parameter of the connection wizard: the start mode, what the caller hands in (in the page
    /// data objects), the choices the pages pass on to the page manager, and the result the
    /// caller acts on.
    /// </summary>
    public class WizConnectionParameter : ParameterBase
    {
        /// <summary>The mode the wizard was started in; it picks the page set.</summary>
        public WizConnectionStartMode _startMode;
        /// <summary>Which page's data the caller reads for its follow-up (starts as the start mode).</summary>
        public WizConnectionStartMode _resultMode;
        public WizConnectionResult Result;

        /// <summary>The TR-064 router found (router pages, AAK browser).</summary>
        public CMIOB_TR64Router Tr64RouterFound;
        /// <summary>A router WLAN profile imported on the WLAN list, for the manual WLAN page.</summary>
        public WlanObleNorProfile ImportedWlanRouterXMLProfile;

        public PageConnNewCMDType pageConnNewCMDType;
        public PageConnNewManualCMDType pageConnNewManualCMDType;
        public PageINetAvailableCMDType pageConnectedCMDType;
        public PageSELROLIAServicesCMDType pageSELROLIAServicesCMDType;
        public PageCnfRouterModeCMDType pageCnfRouterModeCMDType;
        public PageCnfTR64RouterConfigMode pageCnfTR64RouterConfigMode;

        public bool pageWelcomeINetAvailable;
        public bool pageWelcomeRouterInAAKModeAvailable;
        /// <summary>The WLAN list asked for a network entered by hand (or imported).</summary>
        public bool pageWLANHSListConnWLANManual;
        public bool pageCheckWLANConnectionRouterFound;
        /// <summary>IP address of a default gateway that is no known router.</summary>
        public string pageConnNewUnknownDefaultGW;
        /// <summary>Number of networks offering WPS, and the one to use when it is one.</summary>
        public uint pageConnNewWLANWPSCount;
        public WPSDeviceParameter pageConnNewWLANWPSDeviceParameter;

        /// <summary>WLAN profile set up, to dial and check (profile name, adapter).</summary>
        public string pageCheckWLANConnectionProfilename;
        public Guid pageCheckWLANConnectionSelectedWLANDevInterfaceGuid;
        public string pageCheckWLANConnectionSelectedWLANDevInterfaceDescription;

        /// <summary>The profile name to dial; the same value as <see cref="pageCheckWLANConnectionProfilename"/>.</summary>
        public string pageCheckWLANConnectionSsid
        {
            get { return pageCheckWLANConnectionProfilename; }
            set { pageCheckWLANConnectionProfilename = value; }
        }

        /// <summary>The same value as <see cref="pageCheckWLANConnectionSelectedWLANDevInterfaceGuid"/>.</summary>
        public Guid pageCheckWLANConnectionGuid
        {
            get { return pageCheckWLANConnectionSelectedWLANDevInterfaceGuid; }
            set { pageCheckWLANConnectionSelectedWLANDevInterfaceGuid = value; }
        }

        public VMDPageCnfRouterWLAN VMDPageCnfRouterWLAN { get; private set; }
        public VMDPageCnfWLANProfileManual VMDPageCnfWLANProfileManual { get; private set; }
        public VMDPageCnfWLANProfileHS VMDPageCnfWLANProfileHS { get; private set; }
        public VMDPageWLANHSList VMDPageWLANHSList { get; private set; }
        public VMDPageCnfTalvoZoHS VMDPageCnfTalvoZoHS { get; private set; }
        public VMDPageCnfWLANWPS VMDPageCnfWLANWPS { get; private set; }
        public VMDPageCnfWLANChannel VMDPageCnfWLANChannel { get; private set; }
        public VMDPageCnfSELROLIALoginServices VMDPageCnfSELROLIAServicesLogin { get; private set; }
        public VMDPageCnfDialUp VMDPageCnfDialUp { get; private set; }
        public VMDPageCnfDSL VMDPageCnfDSL { get; private set; }

        public WizConnectionParameter()
        {
            pageConnNewUnknownDefaultGW = string.Empty;
            pageCheckWLANConnectionProfilename = string.Empty;
            pageCheckWLANConnectionSelectedWLANDevInterfaceDescription = string.Empty;
            VMDPageCnfRouterWLAN = new VMDPageCnfRouterWLAN();
            VMDPageCnfWLANProfileManual = new VMDPageCnfWLANProfileManual();
            VMDPageCnfWLANProfileHS = new VMDPageCnfWLANProfileHS();
            VMDPageWLANHSList = new VMDPageWLANHSList();
            VMDPageCnfTalvoZoHS = new VMDPageCnfTalvoZoHS();
            VMDPageCnfWLANWPS = new VMDPageCnfWLANWPS();
            VMDPageCnfWLANChannel = new VMDPageCnfWLANChannel();
            VMDPageCnfSELROLIAServicesLogin = new VMDPageCnfSELROLIALoginServices();
            VMDPageCnfDialUp = new VMDPageCnfDialUp();
            VMDPageCnfDSL = new VMDPageCnfDSL();
        }
    }
}
