/*
 * Page logic for the wizard's bottom navigation bar. Each lifecycle override hands itself to the
 * matching PageCalled... hook of VMLPageBase. Only OnShowPage does work of its own: it fills the
 * four buttons with localized captions. The view model is fetched once in OnInitPage and cached.
 * Until that call has run, OnShowPage and SetButtonNavigation do nothing with the buttons. Other
 * logic changes buttons through IVMLWizNavigButton, which passes an ID and a parameter on to the
 * view model.
 */
using System.Windows;

using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using WizAccessErrorNS.Shared.MView;

namespace WizAccessErrorNS.NavigBottom
{
    /// <summary>
    /// Represents the ViewModelLogic for the NavigBottom
    /// </summary>
    internal class VMLNavigBottom : VMLPageBase, IVMLWizNavigButton
    {
        /// <summary>
        /// Cached view model of this bar. It is null until OnInitPage runs, so both OnShowPage and
        /// SetButtonNavigation check it before use.
        /// </summary>
        private VMNavigBottom vm;

        #region VMLPageBase
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);

            // Looked up only here; the other members reuse this reference.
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
                // Captions come from the shared factory's resource manager, in the NavigBottom
                // culture section. The as-cast gives null when an entry is not a string.
                string resBtnNext = WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)CultureID.NavigBottom, "StringBtnNext") as string;
                string resBtnAbort = WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)CultureID.NavigBottom, "StringBtnAbort") as string;
                string resBtnCommit = WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)CultureID.NavigBottom, "StringBtnCommit") as string;
                string resBtnFinished = WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)CultureID.NavigBottom, "StringBtnFinished") as string;

                // Runs on every showing and passes the same visibility and flag values to all four
                // buttons; only the caption differs.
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

        #region IVMLWizNavigButton
        public bool SetButtonNavigation(MVShared.View.Helper.NavigBottomBtnID id,
                                               NavigBottomParameter para)
        {
            // Returns false rather than throwing when called before OnInitPage has cached the view
            // model.
            if (vm == null)
            {
                return false;
            }
            return vm.SetButtonNavigation(id, para);
        }
        #endregion
    }
}
