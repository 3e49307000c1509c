/*
 * Runs the edit-network-device dialog as a single-page manager. Create registers the page,
 * collapses every bottom button, shows only OK and Cancel, and activates the page. The Imform
 * requests write the outcome into the shared DlgEditNetworkDeviceParameter, and each of them ends
 * through the base cancel request. Page callbacks mostly accept without checks and always refuse
 * Back; button and view requests are forwarded to _vmlMainBase.
 */
using System.Collections;
using System.Windows;
using DlgManagerNS.Pages.PageDlgEditNetworkDevice;
using DlgManagerNS.Shared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgEditNetworkDevice
{
    internal class VMLPageDlgEditNetworkDeviceManag : VMLPageManagBase
    {
        #region Members

        /// <summary>
        /// Taken from the factory in Create; it is null before Create runs or when the factory
        /// supplies another parameter type, and then no result is recorded.
        /// </summary>
        private DlgEditNetworkDeviceParameter _para;

        #endregion


        #region Public methods

        public override bool Create()
        {
            bool retVal = false;

            VMLPageDlgEditNetworkDevice page1 = new VMLPageDlgEditNetworkDevice();
            // Back-link so the page can send its requests to this manager.
            page1._PM = this;
            base.AddPage(page1, (int)PageIDDlgManager.PageDlgEditNetworkDevice);


            // The as-cast gives null for any other parameter type, so the outer cast never throws
            // and the buttons are left as they were.
            _para = (DlgEditNetworkDeviceParameter)(_ivmFactory.GetParameter() as DlgEditNetworkDeviceParameter);

            if (_para != null)
            {

                // Collapsing all four buttons first keeps Next and Back hidden; OK and Cancel are
                // then realized again over that.
                DisableAllButtons();

                OnRealizeBottomButton(NavigBottomBtnID.OK,
                                      new NavigBottomParameter("OK",
                                                               Visibility.Visible,
                                                               true,
                                                               true,
                                                               false));
                OnRealizeBottomButton(NavigBottomBtnID.Cancel,
                                      new NavigBottomParameter("Abbrechen",
                                                               Visibility.Visible,
                                                               true,
                                                               false,
                                                               true));

            }

            // Activation runs whether or not _para was found, and its result is what Create
            // returns.
            retVal = base.SetActivePage((int)PageIDDlgManager.PageDlgEditNetworkDevice);


            return retVal;

        }

        /// <summary>
        /// Zunfuelligst disablen wir alle Butons
        /// </summary>
        private void DisableAllButtons()
        {
            // One collapsed parameter object with no caption is reused for all four buttons.
            NavigBottomParameter tmpBp = new NavigBottomParameter(null,
                                                                  Visibility.Collapsed,
                                                                  false,
                                                                  false,
                                                                  false);

            OnRealizeBottomButton(NavigBottomBtnID.Next, tmpBp);
            OnRealizeBottomButton(NavigBottomBtnID.OK, tmpBp);
            OnRealizeBottomButton(NavigBottomBtnID.Cancel, tmpBp);
            OnRealizeBottomButton(NavigBottomBtnID.Back, tmpBp);
        }

        /// <summary>
        /// Records OK, then ends through the base cancel request; this field is what
        /// DlgEditNetworkDevice.ShowDialog returns.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            if (_para != null)
            {
                _para.dlgEditNetworkDeviceResult = DlgEditNetworkDeviceResult.OK;
            }

            return base.ImformCmdReqCancel();
        }

        public override bool ImformCmdReqCancel()
        {

            if (_para != null)
            {
                _para.dlgEditNetworkDeviceResult = DlgEditNetworkDeviceResult.Cancel;
            }


            return base.ImformCmdReqCancel();
        }

        /// <summary>
        /// Leaves the result as it is, which is None unless something set it earlier, and ends
        /// through the base cancel request.
        /// </summary>
        public override bool ImformCmdReqFinish()
        {
            return base.ImformCmdReqCancel();
        }

        #endregion

        #region Callbacks From Pages

        /// <summary>
        /// Direct navigation is accepted for any non-null page, the same as Next.
        /// </summary>
        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            return PageCalledOnNext(actPage);
        }

        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            if (actPage == null)
            {
                return false;
            }

            return true;
        }

        public override bool PageCalledOnBack(VMLPageBase page)
        {
            // Both branches give false, so Back is always refused.
            return page != null ? false : false;
        }

        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            if (page == null)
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

        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            // A null page counts as unmodified.
            return page != null ? page.IsModified : false;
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
        #endregion

        #region Callbacks From MVHostingMain

        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        /// <summary>
        /// The passed back stack is not read; a new VPageBackStackInfoStack is handed to the host
        /// together with the active page.
        /// </summary>
        public override bool OnRealizePageBackStackView(Stack pageBackStack,
                                                        VMLPageBase actPage)
        {
            VPageBackStackInfoStack info = new VPageBackStackInfoStack();

            return _vmlMainBase.OnSetStack(info, actPage);
        }

        public override void OnRealizeClose(WizCloseState closedState)
        {

            _vmlMainBase.OnRealizeClose(closedState);
        }

        /// <summary>
        /// The button changes from Create and DisableAllButtons all reach the host through here.
        /// </summary>
        public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);

        }


        #endregion
    }
}
