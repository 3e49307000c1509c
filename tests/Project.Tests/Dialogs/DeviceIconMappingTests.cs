using DlgManagerNS.Pages.PageDlgEditNetworkDevice;
using DlgManagerNS.Shared.View.Helper;
using MVShared.MView;
using Xunit;

namespace Project.Tests.Dialogs
{
    /// <summary>
    /// The icon the edit-device dialog proposes for a device the user gave no icon.
    /// </summary>
    public class DeviceIconMappingTests
    {
        [Fact]
        public void DefaultIconFollowsTheDeviceType()
        {
            VMLPageDlgEditNetworkDevice page = new VMLPageDlgEditNetworkDevice();

            Assert.Equal(NetworkDeviceUserInfoIcon.FritzBox, page.GetUserInfoIconFromNetworkDeviceType(MVNetworkDeviceType.Cable, true));
            Assert.Equal(NetworkDeviceUserInfoIcon.PCCable, page.GetUserInfoIconFromNetworkDeviceType(MVNetworkDeviceType.Cable, false));
            Assert.Equal(NetworkDeviceUserInfoIcon.FritzBox, page.GetUserInfoIconFromNetworkDeviceType(MVNetworkDeviceType.BaseStation, false));
            Assert.Equal(NetworkDeviceUserInfoIcon.PCDial, page.GetUserInfoIconFromNetworkDeviceType(MVNetworkDeviceType.Dial, true));
            Assert.Equal(NetworkDeviceUserInfoIcon.Question, page.GetUserInfoIconFromNetworkDeviceType(MVNetworkDeviceType.Printer, true));
        }
    }
}
