using System.Collections.Generic;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using WizFWUpdateNS.Shared.Model;
using Xunit;

namespace Project.Tests.WizFWUpdate
{
    public class Device2UpdateSelectorTests
    {
        [Fact]
        public void NextRepeaterComesFromTheSelectedGroupUntilItIsDoneThenFromTheRest()
        {
            CMIOB_IPMac a = RepeaterUpdateTests.Repeater("00:00:00:00:00:0A", "10.0.0.10", "A", "1.0");
            CMIOB_IPMac b = RepeaterUpdateTests.Repeater("00:00:00:00:00:0B", "10.0.0.11", "B", "1.0");
            CMIOB_IPMac c = RepeaterUpdateTests.Repeater("00:00:00:00:00:0C", "10.0.0.12", "C", "1.0");
            b.HttpInfoSpecial.SpecialType = HTTPSpecialDetectType.RouterNormal;
            List<CMIOB_IPMac> devices = new List<CMIOB_IPMac> { b, a, c };
            IDevice2UpdateSelector selector = new Repeater2UpdateSelector();
            selector.SetAvailableUpdateableDevices(devices);

            Assert.Null(selector.GetNextDevice2Update());
            Assert.False(selector.SetSelectedDevice(MACAddress.Parse("00:00:00:00:00:0D")));
            Assert.True(selector.SetSelectedDevice(c.MacAddress));

            Assert.Same(a, selector.GetNextDevice2Update());
            selector.RemoveUpdatedDevice(a.MacAddress);
            Assert.Same(c, selector.GetNextDevice2Update());
            selector.RemoveUpdatedDevice(c.MacAddress);
            Assert.Same(b, selector.GetNextDevice2Update());
            selector.RemoveUpdatedDevice(b.MacAddress);
            Assert.Null(selector.GetNextDevice2Update());
        }
    }
}
