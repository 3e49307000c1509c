/*
 * Codes for commands that reach the application from outside, plus the interface that receives
 * them. The codes cover command numbers, general errors, per-command result values and the page
 * ids a page-change command accepts. INMRemoteCommandWindowMessages takes a command as the two
 * window-message parameters and returns an int result.
 */
using System;
namespace MVShared.Model
{
    /// <summary>
    /// General errors are -100 and -101. These lie outside the range that the per-command result
    /// enums use (-12 to 12), so they cannot be mistaken for a command-specific code.
    /// </summary>
    public enum NMRemoteCommandErrorCode
    {
        Error_RemoteCommandNotValid = -100,
        Error_RemoteCommandChannelNotImplemented = -101
    }
    
    /// <summary>
    /// Commands are numbered 1 to 6, so 0 is not a valid command. The upper-case names are aliases
    /// of the same numbers.
    /// </summary>
    public enum NMRemoteCommand
    {
        StartBrowserWithDialing = 1,
        TryToSwitchToMainWindow = 2,
        TryToSwitchToKompaktAnsicht = 3,
        RequestVersion = 4,
        PageChange = 5,
        Ping = 6,

        BROWSERSTARTWITHDIALING = StartBrowserWithDialing,
        SWITCHMAINWINDOW = TryToSwitchToMainWindow,
        SWITCHKOMPAKTANSICHT = TryToSwitchToKompaktAnsicht,
        REMCMD_PAGECHANGE = PageChange,
        PING = Ping,
    }
    
    /// <summary>
    /// Success codes are 10, 11 and 12, and errors run from -1 to -12, so a value above zero means
    /// success. Success_BrowserNotFound (12) counts as a success.
    /// </summary>
    public enum NMRcStartBrowserWithDialingErrorCode
    {
        Success = 10,
        Success_NowDialing = 11,
        Error_UserCancelled = -2,
        Error_ImplicitWizardNotAllowed = -3,
        Error_CouldNotConnect = -4,
        Error_STSFailure = -5,
        Error_STSTimeOut = -6,
        Error_Unknown = -7,
        Error = -1,
        Success_BrowserNotFound = 12,
        Error_CannotSwitchToMainWindow = -8,
        Error_HotspotDBNotPresent = -9,
        Error_HotspotDBUpdateOngoing = -10,
        Error_HotspotDBNotInList = -11,
        Error_HotspotDBDomainNotInList = -12,

        OK = Success,
        OK_BROWSER_NOT_FOUND = Success_BrowserNotFound,
        ERR_DIALDIALOG_ABORTED = Error_UserCancelled,
        ERR_DIAL_FAILED = Error_CouldNotConnect,
        ERR_CANNOT_SWITCHTO_MAIN_WIN = Error_CannotSwitchToMainWindow,
        ERR_HOTSPOTDB_NOTPRESENT = Error_HotspotDBNotPresent,
        ERR_HOTSPOTDB_UPDATEONGOING = Error_HotspotDBUpdateOngoing,
        ERR_HOTSPOTDB_NOTINLIST = Error_HotspotDBNotInList,
        ERR_HOTSPOTDB_DOMAINNOTINLIST = Error_HotspotDBDomainNotInList,
    }

    /// <summary>
    /// Uses the same scheme with fewer codes: 10 for success and -1 to -3 for failures.
    /// ERR_PAGE_NOT_FOUND is the -2 page-id error.
    /// </summary>
    public enum NMRcPageChangeErrorCode
    {
        Success = 10,
        Error_PageIdNotValid = -2,
        Error = -1,
        Error_CannotSwitchToMainWindow = -3,

        OK = Success,
        ERR_PAGE_NOT_FOUND = Error_PageIdNotValid,
        ERR_CANNOT_SWITCHTO_MAIN_WIN = Error_CannotSwitchToMainWindow,
    }

    /// <summary>
    /// Here ERR_CANNOT_SWITCHTO_MAIN_WIN is the generic Error (-1). In the two enums above, the
    /// same name stands for a dedicated code (-8 and -3).
    /// </summary>
    public enum NMRcTryToSwitchToMainWindowErrorCode
    {
        Success = 10,
        Error = -1,
        OK = Success,
        ERR_CANNOT_SWITCHTO_MAIN_WIN = Error,
    }
    public enum NMRcTryToSwitchToKompaktAnsichtErrorCode
    {
        Success = 10,
        Error = -1,
        OK = Success,
        ERR_CANNOT_SWITCHTO_KOMPAKTANSICHT = Error,
    }


    /// <summary>
    /// For valid Page IDs.
    /// </summary>
    public enum NMRemoteCommandPageID
    {
        /// <summary>
        /// Ids are explicit and have gaps: 2 to 22 for pages and 101, 102 and 109 for wizards. A
        /// received number therefore has to be checked against the defined members, for example
        /// with Enum.IsDefined, rather than by range.
        /// </summary>
        PageConnOverview = 2,
        PageHotspotSearchConn = 6,
        PageNetworkOverview = 7,
        PageRouterCnfOverview = 10,
        PageSystemDiag = 12,
        PageSecure = 14,
        PageFAQ = 15,
        PageInetLinks = 16,
        PageConnCnfNetw2 = 17,
        PageShares = 18,
        PageSettings = 19,
        PageHelpErrorDiag = 20,
        PageStatusCheck = 21,
        PageBandwidthTest = 22,
        WizConnectionWelcome = 101,
        WizConnectionNew = 102,
        WizAccessError = 109,
    }

    public interface INMRemoteCommandWindowMessages
    {
        /// <summary>
        /// wParam and lParam arrive as raw IntPtr values. The implementation converts them to a
        /// command and its argument, and its int return value is the reply.
        /// </summary>
        int ReceivedRemoteCommand(IntPtr wParam, IntPtr lParam);
    }
}
