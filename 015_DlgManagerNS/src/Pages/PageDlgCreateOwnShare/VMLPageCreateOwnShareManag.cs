using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgCreateOwnShare
{
    /// <summary>
    /// Page manager of the create-own-share dialog: one page that holds the folder part and the
    /// printer part, each with its own share button. The bottom bar only closes the dialog; the
    /// result is OK once one share was created, else it stays None.
    /// </summary>
    internal class VMLPageCreateOwnShareManag : VMLPageManagBase
    {
        public override bool Create()
        {
            VMLPageDlgCreateOwnShare page = new VMLPageDlgCreateOwnShare();
            // The child parts need the manager for their progress and message dialogs.
            page.SetPM(this);
            AddPage(page, (int)PageIDDlgManager.PageDlgCreateOwnShare);

            if (_ivmFactory.GetParameter() is DlgCreateOwnShareParameter)
            {
                NavigBottomParameter hidden = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);
                OnRealizeBottomButton(NavigBottomBtnID.NEXT, hidden);
                OnRealizeBottomButton(NavigBottomBtnID.BACK, hidden);
                OnRealizeBottomButton(NavigBottomBtnID.CANCEL, hidden);
                OnRealizeBottomButton(NavigBottomBtnID.CLOSE, new NavigBottomParameter("Schließen", Visibility.Visible, true, false, true));
            }

            return SetActivePage((int)PageIDDlgManager.PageDlgCreateOwnShare, false);
        }

        /// <summary>
        /// Schließen: closes without touching the result the share parts have set.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            return base.ImformCmdReqCancel();
        }

        public override bool ImformCmdReqFinish()
        {
            return base.ImformCmdReqCancel();
        }

        public override bool OnRealizePageBackStackView(System.Collections.Stack pageBackStack, VMLPageBase actPage)
        {
            return _vmlMainBase.OnSetStack(new VPageBackStackInfoStack(), actPage);
        }

        public override void OnRealizeClose(WizCloseState closedState)
        {
            _vmlMainBase.OnRealizeClose(closedState);
        }

        public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
    }
}
