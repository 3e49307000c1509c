using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using MVShared.MView.DatabindingHelper;
using DlgManagerNS.Shared.View;
using DlgManagerNS.NavigTop;
using MVShared.MView;
using MVShared.MView.Helper;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Shared.MView
{
    /// <summary>
    /// Manager of the top navigation page
    /// </summary>
    internal class VMLNavigTopManagDlgManager : VMLPageManagBase
    {
        public VMLNavigTopManagDlgManager()
            : base()
        {

        }

        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }
        /// <summary>
        /// Base creation first, then the single NavigTop page is registered under
        /// PageIDDlgManager.NavigTop and made active; any failure returns false.
        /// </summary>
        public override bool Create()
        {
            bool bret = false;

            bret = base.Create();
            if (bret == false)
            {
                return bret;
            }

            // create NavigTop pagemanagers and getthe their pages
            VMLNavigTop navigtopanbieterSeitenverwaltung = new VMLNavigTop();
            // The page needs its back-reference to this manager before it is added.
            navigtopanbieterSeitenverwaltung._PM = this;
            // ... and you must insert some pages at special positions
            AddPage(navigtopanbieterSeitenverwaltung, (int)PageIDDlgManager.NavigTop);

            // set the first active page
            bret = SetActivePage((int)PageIDDlgManager.NavigTop, false);
            return bret;
        }

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        // you must overwrite this, if you need the backstack and dont have another class
        // for interaction with external persistance or another project
        public override bool InformBackStackChange(VPageBackStackInfoStack pageBackStack,
            VMLPageBase actPage)
        {
            // Passes the back stack only to an active page that implements IVMLNavigTop; otherwise
            // returns false and nothing is updated.
            bool bret = false;
            
            // there is no special information about the change
            VMLPageBase pageNavigTop = GetActivePage();
            if (pageNavigTop != null)
            {
                IVMLNavigTop navigTop = pageNavigTop as IVMLNavigTop;
                if (navigTop != null)
                {
                    bret = navigTop.SetStack(pageBackStack, actPage);
                }
            }
            return bret;
        }    
    }
}
