using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizFWUpdateNS.NavigBottom;
using WizFWUpdateNS.Shared.View.Helper;

namespace WizFWUpdateNS.Shared.MView
{
    /// <summary>
    /// Hosts the bottom navigation bar (VMLNavigBottom) for the whole run of the wizard and hands
    /// the pages' button states on to it.
    /// </summary>
    class VMLNavigBottomManagWizFWUpdate : VMLPageManagBase, IVMLWizNavigButton
    {
        public override bool Create()
        {
            if (!base.Create())
                return false;

            VMLNavigBottom vmlNavigBottom = new VMLNavigBottom();
            vmlNavigBottom._PM = this;
            AddPage(vmlNavigBottom, (int)PageIDWizFWUpdate.NavigBottom);
            return SetActivePage((int)PageIDWizFWUpdate.NavigBottom, false);
        }

        /// <summary>
        /// False when the bar is not active or not ready.
        /// </summary>
        public bool SetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para)
        {
            IVMLWizNavigButton bar = GetActivePage() as IVMLWizNavigButton;
            return bar != null && bar.SetButtonNavigation(id, para);
        }
    }
}
