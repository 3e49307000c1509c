using System;
using Welvetro.MSystemHlp.Container;
using Xunit;

namespace Project.Tests.MInfraIS2
{
    public class MACAddressTests
    {
        [Fact]
        public void ParsesTheUsualFormsAndComparesByValue()
        {
            MACAddress colon = MACAddress.Parse("00:1a:2B:3c:4D:5e");
            MACAddress dash = MACAddress.Parse("00-1A-2B-3C-4D-5E");
            MACAddress plain = new MACAddress("001A2B3C4D5E");
            MACAddress other = MACAddress.Parse("00:1A:2B:3C:4D:5F");

            Assert.Equal("00:1A:2B:3C:4D:5E", colon.ToString());
            Assert.True(colon.Equals(dash));
            Assert.True(colon.Equals(plain));
            Assert.Equal(colon.GetHashCode(), plain.GetHashCode());
            Assert.False(colon.Equals(other));
            Assert.Equal(dash, MACAddress.Parse(colon.ToString(), ':'));
        }

        [Fact]
        public void NullAddressAndBadText()
        {
            Assert.True(MACAddress.Null.IsNull());
            Assert.True(MACAddress.Parse("").IsNull());
            Assert.False(MACAddress.Parse("00:00:00:00:00:01").IsNull());
            Assert.Equal(MACAddress.Null, new MACAddress(new byte[6]));
            Assert.Throws<FormatException>(() => MACAddress.Parse("00:1G:2B:3C:4D:5E"));
            Assert.Throws<FormatException>(() => MACAddress.Parse("001A2B3C4D5"));
        }
    }
}
