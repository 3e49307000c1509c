/*
 * Outcome codes of the Homeplug update process: download error, update error, success.
 */
namespace WizFWUpdateNS.PageHomePlugInfo
{
    internal enum UpdateProcesResult
    {
        DownloadError,
        UpdateError,
        Success
    }
}
