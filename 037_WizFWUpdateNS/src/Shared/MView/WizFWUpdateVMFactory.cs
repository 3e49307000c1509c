/*
 * Creates and caches one view model per wizard page ID, and returns them on request.
 * GetOrCreateVMInstance creates a page's instance on first use and returns the same object
 * afterwards. GetVMInstance only returns what already exists. The factory also holds the current
 * window, the shared WizFWUpdateParameter and the language resource manager. ReadResourceDLL must
 * run before CurrentLanguage is assigned, because the setter loads dictionaries through that
 * manager.
 */
using System;
using System.Globalization;
using System.Windows;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.MView;
using WizFWUpdateNS.PageHomePlugInfo;
using WizFWUpdateNS.PageRepeaterInfo;
using WizFWUpdateNS.Shared.Model;
using WizFWUpdateNS.Shared.View.Helper;
using WizFWUpdateNS.PageHomePlugDownloadError;
using WizFWUpdateNS.PageRepeaterDownloadError;
using WizFWUpdateNS.PageHomePlugSuccess;
using WizFWUpdateNS.PageRepeaterSuccess;
using WizFWUpdateNS.PageHomePlugUpdateError;
using WizFWUpdateNS.PageRepeaterUpdateError;

namespace WizFWUpdateNS.Shared.MView
{
    public class WizFWUpdateVMFactory : IVMFactory
    {
        /// <summary>
        /// Starts as null, so the first assigned culture always triggers a load.
        /// </summary>
        private System.Globalization.CultureInfo _currentLanguage;
		public System.Globalization.CultureInfo CurrentLanguage
		{
			get
            {
                return _currentLanguage;
            }
			set
            {
                // Dictionaries are reloaded only when the culture differs from the current one, so
                // assigning the same culture again reads nothing. The value must not be null,
                // because Equals is called on it.
                if (!value.Equals(_currentLanguage))
                {
                    _currentLanguage = value;
                    LanguageResourceManager.ReadLanguageDicts(_currentLanguage,"WizFWUpdateLoc");
                }
            }
		}

        /// <summary>
        /// Assigned only by ReadResourceDLL. It stays null until that method runs.
        /// </summary>
        public LanguageResourceManager<WizFWUpdateResourceContainer> LanguageResourceManager
        {
            get;
            private set;
        }

        /// <summary>
        /// GetCurrentWindow and GetWindow both return this value, and Cleanup resets it to null.
        /// </summary>
        public System.Windows.Window CurrentWnd
        {
            get;
            set;
        }

        public System.Windows.Window GetCurrentWindow()
        {
            return CurrentWnd;
        }

        /// <summary>
        /// Exposed as ParameterBase through GetParameter and assigned through the typed
        /// SetParameter.
        /// </summary>
        protected WizFWUpdateParameter Parameter
        {
            get;
            set;
        }

        public ParameterBase GetParameter()
        {
            return this.Parameter;
        }

        public void SetParameter(WizFWUpdateParameter value)
        {
            this.Parameter = value;
        }

        /// <summary>
        /// These are the cached instances, one per page ID. Each stays null until created by the
        /// constructor at design time or by GetOrCreateVMInstance.
        /// </summary>
        protected VMPageRepeaterDownloadError PageRepeaterDownloadError { get; set; }
        protected VMPageRepeaterInfo PageRepeaterInfo { get; set; }
        protected VMPageRepeaterSuccess PageRepeaterSuccess { get; set; }
        protected VMPageRepeaterUpdateError PageRepeaterUpdateError { get; set; }
        protected VMPageHomePlugDownloadError PageHomePlugDownloadError { get; set; }
        protected VMPageHomePlugInfo PageHomePlugInfo { get; set; }
        protected VMPageHomePlugSuccess PageHomePlugSuccess { get; set; }
        protected VMPageHomePlugUpdateError PageHomePlugUpdateError { get; set; }
        protected VMNavigBottom NavigBottomVMInstance { get; set; }
         		protected VMNavigTop NavigTopVMInstance { get; set; }
 

        /// <summary>
        /// At design time every instance is created up front, so designer bindings that use
        /// GetVMInstance find objects. At run time all of them stay null until first requested.
        /// </summary>
        internal WizFWUpdateVMFactory()
        {
            if (HelperDesignTime.IsInDesignTime == true)
            {
			    PageRepeaterDownloadError = new VMPageRepeaterDownloadError();
                PageRepeaterInfo = new VMPageRepeaterInfo();
                PageRepeaterSuccess = new VMPageRepeaterSuccess();
                PageRepeaterUpdateError = new VMPageRepeaterUpdateError();
                PageHomePlugDownloadError = new VMPageHomePlugDownloadError();
                PageHomePlugInfo = new VMPageHomePlugInfo();
                PageHomePlugSuccess = new VMPageHomePlugSuccess();
                PageHomePlugUpdateError = new VMPageHomePlugUpdateError();
                NavigBottomVMInstance = new VMNavigBottom();
                NavigTopVMInstance = new VMNavigTop();			}

        }

        public Window GetWindow()
        {
            return CurrentWnd;
        }

        /// <summary>
        /// Returns the vm instance for the given page and assures that it will be created if it doesn't exist.
        /// </summary>
        /// <param name="pageID"></param>
        /// <returns></returns>
        public object GetOrCreateVMInstance(int pageID)
        {
            // The integer is cast to the enum without a range check. A value that matches no case
            // falls through the switch and yields null.
            return GetOrCreateVMInstance((PageIDWizFWUpdate)pageID);
        }

        /// <summary>
        /// Returns the vm instance for the given page and assures that it will be created if it doesn't exist.
        /// </summary>
        /// <param name="pageID"></param>
        /// <returns></returns>
        public object GetOrCreateVMInstance(PageIDWizFWUpdate pageID)
        {
            // Stays null for any page ID that has no case below.
            object result = null;

            switch (pageID)
            {
                case PageIDWizFWUpdate.PageRepeaterDownloadError:
                    // The instance is created only once, so a page keeps its view-model state when
                    // the wizard returns to it.
                    if (this.PageRepeaterDownloadError == null)
                    {
                        this.PageRepeaterDownloadError = new VMPageRepeaterDownloadError();
                    }
                    result = this.PageRepeaterDownloadError;
                    break;
                case PageIDWizFWUpdate.PageRepeaterInfo:
                    if (this.PageRepeaterInfo == null)
                    {
                        this.PageRepeaterInfo = new VMPageRepeaterInfo();
                    }
                    result = this.PageRepeaterInfo;
                    break;
                case PageIDWizFWUpdate.PageRepeaterSuccess:
                    if (this.PageRepeaterSuccess == null)
                    {
                        this.PageRepeaterSuccess = new VMPageRepeaterSuccess();
                    }
                    result = this.PageRepeaterSuccess;
                    break;
                case PageIDWizFWUpdate.PageRepeaterUpdateError:
                    if (this.PageRepeaterUpdateError == null)
                    {
                        this.PageRepeaterUpdateError = new VMPageRepeaterUpdateError();
                    }
                    result = this.PageRepeaterUpdateError;
                    break;
                case PageIDWizFWUpdate.PageHomePlugDownloadError:
                    if (this.PageHomePlugDownloadError == null)
                    {
                        this.PageHomePlugDownloadError = new VMPageHomePlugDownloadError();
                    }
                    result = this.PageHomePlugDownloadError;
                    break;
                case PageIDWizFWUpdate.PageHomePlugInfo:
                    if (this.PageHomePlugInfo == null)
                    {
                        this.PageHomePlugInfo = new VMPageHomePlugInfo();
                    }
                    result = this.PageHomePlugInfo;
                    break;
                case PageIDWizFWUpdate.PageHomePlugSuccess:
                    if (this.PageHomePlugSuccess == null)
                    {
                        this.PageHomePlugSuccess = new VMPageHomePlugSuccess();
                    }
                    result = this.PageHomePlugSuccess;
                    break;
                case PageIDWizFWUpdate.PageHomePlugUpdateError:
                    if (this.PageHomePlugUpdateError == null)
                    {
                        this.PageHomePlugUpdateError = new VMPageHomePlugUpdateError();
                    }
                    result = this.PageHomePlugUpdateError;
                    break;
                case PageIDWizFWUpdate.NavigTop:
                    if (NavigTopVMInstance == null)
                    {
                        NavigTopVMInstance = new VMNavigTop();
                    }
                    result = NavigTopVMInstance;
                    break;
                case PageIDWizFWUpdate.NavigBottom:
                    if (NavigBottomVMInstance == null)
                    {
                        NavigBottomVMInstance = new VMNavigBottom();
                    }
                    result = NavigBottomVMInstance;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns a vm instance for the given page.
        /// Use only inside code and mvvm binding procedures.
        /// Ensure that vm has been created!
        /// </summary>
        /// <param name="pageID"></param>
        /// <returns></returns>
        public object GetVMInstance(int pageID)
        {
            // Same cast as in GetOrCreateVMInstance. Unknown values yield null.
            return GetVMInstance((PageIDWizFWUpdate)pageID);
        }

        /// <summary>
        /// Returns a vm instance for the given page.
        /// Use only inside code and mvvm binding procedures.
        /// Ensure that vm has been created!
        /// </summary>
        /// <param name="pageID"></param>
        /// <returns></returns>
        internal object GetVMInstance(PageIDWizFWUpdate PageID)
        {
            // Returns null for a page whose view model has not been created yet.
            object result = null;

            switch (PageID)
            {
                case PageIDWizFWUpdate.PageRepeaterDownloadError:
                    result = this.PageRepeaterDownloadError;
                    break;
                case PageIDWizFWUpdate.PageRepeaterInfo:
                    result = this.PageRepeaterInfo;
                    break;
                case PageIDWizFWUpdate.PageRepeaterSuccess:
                    result = this.PageRepeaterSuccess;
                    break;
                case PageIDWizFWUpdate.PageRepeaterUpdateError:
                    result = this.PageRepeaterUpdateError;
                    break;
                case PageIDWizFWUpdate.PageHomePlugDownloadError:
                    result = this.PageHomePlugDownloadError;
                    break;
                case PageIDWizFWUpdate.PageHomePlugInfo:
                    result = this.PageHomePlugInfo;
                    break;
                case PageIDWizFWUpdate.PageHomePlugSuccess:
                    result = this.PageHomePlugSuccess;
                    break;
                case PageIDWizFWUpdate.PageHomePlugUpdateError:
                    result = this.PageHomePlugUpdateError;
                    break;
                case PageIDWizFWUpdate.NavigTop:
                    result = this.NavigTopVMInstance;
                    break;
                case PageIDWizFWUpdate.NavigBottom:
                    result = this.NavigBottomVMInstance;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Only the window reference is cleared. The cached view models, the parameter and the
        /// language state remain.
        /// </summary>
        internal void Cleanup()
        {
            CurrentWnd = null;

         	}

        /// <summary>
        /// Reads resource dlls
        /// </summary>
        public void ReadResourceDLL()
        {
            // The manager must exist before CurrentLanguage is assigned, because the setter calls
            // ReadLanguageDicts on it.
            this.LanguageResourceManager = new LanguageResourceManager<WizFWUpdateResourceContainer>();
            if (HelperDesignTime.IsInDesignTime == false)
            {
                // At run time the culture is fixed to German ("de") without user overrides. At
                // design time no culture is set, so no dictionaries are read here.
                CurrentLanguage = new System.Globalization.CultureInfo("de", false);
            }
        }

    }
}
