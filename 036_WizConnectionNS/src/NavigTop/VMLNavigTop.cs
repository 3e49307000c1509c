using System.Linq;
using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizConnectionNS.Shared.View.Helper;

namespace WizConnectionNS.NavigTop
{
    /// <summary>
    /// Page logic of the wizard's top bar: the Back button (enabled while there is a page to go
    /// back to) and the title of the current page.
    /// </summary>
    internal class VMLNavigTop : VMLPageBase, IVMLNavigTop
    {
        public VMNavigTop vm { get { return base.GetVM<VMNavigTop>(); } }

        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            if (vm == null)
            {
                return false;
            }

            // Back asks the page manager for the previous page of its stack.
            vm.ParameterBack.Value = new NavBreadCrumbParameterObj()
            {
                CMDParameter = new VMLPageMngCMDParameter()
                {
                    KillStack = false,
                    SourcePage = (int)PageIDWizConnection.NavigTop,
                    TargetPage = (int)PageIDWizConnection.NavTopBack
                },
                IsEnabled = true
            };
            SetBackButtonEnable(false);

            vm.Parameter1.Value = new NavBreadCrumbParameterObj() { IsEnabled = false, VisibilityProp = Visibility.Visible };
            vm.Parameter2.Value = new NavBreadCrumbParameterObj() { IsEnabled = false, VisibilityProp = Visibility.Collapsed };
            vm.Parameter3.Value = new NavBreadCrumbParameterObj() { IsEnabled = false, VisibilityProp = Visibility.Collapsed };
            vm.Parameter4.Value = new NavBreadCrumbParameterObj() { IsEnabled = false, VisibilityProp = Visibility.Collapsed };

            return base.PageCalledOnSetActive(this);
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

        public void SetBackButtonEnable(bool enable)
        {
            if (vm != null)
                vm.BackButtonIsEnabled.Value = enable;
        }

        /// <summary>
        /// Shows the current page's title and enables Back while the stack holds a page.
        /// </summary>
        public bool SetStack(VPageBackStackInfoStack backStack, VMLPageBase actPage)
        {
            if (vm == null || backStack == null)
            {
                SetBackButtonEnable(false);
                return false;
            }
            vm.Parameter1.Value = new NavBreadCrumbParameterObj()
            {
                PageName = actPage != null ? actPage.PageStackTitle : null,
                IsEnabled = false,
                VisibilityProp = Visibility.Visible
            };
            SetBackButtonEnable(backStack.Count() > 0);
            return true;
        }
    }
}
