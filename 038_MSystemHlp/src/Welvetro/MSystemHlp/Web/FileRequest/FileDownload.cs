using System;
using System.IO;
using System.Net;
using System.Threading;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.Web.FileRequest
{
    /// <summary>
    /// Downloads one file on a background thread and, only when it arrived whole, replaces the
    /// local copy with it. The handler reports the outcome.
    /// </summary>
    public static class FileDownload
    {
        /// <summary>
        /// Returns at once: ERROR_SUCCESS when the download runs (the handler then follows),
        /// otherwise the reason it could not start.
        /// </summary>
        public static SystemErrorCodes StartDownloadAndReplace(string sourceUri, string targetDirectory, string fileName,
            bool createDirectory, ICredentials credentials, bool useSystemDefaultProxy,
            OutputHelper.DebugOut debugOut, DownloadResultEventHandler resultHandler)
        {
            Uri uri;
            if (!Uri.TryCreate(sourceUri, UriKind.Absolute, out uri) || string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(targetDirectory))
                return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            try
            {
                if (createDirectory)
                    Directory.CreateDirectory(targetDirectory);
                else if (!Directory.Exists(targetDirectory))
                    return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
            }
            catch (Exception)
            {
                return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            }
            string target = Path.Combine(targetDirectory, fileName);
            Thread t = new Thread(() => Download(uri, target, credentials, useSystemDefaultProxy, debugOut, resultHandler));
            t.IsBackground = true;
            t.Name = "FileDownload";
            t.Start();
            return SystemErrorCodes.ERROR_SUCCESS;
        }

        static void Download(Uri uri, string target, ICredentials credentials, bool useSystemDefaultProxy,
            OutputHelper.DebugOut debugOut, DownloadResultEventHandler resultHandler)
        {
            HttpRequest.DownloadResultError error = HttpRequest.DownloadResultError.DoneWithoutError;
            string temp = target + ".download";
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
                if (credentials != null)
                    req.Credentials = credentials;
                if (useSystemDefaultProxy)
                    req.Proxy = WebRequest.GetSystemWebProxy();
                using (WebResponse resp = req.GetResponse())
                using (Stream src = resp.GetResponseStream())
                using (FileStream dst = File.Create(temp))
                    src.CopyTo(dst);
                File.Copy(temp, target, true);
            }
            catch (WebException ex)
            {
                error = ex.Status == WebExceptionStatus.Timeout ? HttpRequest.DownloadResultError.Timeout : HttpRequest.DownloadResultError.ConnectionError;
                if (debugOut != null)
                    debugOut("FileDownload " + uri + ": " + ex.Message);
            }
            catch (Exception ex)
            {
                error = HttpRequest.DownloadResultError.ConnectionError;
                if (debugOut != null)
                    debugOut("FileDownload " + uri + ": " + ex.Message);
            }
            finally
            {
                try { File.Delete(temp); } catch (Exception) { }
            }
            bool success = error == HttpRequest.DownloadResultError.DoneWithoutError;
            if (resultHandler != null)
                resultHandler(null, new DownloadResultEventArgs(success, error, success ? target : null));
        }
    }
}
