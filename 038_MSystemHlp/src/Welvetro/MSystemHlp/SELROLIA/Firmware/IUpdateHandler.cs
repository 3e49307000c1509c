using System;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Updates the firmware of one kind of device: fetches the firmware, then flashes it with the
    /// device-specific configuration (RepeaterFlashConfig, LeaFlashConfig). Both block until done
    /// and report their steps through the progress callbacks.
    /// </summary>
    public interface IUpdateHandler
    {
        IDownloadResult DownloadFirmware(DownloadConfig downloadConfig, Firmware firmware,
            Action<PreDownloadProgress> preDownloadProgress, Action<DownloadProgress> downloadProgress, Action<PostDownloadProgress> postDownloadProgress);

        IFlashResult FlashFirmware<T>(T flashConfig, IDownloadResult downloadResult,
            Action<PreFlashProgress> preFlashProgress, Action<FlashProgress> flashProgress, Action<PostFlashProgress> postFlashProgress);
    }
}
