using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Project.Tests.MCommonTests;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using WizFWUpdateNS.Shared.Model;
using Xunit;

namespace Project.Tests.WizFWUpdate
{
    /// <summary>
    /// The repeater update as the wizard runs it (VMLPageRepeaterInfo): the manager finds the
    /// offered firmware, the repeater handler downloads it from the update server and flashes it
    /// with RepeaterFWUpgradeHandler against the stand-in repeater.
    /// </summary>
    public class RepeaterUpdateTests : IDisposable
    {
        const string Serial = "W100SN4711";
        const string NewVersion = "1.1.0";

        readonly string _programData = Path.Combine(Path.GetTempPath(), "wizfw-tests-" + Guid.NewGuid().ToString("N"));
        readonly LocalHttpServer _updateServer = new LocalHttpServer();
        readonly Manager _manager;

        public RepeaterUpdateTests()
        {
            Manager.Locations locations = new Manager.Locations(_programData);
            Directory.CreateDirectory(Manager.Locations.GetUpdateDirectory(locations));
            File.WriteAllText(Path.Combine(Manager.Locations.GetUpdateDirectory(locations), Manager.FirmwareInformationFileName),
                "[Netzmanager]\r\nVersion=1.0.0.0\r\n\r\n[REPEATER/Speedport_W_100]\r\nVersion=" + NewVersion + "\r\nFile=firmware/W100_" + NewVersion + ".bin\r\n");
            _updateServer.Add("firmware/W100_" + NewVersion + ".bin", "W100 firmware image\nVersion=" + NewVersion + "\n");
            Manager.Locations.UpdateServerUri = _updateServer.BaseUri;
            _manager = new Manager(Manager.CreateDefaultFactory(), locations);
        }

        public void Dispose()
        {
            Manager.Locations.UpdateServerUri = null;
            _updateServer.Dispose();
            try { Directory.Delete(_programData, true); } catch (IOException) { }
        }

        internal static CMIOB_IPMac Repeater(string mac, string ipAddress, string serial, string version)
        {
            CMIOB_IPMac repeater = new CMIOB_IPMac { MacAddress = MACAddress.Parse(mac), IPAddress = ipAddress };
            repeater.HttpInfo = new HttpInfo { IsSpecialDetect = true };
            HttpInfoSpecial special = repeater.HttpInfoSpecial;
            special.SpecialType = HTTPSpecialDetectType.Speedport_W_100_Repeater;
            special.SerialNumber = serial;
            special.FirmwareVersion = version;
            return repeater;
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        FlashResultCodes Update(CMIOB_IPMac repeater, List<string> steps)
        {
            string firmwareFile = null, iniFile = null;
            Firmware firmware = null;
            Assert.True(_manager.hasFirmwareUpdate(repeater.HttpInfoSpecial, ref firmwareFile, ref iniFile, ref firmware));
            IUpdateHandler handler = _manager.CreateUpdateHandler<HUAWEIRepeaterUpdateHandler>(repeater.HttpInfoSpecial);
            IDownloadResult download = handler.DownloadFirmware(_manager.GetDefaultDownloadConfigAndCreateDirectories(handler), firmware, null, null, null);
            Assert.Equal(DownloadResultCode.Success, download.ResultCode);

            BackgroundWorker worker = new BackgroundWorker();
            RepeaterFWUpgradeHandler upgrade = new RepeaterFWUpgradeHandler(worker);
            RepeaterFlashConfig config = new RepeaterFlashConfig(upgrade.StartRepeaterSpeedportFWUpgrade,
                repeater.IPAddress, repeater.HttpInfoSpecial.SerialNumber, upgrade.CheckFinishRepeaterSpeedportFWUpgrade);
            upgrade.RepeaterSpeedportFWUpgrade_Changed += config.FireUpdateProgress;
            upgrade.RepeaterSpeedportFWCheckFinish_Changed += config.FireCheckFinishProgress;
            IFlashResult result = handler.FlashFirmware(config, download,
                p => { lock (steps) steps.Add(p.ToString()); },
                p => { lock (steps) steps.Add(p.ToString()); },
                p => { lock (steps) steps.Add(p.ToString()); });
            _manager.CleanUp(handler);
            return result.ResultCode;
        }

        [Fact]
        public void RepeaterGetsTheNewFirmwareAndIsFoundAgainAfterItsRestart()
        {
            using (StandInRepeater.StandInRepeater device = new StandInRepeater.StandInRepeater("Speedport W 100", Serial, "1.0.0"))
            {
                device.RestartDelay = TimeSpan.FromSeconds(3);
                device.Start(0);
                List<string> steps = new List<string>();

                Assert.Equal(FlashResultCodes.Ok, Update(Repeater("00:11:22:33:44:55", device.Address, Serial, "1.0.0"), steps));
                Assert.Equal(1, device.Uploads);
                Assert.Equal(NewVersion, device.FirmwareVersion);
                Assert.Contains(PostFlashProgress.PostFlashSearchDevice.ToString(), steps);
            }
        }

        /// <summary>
        /// The wizard first checks the serial at the repeater's address (PreCheckFindRepeater) and
        /// stops when another device answers.
        /// </summary>
        [Fact]
        public void AnotherRepeaterAtTheAddressIsFoundBeforeAnythingIsSent()
        {
            using (StandInRepeater.StandInRepeater device = new StandInRepeater.StandInRepeater("Speedport W 100", "W100SN0815", "1.0.0"))
            {
                device.Start(0);
                SPW100RepeaterHelper helper = new SPW100RepeaterHelper(device.Address);

                Assert.Equal(RepeaterUpgradeResult.wrongDevice, helper.RepeaterCheckSerial(new BackgroundWorker(), Serial));
            }
        }

        /// <summary>A check canceled before its answer came reports Canceled, also after an earlier answer.</summary>
        [Fact]
        public void ACanceledCheckAfterAnAnsweredOneReportsCanceled()
        {
            using (StandInRepeater.StandInRepeater device = new StandInRepeater.StandInRepeater("Speedport W 100", Serial, "1.0.0"))
            using (System.Threading.ManualResetEvent cancel = new System.Threading.ManualResetEvent(true))
            {
                device.Start(0);
                SPW100RepeaterHelper helper = new SPW100RepeaterHelper(device.Address);

                Assert.Equal(RepeaterUpgradeResult.ok, helper.RepeaterCheckSerial(new BackgroundWorker(), Serial));
                // the repeater now takes the connection and does not answer, so only the earlier reply could decide
                device.Dispose();
                TcpListener silent = new TcpListener(IPAddress.Loopback, device.Port);
                silent.Start();
                try
                {
                    Assert.Equal(RepeaterUpgradeResult.Canceled, helper.RepeaterCheckSerial(cancel, Serial));
                }
                finally
                {
                    silent.Stop();
                }
            }
        }

        [Fact]
        public void UnreachableRepeaterEndsWithNoResponse()
        {
            Assert.Equal(FlashResultCodes.UploadNoResponse, Update(Repeater("00:11:22:33:44:55", "127.0.0.1:" + FreePort(), Serial, "1.0.0"), new List<string>()));
        }

        [Fact]
        public void RepeatersOfOneModelShareTheOfferedFirmwareAndUpToDateOnesHaveNone()
        {
            string file = null, ini = null;
            Firmware first = null, second = null, current = null;
            Assert.True(_manager.hasFirmwareUpdate(Repeater("00:11:22:33:44:01", "127.0.0.1", "A", "1.0.0").HttpInfoSpecial, ref file, ref ini, ref first));
            Assert.True(_manager.hasFirmwareUpdate(Repeater("00:11:22:33:44:02", "127.0.0.2", "B", "1.0.9").HttpInfoSpecial, ref file, ref ini, ref second));
            Assert.Same(first, second);
            Assert.Equal("firmware/W100_" + NewVersion + ".bin", file);
            Assert.False(_manager.hasFirmwareUpdate(Repeater("00:11:22:33:44:03", "127.0.0.3", "C", NewVersion).HttpInfoSpecial, ref file, ref ini, ref current));
        }

        [Fact]
        public void DownloadReportsAMissingOrDamagedFirmwareFile()
        {
            IUpdateHandler handler = _manager.CreateUpdateHandler<HUAWEIRepeaterUpdateHandler>(null);
            DownloadConfig config = _manager.GetDefaultDownloadConfigAndCreateDirectories(handler);

            Firmware missing = new Firmware("REPEATER", "Speedport_W_100", NewVersion, "firmware/none.bin", null);
            Assert.Equal(DownloadResultCode.CouldNotRetrieveDownloadURL, handler.DownloadFirmware(config, missing, null, null, null).ResultCode);

            Firmware damaged = new Firmware("REPEATER", "Speedport_W_100", NewVersion, "firmware/W100_" + NewVersion + ".bin", "00000000000000000000000000000000");
            Assert.Equal(DownloadResultCode.FileMD5HashFailed, handler.DownloadFirmware(config, damaged, null, null, null).ResultCode);
        }
    }
}
