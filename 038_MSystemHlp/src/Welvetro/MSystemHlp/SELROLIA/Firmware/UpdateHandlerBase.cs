using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Web.FileRequest;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// The download both update handlers share: empties the download folder, fetches the firmware
    /// file from the update server, checks its size and MD5, then lets the handler unpack it.
    /// </summary>
    public abstract class UpdateHandlerBase : IUpdateHandler
    {
        public IDownloadResult DownloadFirmware(DownloadConfig downloadConfig, Firmware firmware,
            Action<PreDownloadProgress> preDownloadProgress, Action<DownloadProgress> downloadProgress, Action<PostDownloadProgress> postDownloadProgress)
        {
            if (downloadConfig == null)
                throw new ArgumentNullException("downloadConfig");
            if (firmware == null)
                throw new ArgumentNullException("firmware");
            DownloadResult result = new DownloadResult(firmware);

            preDownloadProgress?.Invoke(PreDownloadProgress.Activated);
            preDownloadProgress?.Invoke(PreDownloadProgress.FileDeletionStarted);
            DirectoryInfo dir = Directory.CreateDirectory(downloadConfig.DownloadDirectory);
            foreach (FileInfo file in dir.GetFiles())
                file.Delete();
            foreach (DirectoryInfo sub in dir.GetDirectories())
                sub.Delete(true);
            preDownloadProgress?.Invoke(PreDownloadProgress.PreparationEnded);

            downloadProgress?.Invoke(DownloadProgress.Started);
            result.ResultCode = Fetch(downloadConfig, firmware, result);
            downloadProgress?.Invoke(DownloadProgress.Ended);
            if (result.ResultCode != DownloadResultCode.Success)
                return result;

            postDownloadProgress?.Invoke(PostDownloadProgress.Started);
            result.ResultCode = Unpack(result, postDownloadProgress);
            postDownloadProgress?.Invoke(PostDownloadProgress.Ended);
            return result;
        }

        public abstract IFlashResult FlashFirmware<T>(T flashConfig, IDownloadResult downloadResult,
            Action<PreFlashProgress> preFlashProgress, Action<FlashProgress> flashProgress, Action<PostFlashProgress> postFlashProgress);

        /// <summary>
        /// A packed firmware is unpacked here into result.FirmwareDirectory; a plain image needs
        /// nothing.
        /// </summary>
        protected virtual DownloadResultCode Unpack(DownloadResult result, Action<PostDownloadProgress> postDownloadProgress)
        {
            return DownloadResultCode.Success;
        }

        static DownloadResultCode Fetch(DownloadConfig downloadConfig, Firmware firmware, DownloadResult result)
        {
            if (string.IsNullOrEmpty(firmware.FileName))
                return DownloadResultCode.CouldNotRetrieveDownloadURL;
            Uri uri;
            if (!Uri.TryCreate(firmware.FileName, UriKind.Absolute, out uri) && !Uri.TryCreate(new Uri(downloadConfig.ServerUri), firmware.FileName, out uri))
                return DownloadResultCode.Eror_InvalidCharachters;
            string fileName = Path.GetFileName(uri.AbsolutePath);

            DownloadResultEventArgs done = null;
            using (ManualResetEvent finished = new ManualResetEvent(false))
            {
                SystemErrorCodes rc = FileDownload.StartDownloadAndReplace(uri.AbsoluteUri, downloadConfig.DownloadDirectory, fileName, true, null, false,
                    new OutputHelper.DebugOut(OutputHelper.WriteLine),
                    delegate(object sender, DownloadResultEventArgs e) { done = e; finished.Set(); });
                if (rc != SystemErrorCodes.ERROR_SUCCESS)
                    return DownloadResultCode.CouldNotRetrieveDownloadURL;
                finished.WaitOne();
            }
            if (!done.Success)
                return DownloadResultCode.CouldNotRetrieveDownloadURL;

            result.FirmwareFile = done.LocalFilename;
            if (new FileInfo(done.LocalFilename).Length == 0)
                return DownloadResultCode.FileSizeZero;
            if (!string.IsNullOrEmpty(firmware.MD5))
            {
                using (MD5 md5 = MD5.Create())
                using (FileStream s = File.OpenRead(done.LocalFilename))
                {
                    string hash = BitConverter.ToString(md5.ComputeHash(s)).Replace("-", "");
                    if (!string.Equals(hash, firmware.MD5, StringComparison.OrdinalIgnoreCase))
                        return DownloadResultCode.FileMD5HashFailed;
                }
            }
            return DownloadResultCode.Success;
        }
    }
}
