/*
 * Logic for a password page. On activation it shows the header passed in the page parameter. On
 * Apply it copies the entered password back into that parameter before the common apply handling
 * runs. The remaining page calls forward to the base PageCalled methods.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MVShared.MView.Helper;

namespace DlgManagerNS.Pages.PageDlgPassword
{
    public class VMLPageDlgPassword : VMLPageBase
    {
        #region Accessors
        public DlgPasswordParameter param { get { return base.GetParam<DlgPasswordParameter>(); } }
        public VMPageDlgPassword vm { get { return base.GetVM<VMPageDlgPassword>(); } }
        #endregion
        #region PageCalls
        public override bool OnSetActive()
        {
            // Replaces the view model's placeholder header with the caller's text each time the
            // page becomes active.
            vm.Header.Value = param.Header;

            return PageCalledOnSetActive(this); 
        }
        public override bool OnApply()
        {
            // Apply stops with false if ApplyChanges fails, before the base apply handling runs.
            if (!ApplyChanges()) { return false; }
            return PageCalledOnApply(this);
        }
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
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
        #endregion
        #region Methods
        internal bool ApplyChanges()
        {
            bool nextStep = false;

            vm.Header.Value = param.Header;
            // Both the binding helper and its Passwd value are checked. If either is missing, the
            // parameter keeps its previous password.
            if (vm.PasswordBoxDB != null && vm.PasswordBoxDB.Passwd != null)
            {
                param.Password = vm.PasswordBoxDB.Passwd.Value;
            }

            // Nothing here can fail, so every call returns true and OnApply always continues to
            // PageCalledOnApply.
            nextStep = true;
            return nextStep;
        }
        #endregion
    }
}
