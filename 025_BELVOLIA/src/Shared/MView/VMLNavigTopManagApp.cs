using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using BELVOLIA.Shared.View.Helper;

namespace BELVOLIA.Shared.MView
{
    /// <summary>Page manager of the top navigation (bread crumbs and back link); it holds the one navigation page.</summary>
    class VMLNavigTopManagApp : VMLPageManagBase
    {
        public VMLNavigTopManagApp() : base()
        {
        }

        public override bool Create()
        {
            bool bOk = base.Create();
            if (!bOk)
                return bOk;

            BELVOLIA.NavigTop.VMLNavigTop navigTop = new BELVOLIA.NavigTop.VMLNavigTop();
            navigTop._PM = this;
            AddPage(navigTop, (int)PageIDApp.NavigTop);
            return SetActivePage((int)PageIDApp.NavigTop, false);
        }

        /// <summary>Forwards the back stack to the navigation page.</summary>
        public override bool InformBackStackChange(VPageBackStackInfoStack pageBackStack, VMLPageBase actPage)
        {
            IVMLNavigTop navig = GetActivePage() as IVMLNavigTop;
            return navig != null && navig.SetStack(pageBackStack, actPage);
        }
    }
}
