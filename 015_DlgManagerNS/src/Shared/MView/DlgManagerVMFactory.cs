using System.Globalization;
using System.Windows;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using DlgManagerNS.Shared.View.Helper;
using DlgManagerNS.Pages.PageDlgErrorMessage;
using DlgManagerNS.Pages.PageDlgPassword;
using DlgManagerNS.Pages.PageDlgTemplate;
using DlgManagerNS.Pages.PageDlgSolveWlanProblems;
using DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems;
using DlgManagerNS.Pages.PageDlgCreateOwnShare;
using DlgManagerNS.Pages.PageDlgEditNetworkDevice;
using DlgManagerNS.Pages.PageDlgDialConnection;
using DlgManagerNS.Pages.PageDlgHotSpotSettings;
using DlgManagerNS.Pages.PageDlgMessageRouterCnfWLAN;
using DlgManagerNS.Pages.PageDlgMiniNM;
using DlgManagerNS.Pages.PageDlgNotificationSystem;
using DlgManagerNS.Pages.PageDlgConnectionStatistics;
using DlgManagerNS.Pages.PageDlgRouterWiringSelector;
using DlgManagerNS.Pages.PageDlgRouterWiringImages;

namespace DlgManagerNS.Shared.MView
{
    /// <summary>
    /// Holds one lazily created view model per dialog page ID, the parameter and window of one
    /// dialog, and the language resources of the dialog manager.
    /// </summary>
    public class DlgManagerVMFactory : IVMFactory
    {
        private CultureInfo _currentLanguage;

        /// <summary>
        /// The dictionaries are reloaded only when the culture really changes; ReadResourceDLL
        /// creates LanguageResourceManager before the first assignment.
        /// </summary>
        public CultureInfo CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                if (!value.Equals(_currentLanguage))
                {
                    _currentLanguage = value;
                    LanguageResourceManager.ReadLanguageDicts(_currentLanguage, "DlgManagerLoc");
                }
            }
        }

        public LanguageResourceManager<DlgManagerResourceContainer> LanguageResourceManager { get; private set; }

        public Window CurrentWnd { get; set; }

        public Window GetCurrentWindow()
        {
            return CurrentWnd;
        }

        public Window GetWindow()
        {
            return CurrentWnd;
        }

        protected DlgManagerParameter Parameter { get; set; }

        public ParameterBase GetParameter()
        {
            return Parameter;
        }

        public void SetParameter(DlgManagerParameter value)
        {
            Parameter = value;
        }

        protected VMPageDlgErrorMessage PageDlgErrorMessageVMInstance { get; set; }
        protected VMPageDlgPassword PageDlgPasswordVMInstance { get; set; }
        protected VMPageDlgTemplate PageDlgTemplateVMInstance { get; set; }
        protected VMPageDlgSolveWlanProblems PageDlgSolveWlanProblemsVMInstance { get; set; }
        protected VMPageDlgSolveOwnSharesProblems PageDlgSolveOwnSharesProblemsVMInstance { get; set; }
        protected VMPageDlgCreateOwnShare PageDlgCreateOwnShareVMInstance { get; set; }
        protected VMPageDlgEditNetworkDevice PageDlgEditNetworkDeviceVMInstance { get; set; }
        protected VMPageDlgDialConnection PageDlgDialConnectionVMInstance { get; set; }
        protected VMPageDlgHotSpotSettings PageDlgHotSpotSettingsVMInstance { get; set; }
        protected VMPageDlgMessageRouterCnfWLAN PageDlgMessageRouterCnfWLANVMInstance { get; set; }
        protected VMPageDlgMiniNM PageDlgMiniNMVMInstance { get; set; }
        protected VMPageDlgNotificationSystem PageDlgNotificationSystemVMInstance { get; set; }
        protected VMPageDlgMiniNMSettings PageDlgMiniNMSettingsVMInstance { get; set; }
        protected VMPageDlgMiniNMOffline PageDlgMiniNMOfflineVMInstance { get; set; }
        protected VMPageDlgConnectionStatistics PageDlgConnectionStatisticsVMInstance { get; set; }
        protected VMPageDlgRouterWiringSelector PageDlgRouterWiringSelectorVMInstance { get; set; }
        protected VMPageDlgRouterWiringImages PageDlgRouterWiringImagesVMInstance { get; set; }
        protected VMNavigBottom NavigBottomVMInstance { get; set; }

        internal DlgManagerVMFactory()
        {
        }

        public object GetOrCreateVMInstance(int pageID)
        {
            return GetOrCreateVMInstance((PageIDDlgManager)pageID);
        }

        /// <summary>
        /// Each call returns the same instance per page, so page state lives as long as the
        /// factory does; IDs without a view model give null.
        /// </summary>
        public object GetOrCreateVMInstance(PageIDDlgManager pageID)
        {
            switch (pageID)
            {
                case PageIDDlgManager.PageDlgErrorMessage:
                    if (PageDlgErrorMessageVMInstance == null) PageDlgErrorMessageVMInstance = new VMPageDlgErrorMessage();
                    break;
                case PageIDDlgManager.PageDlgPassword:
                    if (PageDlgPasswordVMInstance == null) PageDlgPasswordVMInstance = new VMPageDlgPassword();
                    break;
                case PageIDDlgManager.PageDlgTemplate:
                    if (PageDlgTemplateVMInstance == null) PageDlgTemplateVMInstance = new VMPageDlgTemplate();
                    break;
                case PageIDDlgManager.PageDlgSolveWlanProblems:
                    if (PageDlgSolveWlanProblemsVMInstance == null) PageDlgSolveWlanProblemsVMInstance = new VMPageDlgSolveWlanProblems();
                    break;
                case PageIDDlgManager.PageDlgSolveOwnSharesProblems:
                    if (PageDlgSolveOwnSharesProblemsVMInstance == null) PageDlgSolveOwnSharesProblemsVMInstance = new VMPageDlgSolveOwnSharesProblems();
                    break;
                case PageIDDlgManager.PageDlgCreateOwnShare:
                    if (PageDlgCreateOwnShareVMInstance == null) PageDlgCreateOwnShareVMInstance = new VMPageDlgCreateOwnShare();
                    break;
                case PageIDDlgManager.PageDlgEditNetworkDevice:
                    if (PageDlgEditNetworkDeviceVMInstance == null) PageDlgEditNetworkDeviceVMInstance = new VMPageDlgEditNetworkDevice();
                    break;
                case PageIDDlgManager.PageDlgDialConnection:
                    if (PageDlgDialConnectionVMInstance == null) PageDlgDialConnectionVMInstance = new VMPageDlgDialConnection();
                    break;
                case PageIDDlgManager.PageDlgHotSpotSettings:
                    if (PageDlgHotSpotSettingsVMInstance == null) PageDlgHotSpotSettingsVMInstance = new VMPageDlgHotSpotSettings();
                    break;
                case PageIDDlgManager.PageDlgMessageRouterCnfWLAN:
                    if (PageDlgMessageRouterCnfWLANVMInstance == null) PageDlgMessageRouterCnfWLANVMInstance = new VMPageDlgMessageRouterCnfWLAN();
                    break;
                case PageIDDlgManager.PageDlgMiniNM:
                    if (PageDlgMiniNMVMInstance == null) PageDlgMiniNMVMInstance = new VMPageDlgMiniNM();
                    break;
                case PageIDDlgManager.PageDlgNotificationSystem:
                    if (PageDlgNotificationSystemVMInstance == null) PageDlgNotificationSystemVMInstance = new VMPageDlgNotificationSystem();
                    break;
                case PageIDDlgManager.PageDlgMiniNMSettings:
                    if (PageDlgMiniNMSettingsVMInstance == null) PageDlgMiniNMSettingsVMInstance = new VMPageDlgMiniNMSettings();
                    break;
                case PageIDDlgManager.PageDlgMiniNMOffline:
                    if (PageDlgMiniNMOfflineVMInstance == null) PageDlgMiniNMOfflineVMInstance = new VMPageDlgMiniNMOffline();
                    break;
                case PageIDDlgManager.PageDlgConnectionStatistics:
                    if (PageDlgConnectionStatisticsVMInstance == null) PageDlgConnectionStatisticsVMInstance = new VMPageDlgConnectionStatistics();
                    break;
                case PageIDDlgManager.PageDlgRouterWiringSelector:
                    if (PageDlgRouterWiringSelectorVMInstance == null) PageDlgRouterWiringSelectorVMInstance = new VMPageDlgRouterWiringSelector();
                    break;
                case PageIDDlgManager.PageDlgRouterWiringImages:
                    if (PageDlgRouterWiringImagesVMInstance == null) PageDlgRouterWiringImagesVMInstance = new VMPageDlgRouterWiringImages();
                    break;
                case PageIDDlgManager.NavigBottom:
                    if (NavigBottomVMInstance == null) NavigBottomVMInstance = new VMNavigBottom();
                    break;
            }
            return GetVMInstance(pageID);
        }

        public object GetVMInstance(int pageID)
        {
            return GetVMInstance((PageIDDlgManager)pageID);
        }

        /// <summary>
        /// Never creates anything: null until GetOrCreateVMInstance has run for the ID.
        /// </summary>
        internal object GetVMInstance(PageIDDlgManager pageID)
        {
            switch (pageID)
            {
                case PageIDDlgManager.PageDlgErrorMessage: return PageDlgErrorMessageVMInstance;
                case PageIDDlgManager.PageDlgPassword: return PageDlgPasswordVMInstance;
                case PageIDDlgManager.PageDlgTemplate: return PageDlgTemplateVMInstance;
                case PageIDDlgManager.PageDlgSolveWlanProblems: return PageDlgSolveWlanProblemsVMInstance;
                case PageIDDlgManager.PageDlgSolveOwnSharesProblems: return PageDlgSolveOwnSharesProblemsVMInstance;
                case PageIDDlgManager.PageDlgCreateOwnShare: return PageDlgCreateOwnShareVMInstance;
                case PageIDDlgManager.PageDlgEditNetworkDevice: return PageDlgEditNetworkDeviceVMInstance;
                case PageIDDlgManager.PageDlgDialConnection: return PageDlgDialConnectionVMInstance;
                case PageIDDlgManager.PageDlgHotSpotSettings: return PageDlgHotSpotSettingsVMInstance;
                case PageIDDlgManager.PageDlgMessageRouterCnfWLAN: return PageDlgMessageRouterCnfWLANVMInstance;
                case PageIDDlgManager.PageDlgMiniNM: return PageDlgMiniNMVMInstance;
                case PageIDDlgManager.PageDlgNotificationSystem: return PageDlgNotificationSystemVMInstance;
                case PageIDDlgManager.PageDlgMiniNMSettings: return PageDlgMiniNMSettingsVMInstance;
                case PageIDDlgManager.PageDlgMiniNMOffline: return PageDlgMiniNMOfflineVMInstance;
                case PageIDDlgManager.PageDlgConnectionStatistics: return PageDlgConnectionStatisticsVMInstance;
                case PageIDDlgManager.PageDlgRouterWiringSelector: return PageDlgRouterWiringSelectorVMInstance;
                case PageIDDlgManager.PageDlgRouterWiringImages: return PageDlgRouterWiringImagesVMInstance;
                case PageIDDlgManager.NavigBottom: return NavigBottomVMInstance;
            }
            return null;
        }

        internal void Cleanup()
        {
            CurrentWnd = null;
        }

        /// <summary>
        /// The manager is created before the language is set, because the CurrentLanguage setter
        /// loads into it. German is the runtime language; the designer skips loading.
        /// </summary>
        public void ReadResourceDLL()
        {
            LanguageResourceManager = new LanguageResourceManager<DlgManagerResourceContainer>();
            if (!HelperDesignTime.IsInDesignTime)
            {
                CurrentLanguage = new CultureInfo("de", false);
            }
        }
    }
}
