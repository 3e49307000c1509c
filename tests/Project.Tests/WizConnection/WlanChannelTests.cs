using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using MCommon;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using Project.Tests.MCommonTests;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;
using WizConnectionNS.Pages.PageCnfWLANChannel;
using WizConnectionNS.Shared.MView;
using Xunit;

namespace Project.Tests.WizConnection
{
    /// <summary>
    /// The wizard's WLAN channel page over the program's client model: how many networks around
    /// use each channel, and which channel the router may be set to in its band.
    /// </summary>
    public class WlanChannelTests
    {
        static CMIOB_WLanBssid Bssid(string mac, bool signaled, Visibility visibility, params int[] channels)
        {
            CMIOB_WLanBssid bssid = new CMIOB_WLanBssid(MACAddress.Parse(mac), "{WLAN-ADAPTER}");
            bssid.isSignaled = signaled;
            bssid.Visibility = visibility;
            bssid.ChannelList = channels;
            return bssid;
        }

        /// <summary>
        /// The page with its view model over a client model that got the service's access points.
        /// </summary>
        static VMLPageCnfWLANChannel Page(params CMIOB_WLanBssid[] bssids)
        {
            ModelMain model = new ModelMain();
            model.MISClientMain.Connect(model.MISClientCBImpl);
            model.MISClientCBImpl.GetWLanBssidList(new ListService { Bssids = bssids });
            VMLPageCnfWLANChannel page = new VMLPageCnfWLANChannel();
            // the view model's own constructor builds its WPF command target, so only the data the
            // page fills is set up
            VMPageCnfWLANChannel vm = (VMPageCnfWLANChannel)FormatterServices.GetUninitializedObject(typeof(VMPageCnfWLANChannel));
            vm.ChannelCoverageItems = new CustomObservableCollection<VMDChannelCoverageItem>();
            vm.GHzMode = new MViewType<VMDGHzMode?>((VMDGHzMode?)null);
            page.SetVM(vm);
            typeof(VMLPageCnfWLANChannel).GetField("_misMain", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, model.MISClientMain);
            return page;
        }

        static object Call(VMLPageCnfWLANChannel page, string method, object argument)
        {
            return typeof(VMLPageCnfWLANChannel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new[] { argument });
        }

        [Fact]
        public void EachChannelCountsTheOtherNetworksInRangeOnIt()
        {
            CMIOB_WLanBssid router = Bssid("00:11:22:33:44:01", true, Visibility.Visible, 6);
            VMLPageCnfWLANChannel page = Page(
                router,
                Bssid("00:11:22:33:44:02", true, Visibility.Visible, 1, 6),
                Bssid("00:11:22:33:44:03", true, Visibility.Visible, 6),
                Bssid("00:11:22:33:44:04", false, Visibility.Visible, 11),   // gone
                Bssid("00:11:22:33:44:05", true, Visibility.NotDetected, 11));  // out of range

            Call(page, "UpdateWlanCoverage", router);

            Dictionary<int, int> coverage = page.vm.ChannelCoverageItems.ToDictionary(c => c.Channel, c => c.WLANCount);
            Assert.Equal(new Dictionary<int, int> { { 1, 1 }, { 6, 2 } }, coverage);
        }

        [Fact]
        public void OnlyChannelsOfTheRoutersBandAreAccepted()
        {
            VMLPageCnfWLANChannel page = Page();
            Assert.False((bool)Call(page, "ValidateSelectedChannel", 6u));   // band unknown

            page.vm.GHzMode.Value = VMDGHzMode.GHz24;
            Assert.True((bool)Call(page, "ValidateSelectedChannel", 13u));
            Assert.False((bool)Call(page, "ValidateSelectedChannel", 14u));
            Assert.False((bool)Call(page, "ValidateSelectedChannel", 36u));

            page.vm.GHzMode.Value = VMDGHzMode.GHz5;
            Assert.True((bool)Call(page, "ValidateSelectedChannel", 36u));
            Assert.False((bool)Call(page, "ValidateSelectedChannel", 6u));
        }
    }
}
