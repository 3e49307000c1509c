/*
 * Fills the top navigation bar's back entry and breadcrumb slots when its page becomes active.
 * Every page-lifecycle event is passed on to the matching PageCalled method of VMLPageBase, with
 * this object as the page. The VMNavigTop view model is looked up through GetVM on each access
 * rather than kept in a field, so the code checks it for null before writing to it. SetStack and
 * SetBackButtonEnable serve the IVMLNavigTop interface. SetStack only reports whether both the
 * view model and the given stack exist.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.View.Controls;
using System.Windows;

namespace DlgManagerNS.NavigTop
{
    /// <summary>
    /// ViewModel-Layer for naviTop-Navigation
    /// </summary>
    class VMLNavigTop : VMLPageBase, IVMLNavigTop
    {
        #region fields
        #region access containng VM
        /// <summary>
        /// Resolved again on every read and may be null, which OnSetActive and SetStack check for.
        /// </summary>
        public VMNavigTop vm { get { return base.GetVM<VMNavigTop>(); } }
        #endregion // access containng VM
        #endregion // fields

        #region VMLPageBase
        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Returns false without touching the bar when no view model is found. Otherwise it
        /// replaces all five breadcrumb values before the base decides the result.
        /// </summary>
        public override bool OnSetActive()
        {
            if (vm == null)
            {
                return false;
            }

            // The back entry carries a navigation command parameter whose page numbers are passed
            // on exactly as written here, and the entry stays enabled.
            vm.ParameterBack.Value = new NavBreadCrumbParameterObj()
            {
                CMDParameter = new VMLPageMngCMDParameter()
                {
                    KillStack = false,
                    SourcePage = 1,
                    TargetPage = -5
                },
                IsEnabled = true
            };
            SetBackButtonEnable(true);

            // Only the first breadcrumb slot carries text. It is visible but not enabled, while
            // slots two to four below are collapsed.
            vm.Parameter1.Value = new
                NavBreadCrumbParameterObj()
                {
                    PageName = "DlgManager",
                    IsEnabled = false,
                    VisibilityProp = System.Windows.Visibility.Visible
                };

            vm.Parameter2.Value = new
                NavBreadCrumbParameterObj()
                {
                    IsEnabled = false,
                    VisibilityProp = System.Windows.Visibility.Collapsed
                };

            vm.Parameter3.Value = new
                NavBreadCrumbParameterObj()
                {
                    IsEnabled = false,
                    VisibilityProp = System.Windows.Visibility.Collapsed
                };

            vm.Parameter4.Value = new
                NavBreadCrumbParameterObj()
                {
                    IsEnabled = false,
                    VisibilityProp = System.Windows.Visibility.Collapsed
                };

            // The breadcrumb values are already written when the base decides, so they stay set
            // even if this returns false.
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
        #endregion // VMLPageBase

        #region IVMLNavigTop

        /// <summary>
        /// Does its own GetVM lookup and does nothing if no VMNavigTop is available.
        /// </summary>
        public void SetBackButtonEnable(bool enable)
        {
            VMNavigTop _vmNavigTop = GetVM<VMNavigTop>();
            if (_vmNavigTop != null)
            {
                _vmNavigTop.BackButtonIsEnabled.Value = enable;
            }
        }

        /// <summary>
        /// Returns true only when both the view model and the passed stack are non-null.
        /// </summary>
        public bool SetStack(VPageBackStackInfoStack _vpgeBSInfoStack, VMLPageBase actPage)
        {
            bool result = false;
            if (vm != null)
            {
                if (_vpgeBSInfoStack != null)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion // IVMLNavigTop
    }
}
