/*
 * Page manager for the password dialog. Create registers the single password page, sets up the
 * bottom buttons when the factory parameter is a DlgPasswordParameter, and activates the page. The
 * OK, Finish and Cancel commands write the outcome into that shared parameter before the base
 * handling runs; this is how the dialog's caller gets the result. Navigation callbacks only accept
 * or refuse, since there is one page. View, back stack, close and button requests are forwarded to
 * _vmlMainBase.
 */
using System.Collections.Generic;
using System.Windows;

using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Shared.View.Helper;


namespace DlgManagerNS.Pages.PageDlgPassword
{
    internal class VMLPageDlgPasswordManag : VMLPageManagBase
    {
        //--------------------- Felder ------------------------
        #region Felder

        private DlgPasswordParameter _para;

        #endregion

        //--------------------- Methoden ---------------------
        #region Methoden


        // Erstelle die Pages
        public override bool Create()
        {
            // Holds the result of SetActivePage, which is what Create returns.
            bool bRes = false;

            VMLPageDlgPassword pageVML = new VMLPageDlgPassword();
            // Gives the page a reference to this manager before it is registered under its page
            // ID.
            pageVML._PM = this;
            AddPage(pageVML, (int)PageIDDlgManager.PageDlgPassword);

            #region Parameter

            // The as cast yields null for any other parameter type. In that case the button setup
            // is skipped, and the command handlers below do not write a Result.
            _para = _ivmFactory.GetParameter() as DlgPasswordParameter;
            if (_para != null)
            {
                // para1 has no text and is collapsed, and it is used for both Apply and Help. Only
                // OK and Cancel stay visible, labelled "OK" and "Abbrechen".
                NavigBottomParameter para1 = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);
                NavigBottomParameter para3 = new NavigBottomParameter("OK", Visibility.Visible, true, true, false);
                NavigBottomParameter para5 = new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true);

                // Each call goes through OnRealizeBottomButton, so the settings reach the main
                // layer's button navigation.
                OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.Apply, para1);
                OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.OK, para3);
                OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.Cancel, para5);
                OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.Help, para1);
            }

            #endregion

            // Activation happens whether or not the parameter matched. Its success is Create's
            // result.
            bRes = this.SetActivePage((int)PageIDDlgManager.PageDlgPassword, false);

            return bRes;
        }

        #region Informiert ueber den GUI-Command - Apply

        /// <summary>
        /// Marks the result OK before the base handling runs, so the value is already set when the
        /// base acts on the command.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            if (_para != null)
            {
                _para.Result = DlgPasswordResult.OK;
            }

            return base.ImformCmdReqApplyOK();
        }
        #endregion

        #region Informiert ueber den GUI-Command - Cancel

        /// <summary>
        /// Records Cancel before the base cancel handling runs.
        /// </summary>
        public override bool ImformCmdReqCancel()
        {
            if (_para != null)
            {
                _para.Result = DlgPasswordResult.Cancel;
            }

            return base.ImformCmdReqCancel();
        }
        #endregion

        #region Informiert ueber den GUI-Command - Finish

        /// <summary>
        /// Finish is treated like OK and also records DlgPasswordResult.OK.
        /// </summary>
        public override bool ImformCmdReqFinish()
        {
            if (_para != null)
            {
                _para.Result = DlgPasswordResult.OK;
            }

            return base.ImformCmdReqFinish();
        }

        #endregion
        //---------------------------------------------------
        #region Realisiert die Bitte des Pages, direkt die Pageansicht zu wechseln

        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            // A direct navigation request is treated as Next, which here only checks that the page
            // is not null.
            return this.PageCalledOnNext(actPage);
        }
        #endregion

        //---------------------------------------------------
        //---------------------------------------------------

        #region Implementation of interface MVShared.MView.BaseClasses.IVMLPageManag3

        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            // With only one page there is nowhere to move. Next succeeds for any non-null page and
            // changes nothing.
            if (actPage == null)
                return false;


            return true;

        }

        #endregion

        #region Implementation of interface MVShared.MView.BaseClasses.IVMLPageManag2

        /// <summary>
        /// Back is refused for every page, null or not, because there is no earlier page.
        /// </summary>
        public override bool PageCalledOnBack(VMLPageBase page)
        {
            if (page == null)
                return false;


            return false;
        }

        #endregion

        #region Implementation of interface MVShared.MView.BaseClasses.IVMLPageManag1

        /// <summary>
        /// Finish succeeds for any non-null page. The result itself is set in ImformCmdReqFinish.
        /// </summary>
        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            if (page == null)
                return false;

            return true;
        }
        #endregion


        #region Implementation of interface MVShared.MView.BaseClasses.IVMLPage2PageManag

        /// <summary>
        /// Called when the page is starting.
        /// </summary>
        /// <param name="page"></param>
        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }
        /// <summary>
        /// Called when the page is becoming the default.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            // Always allows the page to become active.
            return true;
        }
        /// <summary>
        /// Called when the pages data are shown.
        /// </summary>
        /// <param name="page"></param>
        public override void PageCalledOnShowPage(VMLPageBase page)
        {
        }
        /// <summary>
        /// Called when the page is ceasing to be the default.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            // Always allows the page to be left.
            return true;
        }
        /// <summary>
        /// Called when the page's data is hiding.
        /// </summary>
        /// <param name="page"></param>
        public override void PageCalledOnHidePage(VMLPageBase page)
        {
        }
        /// <summary>
        /// Called when the page is ending.
        /// </summary>
        /// <param name="page"></param>
        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {
        }

        /// <summary>
        /// Called when the page is asked if it is modified,
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            // Null-safe: a null page counts as unmodified.
            return page != null ? page.IsModified : false;
        }

        /// <summary>
        /// Called when the page is ask if it is dirty
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public override bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            // never ask me
            return true;
        }

        /// <summary>
        /// Called when the page is cancelled.
        /// </summary>
        /// <param name="page"></param>
        public override void PageCalledOnCancel(VMLPageBase page)
        {
        }

        /// <summary>
        /// Called when the page's data is applied.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public override bool PageCalledOnApply(VMLPageBase page)
        {
            // never ask me
            return true;
        }
        /// <summary>
        /// Called when the page is confirmed with OK.
        /// </summary>
        /// <param name="page"></param>
        public override void PageCalledOnOK(VMLPageBase page)
        {
        }

        #endregion


        #region Implementation of interface MVShared.MView.BaseClasses.IVMLBasePage2PageManag

        /// <summary>
        /// Forwards to the base page-view handling unchanged.
        /// </summary>
        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        #endregion

        #region Implementation of interface MVShared.MView.BaseClasses.IVMLBasePage3PageManag

        public override bool OnRealizePageBackStackView(System.Collections.Stack pageBackStack, VMLPageBase actPage)
        {
            // pageBackStack is not used. A newly constructed info stack is passed to the main
            // layer together with the current page.
            MVShared.View.Helper.VPageBackStackInfoStack info = new MVShared.View.Helper.VPageBackStackInfoStack();
            return _vmlMainBase.OnSetStack(info, actPage);
        }

        public override void OnRealizeClose(WizCloseState closedState)
        {
            // Close requests are passed straight to the main layer, which handles the actual
            // closing.
            _vmlMainBase.OnRealizeClose(closedState);
        }
        #endregion

        #region Implementation of interface MVShared.MView.BaseClasses.IVMLBasePage7PageManag

        public override bool OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            // Every bottom-button change, including the setup in Create, ends up here and goes to
            // the main layer's button navigation.
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
        #endregion

        #endregion
    }
}
