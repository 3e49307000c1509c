using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System.Windows;

namespace DlgManagerNS.NavigBottom
{
    /// <summary>
    /// Business logic of the NavigBottom class.
    /// </summary>
    class VMLNavigBottom : VMLPageBase, IVMLWizNavigButton
    {
        /// <summary>
        /// Set in OnInitPage; before that it is null, and the methods that use it check for that
        /// first.
        /// </summary>
        VMNavigBottom vm;

        #region VMLPageBase overrides
        /// <summary>
        /// Called, when the page is initially created.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();
            //Call the base function in the end.
            PageCalledOnInitPage(this);
            // vm is fetched after PageCalledOnInitPage, so anything that runs inside that call
            // sees vm as null.
            vm = base.GetVM<VMNavigBottom>();
        }

        /// <summary>
        /// Called, when the page is active.
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            //Call the base function in the end.
            return PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Called, when the page is shown.
        /// </summary>
        public override void OnShowPage()
        {
            // Button texts are read from the language resources each time the page is shown, so a
            // language change appears the next time it is shown.
            if (vm != null)
            {
                // A missing entry or a non-string value becomes null through the "as" cast and is
                // passed on as a null label.
                string btnImageText_BTN_ControllNext = DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)LanguageLibs.General, "StringBtnNext") as string;
                string btnImageText_BTN_ControllAbort = DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)LanguageLibs.General, "StringBtnAbort") as string;
                string btnImageText_BTN_ControllCommit = DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)LanguageLibs.General, "StringBtnCommit") as string;
                string btnImageText_BTN_ControllFinished = DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)LanguageLibs.General, "StringBtnFinished") as string;



                // All four buttons are set visible with the same flags every time, which overrides
                // any earlier setting made through SetButtonNavigation.
                vm.SetBtnAbort(new NavigBottomParameter(btnImageText_BTN_ControllAbort, Visibility.Visible, true, false, false));
                vm.SetBtnCommit(new NavigBottomParameter(btnImageText_BTN_ControllCommit, Visibility.Visible, true, false, false));
                vm.SetBtnFinished(new NavigBottomParameter(btnImageText_BTN_ControllFinished, Visibility.Visible, true, false, false));
                vm.SetBtnNext(new NavigBottomParameter(btnImageText_BTN_ControllNext, Visibility.Visible, true, false, false));
            }
            //Call the base function in the end.
            PageCalledOnShowPage(this);
        }


        /// <summary>
        /// Called, when the page gets inactive. This means, the current page isn't shown anymore.
        /// </summary>
        /// <returns>Return false, when the page shouldn't be terminated. Otherwise return true.</returns>
        public override bool OnKillActive()
        {
            //Call the base function in the end.
            return PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Called, when the page is hidden.
        /// </summary>
        public override void OnHidePage()
        {
            //Call the base function in the end.
            PageCalledOnHidePage(this);
        }

        /// <summary>
        /// Called, when the page will be destroyed.
        /// </summary>
        public override void OnCleanupPage()
        {
            //Call the base function in the end.
            PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// Called, when the content of the page is modified but not applyed.
        /// </summary>
        /// <returns>Return true, if the page content is modified but not applyed. Otherwise return false.</returns>
        public override bool OnQueryIsModified()
        {
            //Call the base function in the end.
            return PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// Called, if the cancel button is pressed. This means and discards the current content of the page.
        /// </summary>
        /// <returns>Return true, if the page can still discard ists content. Otherwise you have to return false. This can 
        /// be by example because you don't know if the propertie changes are valid.</returns>
        public override bool OnQueryCancel()
        {
            //Call the base function in the end.
            return PageCalledOnQueryCancel(this);
        }

        /// <summary>
        /// Call, when the cancel button is pressed and the page content can still get discard its content.
        /// </summary>
        public override void OnCancel()
        {
            //Call the base function in the end.
            PageCalledOnCancel(this);
        }
        #endregion VMLPageBase overrides

        /// <summary>
        /// Returns false when vm is not set yet, meaning before OnInitPage has run.
        /// </summary>
        public bool SetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para)
        {
            if (vm != null)
            {
                return vm.SetButtonNavigation(id, para);
            }

            return false;
        }
    }
}
