using System.Collections.Generic;
using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;

namespace MVShared.MView.Helper
{
    /// <summary>
    /// View model of the top navigation (VNavigTop): a back link and up to four bread-crumb links.
    /// </summary>
    public class VMNavigTop : VMPageBase
    {
        public MViewType<bool> BackButtonIsEnabled { get; set; }
        public MViewType<NavBreadCrumbParameterObj> ParameterBack { get; set; }
        public MViewType<NavBreadCrumbParameterObj> Parameter1 { get; set; }
        public MViewType<NavBreadCrumbParameterObj> Parameter2 { get; set; }
        public MViewType<NavBreadCrumbParameterObj> Parameter3 { get; set; }
        public MViewType<NavBreadCrumbParameterObj> Parameter4 { get; set; }

        public VMNavigTop()
        {
            BackButtonIsEnabled = new MViewType<bool>(false);
            ParameterBack = new MViewType<NavBreadCrumbParameterObj>(new NavBreadCrumbParameterObj() { VisibilityProp = Visibility.Collapsed });
            Parameter1 = new MViewType<NavBreadCrumbParameterObj>(new NavBreadCrumbParameterObj() { VisibilityProp = Visibility.Collapsed });
            Parameter2 = new MViewType<NavBreadCrumbParameterObj>(new NavBreadCrumbParameterObj() { VisibilityProp = Visibility.Collapsed });
            Parameter3 = new MViewType<NavBreadCrumbParameterObj>(new NavBreadCrumbParameterObj() { VisibilityProp = Visibility.Collapsed });
            Parameter4 = new MViewType<NavBreadCrumbParameterObj>(new NavBreadCrumbParameterObj() { VisibilityProp = Visibility.Collapsed });
        }

        /// <summary>
        /// Shows a back stack whose first entry is the active page and whose further entries are
        /// the older pages, newest first (as the main window's page manager pushes them): the
        /// links run from the oldest page to the active one, which is not clickable, and the back
        /// link goes to the entry after the active page.
        /// </summary>
        public void SetStack(VPageBackStackInfoStack stack)
        {
            List<VPageBackStackInfo> entries = new List<VPageBackStackInfo>();
            if (stack != null)
            {
                foreach (VPageBackStackInfo entry in stack)
                {
                    if (entries.Count == 4)
                    {
                        break;
                    }
                    entries.Add(entry);
                }
            }
            int? actPageID = entries.Count > 0 ? entries[0].PageID : null;

            MViewType<NavBreadCrumbParameterObj>[] slots = new MViewType<NavBreadCrumbParameterObj>[] { Parameter1, Parameter2, Parameter3, Parameter4 };
            for (int i = 0; i < slots.Length; i++)
            {
                if (i < entries.Count)
                {
                    VPageBackStackInfo entry = entries[entries.Count - 1 - i];
                    bool isActPage = (i == entries.Count - 1);
                    slots[i].Value = new NavBreadCrumbParameterObj()
                    {
                        CMDParameter = new VMLPageMngCMDParameter() { SourcePage = actPageID, TargetPage = entry.PageID, KillStack = false },
                        IsEnabled = !isActPage,
                        PageName = entry.Title,
                        VisibilityProp = Visibility.Visible
                    };
                }
                else
                {
                    slots[i].Value = new NavBreadCrumbParameterObj() { IsEnabled = false, VisibilityProp = Visibility.Collapsed };
                }
            }

            bool canGoBack = entries.Count > 1;
            ParameterBack.Value = new NavBreadCrumbParameterObj()
            {
                CMDParameter = canGoBack ? new VMLPageMngCMDParameter() { SourcePage = actPageID, TargetPage = entries[1].PageID, KillStack = false } : null,
                IsEnabled = canGoBack,
                VisibilityProp = Visibility.Visible
            };
            BackButtonIsEnabled.Value = canGoBack;
        }
    }
}
