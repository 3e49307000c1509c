using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgHotSpotSettings
{
    /// <summary>
    /// Page manager of the hotspot settings dialog: one page with OK and Abbrechen. OK reports
    /// OK only when the page accepted its changes (a country selection without hotspots keeps
    /// the dialog open); Abbrechen reports Cancel.
    /// </summary>
    internal class VMLPageDlgHotSpotSettingsManag : VMLPageManagBase
    {
        private DlgHotSpotSettingsParameter _para;

        public override bool Create()
        {
            VMLPageDlgHotSpotSettings page = new VMLPageDlgHotSpotSettings();
            page._PM = this;
            AddPage(page, (int)PageIDDlgManager.PageDlgHotSpotSettings);

            _para = _ivmFactory.GetParameter() as DlgHotSpotSettingsParameter;
            if (_para != null)
            {
                NavigBottomParameter hidden = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);
                OnRealizeBottomButton(NavigBottomBtnID.NEXT, hidden);
                OnRealizeBottomButton(NavigBottomBtnID.BACK, hidden);
                OnRealizeBottomButton(NavigBottomBtnID.OK, new NavigBottomParameter("OK", Visibility.Visible, true, true, false));
                OnRealizeBottomButton(NavigBottomBtnID.Cancel, new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true));
            }

            return SetActivePage((int)PageIDDlgManager.PageDlgHotSpotSettings, false);
        }

        public override bool ImformCmdReqApplyOK()
        {
            bool closed = base.ImformCmdReqApplyOK();
            if (closed && _para != null)
            {
                _para.Result = DlgHotSpotSettingsResult.OK;
            }
            return closed;
        }

        public override bool ImformCmdReqCancel()
        {
            if (_para != null)
            {
                _para.Result = DlgHotSpotSettingsResult.Cancel;
            }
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
