using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using MCommon;
using Project.Tests.MCommonTests;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Xunit;

namespace Project.Tests.WizFWUpdate
{
    /// <summary>
    /// The powerline update as the wizard runs it (VMLPageHomePlugInfo): the manager finds the
    /// offered firmware for the adapter, the LEA handler downloads and unpacks it, asks the service
    /// to flash the unpacked folder and waits for the service's last report on the client model.
    /// </summary>
    public class HomePlugUpdateTests : IDisposable
    {
        const string Model = "Speedport Powerline 100";
        static readonly MACAddress PlcMac = MACAddress.Parse("00:B0:52:00:00:01");
        static readonly MACAddress EthernetMac = MACAddress.Parse("00:11:22:33:44:55");

        readonly string _programData = Path.Combine(Path.GetTempPath(), "wizfw-plc-" + Guid.NewGuid().ToString("N"));
        readonly LocalHttpServer _updateServer = new LocalHttpServer();
        readonly Manager _manager;

        public HomePlugUpdateTests()
        {
            Manager.Locations locations = new Manager.Locations(_programData);
            Directory.CreateDirectory(Manager.Locations.GetUpdateDirectory(locations));
            File.WriteAllText(Path.Combine(Manager.Locations.GetUpdateDirectory(locations), Manager.FirmwareInformationFileName),
                "[HomePlug AV/" + Model + "]\r\nVersion=2.0.0\r\nFile=firmware/plc_2.0.0.zip\r\n");
            Manager.Locations.UpdateServerUri = _updateServer.BaseUri;
            _manager = new Manager(Manager.CreateDefaultFactory(), locations);
        }

        public void Dispose()
        {
            Manager.Locations.UpdateServerUri = null;
            _updateServer.Dispose();
            try { Directory.Delete(_programData, true); } catch (IOException) { }
        }

        static byte[] Zip(string entry, string content)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open()))
                    writer.Write(content);
                return stream.ToArray();
            }
        }

        IDownloadResult Download(out IUpdateHandler handler)
        {
            HomePlugInfo adapter = new HomePlugInfo { PlcInfo = new PlcInfo { mfg = Model }, PlcVersion = new PlcVersion { firmware = "1.0.0" } };
            string firmwareFile = null, iniFile = null;
            Firmware firmware = null;
            Assert.True(_manager.hasFirmwareUpdate(adapter, ref firmwareFile, ref iniFile, ref firmware));
            handler = _manager.CreateUpdateHandler<LeaUpdateHandler>(adapter);
            return handler.DownloadFirmware(_manager.GetDefaultDownloadConfigAndCreateDirectories(handler), firmware, null, null, null);
        }

        [Fact]
        public void TheServiceFlashesTheUnpackedFirmwareAndItsReportForThisAdapterEndsTheUpdate()
        {
            _updateServer.Add("firmware/plc_2.0.0.zip", Zip("plc.nvm", "PLC firmware 2.0.0"));
            IUpdateHandler handler;
            IDownloadResult download = Download(out handler);
            Assert.Equal(DownloadResultCode.Success, download.ResultCode);
            Assert.Equal("PLC firmware 2.0.0", File.ReadAllText(Path.Combine(download.FirmwareDirectory, "plc.nvm")));

            // the service's side: it reports on the client model's callback, also about another adapter
            ModelMain model = new ModelMain();
            string flashedFolder = null;
            StartLEASpeedportFWUpgrade service = (plc, ethernet, folder) =>
            {
                flashedFolder = folder;
                model.MISClientCBImpl.LEASpeedportFWUpgrade(HomeplugUpgradeProgress.Started, SystemErrorCodes.ERROR_SUCCESS, LEAUpgradeResult.None, ethernet);
                model.MISClientCBImpl.LEASpeedportFWUpgrade(HomeplugUpgradeProgress.Finished, SystemErrorCodes.ERROR_SUCCESS, LEAUpgradeResult.NetworkError, MACAddress.Parse("00:B0:52:00:00:99"));
                model.MISClientCBImpl.LEASpeedportFWUpgrade(HomeplugUpgradeProgress.Finished, SystemErrorCodes.ERROR_SUCCESS, LEAUpgradeResult.Success, ethernet);
            };
            LeaFlashConfig config = new LeaFlashConfig(service, PlcMac, EthernetMac);
            model.MISClientCBImpl.LEASpeedportFWUpgrade_Changed += config.FireUpdateProgress;
            List<FlashProgress> steps = new List<FlashProgress>();

            IFlashResult result = handler.FlashFirmware(config, download, null, steps.Add, null);

            Assert.Equal(FlashResultCodes.OK, result.ResultCode);
            Assert.Equal(download.FirmwareDirectory, flashedFolder);
            Assert.Contains(FlashProgress.FlashStarted, steps);
            _manager.CleanUp(handler);
        }

        [Fact]
        public void AFirmwareThatIsNoZipIsReportedBeforeTheServiceIsAsked()
        {
            _updateServer.Add("firmware/plc_2.0.0.zip", Encoding.ASCII.GetBytes("not a zip"));
            IUpdateHandler handler;
            Assert.Equal(DownloadResultCode.UpdateContainerGenerationFailed, Download(out handler).ResultCode);
        }
    }
}
