using System;

namespace Welvetro.MSystemHlp.Web.FileRequest
{
    /// <summary>
    /// Outcome of a FileDownload: the file now in place, or why there is none.
    /// </summary>
    public class DownloadResultEventArgs : EventArgs
    {
        public DownloadResultEventArgs(bool success, HttpRequest.DownloadResultError downloadError, string localFilename)
        {
            Success = success;
            DownloadError = downloadError;
            LocalFilename = localFilename;
        }

        public bool Success { get; private set; }
        public HttpRequest.DownloadResultError DownloadError { get; private set; }
        public string LocalFilename { get; private set; }
    }
}
