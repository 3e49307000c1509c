using System;
using System.Windows;

namespace MVShared.MView.Helper
{
    /// <summary>
    /// Owner handling for dialogs: WPF refuses an owner that is the window itself or that has not
    /// been shown yet.
    /// </summary>
    public static class HelperWindow
    {
        /// <summary>
        /// Sets owner as the owner of wnd when WPF accepts it; false when it was not set.
        /// </summary>
        public static bool SetWndOwnerSafe(Window wnd, Window owner)
        {
            if (wnd == null || owner == null || wnd == owner || owner.IsLoaded == false)
            {
                return false;
            }
            try
            {
                wnd.Owner = owner;
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// A minimized owner is restored, so that a modal dialog shown over it can be seen.
        /// </summary>
        public static void MakeSureWindowIsUsableAsOwner(Window owner)
        {
            if (owner != null && owner.WindowState == WindowState.Minimized)
            {
                owner.WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// CenterOwner needs a visible owner; without one the window is centred on the screen.
        /// </summary>
        public static void SetStartupLocationDependingOnOwner(Window wnd, Window owner)
        {
            if (wnd == null)
            {
                return;
            }
            if (wnd.WindowStartupLocation == WindowStartupLocation.CenterOwner && (owner == null || owner.IsVisible == false))
            {
                wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
    }
}
