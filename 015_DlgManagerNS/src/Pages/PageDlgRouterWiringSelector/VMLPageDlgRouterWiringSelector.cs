/*
 * Page logic for the router wiring selector. Each lifecycle override passes the page itself to the
 * PageCalled method for the same event and returns that method's bool where the base expects one.
 * Only OnInitPage runs the base version first. ShowWiringImages shows the images window modally
 * over a gray background, maps its answer to the parameter's Result, and then closes the wizard.
 */
using System.Windows;

using MVShared.MView.BaseClasses;


namespace DlgManagerNS.Pages.PageDlgRouterWiringSelector
{
    public class VMLPageDlgRouterWiringSelector : VMLPageBase
    {
        public DlgRouterWiringSelectorParameter param { get { return GetParam<DlgRouterWiringSelectorParameter>(); } }
        public VMPageDlgRouterWiringSelector vm { get { return GetVM<VMPageDlgRouterWiringSelector>(); } }
        public override void OnInitPage()
        {
            // The base initialisation runs before the shared handler, so anything the base
            // prepares is ready when that handler runs.
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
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

        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            PageCalledOnOK(this);    
        }

        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }

        internal void ShowWiringImages(WiringImage wiringImage)
        {            
            // The images window becomes the child of a gray background window, and it is that
            // wrapper which is shown.
            MVShared.View.Controls.IWndGrayBackgroundChild wndImages = DlgRouterWiringImages.GetInstance(wiringImage);
            MVShared.View.Controls.IWndGrayBackground wndGrayBackground = MVShared.View.Controls.WndGrayBackground.GetInstance(wndImages);

            // Shown modally over _PM.wndOwnable; the result is true, false or null.
            bool? result = wndGrayBackground.ShowDialog(_PM.wndOwnable);

            // Only true maps to Continue; false and null (a close without a result) both map to
            // Abort.
            if (result == true)
            {
                param.Result = DlgRouterWiringSelectorResult.Continue;
            }
            else
            {
                param.Result = DlgRouterWiringSelectorResult.Abort;
            }

            // The wizard always closes with CloseOk, whichever result was set, so callers read the
            // outcome from param.Result and not from the close state.
            _PM.CloseWizWithCleanup(MVShared.MView.Helper.WizCloseState.CloseOk);
        }

    }
}
