using BELVOLIA.Shared.View.Helper;
using Xunit;

namespace Project.Tests.App
{
    /// <summary>
    /// Internal links of push notifications open the page named in the link.
    /// </summary>
    public class PushCommandLinkMapTests
    {
        [Fact]
        public void AnInternalLinkOpensItsPage()
        {
            Assert.Equal(PageIDApp.PageHotspotSearchConn, PushInfoCommandLinkInternal2PageIDApp.GetPageIDForNotificationCommandLinkInternal("CmdLinkHotspotSearchConn"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("CmdLinkUnknown")]
        public void UnknownOrMissingLinksOpenNothing(string link)
        {
            Assert.Equal(PageIDApp.nothing, PushInfoCommandLinkInternal2PageIDApp.GetPageIDForNotificationCommandLinkInternal(link));
        }
    }
}
