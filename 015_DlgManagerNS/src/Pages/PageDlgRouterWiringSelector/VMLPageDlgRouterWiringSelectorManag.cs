/*
 * Page manager for the router wiring selector dialog. It registers a single page and reads the
 * dialog parameter from the factory. When a parameter was supplied it configures the bottom
 * buttons so that only CLOSE is visible, and then activates the page. Base-class navigation
 * callbacks accept forward and finish steps for non-null pages and refuse back steps, while page,
 * back-stack, close and bottom-button requests are handed to the main view model.
 */
using System.Collections.Generic;

using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;

using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;
using DlgManagerNS.Shared.View.Helper;


namespace DlgManagerNS.Pages.PageDlgRouterWiringSelector
{
    // DlgRouterWiringSelector
    class VMLPageDlgRouterWiringSelectorManag : VMLPageManagBase
    {
        #region Properties

        /// <summary>
        /// Dialog parameter from the factory; null if none was supplied or it has another type, in
        /// which case the buttons are left unconfigured.
        /// </summary>
        DlgRouterWiringSelectorParameter _para = null;

        #endregion Properties



        #region Constructor / Destructor

        public VMLPageDlgRouterWiringSelectorManag()
            : base()
        {
        }

        #endregion Constructor / Destructor


        #region implementation

        public override bool Create()
        {
            bool tbSuccess = false;

            // first create the page for the specified wizard page id
            // create the page
            VMLPageDlgRouterWiringSelector newPage = new VMLPageDlgRouterWiringSelector();
            // The page gets this manager as its controller before it is registered under its ID.
            newPage._PM = this;
            AddPage(newPage, (int)PageIDDlgManager.PageDlgRouterWiringSelector);

            // get the parameter for the different pages.
            DlgRouterWiringSelectorParameter paraLocal = _ivmFactory.GetParameter() as DlgRouterWiringSelectorParameter;

            _para = paraLocal;

            // Buttons are configured only when a parameter of the expected type exists; the page
            // is activated either way, and Create returns the activation result.
            if (null != _para)
            {
                // set the initial configuration
                ConfigureButtons();
            }

            // check at the end for the start screen
            tbSuccess = SetActivePage((int)PageIDDlgManager.PageDlgRouterWiringSelector);

            return tbSuccess;
        }


        /// <summary>
        /// Shows the CLOSE button with its label and collapses CANCEL, BACK and NEXT through one
        /// shared parameter object. Each call passes through OnRealizeBottomButton to the main view
        /// model, so that model has to be set when Create runs.
        /// </summary>
        void ConfigureButtons()
        {
            // A null label, collapsed visibility and all three flags false make up the template
            // shared by the hidden buttons.
            NavigBottomParameter bparaCollapsed = new NavigBottomParameter(null, System.Windows.Visibility.Collapsed, false, false, false);


            NavigBottomParameter bpara = new NavigBottomParameter("Schließen",
                                                                   System.Windows.Visibility.Visible,
                                                                   true, false, true);

            OnRealizeBottomButton(NavigBottomBtnID.CLOSE, bpara);

            // hide the other buttons on the bottom
            OnRealizeBottomButton(NavigBottomBtnID.CANCEL, bparaCollapsed);
            OnRealizeBottomButton(NavigBottomBtnID.BACK, bparaCollapsed);
            OnRealizeBottomButton(NavigBottomBtnID.NEXT, bparaCollapsed);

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

        #endregion implementation


        #region PageController Delegates

        /// <summary>
        /// Direct navigation is handled as a forward step.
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
        /// Back navigation returns false for every page.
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


        /// <summary>
        /// Finish is accepted for any non-null page.
        /// </summary>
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
        /// A null page reports unmodified; otherwise the page's own IsModified decides.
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

        /// <summary>
        /// Cancel queries are always answered with true, so this manager never blocks cancelling.
        /// </summary>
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

        /// <summary>
        /// Page views are realised by the base class unchanged.
        /// </summary>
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
        /// Used by ConfigureButtons as well as by the base class; every button change ends in the
        /// main view model's OnSetButtonNavigation.
        /// </summary>
        public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }

        #endregion forward calls to model view via main interface

    }

}
