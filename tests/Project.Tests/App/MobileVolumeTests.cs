using System;
using System.Collections.Generic;
using System.IO;
using BELVOLIA.Shared;
using MCommon;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using Xunit;

namespace Project.Tests.App
{
    /// <summary>
    /// Mobile data volume of the default mobile connection: the display gets every change, the
    /// 80 % and reduced-speed notices come once per booking period (also across starts), and a
    /// new booking (less used than before) brings them back.
    /// </summary>
    [Collection("ProgramSettings")]
    public class MobileVolumeTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "mobilevolume-" + Guid.NewGuid().ToString("N"));
        readonly List<string> _events = new List<string>();
        CMIOB_Connection _connection;
        sealed class FakeApp : SELROLIAMobileVolume.IMobileVolumeApp
        {
            public MobileVolumeTests Test;
            public MInfraISClientInfoCBImpl Callbacks;
            public CMIOB_Connection GetalvoZoDefaultConnection() { return Test._connection; }
            public MInfraISClientInfoCBImpl GetMInfraISClientInfoCBImpl() { return Callbacks; }
        }

        // The callback object only carries the change event here (its constructor is MCommon's own).
        readonly MInfraISClientInfoCBImpl _callbacks = (MInfraISClientInfoCBImpl)Activator.CreateInstance(typeof(MInfraISClientInfoCBImpl),
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { null, false }, null);

        public MobileVolumeTests()
        {
            SELROLIAMobileVolume.AppModel = new FakeApp { Test = this, Callbacks = _callbacks };
            SELROLIAMobileVolume.BaseDirOverride = _dir;
            SELROLIAMobileVolume.OnVolumeChange += OnChange;
            SELROLIAMobileVolume.OnVolumeLimitNotification += OnLimit;
            SELROLIAMobileVolume.OnVolumeReducedSpeedNotification += OnReduced;
        }

        public void Dispose()
        {
            SELROLIAMobileVolume.OnVolumeChange -= OnChange;
            SELROLIAMobileVolume.OnVolumeLimitNotification -= OnLimit;
            SELROLIAMobileVolume.OnVolumeReducedSpeedNotification -= OnReduced;
            SELROLIAMobileVolume.Cleanup();
            SELROLIAMobileVolume.AppModel = null;
            SELROLIAMobileVolume.BaseDirOverride = null;
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        void OnChange(VolumeEventArgs e) { _events.Add("volume " + e.IsMobileConn + " " + e.UsedPerc + " " + e.ReducedSpeed); }
        void OnLimit(VolumeLimitNotificationEventArgs e) { _events.Add("limit " + e.UsedPerc); }
        void OnReduced() { _events.Add("reduced"); }

        static CMIOB_Connection Mobile(int usedPercentage, long usedVolume, PassStage stage)
        {
            CMIOB_Connection c = new CMIOB_Connection();
            c.eConnectionType = ConnectionType.RAS;
            c.RASGuidEntry_Key = new Guid("0f3d1c9e-8d1e-4b0b-9a55-3c1a2b4d5e6f");
            MobileVolumeData v = new MobileVolumeData();
            v.UsedPercentage = usedPercentage;
            v.UsedVolume = usedVolume;
            v.InitialVolume = 1000;
            v.RemainingSeconds = -1;
            v.PassStage = stage;
            v.ValidityPeriod = ValidityPeriod.MONTH;
            v.UsedAt = DateTime.Now;
            c.MobileVolData = v;
            return c;
        }

        List<string> Check(CMIOB_Connection connection)
        {
            _events.Clear();
            _connection = connection;
            SELROLIAMobileVolume.CheckForStateChange();
            return new List<string>(_events);
        }

        [Fact]
        public void NoticesComeOncePerBookingAlsoAfterARestart()
        {
            Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, SELROLIAMobileVolume.Init("tester"));

            Assert.Equal(new[] { "volume True 50 False" }, Check(Mobile(50, 500, PassStage.NORMAL)));
            Assert.Equal(new[] { "volume True 85 False", "limit 85" }, Check(Mobile(85, 850, PassStage.NORMAL)));
            Assert.Equal(new[] { "volume True 90 False" }, Check(Mobile(90, 900, PassStage.NORMAL)));
            Assert.Equal(new[] { "volume True 100 True", "reduced" }, Check(Mobile(100, 1000, PassStage.REDUCED_SPEED)));

            Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, SELROLIAMobileVolume.Cleanup());
            Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, SELROLIAMobileVolume.Init("tester"));
            Assert.Equal(new[] { "volume True 100 True" }, Check(Mobile(100, 1000, PassStage.REDUCED_SPEED)));

            // a new booking: less used than before
            Assert.Equal(new[] { "volume True 10 False" }, Check(Mobile(10, 100, PassStage.NORMAL)));
            Assert.Equal(new[] { "volume True 81 False", "limit 81" }, Check(Mobile(81, 810, PassStage.NORMAL)));
        }

        [Fact]
        public void WithoutVolumeFiguresThePercentageComesFromTheVolumes()
        {
            Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, SELROLIAMobileVolume.Init("tester2"));
            Assert.Equal(new[] { "volume True 75 False" }, Check(Mobile(-1, 750, PassStage.NORMAL)));
            Assert.Equal(new[] { "volume True 0 False" }, Check(Mobile(-1, -1, PassStage.NORMAL)));
        }

        [Fact]
        public void WithoutAMobileDefaultConnectionTheDisplayIsCleared()
        {
            Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, SELROLIAMobileVolume.Init("tester3"));
            Assert.Equal(new[] { "volume False 0 False" }, Check(null));
            CMIOB_Connection noData = new CMIOB_Connection();
            Assert.Equal(new[] { "volume True 0 False" }, Check(noData));
        }

        [Fact]
        public void InitWithoutAUserIsRefused()
        {
            Assert.Equal(SystemErrorCodes.ERROR_INVALID_PARAMETER, SELROLIAMobileVolume.Init(""));
        }
    }
}
