/*
 * Start modes that the parameter classes set. New is -1 and the rest count up from 0 in
 * declaration order, so DlgMessageRouterCnfWLAN is 11 and DlgMiniNM is 12.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using System.Windows;


namespace DlgManagerNS.Shared.MView
{
    public enum DlgManagerStartMode
    {
        New = -1,
        DlgErrorMessage = 0,
        DlgPassword,
        DlgTemplate,
        DlgCreatePathShare,
        DlgCreateDeviceShare,
        DlgSolveWlanProblems,
        DlgSolveOwnSharesProblems,
        DlgCreateOwnShare,
        DlgEditNetworkDevice,
        DlgDialConnection,
        DlgHotSpotSettings,
        DlgMessageRouterCnfWLAN,
        DlgMiniNM,
        DlgNotificationSystem,
        DlgConnectionStatistics,
        DlgRouterWiringSelector,
        DlgRouterWiringImages
    }
}
