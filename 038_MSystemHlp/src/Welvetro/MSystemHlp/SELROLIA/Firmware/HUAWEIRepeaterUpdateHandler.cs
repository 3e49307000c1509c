using System;
using System.IO;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Updates a repeater: uploads the downloaded image through the RepeaterFlashConfig, then has
    /// the repeater checked after its restart, and turns the outcome into a FlashResultCodes value.
    /// </summary>
    public class HUAWEIRepeaterUpdateHandler : UpdateHandlerBase
    {
        /// <summary>
        /// The upload tries ten times to find the repeater (up to a minute each) before it sends the
        /// image; the check waits 90 s and tries ten times again.
        /// </summary>
        static readonly TimeSpan StepTimeout = TimeSpan.FromMinutes(20);

        public override IFlashResult FlashFirmware<T>(T flashConfig, IDownloadResult downloadResult,
            Action<PreFlashProgress> preFlashProgress, Action<FlashProgress> flashProgress, Action<PostFlashProgress> postFlashProgress)
        {
            RepeaterFlashConfig config = flashConfig as RepeaterFlashConfig;
            if (config == null)
                throw new ArgumentException("RepeaterFlashConfig expected", "flashConfig");

            preFlashProgress?.Invoke(PreFlashProgress.Started);
            if (downloadResult == null || downloadResult.ResultCode != DownloadResultCode.Success || !File.Exists(downloadResult.FirmwareFile))
                return new FlashResult(FlashResultCodes.UploadNotStarted);
            preFlashProgress?.Invoke(PreFlashProgress.Ended);

            config.FlashProgressReport = flashProgress;
            config.PostFlashProgressReport = postFlashProgress;
            flashProgress?.Invoke(FlashProgress.Activated);
            RepeaterSpeedportFWUpgradeEventArgs end = config.Upload(downloadResult.FirmwareFile, StepTimeout);
            if (end == null)
                return new FlashResult(FlashResultCodes.UploadReceiveNoAnswer);
            if (end.Result != RepeaterUpgradeResult.ok)
                return new FlashResult(ToFlashResult(end.Result, false));
            flashProgress?.Invoke(FlashProgress.Ended);

            postFlashProgress?.Invoke(PostFlashProgress.Started);
            end = config.CheckFinish(downloadResult.Firmware, end.Result, StepTimeout);
            if (end == null)
                return new FlashResult(FlashResultCodes.DetermineFirmwareVersionTimeout);
            postFlashProgress?.Invoke(PostFlashProgress.Ended);
            return new FlashResult(ToFlashResult(end.Result, true));
        }

        /// <summary>
        /// afterRestart: the result of the check after the restart, else of the upload.
        /// </summary>
        static FlashResultCodes ToFlashResult(RepeaterUpgradeResult result, bool afterRestart)
        {
            switch (result)
            {
                case RepeaterUpgradeResult.ok:
                    return FlashResultCodes.Ok;
                case RepeaterUpgradeResult.wrongDevice:
                    return FlashResultCodes.SourceBecameStale;
                case RepeaterUpgradeResult.deviceNotReachable:
                case RepeaterUpgradeResult.networkConnectFailure:
                case RepeaterUpgradeResult.connectionLost:
                    return afterRestart ? FlashResultCodes.DetermineFirmwareVersionTimeout : FlashResultCodes.UploadNoResponse;
                case RepeaterUpgradeResult.upgradeImageFailed:
                case RepeaterUpgradeResult.fwVersionWrong:
                    return FlashResultCodes.FlashProcessFailed;
                case RepeaterUpgradeResult.DownloadError:
                    return FlashResultCodes.UploadRetransmissionFinallyFailed;
                case RepeaterUpgradeResult.invalidArgument:
                    return FlashResultCodes.UploadNotStarted;
                default:
                    return FlashResultCodes.UnknownErrorCode;
            }
        }
    }
}
