/*
 * Page IDs for the dialog manager. The first eight names take their values from PageIDWellknown.
 * NavigTop is set to 1 and the names after it count up from there, so WinMain is 3 and
 * PageDlgErrorMessage is 4.
 */
using MVShared.MView.Helper;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;
using System.Diagnostics.CodeAnalysis;

namespace DlgManagerNS.Shared.View.Helper
{
    public enum PageIDDlgManager
    {
        CloseWindow = PageIDWellknown.CloseWindow,
        NavTopBack = PageIDWellknown.NavTopBack,
        NavAbort = PageIDWellknown.NavAbort,
        NavFinish = PageIDWellknown.NavFinish,
        NavNext = PageIDWellknown.NavNext,
        NavPrev = PageIDWellknown.NavPrev,
        NavCommit = PageIDWellknown.NavCommit,

        nothing = PageIDWellknown.nothing,

        NavigTop = 1,
        NavigBottom,
        WinMain,

        PageDlgErrorMessage,
        PageDlgPassword,
        PageDlgTemplate,
        PageDlgCreatePathShare,
        PageDlgCreateDeviceShare,
        PageDlgSolveWlanProblems,
        PageDlgSolveOwnSharesProblems,
        PageDlgCreateOwnShare,
        PageDlgEditNetworkDevice,
        PageDlgDialConnection,
        PageDlgHotSpotSettings,
        PageDlgMessageRouterCnfWLAN,
        PageDlgMiniNM,
        PageDlgNotificationSystem,
        /// <summary>
        /// Page IDs follow the start-mode order, except that PageDlgMiniNMSettings and
        /// PageDlgMiniNMOffline are inserted after PageDlgNotificationSystem.
        /// </summary>
        PageDlgMiniNMSettings,
        PageDlgMiniNMOffline,
        PageDlgConnectionStatistics,
        PageDlgRouterWiringSelector,
        PageDlgRouterWiringImages
    }
}
