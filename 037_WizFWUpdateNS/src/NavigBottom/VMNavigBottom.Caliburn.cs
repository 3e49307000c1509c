/*
 * Connects the wizard's bottom navigation bar to the page lifecycle. Each lifecycle override
 * passes itself to the matching PageCalled* method of VMLPageBase, and OnInitPage also looks up
 * the VMNavigBottom view-model that owns the buttons. OnShowPage gives the Abort, Commit, Finished
 * and Next buttons localized captions. SetButtonNavigation lets other pages change one button
 * through IVMLWizNavigButton. OnInitPage has to run first, because vm stays null until then and
 * both button paths do nothing.
 */
using System.Windows;

using MVShared;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;

using WizFWUpdateNS.Shared.MView;

using DlgMisc;
using WizFWUpdateNS.Shared.Model;


namespace WizFWUpdateNS.NavigBottom
{
    /// <summary>
    /// View-Model for NavigBottom
    /// </summary>
    internal class VMLNavigBottom : VMLPageBase, IVMLWizNavigButton
    {
        /// <summary>
        /// Set only in OnInitPage. It stays null if GetVM returns no VMNavigBottom, which turns
        /// OnShowPage's button setup and SetButtonNavigation into no-ops.
        /// </summary>
        private VMNavigBottom vm;

        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);

            // 引用操作此页的ViewModel
            vm = base.GetVM<VMNavigBottom>();
        }
        public override bool OnSetActive()
        {
            return base.PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            if (vm != null)
            {
                // Captions are read from resource dictionary 4 by key. The as-cast leaves a
                // caption null when the entry is not a string.
                string btnNextText = (WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(4, "StringBtnNext")) as string;
                string btnAbortText = (WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(4, "StringBtnAbort")) as string;
                string btnCommitText = (WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(4, "StringBtnCommit")) as string;
                string btnFinishedText = (WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(4, "StringBtnFinished")) as string;
                // All four buttons are sent the same Visibility.Visible and flag values on every
                // show; only the caption differs between them.
                vm.SetBtnAbort(new NavigBottomParameter(btnAbortText, Visibility.Visible, true, false, false));
                vm.SetBtnCommit(new NavigBottomParameter(btnCommitText, Visibility.Visible, true, false, false));
                vm.SetBtnFinished(new NavigBottomParameter(btnFinishedText, Visibility.Visible, true, false, false));
                vm.SetBtnNext(new NavigBottomParameter(btnNextText, Visibility.Visible, true, false, false));
            }
            // The base notification comes after the buttons are filled, and it still runs when vm
            // is null.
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

        #region IVMLWizNavigButton
        public bool SetButtonNavigation(MVShared.View.Helper.NavigBottomBtnID id, NavigBottomParameter para)
        {
            // Returns false without forwarding while vm is unset, so the caller can tell that the
            // request was not applied.
            if (vm == null)
                return false;
            return vm.SetButtonNavigation(id, para);
        }
        #endregion IVMLWizNavigButton
    }
}
