/*
 * Numeric IDs for the wizard's windows and pages, with negative values for navigation commands.
 * The success page casts PageHomePlugInfo to int for SetActivePage.
 */
namespace WizFWUpdateNS.Shared.View.Helper
{
    public enum PageIDWizFWUpdate
    {
        CloseWindow = -11,
        NavTopBack = -5,
        NavAbort = -6,
        NavFinish = -7,
        NavNext = -8,
        NavPrev = -9,
        NavCommit = -10,
        nothing = 0,
        NavigTop = 3,
        NavigBottom = 4,
        WinMain = 5,
        PageHomePlugDownloadError = 6,
        PageHomePlugInfo = 7,
        PageHomePlugSuccess = 8,
        PageHomePlugUpdateError = 9,
        PageRepeaterDownloadError = 10,
        PageRepeaterInfo = 11,
        PageRepeaterSuccess = 12,
        PageRepeaterUpdateError = 13,

        // the other spellings of the pages of this wizard
        PageNavigTop = NavigTop,
        PageHomePlugInformation = PageHomePlugInfo,
        PageRepeaterInformation = PageRepeaterInfo,
        /// <summary>
        /// These three aliases point only at the repeater pages, never at the Homeplug error or
        /// success pages.
        /// </summary>
        PAGEID_DOWNLOAD_FW_ERROR = PageRepeaterDownloadError,
        PAGEID_UPDATE_FW_ERROR = PageRepeaterUpdateError,
        PAGEID_UPDATE_FINISH = PageRepeaterSuccess
    }
}
