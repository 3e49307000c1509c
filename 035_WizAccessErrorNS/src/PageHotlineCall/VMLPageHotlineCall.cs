using MVShared.MView.BaseClasses;
using WizAccessErrorNS.Shared.MView;
using WizAccessErrorNS.Shared.View.Helper;

namespace WizAccessErrorNS.PageHotlineCall
{
    /// <summary>
    /// Shown by the solution page when the diagnosis keeps giving a code of the same category and
    /// no further solution exists: the user is to call the hotline with the code. Next gives up
    /// on the fault page, which sends the report when the wizard closes.
    /// </summary>
    public class VMLPageHotlineCall : VMLPageBaseEx<VMPageHotlineCall, WizAccessErrorParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next);
            string code = param._InpixErrorCode.ToString();
            vm.ErrorCode.Value = "Fehlercode " + code;
            vm.HotlineText.Value = "Der Assistent hat keine weitere Lösung für dieses Problem. Bitte wenden Sie sich an die Hotline und nennen Sie den Fehlercode " + code + ".";
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public override bool OnNext()
        {
            return _PM.SetActivePage((int)PageIDWizAccessError.PageFault, true);
        }
    }
}
