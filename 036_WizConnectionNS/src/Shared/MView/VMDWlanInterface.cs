using System;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// A WLAN adapter as offered in the wizard's adapter lists.
    /// </summary>
    public class VMDWlanInterface
    {
        public MViewType<string> InterfaceDescription { get; set; }
        public MViewType<Guid> InterfaceGuid { get; set; }
        public MViewType<VMWlanInterfaceState> WLanIfaceState { get; set; }

        public VMDWlanInterface()
        {
            InterfaceDescription = new MViewType<string>(string.Empty);
            InterfaceGuid = new MViewType<Guid>(Guid.Empty);
            WLanIfaceState = new MViewType<VMWlanInterfaceState>(VMWlanInterfaceState.NotReady);
        }
    }
}
