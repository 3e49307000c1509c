/*
 * Page manager for the mini network dialog. It creates three pages (online, settings, offline),
 * picks online or offline from the model's internet state, and follows that state through
 * INetAvailableStateChanged until Cleanup removes the handler. State changes are queued onto the
 * application dispatcher before a page switch, and no switch happens while the settings page is
 * active unless the caller overrides this. Base-class navigation callbacks mostly accept requests
 * but refuse back steps, and bottom-button, back-stack and close requests go to the main view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System.Windows.Threading;
using MVShared.Model;
using MCommon;

using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;
using DlgManagerNS.Shared.View.Helper;



namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    // DlgMiniNM
    class VMLPageDlgMiniNMManag : VMLPageManagBase
    {
        #region Properties

        /// <summary>
        /// Both are taken from Application.Current in Create and are null until then.
        /// </summary>
        ModelMain _modelMain = null;
        ITAHMAppModelMain _lorravexAppModelMain = null;

        /// <summary>
        /// Dialog parameter read from the factory in Create; the cast yields null if the factory
        /// returns another type.
        /// </summary>
        DlgMiniNMParameter _para = null;

        #endregion


        #region Constructor / Destructor

        public VMLPageDlgMiniNMManag()
            : base()
        {
        }

        #endregion


        #region implementation

        public override bool Create()
        {
            bool tbSuccess = false;

            // The running application has to implement ITAHMAppModelMain, because the cast result
            // is dereferenced on the next line.
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            _modelMain = _lorravexAppModelMain.GetModelMain();

            // first create the page for the specified wizard page id
            // create the page for Online
            VMLPageDlgMiniNM newPage = new VMLPageDlgMiniNM();
            // Each page gets this manager as its controller before it is registered under its page
            // ID.
            newPage._PM = this;
            AddPage(newPage, (int)PageIDDlgManager.PageDlgMiniNM);

            // create the page for Settings
            VMLPageDlgMiniNMSettings newPageSettings = new VMLPageDlgMiniNMSettings();
            newPageSettings._PM = this;
            AddPage(newPageSettings, (int)PageIDDlgManager.PageDlgMiniNMSettings);

            // create the page for Offline
            VMLPageDlgMiniNMOffline newPageOffline = new VMLPageDlgMiniNMOffline();
            newPageOffline._PM = this;
            AddPage(newPageOffline, (int)PageIDDlgManager.PageDlgMiniNMOffline);

            // get the parameter for the different pages.
            DlgMiniNMParameter paraLocal = _ivmFactory.GetParameter() as DlgMiniNMParameter;

            _para = paraLocal;

            // Subscribed before the first page is chosen, and removed again in Cleanup.
            _modelMain.INetAvailableStateChanged += new EventHandler<MISCBCustomEventArgs<bool?>>(_modelMain_INetAvailableStateChanged);

            if (null != _modelMain.MISClientMain)
            {
                // true == bAvailSts holds only for a non-null true, so false and null both go to
                // the one-argument overload, which asks the app model for its own internet state.
                bool? bAvailSts = _modelMain.MISClientMain.IsHttpInetAvailable();
                if (true == bAvailSts && null != bAvailSts)
                {
                    tbSuccess = SetOnlineStatePage(true, false);
                }
                else
                {
                    tbSuccess = SetOnlineStatePage(false);
                }
            }
            else
            {
                tbSuccess = SetOnlineStatePage(false);
            }


            return tbSuccess;
        }



        /// <summary>
        /// Runs on whichever thread raises the event; the page switch is queued onto the
        /// application dispatcher at Normal priority and uses e.Data as it is, so null selects the
        /// offline page. Exceptions from queueing are swallowed.
        /// </summary>
        void _modelMain_INetAvailableStateChanged(object sender, MISCBCustomEventArgs<bool?> e)
        {
            try
            {
                _lorravexAppModelMain.GetLorravexAppDispatcher().BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
                {
                    SetOnlineStatePage(e.Data, false);

                    return null;
                }), null);
            }
            catch (Exception)
            {
                // not much to log here
            }
        }


        // force finish with the current data, the button has to be active
        public override bool ImformCmdReqApplyOK()
        {
            _ = _para;
            return base.ImformCmdReqCancel();
        }

        // CANCEL -> the manager will close the window itself
        public override bool ImformCmdReqCancel()
        {
            _ = _para;
            return base.ImformCmdReqCancel();
        }

        // FORCE FINISH
        public override bool ImformCmdReqFinish()
        {
            _ = _para;
            return base.ImformCmdReqCancel();
        }

        /// <summary>
        /// Switches according to the app model's current internet state; returns false without
        /// switching when there is no app model.
        /// </summary>
        internal bool SetOnlineStatePage(bool overrideSettingsPage)
        {
            bool tbRes = false;

            if (null != _lorravexAppModelMain)
            {
                tbRes = SetOnlineStatePage(_lorravexAppModelMain.IsINetAvailable(), overrideSettingsPage);
            }

            return tbRes;
        }


        /// <summary>
        /// Chooses a page from a three-state value: true activates the online page, and false or
        /// null the offline page. Unless overrideSettingsPage is true, an active settings page is
        /// left in place and false is returned. For example, false with the settings page active
        /// and no override returns false; the same call with override true activates the offline
        /// page. Otherwise the result is whatever SetActivePage returns.
        /// </summary>
        internal bool SetOnlineStatePage(bool? onlineState, bool overrideSettingsPage)
        {
            bool tbRes = false;

            if (false == overrideSettingsPage)
            {
                int? pageID = GetActivePageID();
                if (null != pageID)
                {
                    if ((int)PageIDDlgManager.PageDlgMiniNMSettings == pageID && null != pageID)
                    {
                        return tbRes;
                    }
                }
            }
  
            if (null == onlineState)
            {
                tbRes = SetActivePage((int)PageIDDlgManager.PageDlgMiniNMOffline);
            }
            else
            {
                if (true == onlineState && null != onlineState)
                {
                        tbRes = SetActivePage((int)PageIDDlgManager.PageDlgMiniNM);
                }
                else if (false == onlineState && null != onlineState)
                {
                        tbRes = SetActivePage((int)PageIDDlgManager.PageDlgMiniNMOffline);
                }
            }

            return tbRes;
        }
        #endregion implementation


        #region PageController Delegates

        /// <summary>
        /// Direct navigation is treated as a forward step.
        /// </summary>
        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            return PageCalledOnNext(actPage);
        }

        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            bool tbNextStepCalled = true;

            if (null == actPage)
            {
                return false;
            }

            return tbNextStepCalled;
        }

        /// <summary>
        /// Back navigation is refused for every page, null or not.
        /// </summary>
        public override bool PageCalledOnBack(VMLPageBase page)
        {
            bool tbBackStepCalled = false;

            if (null == page)
            {
                return false;
            }

            return tbBackStepCalled;
        }


        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            if (null == page)
            {
                return false;
            }

            return true;
        }

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnShowPage(VMLPageBase page)
        {
            // nothing to do
        }

        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnHidePage(VMLPageBase page)
        {
            // for further clean up ....
        }

        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {
            // for further releasing resources
        }

        /// <summary>
        /// A null page counts as unmodified; otherwise the page's own IsModified decides.
        /// </summary>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            if (null == page)
            {
                return false;
            }

            // here you can attach additional checks
            // standard the page decides if modified 
            return page.IsModified;
        }

        public override bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnCancel(VMLPageBase page)
        {
        }

        public override bool PageCalledOnApply(VMLPageBase page)
        {
            return true;
        }

        // additional
        public override void PageCalledOnOK(VMLPageBase page)
        {
        }
        #endregion PageController Delegates

         #region forward calls to model view via main interface

        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        /// <summary>
        /// The main view model receives a newly created back-stack info object together with the
        /// active page.
        /// </summary>
        public override bool OnRealizePageBackStackView(System.Collections.Stack pageBackStack, VMLPageBase actPage)
        {
            VPageBackStackInfoStack pbackstack = new VPageBackStackInfoStack();
            
            return _vmlMainBase.OnSetStack(pbackstack, actPage);
        }

        public override void OnRealizeClose(MVShared.MView.Helper.WizCloseState closedState)
        {
            _vmlMainBase.OnRealizeClose(closedState);
        }

        /// <summary>
        /// Bottom-button changes are forwarded to the main view model's button navigation.
        /// </summary>
        public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }

        /// <summary>
        /// The handler is removed only when base cleanup reports success; a new delegate for the
        /// same method and instance compares equal, so -= removes the one added in Create.
        /// </summary>
        public override bool Cleanup(bool forceRelease)
        {
            bool tbCleanedUp = base.Cleanup(forceRelease);

            if (tbCleanedUp)
            {
                if (null != _modelMain)
                {
                    _modelMain.INetAvailableStateChanged -= new EventHandler<MISCBCustomEventArgs<bool?>>(_modelMain_INetAvailableStateChanged);
                }
            }

            return tbCleanedUp;
        }

        #endregion 
    }

}
