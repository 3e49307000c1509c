/*
 * Lifecycle handler for the router-mode wizard page, tied to VMPageCnfRouterMode and the shared
 * WizConnectionParameter through its generic base. Every override forwards to the matching base
 * PageCalledOn method, passing itself, and returns that result unchanged. Only initialization and
 * activation do anything more.
 */
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfRouterMode
{
    public class VMLPageCnfRouterMode : VMLPageBaseEx<VMPageCnfRouterMode, WizConnectionParameter>
    {
        public override void OnInitPage()
        {
            // Base initialization runs first, and then the page is handed to PageCalledOnInitPage.
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }


        public override bool OnSetActive()
        {
            // The wizard buttons are set to 0 on every activation, before the activation is
            // forwarded.
            _PM.SetWizardButtons(0);
            return base.PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            return base.PageCalledOnKillActive(this);
        }


        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return base.PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }


        public override bool OnNext()
        {
            return base.PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }

    }
}
