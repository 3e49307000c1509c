/*
 * Drives the wizard's top breadcrumb bar. Each activation rebuilds the back link, which targets
 * the NavTopBack page id while keeping the page stack. It fills the first crumb with a fixed title
 * and hides the remaining three crumbs, then defers to the page base. SetStack enables the back
 * button only when the given back stack holds at least one entry. The other lifecycle overrides
 * forward to the matching PageCalled callbacks.
 */
using MVShared.MView;
using MVShared.MView.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using MVShared.View.Controls;

namespace WizFWUpdateNS.NavigTop
{
    /// <summary>
    /// Logic of the top navigation bar.
    /// </summary>
    class VMLNavigTop : VMLPageBase, IVMLNavigTop
    {
        /// <summary>
        /// Resolved through GetVM on each access and may be null, which OnSetActive and SetStack
        /// check before use.
        /// </summary>
        public VMNavigTop vm { get { return this.GetVM<VMNavigTop>(); } }

        public override void OnInitPage()
        {
            base.OnInitPage();

            PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Builds the breadcrumb bar: a back link (back in the page stack) and one visible title; slots 2
        /// to 4 stay hidden.
        /// </summary>
        public override bool OnSetActive()
        {
            // Without a view model nothing can be bound, so activation fails and
            // PageCalledOnSetActive is never reached.
            if (this.vm == null)
                return false;

            VMLPageMngCMDParameter pCMDBack = new VMLPageMngCMDParameter();

            pCMDBack.KillStack = false;                           // the Stack must be preserved
            pCMDBack.TargetPage = (int)WizFWUpdateNS.Shared.View.Helper.PageIDWizFWUpdate.NavTopBack;
            pCMDBack.SourcePage = (int)WizFWUpdateNS.Shared.View.Helper.PageIDWizFWUpdate.NavigTop;
            // The back crumb carries only the command parameter and enabled state; it has no page
            // name.
            vm.ParameterBack.Value = new NavBreadCrumbParameterObj()
            {
                CMDParameter = pCMDBack,
                IsEnabled = true,
            };
            // Enabled unconditionally here; a later SetStack call may disable it again based on
            // the stack contents.
            SetBackButtonEnable(true);

            vm.Parameter1.Value = new NavBreadCrumbParameterObj()
            {
                PageName = "Firmware aktualisieren",
                IsEnabled = false,
                VisibilityProp = Visibility.Visible
            };

            // Visibility.Hidden keeps the slot's layout space in WPF, so the bar keeps its width
            // while slots 2 to 4 show nothing.
            vm.Parameter2.Value = new NavBreadCrumbParameterObj()
            {
                IsEnabled = false,
                VisibilityProp = Visibility.Hidden
            };

            vm.Parameter3.Value = new NavBreadCrumbParameterObj()
            {
                IsEnabled = false,
                VisibilityProp = Visibility.Hidden
            };

            vm.Parameter4.Value = new NavBreadCrumbParameterObj()
            {
                IsEnabled = false,
                VisibilityProp = Visibility.Hidden
            };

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
        } // OnHidePage()

        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        } // OnCleanupPage()

        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        } // OnQueryIsModified()

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        } // OnQueryCancel()

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        } // OnCancel()       

        /// <summary>
        /// Looks the view model up again and silently does nothing when it is null.
        /// </summary>
        public void SetBackButtonEnable(bool enable)
        {
            VMNavigTop vmNavigTop = base.GetVM<VMNavigTop>();

            if (vmNavigTop != null)
                vmNavigTop.BackButtonIsEnabled.Value = enable;
        }
        /// <summary>
        /// Example: a stack with 2 entries enables back and returns true; an empty stack disables
        /// back and returns true; a null stack or missing view model disables back and returns
        /// false.
        /// </summary>
        public bool SetStack(VPageBackStackInfoStack _vpgeBSInfoStack, VMLPageBase actPage)
        {
            bool Ret = false;
            bool btnBackEnabled = false;

            if (this.vm != null && _vpgeBSInfoStack != null)
            {
                if (_vpgeBSInfoStack.Count() > 0)
                {
                    btnBackEnabled = true;
                }
                
                Ret = true;
            }
            // Runs even when Ret stays false, so a missing stack or view model always leaves the
            // back button disabled.
            this.SetBackButtonEnable(btnBackEnabled);
            
            return Ret;
        }
    }
}
