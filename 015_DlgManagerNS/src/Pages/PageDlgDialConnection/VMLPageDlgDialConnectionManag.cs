/*
 * Manages the dial-connection dialog as a collection holding one page, registered and activated
 * under id 13. Create adds the page and reads the start parameter from the view-model factory.
 * When that parameter is a DlgDialConnectionParameter, Create rebuilds the bottom bar so that only
 * the Verbinden commit button and the Abbrechen cancel button are visible. Every bottom-button,
 * back-stack and close request is handed to the main view model layer through _vmlMainBase, and
 * the navigation hooks mostly answer with fixed results.
 */
using System.Collections;
using System.Collections.Generic;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Shared.MView;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.MView.DatabindingHelper;
using System.Windows;

namespace DlgManagerNS.Pages.PageDlgDialConnection
{
    #region ManagerClass
    /// <summary>
    /// Bearbeitet die Seitennavigation der Page-Collection.
    /// </summary>
    class VMLPageDlgDialConnectionManag : VMLPageManagBase
    {
        /// <summary>
        /// Set once in Create. It stays null when the factory returns another parameter type, and
        /// then no bottom-button call is made here.
        /// </summary>
        DlgDialConnectionParameter _para;

        #region construct
        public VMLPageDlgDialConnectionManag()
        {
        }
        #endregion // construct

        #region override virtual-methods
        /// <summary>
        /// Erstellt die zur Anzeige kommenden Seiten und fügt sie der PageCollection hinzu.
        /// </summary>
        public override bool Create()
        {
            bool result = false;

            //Folder-Seiten
            VMLPageDlgDialConnection _vmlPageDlgDialConnection = new VMLPageDlgDialConnection();
            // The page's _PM back-reference to this manager is set before AddPage.
            _vmlPageDlgDialConnection._PM = this;
            // The id 13 must match the one passed to SetActivePage below.
            this.AddPage(_vmlPageDlgDialConnection, 13);

            _para = _ivmFactory.GetParameter() as DlgDialConnectionParameter;
            if (_para != null)
            {
                // Order matters because each call overwrites the earlier state of the same button.
                // All four buttons are first collapsed, then the commit button is set again by
                // DisableCommitButton and the cancel button by the Abbrechen parameter, so next
                // and apply stay hidden.
                this.DisableAllButtons();
                this.DisableCommitButton();
                this.OnRealizeBottomButton(NavigBottomBtnID._3btnNaviCancel, new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true));
            }

            // The result is that of activating page 13; the button setup above has already run
            // either way.
            result = base.SetActivePage(13, false);

            return result;
        }

        private void DisableAllButtons()
        {
            // One parameter object, with no text, Collapsed and all three flags false, is reused
            // for the next, commit, cancel and apply buttons.
            NavigBottomParameter _param = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);

            this.OnRealizeBottomButton(NavigBottomBtnID._4btnNaviNext, _param);
            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, _param);
            this.OnRealizeBottomButton(NavigBottomBtnID._3btnNaviCancel, _param);
            this.OnRealizeBottomButton(NavigBottomBtnID._1btnNaviApply, _param);
        }

        /// <summary>
        /// Apply, cancel and finish requests go straight to the base class without touching the
        /// parameter.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            return base.ImformCmdReqApplyOK();
        }

        public override bool ImformCmdReqCancel()
        {
            return base.ImformCmdReqCancel();
        }

        public override bool ImformCmdReqFinish()
        {
            return base.ImformCmdReqFinish();
        }

        #region navigation-aspect
        /// <summary>
        /// Direct navigation is treated as a next request, so it succeeds for any non-null page.
        /// </summary>
        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            return this.PageCalledOnNext(actPage);
        }

        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            if (actPage == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Going back is refused for every page, null or not.
        /// </summary>
        public override bool PageCalledOnBack(VMLPageBase page)
        {
            if (page == null)
            {
                return false;
            }
            
            return false;
        }

        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            if (page == null)
            {
                return false;
            }

            return true;
        }
        #endregion // navigation-aspect

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        /// <summary>
        /// These lifecycle hooks accept unconditionally and do no work of their own. Only init
        /// passes the call to the base.
        /// </summary>
        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnShowPage(VMLPageBase page)
        {
        }

        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnHidePage(VMLPageBase page)
        {
        }

        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {
        }

        /// <summary>
        /// Returns the page's own IsModified flag; a null page counts as unmodified.
        /// </summary>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            if (page != null)
            {
                return page.IsModified;
            }

            return false;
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

        public override void PageCalledOnOK(VMLPageBase page)
        {
        }

        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            bool _result = base.OnRealizePageView(newPage);

            return _result;
        }

        /// <summary>
        /// A new, empty VPageBackStackInfoStack is handed to the main layer, and its answer becomes
        /// the result.
        /// </summary>
        public override bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
        {
            MVShared.View.Helper.VPageBackStackInfoStack _vpgeBSInfoStack = new MVShared.View.Helper.VPageBackStackInfoStack();

            return _vmlMainBase.OnSetStack(_vpgeBSInfoStack, actPage);
        }

        public override void OnRealizeClose(WizCloseState closedState)
        {
            _vmlMainBase.OnRealizeClose(closedState);
        }

        /// <summary>
        /// All bottom-button changes, including those from Create and the two commit-button
        /// methods, end up in the main layer's OnSetButtonNavigation.
        /// </summary>
        public override bool OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID id, MVShared.MView.Helper.NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }

        #endregion // override virtual-methods

        #region public-methods
        /// <summary>
        /// Beeinflusst den Commit-Button
        /// </summary>
        public void DisableCommitButton()
        {
            // Keeps the Verbinden commit button visible. It differs from EnableCommitButton only
            // in its second and third flags, which are false here and true there.
            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, new NavigBottomParameter("Verbinden", Visibility.Visible, false, false, false));
        }

        /// <summary>
        /// Beeinflusst den Commit-Button
        /// </summary>
        public void EnableCommitButton()
        {
            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, new NavigBottomParameter("Verbinden", Visibility.Visible, true, true, false));
        }
        #endregion // public-methods
    }
    #endregion // ManagerClass
}
