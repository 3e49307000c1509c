using System;
using System.IO;
using System.IO.Compression;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Updates a powerline (HomePlug) adapter: the firmware comes packed (zip) and is unpacked into
    /// a folder, which the service flashes to the adapter (LeaFlashConfig); its last report
    /// (Finished) gives the result.
    /// </summary>
    public class LeaUpdateHandler : UpdateHandlerBase
    {
        static readonly TimeSpan FlashTimeout = TimeSpan.FromMinutes(15);

        public override IFlashResult FlashFirmware<T>(T flashConfig, IDownloadResult downloadResult,
            Action<PreFlashProgress> preFlashProgress, Action<FlashProgress> flashProgress, Action<PostFlashProgress> postFlashProgress)
        {
            LeaFlashConfig config = flashConfig as LeaFlashConfig;
            if (config == null)
                throw new ArgumentException("LeaFlashConfig expected", "flashConfig");

            preFlashProgress?.Invoke(PreFlashProgress.Started);
            if (downloadResult == null || downloadResult.ResultCode != DownloadResultCode.Success || !Directory.Exists(downloadResult.FirmwareDirectory))
                return new FlashResult(FlashResultCodes.Error_Generic);
            preFlashProgress?.Invoke(PreFlashProgress.Ended);

            config.FlashProgressReport = flashProgress;
            LEASpeedportFWUpgradeEventArgs end = config.Flash(downloadResult.FirmwareDirectory, FlashTimeout);
            if (end == null)
                return new FlashResult(FlashResultCodes.Error_TargetDeviceNotResponding);
            flashProgress?.Invoke(FlashProgress.Ended);
            postFlashProgress?.Invoke(PostFlashProgress.Started);
            postFlashProgress?.Invoke(PostFlashProgress.Ended);

            return new FlashResult(ToFlashResult(end.Result));
        }

        static FlashResultCodes ToFlashResult(LEAUpgradeResult result)
        {
            switch (result)
            {
                case LEAUpgradeResult.Success:
                    return FlashResultCodes.OK;
                case LEAUpgradeResult.NetworkError:
                case LEAUpgradeResult.NmkMismatch:
                case LEAUpgradeResult.MacMismatch:
                case LEAUpgradeResult.DakMismatch:
                    return FlashResultCodes.Error_TargetDeviceLost;
                case LEAUpgradeResult.NetworkTimeout:
                    return FlashResultCodes.Error_TargetDeviceNotResponding;
                case LEAUpgradeResult.VersionMismatch:
                    return FlashResultCodes.Error_BASFirmwareDontMatch;
                default:
                    return FlashResultCodes.Error_Generic;
            }
        }

        protected override DownloadResultCode Unpack(DownloadResult result, Action<PostDownloadProgress> postDownloadProgress)
        {
            postDownloadProgress?.Invoke(PostDownloadProgress.UnzippingStarted);
            string directory = Path.Combine(Path.GetDirectoryName(result.FirmwareFile), Path.GetFileNameWithoutExtension(result.FirmwareFile));
            try
            {
                ZipFile.ExtractToDirectory(result.FirmwareFile, directory);
            }
            catch (InvalidDataException)
            {
                return DownloadResultCode.UpdateContainerGenerationFailed;
            }
            result.FirmwareDirectory = directory;
            postDownloadProgress?.Invoke(PostDownloadProgress.UnzippingEnded);
            return DownloadResultCode.Success;
        }
    }
}
