using MVShared.MView.BaseClasses;
using MVShared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgRouterWiringSelector
{
    /// <summary>
    /// View model of the wiring type selector: one command per wiring type; the WLAN picture of the
    /// type is shown when the PC reaches the router over WLAN.
    /// </summary>
    public class VMPageDlgRouterWiringSelector : VMPageBase
    {
        public VMLPageDlgRouterWiringSelector vml { get { return GetVML<VMLPageDlgRouterWiringSelector>(); } }
        public DlgRouterWiringSelectorParameter param { get { return vml.GetParam<DlgRouterWiringSelectorParameter>(); } }

        public CustomCommandTarget CCTStandard { get; set; }
        public CustomCommandTarget CCTUniversal { get; set; }
        public CustomCommandTarget CCTIP { get; set; }

        public VMPageDlgRouterWiringSelector()
        {
            CCTStandard = new CustomCommandTarget();
            CCTStandard.Executed += (sender, parameter) => ShowWiringImages(WiringImage.Standard, WiringImage.StandardWLAN);
            CCTUniversal = new CustomCommandTarget();
            CCTUniversal.Executed += (sender, parameter) => ShowWiringImages(WiringImage.Universal, WiringImage.UniversalWLAN);
            CCTIP = new CustomCommandTarget();
            CCTIP.Executed += (sender, parameter) => ShowWiringImages(WiringImage.IP, WiringImage.IPWLAN);
        }

        private void ShowWiringImages(WiringImage wired, WiringImage wlan)
        {
            vml.ShowWiringImages(param.IsWLANConnectionToRouter ? wlan : wired);
        }
    }
}
