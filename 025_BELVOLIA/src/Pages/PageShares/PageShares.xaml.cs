/*
 * Declares enums for the type and access rights of the own PC's shares; both start with nothing,
 * their zero default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using WindowMessages;
using MVShared.MView;
using MCommon;

using BELVOLIA.Shared;
using BELVOLIA.Shared.View.Helper;

namespace BELVOLIA.Pages.PageShares
{
    public enum OwnPCShareType { nothing, Disk, Print }
    public enum OwnPCShareRights { nothing, R, RW }     
}
