using System.Net;
using MVShared.MView;
using Xunit;

namespace Project.Tests.MVSharedTests
{
    /// <summary>The host range of a subnet runs from after the network address to before the broadcast.</summary>
    public class HelperIPSubnetTests
    {
        [Theory]
        [InlineData("192.168.178.17", "255.255.255.0", "192.168.178.1", "192.168.178.254")]
        [InlineData("10.20.30.40", "255.255.0.0", "10.20.0.1", "10.20.255.254")]
        [InlineData("172.16.5.130", "255.255.255.192", "172.16.5.129", "172.16.5.190")]
        public void HostRangeOfTheSubnet(string ip, string mask, string hostMin, string hostMax)
        {
            HelperIPSubnet subnet = new HelperIPSubnet(IPAddress.Parse(ip), IPAddress.Parse(mask));

            Assert.Equal(IPAddress.Parse(hostMin), subnet.HostMin);
            Assert.Equal(IPAddress.Parse(hostMax), subnet.HostMax);
        }
    }
}
