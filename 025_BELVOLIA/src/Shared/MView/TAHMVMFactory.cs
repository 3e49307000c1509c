using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using BELVOLIA.Shared.View.Helper;

namespace BELVOLIA.Shared.MView
{
    /// <summary>
    /// Holds one lazily created view model per page id of the main window (pages, left and top
    /// navigation), the start parameter, the main window and the language resources.
    /// </summary>
    internal class TAHMVMFactory : IVMFactory
    {
        private readonly Dictionary<PageIDApp, object> _instances = new Dictionary<PageIDApp, object>();
        private ParameterBase _parameter;
        private CultureInfo _currentLanguage;

        public LanguageResourceManager<LORRAVEXLanguageResourceContainer> LanguageResourceManager { get; private set; }

        public ITraceFactory TraceFactory { get; private set; }

        /// <summary>The window the view models' dialogs are owned by (main view or compact view).</summary>
        public Window MainWnd { get; set; }

        internal TAHMVMFactory()
        {
            TraceFactory = Welvetro.CommonUtils.TraceFactory.Create((format, args) => OutputHelper.WriteLine(format, args));
        }

        public CultureInfo CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                if (!value.Equals(_currentLanguage))
                {
                    _currentLanguage = value;
                    LanguageResourceManager.ReadLanguageDicts(_currentLanguage, "LORRAVEXLoc");
                }
            }
        }

        public void ReadResourceDLL()
        {
            LanguageResourceManager = new LanguageResourceManager<LORRAVEXLanguageResourceContainer>();
            if (!HelperDesignTime.IsInDesignTime)
            {
                CurrentLanguage = new CultureInfo("de", false);
            }
        }

        public void SetParameter(ParameterBase parameter)
        {
            _parameter = parameter;
        }

        public ParameterBase GetParameter()
        {
            return _parameter;
        }

        public Window GetCurrentWindow()
        {
            return MainWnd;
        }

        public Window GetWindow()
        {
            return MainWnd;
        }

        public object GetOrCreateVMInstance(int pageID)
        {
            PageIDApp id = (PageIDApp)pageID;
            object vm;
            if (_instances.TryGetValue(id, out vm)) return vm;
            vm = Create(id);
            if (vm != null) _instances[id] = vm;
            return vm;
        }

        public object GetVMInstance(int pageID)
        {
            object vm;
            return _instances.TryGetValue((PageIDApp)pageID, out vm) ? vm : null;
        }

        private static object Create(PageIDApp id)
        {
            switch (id)
            {
                case PageIDApp.NavigLeft: return new BELVOLIA.NavigLeft.VMNavigLeft();
                case PageIDApp.NavigTop: return new VMNavigTop();
                case PageIDApp.PageConnOverview: return new BELVOLIA.Pages.PageConnOverview.VMPageConnOverview();
                case PageIDApp.PageCnfConnHomeLAN: return new BELVOLIA.Pages.PageCnfConnHomeLAN.VMPageCnfConnHomeLAN();
                case PageIDApp.PageHotspotSearchConn: return new BELVOLIA.Pages.PageHotspotSearchConn.VMPageHotspotSearchConn();
                case PageIDApp.PageNetworkOverview: return new BELVOLIA.Pages.PageNetworkOverview.VMPageNetworkOverview();
                case PageIDApp.PageRouterCnfOverview: return new BELVOLIA.Pages.PageRouterCnfOverview.VMPageRouterCnfOverview();
                case PageIDApp.PageSystemDiag: return new BELVOLIA.Pages.PageSystemDiag.VMPageSystemDiag();
                case PageIDApp.PageConnTest: return new BELVOLIA.Pages.PageConnTest.VMPageConnTest();
                case PageIDApp.PageSecure: return new BELVOLIA.Pages.PageSecure.VMPageSecure();
                case PageIDApp.PageFAQ: return new BELVOLIA.Pages.PageFAQ.VMPageFAQ();
                case PageIDApp.PageInetLinks: return new BELVOLIA.Pages.PageInetLinks.VMPageInetLinks();
                case PageIDApp.PageConnCnfNetw2: return new BELVOLIA.Pages.PageConnCnfNetw2.VMPageConnCnfNetw2();
                case PageIDApp.PageShares: return new BELVOLIA.Pages.PageShares.VMPageShares();
                case PageIDApp.PageSettings: return new BELVOLIA.Pages.PageSettings.VMPageSettings();
                case PageIDApp.PageHelpErrorDiag: return new BELVOLIA.Pages.PageHelpErrorDiag.VMPageHelpErrorDiag();
                case PageIDApp.PageStatusCheck: return new BELVOLIA.Pages.PageStatusCheck.VMPageStatusCheck();
                case PageIDApp.PageBandwidthTest: return new BELVOLIA.Pages.PageBandwidthTest.VMPageBandwidthTest();
                default: return null;
            }
        }
    }
}
