using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizConnectionNS.NavigTop;
using WizConnectionNS.Shared.View.Helper;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Manages the wizard's top bar (one page, <see cref="VMLNavigTop"/>) and hands it the page
    /// manager's back stack.
    /// </summary>
    class VMLNavigTopManagWizConnection : VMLPageManagBase
    {
        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        public override bool Create()
        {
            bool ret = base.Create();
            if (!ret) return ret;

            VMLNavigTop navigTop = new VMLNavigTop();
            navigTop._PM = this;
            this.AddPage(navigTop, (int)PageIDWizConnection.NavigTop);

            ret = this.SetActivePage((int)PageIDWizConnection.NavigTop);
            return ret;
        }

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        public override bool InformBackStackChange(VPageBackStackInfoStack pageBackStack, VMLPageBase actPage)
        {
            IVMLNavigTop navigTop = GetActivePage() as IVMLNavigTop;
            return navigTop != null && navigTop.SetStack(pageBackStack, actPage);
        }
    }
}
