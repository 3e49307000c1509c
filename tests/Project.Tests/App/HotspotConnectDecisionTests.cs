using System.Collections.Generic;
using BELVOLIA.Shared.MView;
using Welvetro.MInfraIS2.Info;
using Xunit;
using Answer = BELVOLIA.Shared.MView.VMLHotSpotConnectHelper.UserAnswer;
using Code = BELVOLIA.Shared.MView.VMLHotSpotConnectHelper.ResultCode;

namespace Project.Tests.App
{
    /// <summary>
    /// The decision before a hotspot is dialed: adapter, hotspot nearby, the user's consent in the
    /// situation at hand (another WLAN, online otherwise, offline), then stored credentials.
    /// </summary>
    public class HotspotConnectDecisionTests
    {
        sealed class FakeSystem : VMLHotSpotConnectHelper.IHSConnectSysInteraction
        {
            public bool WlanAdapter = true, WlanConnection, Online, Credentials = true, NearHotspot = true, DisconnectWorks = true;
            public readonly CMIOB_WLanBssid Nearest = new CMIOB_WLanBssid();
            public readonly List<CMIOB_Connection> Disconnected = new List<CMIOB_Connection>();
            public readonly List<CMIOB_Connection> CurrentWlans = new List<CMIOB_Connection> { new CMIOB_Connection() };

            public bool DoWeHaveAWlanAdapter() { return WlanAdapter; }
            public bool DoWeHaveAWlanConnection() { return WlanConnection; }
            public List<CMIOB_Connection> GetCurrentWLANConnections() { return CurrentWlans; }
            public bool DisconnectWlans(List<CMIOB_Connection> con) { Disconnected.AddRange(con); return DisconnectWorks; }
            public bool AreWeOnline() { return Online; }
            public CMIOB_Connection GetCurrentConnection() { return new CMIOB_Connection(); }
            public bool DoWeHaveCredentials() { return Credentials; }
            public bool AreWeNearAHotSpot() { return NearHotspot; }
            public CMIOB_WLanBssid GetNearestHotSpot() { return Nearest; }
        }

        sealed class FakeUser : VMLHotSpotConnectHelper.IHSConnectUserInteraction
        {
            public Answer Reply = Answer.Yes;
            public readonly List<string> Asked = new List<string>();

            public Answer DisconnectExistingAndConnectToHS(object parentWindow) { Asked.Add("disconnect"); return Reply; }
            public Answer AlreadyOnlineConnectToHSAnyway(CMIOB_Connection con, object parentWindow) { Asked.Add("online"); return Reply; }
            public Answer PossibilityToConnectExists(object parentWindow) { Asked.Add("offer"); return Reply; }
        }

        static VMLHotSpotConnectHelper.HotspotConnectResult Decide(FakeSystem sys, FakeUser user)
        {
            return VMLHotSpotConnectHelper.CreateHotSpotConnectObject(sys, user, s => { }).GetNearestHotspotConnectionWithUserInteraction(null);
        }

        [Fact]
        public void OfflineWithHotspotAndCredentialsOffersTheNearestHotspot()
        {
            FakeSystem sys = new FakeSystem();
            FakeUser user = new FakeUser();
            var result = Decide(sys, user);
            Assert.True(result.Succeeded());
            Assert.Same(sys.Nearest, result.NearestHotSpot);
            Assert.Equal(new[] { "offer" }, user.Asked);
        }

        [Fact]
        public void NoWlanAdapterEndsBeforeAnyQuestion()
        {
            FakeSystem sys = new FakeSystem { WlanAdapter = false };
            FakeUser user = new FakeUser();
            Assert.Equal(Code.Error_NoWlanAdapter, Decide(sys, user).ErrorCode);
            Assert.Empty(user.Asked);
        }

        [Fact]
        public void NoHotspotNearbyEndsBeforeAnyQuestion()
        {
            FakeSystem sys = new FakeSystem { NearHotspot = false };
            FakeUser user = new FakeUser();
            var result = Decide(sys, user);
            Assert.Equal(Code.Error_NoHotSpotFound, result.ErrorCode);
            Assert.Null(result.NearestHotSpot);
            Assert.Empty(user.Asked);
        }

        [Fact]
        public void AnExistingWlanIsDisconnectedOnlyAfterTheUserAgreed()
        {
            FakeSystem sys = new FakeSystem { WlanConnection = true };
            FakeUser user = new FakeUser { Reply = Answer.No };
            Assert.Equal(Code.Error_Canceled, Decide(sys, user).ErrorCode);
            Assert.Empty(sys.Disconnected);

            user = new FakeUser();
            Assert.True(Decide(sys, user).Succeeded());
            Assert.Equal(new[] { "disconnect" }, user.Asked);
            Assert.Equal(sys.CurrentWlans, sys.Disconnected);
        }

        [Fact]
        public void AFailedDisconnectIsReported()
        {
            FakeSystem sys = new FakeSystem { WlanConnection = true, DisconnectWorks = false };
            Assert.Equal(Code.Error_CouldNotDisconnectWLANs, Decide(sys, new FakeUser()).ErrorCode);
        }

        [Fact]
        public void OnlineOtherwiseAsksWhetherToSwitchAnyway()
        {
            FakeSystem sys = new FakeSystem { Online = true };
            FakeUser user = new FakeUser { Reply = Answer.Cancel };
            Assert.Equal(Code.Error_Canceled, Decide(sys, user).ErrorCode);
            Assert.Equal(new[] { "online" }, user.Asked);
        }

        [Fact]
        public void CredentialsAreCheckedOnlyAfterConsent()
        {
            FakeSystem sys = new FakeSystem { Credentials = false };
            FakeUser user = new FakeUser();
            Assert.Equal(Code.Error_NoCredentials, Decide(sys, user).ErrorCode);
            Assert.Equal(new[] { "offer" }, user.Asked);

            user = new FakeUser { Reply = Answer.No };
            Assert.Equal(Code.Error_Canceled, Decide(sys, user).ErrorCode);
        }
    }
}
