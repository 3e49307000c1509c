using System;
using System.Collections.Generic;
using System.Threading;
using LORRAVEX.Model.INetAvailManager;
using Welvetro.MSystemHlp.NMUpdate;
using Welvetro.MSystemHlp.OS;
using Xunit;

namespace Project.Tests.MCommonTests
{
    public class INetAvailManagerTests
    {
        class App : IINetAvailManagerSignal, IUsedInpixSignal, IUpdateConfig, IHSDBUpdateConfig, IPushInfoUpdateSignal
        {
            public bool FirstSession;
            public readonly List<string> Pings = new List<string>();
            public readonly AutoResetEvent Pinged = new AutoResetEvent(false);

            public void SetOnlineCheckParams(string url, int interval) { }
            public bool GetInstallUpgradeFlag() { return false; }
            public bool GetInstallSilentFlag() { return false; }
            public bool GetInitialSignalFlag() { return FirstSession; }
            public void ResetInitialSignal() { FirstSession = false; }
            public string GetInstallVersionString() { return "1.0.0"; }
            public bool IsFirstSession { set { } }
            public string GetNMProgramDataPath() { return System.IO.Path.GetTempPath(); }
            public bool UpdateIniData(SystemErrorCodes errorCode, UpdatesIni updatedata, INetAvailManager.ActionUpdater_DoUpdate doUpdate) { return true; }

            public DateTime LastProgramUsedInPix { get; set; }
            public bool SendNow(string uri, string category)
            {
                lock (Pings) Pings.Add(uri);
                Pinged.Set();
                return true;
            }

            public DateTime LastOnlineUpdateCheck { get; set; }
            public uint UpdateNextLoadInterval { get; set; }
            public DateTime HotSpotSettingsLastUpdateCheck { get; set; }
            public uint HSDBUpdateNextLoadInterval { get; set; }
            public bool HotSpotSettingsAutoUpdate { get; set; }

            public void StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion) { }
        }

        static INetAvailManager Start(App app)
        {
            INetAvailManager manager = INetAvailManager.Create(app);
            manager.Init(app, app, app, app, null);
            return manager;
        }

        /// <summary>
        /// The engine pauses 10 s after each component that finishes at once, so only the first
        /// component of the list (the usage ping) is awaited here.
        /// </summary>
        static void WaitUntilUsagePingRan(INetAvailManager manager)
        {
            for (int i = 0; i < 100 && manager.GetPendingComponents().Contains("UsedInpix"); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void DueUsagePingRunsOnlyOnceOnline()
        {
            App app = new App { LastProgramUsedInPix = DateTime.Now.AddMonths(-2) };
            INetAvailManager manager = Start(app);

            manager.SignalInetAvailState(false);
            Assert.False(app.Pinged.WaitOne(500));
            Assert.Contains("UsedInpix", manager.GetPendingComponents());

            manager.SignalInetAvailState(true);
            Assert.True(app.Pinged.WaitOne(10000));
            WaitUntilUsagePingRan(manager);
            Assert.Equal(new[] { "http://usage.example/service/redir/netzmanager/nm1_201.htm" }, app.Pings);
            Assert.DoesNotContain("UsedInpix", manager.GetPendingComponents());
            manager.SignalInetAvailState(false);
        }

        [Fact]
        public void UsagePingNotYetDueIsSkipped()
        {
            App app = new App { LastProgramUsedInPix = DateTime.Now.AddDays(-3) };
            INetAvailManager manager = Start(app);

            manager.SignalInetAvailState(true);
            WaitUntilUsagePingRan(manager);
            Assert.DoesNotContain("UsedInpix", manager.GetPendingComponents());
            Assert.Empty(app.Pings);
            manager.SignalInetAvailState(false);
        }
    }
}
