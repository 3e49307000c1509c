using System.Windows;

using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;

namespace WizConnectionNS.NavigBottom
{
    /// <summary>
    /// Page logic of the wizard's bottom button bar: the captions from the language resources,
    /// and the button states the pages set through the bottom manager.
    /// </summary>
    internal class VMLNavigBottom : VMLPageBase, IVMLWizNavigButton
    {
        private VMNavigBottom vm;

        #region VMLPageBase
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);

            vm = GetVM<VMNavigBottom>();
        }

        public override bool OnSetActive()
        {
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            if (vm != null)
            {
                string resBtnNext = GetRDEntry("StringBtnNext");
                string resBtnAbort = GetRDEntry("StringBtnAbort");
                string resBtnCommit = GetRDEntry("StringBtnCommit");
                string resBtnFinished = GetRDEntry("StringBtnFinished");

                vm.SetBtnAbort(new NavigBottomParameter(resBtnAbort, Visibility.Visible, true, false, false));
                vm.SetBtnCommit(new NavigBottomParameter(resBtnCommit, Visibility.Visible, true, false, false));
                vm.SetBtnFinished(new NavigBottomParameter(resBtnFinished, Visibility.Visible, true, false, false));
                vm.SetBtnNext(new NavigBottomParameter(resBtnNext, Visibility.Visible, true, false, false));
            }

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
        #endregion

        private static string GetRDEntry(string key)
        {
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)PageIDWizConnection.NavigBottom, key) as string;
        }

        #region IVMLWizNavigButton
        public bool SetButtonNavigation(MVShared.View.Helper.NavigBottomBtnID id, NavigBottomParameter para)
        {
            if (vm == null)
            {
                return false;
            }
            return vm.SetButtonNavigation(id, para);
        }
        #endregion
    }
}
