/*
 * Holds the selection state of the left navigation links as observable boolean flags, one per
 * page, for the view to bind to. SetActiveLink maps a page id to its flag. It first clears every
 * flag it handles through RemoveAllSelections and then sets the matching one, so afterwards
 * exactly one of those eight flags is true. The flag objects are created once in the constructor,
 * and this class afterwards changes only their Value, so bindings to them keep working.
 */
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using BELVOLIA.Shared.View.Helper;
using MVShared.MView.DatabindingHelper;

namespace BELVOLIA.NavigLeft
{
    class VMNavigLeft : VMPageBase
    {
        public VMNavigLeft()
            :base()
        {
            // Both connection flags start as true, so until the first SetActiveLink call two links
            // show as selected.
            ConnOverviewSelected = new MViewType<bool>(true);
            ConnCnfNetw2Selected = new MViewType<bool>(true);
            NetworkOverviewSelected = new MViewType<bool>(false);
            SharesSelected = new MViewType<bool>(false);
            RouterCnfOverviewSelected = new MViewType<bool>(false);
            SettingsSelected = new MViewType<bool>(false);
            
            
            HelpErrorDiagSelected = new MViewType<bool>(false);
            StatusCheckSelected = new MViewType<bool>(false);
        }

        #region Properties
        public MViewType<bool> ConnOverviewSelected { get; set; }

        public MViewType<bool> ConnCnfNetw2Selected { get; set; }

        public MViewType<bool> NetworkOverviewSelected { get; set; }

        public MViewType<bool> SharesSelected { get; set; }

        public MViewType<bool> RouterCnfOverviewSelected { get; set; }

        public MViewType<bool> HelpErrorDiagSelected { get; set; }

        public MViewType<bool> StatusCheckSelected { get; set; }

        public MViewType<bool> SettingsSelected { get; set; }

        public MViewType<bool> Lnk8Selected { get; set; }
        #endregion

        #region Function
        /// <summary>
        /// Ids without a case here pass through the switch untouched, which leaves the current
        /// selection as it was.
        /// </summary>
        public void SetActiveLink(PageIDApp id)
        {

            switch (id)
            {
                case PageIDApp.PageConnOverview:
                    // Clearing first keeps a single link highlighted; without it the previous
                    // page's flag would stay true alongside the new one.
                    RemoveAllSelections();
                    ConnOverviewSelected.Value = true;
                    break;
                case PageIDApp.PageConnCnfNetw2:
                    RemoveAllSelections();
                    ConnCnfNetw2Selected.Value = true;
                    break;
                case PageIDApp.PageNetworkOverview:
                    RemoveAllSelections();
                    NetworkOverviewSelected.Value = true;
                    break;
                case PageIDApp.PageShares:
                    RemoveAllSelections();
                    SharesSelected.Value = true;
                    break;
                case PageIDApp.PageRouterCnfOverview:
                    RemoveAllSelections();
                    RouterCnfOverviewSelected.Value = true;
                    break;
                case PageIDApp.PageSettings:
                    RemoveAllSelections();
                    SettingsSelected.Value = true;
                    break;
                case PageIDApp.PageHelpErrorDiag:
                    RemoveAllSelections();
                    HelpErrorDiagSelected.Value = true;
                    break;
                case PageIDApp.PageStatusCheck:
                    RemoveAllSelections();
                    StatusCheckSelected.Value = true;
                    break;
            }
        }
        /// <summary>
        /// Sets Value to false on each flag that SetActiveLink can raise.
        /// </summary>
        private void RemoveAllSelections()
        {
            ConnOverviewSelected.Value = false;
            ConnCnfNetw2Selected.Value = false;
            NetworkOverviewSelected.Value = false;
            SharesSelected.Value = false;
            RouterCnfOverviewSelected.Value = false;
            SettingsSelected.Value = false;
            HelpErrorDiagSelected.Value = false;
            StatusCheckSelected.Value = false;
        }
        #endregion
    }
}
