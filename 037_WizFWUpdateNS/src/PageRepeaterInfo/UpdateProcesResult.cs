/*
 * Outcome codes of the repeater update process, adding a preparation-failure case.
 */
namespace WizFWUpdateNS.PageRepeaterInfo
{
    internal enum UpdateProcesResult
    {
        PrepareError,
        DownloadError,
        UpdateError,
        Success
    }
}
