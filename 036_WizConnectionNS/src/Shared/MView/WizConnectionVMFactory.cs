using System;
using System.Windows;
using System.Globalization;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;



using WizConnectionNS.Shared.View.Helper;
using WizConnectionNS.Pages.PageWelcome;
using WizConnectionNS.Pages.PageINetAvailable;
using WizConnectionNS.Pages.PageWelcome2;
using WizConnectionNS.Pages.PageINetAvailability;
using WizConnectionNS.Pages.PageConnNew;
using WizConnectionNS.Pages.PageConnNewManual;
using WizConnectionNS.Pages.PageWLANHSList;
using WizConnectionNS.Pages.PageCnfWLANProfileHS;
using WizConnectionNS.Pages.PageCnfWLANProfileManual;
using WizConnectionNS.Pages.PageCheckWLANConnection;
using WizConnectionNS.Pages.PageCnfTalvoZoHS;
using WizConnectionNS.Pages.PageCnfDialUp;
using WizConnectionNS.Pages.PageCnfDSL;
using WizConnectionNS.Pages.PageCnfRouterMode;
using WizConnectionNS.Pages.PageCnfRouterWLAN;
using WizConnectionNS.Pages.PageCnfRouterAAKBrowser;
using WizConnectionNS.Pages.PageCnfEMail;
using WizConnectionNS.Pages.PageCnfSELROLIAServicesOverview;
using WizConnectionNS.Pages.PageCnfSELROLIAServiceMedienCenterLogin;
using WizConnectionNS.Pages.PageCnfSELROLIAServiceMeineDiensteLogin;
using WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin;
using WizConnectionNS.Pages.PageCnfRouterWLANSwitch;
using WizConnectionNS.Pages.PageCnfRouterPwd;
using WizConnectionNS.Pages.PageCnfRouterResult;
using WizConnectionNS.Pages.PageCnfRouterHint;
using WizConnectionNS.Pages.PageCnfRouterWLAN2;
using WizConnectionNS.Pages.PageCnfWLANWPS;
using WizConnectionNS.Pages.PageCnfWLANWPSResult;
using WizConnectionNS.Pages.PageCnfWLANChannel;


//******************  ViewModelFactory mit allen benötigten Resourcen *********************
// hier kommen alle benötigte VMInstanzen rein und sie muss bei der ViewDialog Erzeugung
// übergeben werden.
//*********************************************************************************** 
namespace WizConnectionNS.Shared.MView {
  #region WizConnectionVMFactory

    /// <summary>
    /// ViewModelFactory der WizConnection
    /// </summary>
    public class WizConnectionVMFactory : IVMFactory {
        /// <summary>
        /// This stays null until ReadResourceDLL runs at run time. At design time it stays null for
        /// good.
        /// </summary>
        CultureInfo _currentLanguage = null;

        /// <summary>
        /// die aktuelle Sprache, beim Setzne wird die RessourceDict neu eingelesen
        /// <seealso cref="WizConnection"/>
        /// </summary>
        public CultureInfo CurrentLanguage {
            get {
                return _currentLanguage;
            }
            set {
                // The setter dereferences value, so it must not be null. The first assignment
                // always reloads, because _currentLanguage starts as null and no culture equals
                // null. Later assignments reload only when the culture actually changes, so
                // setting the same culture twice costs nothing.
                if (!value.Equals(_currentLanguage)) {
                    _currentLanguage = value;
                    // LanguageResourceManager must already exist here. ReadResourceDLL creates it
                    // before the first assignment of CurrentLanguage, so setting the language on a
                    // factory that never ran ReadResourceDLL ends in a NullReferenceException.
                    LanguageResourceManager.ReadLanguageDicts(_currentLanguage, 
                        "WizConnectionLoc");
                }
            }
        }

        /// <summary>
        /// LanguageResourceManager der WizConnection
        /// <seealso cref="WizConnectionResourceContainer"/>
        /// </summary>
        public LanguageResourceManager<WizConnectionResourceContainer> LanguageResourceManager { get; private set; }

        /// <summary>
        /// Parameter welcher im Konstruktor übergeben wird
        /// </summary>
        protected WizConnectionParameter Parameter { get; set; }

        /// <summary>
        /// das aktuelle Dialogfenster
        /// </summary>
        public Window CurrentWnd { get; set; }


        // generic Interface Functions
        /// <summary>
        /// liefert das aktuell angezeigte Dialogfenster zurück
        /// <seealso cref="CurrentWnd"/>
        /// </summary>
        /// <returns>aktuelles Windows</returns>
        public Window GetCurrentWindow() {
            // Returns the same reference as GetWindow. Both read CurrentWnd, which stays null
            // until a caller assigns it and becomes null again after Cleanup.
            return CurrentWnd;
        }


        /// <summary>
        /// liefert den Parameter welcher im Konstruktor übergeben wurde
        /// </summary>
        /// <returns>Parameter</returns>
        public ParameterBase GetParameter() {
            // Returns null until SetParameter has been called, because the factory's constructor
            // does not set the parameter.
            return Parameter;
        }

        /// <summary>
        /// setzt den Factory Parameter
        /// </summary>
        /// <param name="value">neuer Parameter</param>
        public void SetParameter(WizConnectionParameter value) {
            // This sets only the stored reference. VMs that were created earlier are not told
            // about the new parameter by this factory.
            Parameter = value;
        }


        // ViewModel Instances
        /// <summary>
        /// VM-Instanz PageWelcome
        /// </summary>
        protected VMPageWelcome PageWelcomeVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageINetAvailable
        /// </summary>
        protected VMPageINetAvailable PageINetAvailableVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageWelcome2
        /// </summary>
        protected VMPageWelcome2 PageWelcome2VMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageINetAvailability
        /// </summary>
        protected VMPageINetAvailability PageINetAvailabilityVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageConnNew
        /// </summary>
        protected VMPageConnNew PageConnNewVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageConnNewManual
        /// </summary>
        protected VMPageConnNewManual PageConnNewManualVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageWLANHSList
        /// </summary>
        protected VMPageWLANHSList PageWLANHSListVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfWLANProfileHS
        /// </summary>
        protected VMPageCnfWLANProfileHS PageCnfWLANProfileHSVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfWLANProfileManual
        /// </summary>
        protected VMPageCnfWLANProfileManual PageCnfWLANProfileManualVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCheckWLANConnection
        /// </summary>
        protected VMPageCheckWLANConnection PageCheckWLANConnectionVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfTalvoZoHS
        /// </summary>
        protected VMPageCnfTalvoZoHS PageCnfTalvoZoHSVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfDialUp
        /// </summary>
        protected VMPageCnfDialUp PageCnfDialUpVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfDSL
        /// </summary>
        protected VMPageCnfDSL PageCnfDSLVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterMode
        /// </summary>
        protected VMPageCnfRouterMode PageCnfRouterModeVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterWLAN
        /// </summary>
        protected VMPageCnfRouterWLAN PageCnfRouterWLANVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterAAKBrowser
        /// </summary>
        protected VMPageCnfRouterAAKBrowser PageCnfRouterAAKBrowserVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfEMail
        /// </summary>
        protected VMPageCnfEMail PageCnfEMailVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfSELROLIAServicesOverview
        /// </summary>
        protected VMPageCnfSELROLIAServicesOverview PageCnfSELROLIAServicesOverviewVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfSELROLIAServiceMedienCenterLogin
        /// </summary>
        protected VMPageCnfSELROLIAServiceMedienCenterLogin PageCnfSELROLIAServiceMedienCenterLoginVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfSELROLIAServiceMeineDiensteLogin
        /// </summary>
        protected VMPageCnfSELROLIAServiceMeineDiensteLogin PageCnfSELROLIAServiceMeineDiensteLoginVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfBandbreitenAnalyseLogin
        /// </summary>
        protected VMPageCnfBandbreitenAnalyseLogin PageCnfBandbreitenAnalyseLoginVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterWLANSwitch
        /// </summary>
        protected VMPageCnfRouterWLANSwitch PageCnfRouterWLANSwitchVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterPwd
        /// </summary>
        protected VMPageCnfRouterPwd PageCnfRouterPwdVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterResult
        /// </summary>
        protected VMPageCnfRouterResult PageCnfRouterResultVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterHint
        /// </summary>
        protected VMPageCnfRouterHint PageCnfRouterHintVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfRouterWLAN2
        /// </summary>
        protected VMPageCnfRouterWLAN2 PageCnfRouterWLAN2VMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfWLANWPS
        /// </summary>
        protected VMPageCnfWLANWPS PageCnfWLANWPSVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfWLANWPSResult
        /// </summary>
        protected VMPageCnfWLANWPSResult PageCnfWLANWPSResultVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz PageCnfWLANChannel
        /// </summary>
        protected VMPageCnfWLANChannel PageCnfWLANChannelVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz NavigBottomVMInstance
        /// </summary>
        protected VMNavigBottom NavigBottomVMInstance { get; set; }
        /// <summary>
        /// VM-Instanz NavigTopVMInstance
        /// </summary>
        protected VMNavigTop NavigTopVMInstance { get; set; }

        internal WizConnectionVMFactory() {
            // All VMs are created up front only at design time, so the designer's markup extension
            // finds instances through GetVMInstance. At run time every slot stays null until
            // GetOrCreateVMInstance fills it on first request. PageCnfWLANWPS,
            // PageCnfWLANWPSResult and PageCnfWLANChannel are not created in this block.
            if (HelperDesignTime.IsInDesignTime) {
                // alle benötigten VM-Instancen hier anlegen
                PageWelcomeVMInstance = new VMPageWelcome();
                PageINetAvailableVMInstance = new VMPageINetAvailable();
                PageWelcome2VMInstance = new VMPageWelcome2();
                PageINetAvailabilityVMInstance = new VMPageINetAvailability();
                PageConnNewVMInstance = new VMPageConnNew();
                PageConnNewManualVMInstance = new VMPageConnNewManual();
                PageWLANHSListVMInstance = new VMPageWLANHSList();
                PageCnfWLANProfileHSVMInstance = new VMPageCnfWLANProfileHS();
                PageCnfWLANProfileManualVMInstance = new VMPageCnfWLANProfileManual();
                PageCheckWLANConnectionVMInstance = new VMPageCheckWLANConnection();
                PageCnfTalvoZoHSVMInstance = new VMPageCnfTalvoZoHS();
                PageCnfDialUpVMInstance = new VMPageCnfDialUp();
                PageCnfDSLVMInstance = new VMPageCnfDSL();
                PageCnfRouterModeVMInstance = new VMPageCnfRouterMode();
                PageCnfRouterWLANVMInstance = new VMPageCnfRouterWLAN();
                PageCnfRouterAAKBrowserVMInstance = new VMPageCnfRouterAAKBrowser();
                PageCnfEMailVMInstance = new VMPageCnfEMail();
                PageCnfSELROLIAServicesOverviewVMInstance = new VMPageCnfSELROLIAServicesOverview();
                PageCnfSELROLIAServiceMedienCenterLoginVMInstance = new VMPageCnfSELROLIAServiceMedienCenterLogin();
                PageCnfSELROLIAServiceMeineDiensteLoginVMInstance = new VMPageCnfSELROLIAServiceMeineDiensteLogin();
                PageCnfBandbreitenAnalyseLoginVMInstance = new VMPageCnfBandbreitenAnalyseLogin();
                PageCnfRouterWLANSwitchVMInstance = new VMPageCnfRouterWLANSwitch();
                PageCnfRouterPwdVMInstance = new VMPageCnfRouterPwd();
                PageCnfRouterResultVMInstance = new VMPageCnfRouterResult();
                PageCnfRouterHintVMInstance = new VMPageCnfRouterHint();
                PageCnfRouterWLAN2VMInstance = new VMPageCnfRouterWLAN2();
                NavigBottomVMInstance = new VMNavigBottom();
                NavigTopVMInstance = new VMNavigTop();
            }
        }

        /// <summary>
        /// liefert das aktuell angezeigte Dialogfenster
        /// <seealso cref="CurrentWnd"/>
        /// </summary>
        /// <returns>aktuelles Windows</returns>
        public Window GetWindow() {
            // This is identical to GetCurrentWindow, and both return the CurrentWnd reference.
            return CurrentWnd;
        }

        /// <summary>
        /// holt eine gespeicherte VM-Instanz wenn noetig wird sie auch neu instantiiert
        /// </summary>
        /// <param name="pageID">MView.PageID der VM-View</param>/// <returns></returns>
        public object GetOrCreateVMInstance(int pageID) {
            // The int is cast to the enum without a range check. Any number that matches no case
            // below simply yields null and does not throw.
            return GetOrCreateVMInstance((PageIDWizConnection)pageID);
        }

        /// <summary>
        /// Each page gets at most one VM per factory, and that VM is reused on every later request.
        /// Because of this, the values a user entered on a page are still there after navigating
        /// away and back. The result is null for PageIDWizConnection.nothing or for any ID that has
        /// no case here.
        /// </summary>
        public object GetOrCreateVMInstance(PageIDWizConnection pageID) {
            object instance = null;

            // Every case follows the same pattern of creating the VM on first use, storing it in
            // its property and returning it. A new page needs its own case both here and in
            // GetVMInstance. If either case is left out, that page quietly resolves to null.
            switch (pageID) {
                case PageIDWizConnection.PageWelcome:
                  // erst guggen ob noch was da ist
                  if (PageWelcomeVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageWelcomeVMInstance = new VMPageWelcome();
                  }
                  // From here on, each case returns the cached instance, whether it was just
                  // created or already stored from an earlier request.
                  instance = PageWelcomeVMInstance;
                  break;
                case PageIDWizConnection.PageINetAvailable:
                  // erst guggen ob noch was da ist
                  if (PageINetAvailableVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageINetAvailableVMInstance = new VMPageINetAvailable();
                  }
                  instance = PageINetAvailableVMInstance;
                  break;
                case PageIDWizConnection.PageWelcome2:
                  // erst guggen ob noch was da ist
                  if (PageWelcome2VMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageWelcome2VMInstance = new VMPageWelcome2();
                  }
                  instance = PageWelcome2VMInstance;
                  break;
                case PageIDWizConnection.PageINetAvailability:
                  // erst guggen ob noch was da ist
                  if (PageINetAvailabilityVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageINetAvailabilityVMInstance = new VMPageINetAvailability();
                  }
                  instance = PageINetAvailabilityVMInstance;
                  break;
                case PageIDWizConnection.PageConnNew:
                  // erst guggen ob noch was da ist
                  if (PageConnNewVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageConnNewVMInstance = new VMPageConnNew();
                  }
                  instance = PageConnNewVMInstance;
                  break;
                case PageIDWizConnection.PageConnNewManual:
                  // erst guggen ob noch was da ist
                  if (PageConnNewManualVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageConnNewManualVMInstance = new VMPageConnNewManual();
                  }
                  instance = PageConnNewManualVMInstance;
                  break;
                case PageIDWizConnection.PageWLANHSList:
                  // erst guggen ob noch was da ist
                  if (PageWLANHSListVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageWLANHSListVMInstance = new VMPageWLANHSList();
                  }
                  instance = PageWLANHSListVMInstance;
                  break;
                case PageIDWizConnection.PageCnfWLANProfileHS:
                  // erst guggen ob noch was da ist
                  if (PageCnfWLANProfileHSVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfWLANProfileHSVMInstance = new VMPageCnfWLANProfileHS();
                  }
                  instance = PageCnfWLANProfileHSVMInstance;
                  break;
                case PageIDWizConnection.PageCnfWLANProfileManual:
                  // erst guggen ob noch was da ist
                  if (PageCnfWLANProfileManualVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfWLANProfileManualVMInstance = new VMPageCnfWLANProfileManual();
                  }
                  instance = PageCnfWLANProfileManualVMInstance;
                  break;
                case PageIDWizConnection.PageCheckWLANConnection:
                  // erst guggen ob noch was da ist
                  if (PageCheckWLANConnectionVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCheckWLANConnectionVMInstance = new VMPageCheckWLANConnection();
                  }
                  instance = PageCheckWLANConnectionVMInstance;
                  break;
                case PageIDWizConnection.PageCnfTalvoZoHS:
                  // erst guggen ob noch was da ist
                  if (PageCnfTalvoZoHSVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfTalvoZoHSVMInstance = new VMPageCnfTalvoZoHS();
                  }
                  instance = PageCnfTalvoZoHSVMInstance;
                  break;
                case PageIDWizConnection.PageCnfDialUp:
                  // erst guggen ob noch was da ist
                  if (PageCnfDialUpVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfDialUpVMInstance = new VMPageCnfDialUp();
                  }
                  instance = PageCnfDialUpVMInstance;
                  break;
                case PageIDWizConnection.PageCnfDSL:
                  // erst guggen ob noch was da ist
                  if (PageCnfDSLVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfDSLVMInstance = new VMPageCnfDSL();
                  }
                  instance = PageCnfDSLVMInstance;
                  break;
                case PageIDWizConnection.PageCnfRouterMode:
                  // erst guggen ob noch was da ist
                  if (PageCnfRouterModeVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfRouterModeVMInstance = new VMPageCnfRouterMode();
                  }
                  instance = PageCnfRouterModeVMInstance;
                  break;
                case PageIDWizConnection.PageCnfRouterWLAN:
                  // erst guggen ob noch was da ist
                  if (PageCnfRouterWLANVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfRouterWLANVMInstance = new VMPageCnfRouterWLAN();
                  }
                  instance = PageCnfRouterWLANVMInstance;
                  break;
                case PageIDWizConnection.PageCnfRouterAAKBrowser:
                  // erst guggen ob noch was da ist
                  if (PageCnfRouterAAKBrowserVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfRouterAAKBrowserVMInstance = new VMPageCnfRouterAAKBrowser();
                  }
                  instance = PageCnfRouterAAKBrowserVMInstance;
                  break;
                case PageIDWizConnection.PageCnfEMail:
                  // erst guggen ob noch was da ist
                  if (PageCnfEMailVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfEMailVMInstance = new VMPageCnfEMail();
                  }
                  instance = PageCnfEMailVMInstance;
                  break;
                case PageIDWizConnection.PageCnfSELROLIAServicesOverview:
                  // erst guggen ob noch was da ist
                  if (PageCnfSELROLIAServicesOverviewVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfSELROLIAServicesOverviewVMInstance = new VMPageCnfSELROLIAServicesOverview();
                  }
                  instance = PageCnfSELROLIAServicesOverviewVMInstance;
                  break;
                case PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin:
                  // erst guggen ob noch was da ist
                  if (PageCnfSELROLIAServiceMedienCenterLoginVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfSELROLIAServiceMedienCenterLoginVMInstance = new VMPageCnfSELROLIAServiceMedienCenterLogin();
                  }
                  instance = PageCnfSELROLIAServiceMedienCenterLoginVMInstance;
                  break;
                case PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin:
                  // erst guggen ob noch was da ist
                  if (PageCnfSELROLIAServiceMeineDiensteLoginVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfSELROLIAServiceMeineDiensteLoginVMInstance = new VMPageCnfSELROLIAServiceMeineDiensteLogin();
                  }
                  instance = PageCnfSELROLIAServiceMeineDiensteLoginVMInstance;
                  break;
                case PageIDWizConnection.PageCnfBandbreitenAnalyseLogin:
                  // erst guggen ob noch was da ist
                  if (PageCnfBandbreitenAnalyseLoginVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfBandbreitenAnalyseLoginVMInstance = new VMPageCnfBandbreitenAnalyseLogin();
                  }
                  instance = PageCnfBandbreitenAnalyseLoginVMInstance;
                  break;
                // The two navigation bars are cached in the same way as the pages. As a result,
                // the top and bottom bars always share one instance each across all pages.
                case PageIDWizConnection.NavigTop:
                    // erst guggen ob noch was da ist
                    if (NavigTopVMInstance == null) {
                        //   wenn nicht neue VM anlegen
                        NavigTopVMInstance = new VMNavigTop();
                    }
                    instance = NavigTopVMInstance;
                    break;
                case PageIDWizConnection.NavigBottom:
                    // erst guggen ob noch was da ist
                    if (NavigBottomVMInstance == null) {
                        //   wenn nicht neue VM anlegen
                        NavigBottomVMInstance = new VMNavigBottom();
                    }
                    instance = NavigBottomVMInstance;
                    break;
                // These four router IDs carry a PageID prefix in the enum, while their property
                // names do not. Matching a case to its property therefore goes by the type, not by
                // the name.
                case PageIDWizConnection.PageIDCnfRouterWLANSwitch:
                    // erst guggen ob noch was da ist
                    if (PageCnfRouterWLANSwitchVMInstance == null) {
                        //   wenn nicht neue VM anlegen
                        PageCnfRouterWLANSwitchVMInstance = new VMPageCnfRouterWLANSwitch();
                    }
                    instance = PageCnfRouterWLANSwitchVMInstance;
                    break;
                case PageIDWizConnection.PageIDCnfRouterPwd:
                    // erst guggen ob noch was da ist
                    if (PageCnfRouterPwdVMInstance == null) {
                        //   wenn nicht neue VM anlegen
                        PageCnfRouterPwdVMInstance = new VMPageCnfRouterPwd();
                    }
                    instance = PageCnfRouterPwdVMInstance;
                    break;
                case PageIDWizConnection.PageIDCnfRouterHint:
                    // erst guggen ob noch was da ist
                    if (PageCnfRouterHintVMInstance == null) {
                        //   wenn nicht neue VM anlegen
                        PageCnfRouterHintVMInstance = new VMPageCnfRouterHint();
                    }
                    instance = PageCnfRouterHintVMInstance;
                    break;
                case PageIDWizConnection.PageIDCnfRouterResult:
                    // erst guggen ob noch was da ist
                    if (PageCnfRouterResultVMInstance == null) {
                        //   wenn nicht neue VM anlegen
                        PageCnfRouterResultVMInstance = new VMPageCnfRouterResult();
                    }
                    instance = PageCnfRouterResultVMInstance;
                    break;
                case PageIDWizConnection.PageCnfRouterWLAN2:
                  // erst guggen ob noch was da ist
                  if (PageCnfRouterWLAN2VMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfRouterWLAN2VMInstance = new VMPageCnfRouterWLAN2();
                  }
                  instance = PageCnfRouterWLAN2VMInstance;
                  break;
                case PageIDWizConnection.PageCnfWLANWPS:
                  // erst guggen ob noch was da ist
                  if (PageCnfWLANWPSVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfWLANWPSVMInstance = new VMPageCnfWLANWPS();
                  }
                  instance = PageCnfWLANWPSVMInstance;
                  break;
                case PageIDWizConnection.PageCnfWLANWPSResult:
                  // erst guggen ob noch was da ist
                  if (PageCnfWLANWPSResultVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfWLANWPSResultVMInstance = new VMPageCnfWLANWPSResult();
                  }
                  instance = PageCnfWLANWPSResultVMInstance;
                  break;
                case PageIDWizConnection.PageCnfWLANChannel:
                  // erst guggen ob noch was da ist
                  if (PageCnfWLANChannelVMInstance == null) {
                    //   wenn nicht neue VM anlegen
                     PageCnfWLANChannelVMInstance = new VMPageCnfWLANChannel();
                  }
                  instance = PageCnfWLANChannelVMInstance;
                  break;
            }
            // The result is null when no case matched the ID.
            return instance;
        }

        /// <summary>
        /// holt eine gespeicherte VM-Instanz, ist sie nicht da (also null) wird null geliefert
        /// </summary>
        /// <param name="pageID">MView.PageID der VM-View</param>/// <returns></returns>
        public object GetVMInstance(int pageID) {
            // As with GetOrCreateVMInstance, an unknown int becomes an unmatched enum value and
            // yields null.
            return GetVMInstance((PageIDWizConnection) pageID);
        }

        /// <summary>
        /// This is a pure lookup that never creates a VM. It returns null both for pages not yet
        /// visited and for IDs without a case, so callers cannot tell these two situations apart.
        /// </summary>
        internal object GetVMInstance(PageIDWizConnection PageID) {
            object instance = null;

            switch (PageID) {
                case PageIDWizConnection.PageWelcome:
                    instance = PageWelcomeVMInstance;
                    break;
                case PageIDWizConnection.PageINetAvailable:
                    instance = PageINetAvailableVMInstance;
                    break;
                case PageIDWizConnection.PageWelcome2:
                    instance = PageWelcome2VMInstance;
                    break;
                case PageIDWizConnection.PageINetAvailability:
                    instance = PageINetAvailabilityVMInstance;
                    break;
                case PageIDWizConnection.PageConnNew:
                    instance = PageConnNewVMInstance;
                    break;
                case PageIDWizConnection.PageConnNewManual:
                    instance = PageConnNewManualVMInstance;
                    break;
                case PageIDWizConnection.PageWLANHSList:
                    instance = PageWLANHSListVMInstance;
                    break;
                case PageIDWizConnection.PageCnfWLANProfileHS:
                    instance = PageCnfWLANProfileHSVMInstance;
                    break;
                case PageIDWizConnection.PageCnfWLANProfileManual:
                    instance = PageCnfWLANProfileManualVMInstance;
                    break;
                case PageIDWizConnection.PageCheckWLANConnection:
                    instance = PageCheckWLANConnectionVMInstance;
                    break;
                case PageIDWizConnection.PageCnfTalvoZoHS:
                    instance = PageCnfTalvoZoHSVMInstance;
                    break;
                case PageIDWizConnection.PageCnfDialUp:
                    instance = PageCnfDialUpVMInstance;
                    break;
                case PageIDWizConnection.PageCnfDSL:
                    instance = PageCnfDSLVMInstance;
                    break;
                case PageIDWizConnection.PageCnfRouterMode:
                    instance = PageCnfRouterModeVMInstance;
                    break;
                case PageIDWizConnection.PageCnfRouterWLAN:
                    instance = PageCnfRouterWLANVMInstance;
                    break;
                case PageIDWizConnection.PageCnfRouterAAKBrowser:
                    instance = PageCnfRouterAAKBrowserVMInstance;
                    break;
                case PageIDWizConnection.PageCnfEMail:
                    instance = PageCnfEMailVMInstance;
                    break;
                case PageIDWizConnection.PageCnfSELROLIAServicesOverview:
                    instance = PageCnfSELROLIAServicesOverviewVMInstance;
                    break;
                case PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin:
                    instance = PageCnfSELROLIAServiceMedienCenterLoginVMInstance;
                    break;
                case PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin:
                    instance = PageCnfSELROLIAServiceMeineDiensteLoginVMInstance;
                    break;
                case PageIDWizConnection.PageCnfBandbreitenAnalyseLogin:
                    instance = PageCnfBandbreitenAnalyseLoginVMInstance;
                    break;
                case PageIDWizConnection.NavigTop:
                    instance = NavigTopVMInstance;
                    break;
                case PageIDWizConnection.NavigBottom:
                    instance = NavigBottomVMInstance;
                    break;
                case PageIDWizConnection.PageIDCnfRouterWLANSwitch:
                    instance = PageCnfRouterWLANSwitchVMInstance;
                    break;
                case PageIDWizConnection.PageIDCnfRouterPwd:
                    instance = PageCnfRouterPwdVMInstance;
                    break;
                case PageIDWizConnection.PageIDCnfRouterHint:
                    instance = PageCnfRouterHintVMInstance;
                    break;
                case PageIDWizConnection.PageIDCnfRouterResult:
                    instance = PageCnfRouterResultVMInstance;
                    break;
                case PageIDWizConnection.PageCnfRouterWLAN2:
                    instance = PageCnfRouterWLAN2VMInstance;
                    break;
                case PageIDWizConnection.PageCnfWLANWPS:
                    instance = PageCnfWLANWPSVMInstance;
                    break;
                case PageIDWizConnection.PageCnfWLANWPSResult:
                    instance = PageCnfWLANWPSResultVMInstance;
                    break;
                case PageIDWizConnection.PageCnfWLANChannel:
                    instance = PageCnfWLANChannelVMInstance;
                    break;
                // The nothing ID is listed explicitly and returns null, just like an unmatched ID.
                case PageIDWizConnection.nothing:
                    break;
            }
            return instance;
        }

        /// <summary>
        /// setzt das aktuelle Dialogfenster zurück
        /// </summary>
        internal void Cleanup() { 
            // Only the window reference is dropped. The cached VMs and the Parameter stay in the
            // static factory, so a later run of the wizard reuses them.
            CurrentWnd = null;
        }

        /// <summary>
        /// liest alle sprachabhängigen Strings aus der language resource dictionary ein
        /// </summary>
        public void ReadResourceDLL() {
            // The manager is created before the language is set, because the CurrentLanguage
            // setter reads its dictionaries through this manager.
            LanguageResourceManager = new LanguageResourceManager<WizConnectionResourceContainer>();
            // At design time no language is set, so no dictionaries are read and the designer
            // works without the localized strings. At run time the wizard is always loaded in
            // German, with user overrides of the culture disabled by the false argument.
            if (!HelperDesignTime.IsInDesignTime) {
                CurrentLanguage = new CultureInfo("de", false);
            }
        }

    }
    #endregion 

    /// <summary>
    /// Factory Class zur Pflege der UserVMFactory.
    /// Hier wird nur die Instantiierung der Userfactory geregelt.
    /// </summary>
    internal class WizConnectionVMStatic {
        /// <summary>
        /// The factory is created lazily on the first access of ViewModelFactory and is never
        /// replaced afterwards.
        /// </summary>
        private static WizConnectionVMFactory _viewModelFactory = null;
        /// <summary>
        /// This is a dedicated private lock object, so that no outside code can lock on the same
        /// instance.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// ViewModelFactory für UserDlgs, es darf nur eine Instanz geben
        /// </summary>
        public static WizConnectionVMFactory ViewModelFactory {
            // The lock makes sure only one factory is ever built, even when several threads ask
            // for it at the same time. The read outside the lock is fine because the field is
            // assigned only once and never reset.
            get {
                lock (padlock) {
                    if (_viewModelFactory == null) {
                        _viewModelFactory = new WizConnectionVMFactory();
                        // ReadResourceDLL runs inside the lock, right after construction. Because
                        // of this, no caller can receive a factory whose LanguageResourceManager
                        // is still null or whose German dictionaries are not yet loaded.
                        _viewModelFactory.ReadResourceDLL();
                    }
                }
                return _viewModelFactory;
            }
        }

    }

    /// <summary>
    /// liefert im SD die VMFactory statt meckern
    /// </summary>
    internal class WizConnectionVMFactoryExt : System.Windows.Markup.MarkupExtension {
        /// <summary>
        /// PageID zur aufzulösenden view
        /// </summary>
        /// <seealso cref="UserDLGView.PageID"/>
        public PageIDWizConnection? PageID { get; set; }

        /// <summary>
        /// Factory des Exts
        /// </summary>
        public WizConnectionVMFactoryExt() { }


        /// <summary>
        /// liefert den value für ViewModelFactory bzw die VMInstance im SD
        /// Bei MarkupExtensions ist dies MEGA-wichtig, da der binding depence property Sourcetyp von
        /// MarkupExtension dependent ist
        /// </summary>
        /// <param name="serviceProvider">providert beim SD den context</param>
        /// <returns>VMInstance der aktuellen View für den SD oder die ViewModelFactory</returns>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // At run time the extension always yields null, so XAML that uses it gets no design
            // data. At design time it yields the factory when no PageID is given, or otherwise the
            // cached VM for that page.
            if (HelperDesignTime.IsInDesignTime) {
                // GetVMInstance never creates anything. The designer therefore sees only the
                // instances that the constructor prefills at design time. Pages that are not
                // prefilled, such as the WPS, WPS-result and channel pages, resolve to null here.
                return (PageID == null)
                           ? WizConnectionVMStatic.ViewModelFactory
                           : WizConnectionVMStatic.ViewModelFactory.GetVMInstance((PageIDWizConnection)PageID);
            } else
                return null;
        }
    }
}
