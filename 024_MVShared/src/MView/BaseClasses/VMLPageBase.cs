using System.Windows;
using System.Windows.Threading;

namespace MVShared.MView.BaseClasses
{
    /// <summary>
    /// Logic of one page. The page manager drives the lifecycle hooks (OnInitPage, OnSetActive,
    /// OnShowPage, OnKillActive, OnHidePage, OnCleanupPage and the navigation hooks); the
    /// PageCalledOn... forwarders hand each hook on to the page manager set in _PM.
    /// </summary>
    public class VMLPageBase : VMLPage2ManagWrapper
    {
        /// <summary>
        /// Dispatcher of the thread that created the page logic (the GUI thread).
        /// </summary>
        protected Dispatcher _guiDispatcher;

        /// <summary>True on the page's GUI thread.</summary>
        protected bool CheckAccess()
        {
            return _guiDispatcher == null || _guiDispatcher.CheckAccess();
        }

        private VMPageBase _vm;
        private ParameterBase _param;

        public VMLPageBase()
        {
            _guiDispatcher = Dispatcher.CurrentDispatcher;
            Name = "";
            ShortName = "";
            LinkName = "";
        }

        #region state
        /// <summary>Page ID, assigned by VMLPageManagBase.AddPage.</summary>
        public int? ID { get; set; }

        /// <summary>OnInitPage has run since the page was added or last released.</summary>
        public bool InitCalled { get; set; }

        public bool IsModified { get; set; }

        public string Name { get; set; }
        public string ShortName { get; set; }
        public string LinkName { get; set; }

        /// <summary>Title of the page in the back stack shown by the top navigation.</summary>
        public string PageStackTitle { get; set; }

        /// <summary>Null leaves the back button of the top navigation as it is.</summary>
        public bool? PageTopNavigBackButtonEnabled { get; set; }
        #endregion

        #region view model and parameter
        public virtual void SetVM(VMPageBase vm)
        {
            _vm = vm;
        }

        public virtual void SetParam(ParameterBase param)
        {
            _param = param;
        }

        public T GetVM<T>() where T : class
        {
            return _vm as T;
        }

        public T GetParam<T>() where T : class
        {
            return _param as T;
        }

        /// <summary>
        /// Owner for message boxes and dialogs: the wizard window when it is loaded, else its
        /// loaded owner, else null.
        /// </summary>
        public Window SafeOwner()
        {
            if (_PM == null)
            {
                return null;
            }
            return _PM.wndOwnable;
        }

        public string GetResourceString(int? pageid, string key)
        {
            if (_PM == null)
            {
                return null;
            }
            return _PM.GetResourceString(pageid, key);
        }

        public object GetResouceObject(int? pageid, string key)
        {
            if (_PM == null)
            {
                return null;
            }
            return _PM.GetResourceObject(pageid, key);
        }
        #endregion

        #region lifecycle hooks (called by the page manager)
        /// <summary>First activation; the overrides fetch their view model through PageCalledOnInitPage.</summary>
        public virtual void OnInitPage()
        {
        }

        public virtual bool OnSetActive()
        {
            return PageCalledOnSetActive(this);
        }

        public virtual void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public virtual bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        public virtual void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public virtual void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        public virtual bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        public virtual bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        public virtual void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public virtual bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        public virtual void OnOK()
        {
            PageCalledOnOK(this);
        }

        public virtual bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        public virtual bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public virtual bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }

        public virtual void OnNotifyPage(object payload)
        {
            if (_PM != null)
            {
                _PM.PageCalledOnNotifyPage(this, payload);
            }
        }

        /// <summary>
        /// Called by the view model when the WPF page of this page has been loaded.
        /// </summary>
        public virtual void OnLoaded()
        {
            PageCalledPostOnLoaded(this);
        }
        #endregion

        #region forwarders to the page manager
        public void PageCalledOnInitPage(VMLPageBase page)
        {
            if (_PM != null)
            {
                _PM.PageCalledOnInitPage(page);
            }
        }

        public bool PageCalledOnSetActive(VMLPageBase page)
        {
            return _PM == null || _PM.PageCalledOnSetActive(page);
        }

        public void PageCalledOnShowPage(VMLPageBase page)
        {
            if (_PM != null)
            {
                _PM.PageCalledOnShowPage(page);
            }
        }

        public bool PageCalledOnKillActive(VMLPageBase page)
        {
            return _PM == null || _PM.PageCalledOnKillActive(page);
        }

        public void PageCalledOnHidePage(VMLPageBase page)
        {
            if (_PM != null)
            {
                _PM.PageCalledOnHidePage(page);
            }
        }

        public void PageCalledOnCleanupPage(VMLPageBase page)
        {
            if (_PM != null)
            {
                _PM.PageCalledOnCleanupPage(page);
            }
        }

        public bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            return _PM != null && _PM.PageCalledOnQueryIsModified(page);
        }

        public bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            return _PM == null || _PM.PageCalledOnQueryCancel(page);
        }

        public void PageCalledOnCancel(VMLPageBase page)
        {
            if (_PM != null)
            {
                _PM.PageCalledOnCancel(page);
            }
        }

        public bool PageCalledOnApply(VMLPageBase page)
        {
            return _PM == null || _PM.PageCalledOnApply(page);
        }

        public void PageCalledOnOK(VMLPageBase page)
        {
            if (_PM != null)
            {
                _PM.PageCalledOnOK(page);
            }
        }

        public bool PageCalledOnNext(VMLPageBase page)
        {
            return _PM != null && _PM.PageCalledOnNext(page);
        }

        public bool PageCalledOnNext(VMLPageBase page, bool addPrevPage2Stack, bool clearPageStack)
        {
            return _PM != null && _PM.PageCalledOnNext(page, addPrevPage2Stack, clearPageStack);
        }

        public bool PageCalledOnBack(VMLPageBase page)
        {
            return _PM != null && _PM.PageCalledOnBack(page);
        }

        public bool PageCalledOnFinish(VMLPageBase page)
        {
            return _PM != null && _PM.PageCalledOnFinish(page);
        }

        public void PageCalledPostOnLoaded(VMLPageBase page)
        {
            if (_PM != null)
            {
                _PM.PageCalledPostOnLoaded(page);
            }
        }
        #endregion
    }
}
