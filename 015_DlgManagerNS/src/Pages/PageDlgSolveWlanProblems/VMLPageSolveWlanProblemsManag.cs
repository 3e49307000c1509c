/*
 * Page manager for the WLAN-problems dialog, which holds a single page. Create builds and
 * registers that page, reads the dialog parameter, sets up the bottom buttons and activates the
 * page. The OK and Cancel requests later write a result into that same parameter. The page
 * lifecycle callbacks mostly return fixed answers, and requests for the back stack, closing and
 * bottom buttons are forwarded to the main logic object in _vmlMainBase.
 */
using System.Collections;
using System.Windows;

using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;

using MVShared.View.Helper;

using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgSolveWlanProblems
{
    /// <summary>
    /// *****************************************
    /// Class: VMLPageSolveWlanProblemsManag
    /// *****************************************
    /// 
    /// Page Logic Class PageDlgSolveWlanProblems.
    /// Ask for wlan problems.
    /// 
    /// </summary>
    internal class VMLPageSolveWlanProblemsManag : VMLPageManagBase
    {
        #region Declarations

        /// <summary>
        /// Read once in Create. It is null when the factory supplies no parameter or one of another
        /// type, and then neither the buttons nor any result are set.
        /// </summary>
        private DlgSolveWlanProblemsParameter _para;

        #endregion Declarations

        #region overrides
        /// *****************************************
        /// Section: overrides
        /// *****************************************
        public override bool Create()
        {
            // The page gets its _PM back-reference and is registered under
            // PageDlgSolveWlanProblems before SetActivePage activates that same id. Create returns
            // SetActivePage's result.
            bool ret = false;

            // All pages in this manager have to be created
            // In order to add to the list in VLMPageManagBase
            // Create page instance and set property
            VMLPageDlgSolveWlanProblems page = new VMLPageDlgSolveWlanProblems();

            // Special child class member, reference to the manager
            page._PM = this;

            // Add all pages which should be traversed
            AddPage(page, (int)PageIDDlgManager.PageDlgSolveWlanProblems);

            _para = _ivmFactory.GetParameter() as DlgSolveWlanProblemsParameter;

            if(_para != null)
            {
                ConfigureButtons();
            }

            // Method of base class: SetActivePage
            ret = SetActivePage((int)PageIDDlgManager.PageDlgSolveWlanProblems, false);

            // End
            return ret;
        }

        /// <summary>
        /// Shows only the OK button, labelled "OK"; ExtraButton, Help and Cancel are collapsed with
        /// no text. Each setting goes through OnRealizeBottomButton to the main logic object.
        /// </summary>
        private void ConfigureButtons()
        {
            var invisible = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);
            var visible = new NavigBottomParameter("OK", Visibility.Visible, true, true, false);

            OnRealizeBottomButton(NavigBottomBtnID.OK, visible);
            OnRealizeBottomButton(NavigBottomBtnID.ExtraButton, invisible);
            OnRealizeBottomButton(NavigBottomBtnID.Help, invisible);
            OnRealizeBottomButton(NavigBottomBtnID.Cancel, invisible);
        }

        /// <summary>
        /// Records OK on the parameter, if there is one, before the base class handles the request,
        /// and returns the base result.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            var vm = GetActivePage() as VMLPageDlgSolveWlanProblems;

            if (_para != null)
            {
                _para.Result = SolveWlanProblemsResult.OK;
            }

            return base.ImformCmdReqApplyOK();
        }

        /// <summary>
        /// Same pattern as ImformCmdReqApplyOK, but records Cancel instead.
        /// </summary>
        public override bool ImformCmdReqCancel()
        {
            if (_para != null)
            {
                _para.Result = SolveWlanProblemsResult.Cancel;
            }

            return base.ImformCmdReqCancel();
        }

        #region Methods: Own Navigation
        //////////////////////////////////
        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            // Same as next
            return PageCalledOnNext(actPage);
        }
        #endregion Methods: Own Navigation

        #region Methods: MVVM Page events
        ////////////////////////////////

        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            // Direct navigation also lands here. Returns true for any non-null page and false only
            // for null.
            bool ret = false;

            if (actPage == null)
            {
                return ret;
            }

            ret = true;

            return ret;
        }

        public override bool PageCalledOnBack(VMLPageBase page)
        {
            // Returns false in every case, whether or not the page is null.
            bool ret = false;

            if (page == null)
            {
                return ret;
            }

            return ret;
        }

        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            // Like PageCalledOnNext: true for any non-null page.
            bool ret = false;

            if (page == null)
            {
                return ret;
            }

            ret = true;

            return ret;
        }

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);

            return;
        }

        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            // SetActive, KillActive, QueryCancel and Apply in this manager all answer true
            // unconditionally, whatever page is passed.
            bool ret = true;
            return ret;
        }

        public override void PageCalledOnShowPage(VMLPageBase page)
        {
            // Do nothing
        }

        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            bool ret = true;
            return ret;
        }

        public override void PageCalledOnHidePage(VMLPageBase page)
        {
            // Do nothing
        }

        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {
            // Do nothing
        }

        // Modified
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            // Defers to the page's own IsModified flag; a null page counts as unmodified.
            bool ret = false;

            if (page != null)
            {
                ret = page.IsModified;
            }

            return ret;
        }

        public override bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            bool ret = true;
            return ret;
        }

        public override void PageCalledOnCancel(VMLPageBase page)
        { }

        public override bool PageCalledOnApply(VMLPageBase page)
        {
            bool ret = true;
            return ret;
        }

        public override void PageCalledOnOK(VMLPageBase page)
        { }
        #endregion Methods: MVVM Page events

        #region Methods: MVVM Manager call
        //////////////////////////////////
        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            bool ret = false;

            ret = base.OnRealizePageView(newPage);

            return ret;
        }

        public override bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
        {
            bool ret = false;

            // The main logic object receives a newly constructed VPageBackStackInfoStack together
            // with the active page, and its OnSetStack result is returned.
            var vPageBackStackInfoStack = new VPageBackStackInfoStack();

            // new VPageBackStackInfoStack
            ret = _vmlMainBase.OnSetStack(vPageBackStackInfoStack, actPage);

            return ret;
        }

        /// <summary>
        /// This method and OnRealizeBottomButton forward straight to _vmlMainBase. The button
        /// method returns the OnSetButtonNavigation result unchanged.
        /// </summary>
        public override void OnRealizeClose(WizCloseState closedState)
        {
            _vmlMainBase.OnRealizeClose(closedState);
        }

        public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
        #endregion Methods: MVVM Manager call
        #endregion overrides
    }
}
