using BELVOLIA.Shared.View.Helper;
using Xunit;

namespace Project.Tests.App
{
    /// <summary>
    /// Internal links of push notifications open the page named in the link.
    /// </summary>
    public class PushCommandLinkMapTests
    {
        [Theory]
        [InlineData("CmdLinkConnOverview", PageIDApp.PageConnOverview)]
        [InlineData("CmdLinkHotspotSearchConn", PageIDApp.PageHotspotSearchConn)]
        [InlineData("CmdLinkNetworkOverview", PageIDApp.PageNetworkOverview)]
        [InlineData("CmdLinkRouterCnfOverview", PageIDApp.PageRouterCnfOverview)]
        [InlineData("CmdLinkSystemDiag", PageIDApp.PageSystemDiag)]
        [InlineData("CmdLinkConnTest", PageIDApp.PageConnTest)]
        [InlineData("CmdLinkSecure", PageIDApp.PageSecure)]
        [InlineData("CmdLinkFAQ", PageIDApp.PageFAQ)]
        [InlineData("CmdLinkInetLinks", PageIDApp.PageInetLinks)]
        [InlineData("CmdLinkConnCnfNetw2", PageIDApp.PageConnCnfNetw2)]
        [InlineData("CmdLinkShares", PageIDApp.PageShares)]
        [InlineData("CmdLinkSettings", PageIDApp.PageSettings)]
        [InlineData("CmdLinkHelpErrorDiag", PageIDApp.PageHelpErrorDiag)]
        [InlineData("CmdLinkStatusCheck", PageIDApp.PageStatusCheck)]
        [InlineData("CmdLinkBandwidthTest", PageIDApp.PageBandwidthTest)]
        public void EachInternalLinkOpensItsPage(string link, PageIDApp page)
        {
            Assert.Equal(page, PushInfoCommandLinkInternal2PageIDApp.GetPageIDForNotificationCommandLinkInternal(link));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("CmdLinkUnknown")]
        [InlineData("cmdlinkconnoverview")]
        public void UnknownMissingOrMisspelledLinksOpenNothing(string link)
        {
            Assert.Equal(PageIDApp.nothing, PushInfoCommandLinkInternal2PageIDApp.GetPageIDForNotificationCommandLinkInternal(link));
        }
    }
}
