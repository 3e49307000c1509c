using System.Net;
using MVShared.MView;
using Xunit;

namespace Project.Tests.MVSharedTests
{
    /// <summary>The host range of a subnet runs from after the network address to before the broadcast.</summary>
    public class HelperIPSubnetTests
    {
        [Fact]
        public void HostRangeOfTheSubnet()
        {
            HelperIPSubnet subnet = new HelperIPSubnet(IPAddress.Parse("172.16.5.130"), IPAddress.Parse("255.255.255.192"));

            Assert.Equal(IPAddress.Parse("172.16.5.129"), subnet.HostMin);
            Assert.Equal(IPAddress.Parse("172.16.5.190"), subnet.HostMax);
        }
    }
}
