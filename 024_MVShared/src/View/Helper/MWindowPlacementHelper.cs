/*
 * Saves and restores window position and size through the Win32 GetWindowPlacement and
 * SetWindowPlacement calls, with a serializable wrapper for settings.
 * RestoreWindowPlacementAndAdjustPosition first checks whether the saved or current rectangle's
 * corner lies on a screen; if not, it asks ScreenHelper for a replacement rectangle before
 * applying one. Both initial-placement methods read the current placement, compute a new normal
 * rectangle, switch the window to a manual startup location and apply the result through
 * RestoreWindowPlacement. Each call uses WindowInteropHelper's handle, which is zero until the
 * window's source exists.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Für Settings-Serialize
    /// </summary>
    [Serializable]
    public class WINDOWPLACEMENTWrapper
    {
        /// <summary>
        /// A public field plus a parameterless constructor let the settings serializer store and
        /// rebuild the placement.
        /// </summary>
        public WINDOWPLACEMENT wp;

        public WINDOWPLACEMENTWrapper()
        {
        }

        public WINDOWPLACEMENTWrapper(WINDOWPLACEMENT wndPlacement)
        {
            wp = wndPlacement;
        }
    }

    public class WindowPlacementHelper
    {
        [DllImport("user32.dll")]
        static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        
        /// <summary>
        /// Stellt Fensterposition und Grösse wieder her.
        /// </summary>
        public static bool RestoreWindowPlacement(Window wnd, WINDOWPLACEMENT wndPlacement)
        {
            bool bRC = false;
            // The Win32 call expects length to hold the structure size; flags are cleared before
            // the call.
            wndPlacement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
            wndPlacement.flags = 0;
            // Example: a showCmd of 2 (minimized) becomes 1 (normal); any other value passes
            // through, so a maximized state is kept.
            wndPlacement.showCmd = (wndPlacement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : wndPlacement.showCmd);//never restore to minimized
            IntPtr hwnd = new WindowInteropHelper(wnd).Handle;

            // Returns the Win32 result, false when the call fails.
            bRC = SetWindowPlacement(hwnd, ref wndPlacement);
            return bRC;
        }

        public static void RestoreWindowPlacementAndAdjustPosition(Window wnd, MVShared.View.Helper.WINDOWPLACEMENTWrapper wndPlacementWrapperToSet)
        {
            System.Windows.Rect wndRect;
            WINDOWPLACEMENT wndPlacement;

            // A saved placement supplies its normal rectangle; without one, the window's current
            // WPF Left, Top, Width and Height are checked instead.
            if (null != wndPlacementWrapperToSet)
            {
                wndPlacement = wndPlacementWrapperToSet.wp;
                wndRect = new Rect(
                                new Point (wndPlacement.normalPosition.Left, wndPlacement.normalPosition.Top),
                                new Point(wndPlacement.normalPosition.Right, wndPlacement.normalPosition.Bottom)
                            );
            }
            else
            {
                // CHM-Dialog wurde noch nciht geöffnet . Der Platzhalter ist noch nicht vorhanden:
                wndRect = new Rect(wnd.Left, wnd.Top, wnd.Width, wnd.Height);
            }

            // .. sollte Monitor im Multi-Head-Betrieb sichtbar sein ...
            if (!MWindowsFormsHlp.ScreenHelper.IsTopLeftOnScreen((int)wndRect.Top, (int)wndRect.Left))
            {
                // Reached only when ScreenHelper reports the corner off every screen.
                Boolean bRes = false;
                Rect winDimensionsOnPrimaryScreen = new Rect();

                // When this returns false nothing is applied, even if a saved placement exists,
                // and the window stays where it is.
                bRes = MWindowsFormsHlp.ScreenHelper.GetNewPositionForWindow(wndRect, ref winDimensionsOnPrimaryScreen);

                if (bRes)
                {
                    WINDOWPLACEMENT winPlacement = new WINDOWPLACEMENT();
                    winPlacement.maxPosition = new POINT(-1, -1);
                    winPlacement.minPosition = new POINT(-1, -1);
                    // The placement is built from scratch, so only the normal rectangle from
                    // ScreenHelper carries over and the saved placement's other fields are
                    // dropped.
                    winPlacement.normalPosition = new RECT((int)winDimensionsOnPrimaryScreen.Left, (int)winDimensionsOnPrimaryScreen.Top, (int)winDimensionsOnPrimaryScreen.Right, (int)winDimensionsOnPrimaryScreen.Bottom);

                    // With a manual startup location, WPF's own startup positioning does not
                    // override the applied placement.
                    wnd.WindowStartupLocation = WindowStartupLocation.Manual;
                    RestoreWindowPlacement(wnd, winPlacement);
                }

            }
            else if (null != wndPlacementWrapperToSet)
            {
                // An on-screen saved placement is restored as saved; an on-screen window with no
                // saved placement is left untouched.
                RestoreWindowPlacement(wnd, wndPlacementWrapperToSet.wp);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT lpwndpl);
        /// <summary>
        /// The out parameter is assigned before the native call, so it is defined in C# terms
        /// whatever the call returns.
        /// </summary>
        public static bool GetWindowPlacement(Window wnd, out WINDOWPLACEMENT wndPlacmement)
        {
            bool bRC = false;
            wndPlacmement = new WINDOWPLACEMENT();
            IntPtr hwnd = new WindowInteropHelper(wnd).Handle;
            bRC = GetWindowPlacement(hwnd, out wndPlacmement);
            return bRC;
        }

        public static void SetInitialPlacementForMiniNM(Window wnd, double xOffset, double yOffset)
        {
            WINDOWPLACEMENT wndPlacement;
            Boolean bRes = false;
            Rect winDimensionsOnPrimaryScreen = new Rect();

            WindowPlacementHelper.GetWindowPlacement(wnd, out wndPlacement);

            Rect wndRect = new Rect(
                        new Point(wndPlacement.normalPosition.Left, wndPlacement.normalPosition.Top),
                        new Point(wndPlacement.normalPosition.Right, wndPlacement.normalPosition.Bottom)
                    );

            bRes = MWindowsFormsHlp.ScreenHelper.GetInitialPositionForMiniNM(wndRect, ref winDimensionsOnPrimaryScreen, xOffset, yOffset);
            // If ScreenHelper finds no position, the window keeps its current placement.
            if (!bRes)
            {
                //cant locate NM properly, do nothing
                return;
            }

            WINDOWPLACEMENT winPlacement = new WINDOWPLACEMENT();
            winPlacement.maxPosition = new POINT(-1, -1);
            winPlacement.minPosition = new POINT(-1, -1);
            winPlacement.normalPosition = new RECT((int)winDimensionsOnPrimaryScreen.Left, (int)winDimensionsOnPrimaryScreen.Top, (int)winDimensionsOnPrimaryScreen.Right, (int)winDimensionsOnPrimaryScreen.Bottom);

            wnd.WindowStartupLocation = WindowStartupLocation.Manual;
            WindowPlacementHelper.RestoreWindowPlacement(wnd, winPlacement);
        }

        //
        // Dégager Window auf vordefinierte Stelle
        // 
        public static void SetInitialPlacementForNotificationSystem(Window wnd, double top, double left)
        {
            // Only the top-left corner is moved; the current normal width and height are kept.
            WINDOWPLACEMENT wndPlacement;
            WindowPlacementHelper.GetWindowPlacement(wnd, out wndPlacement);

            Rect wndRect = new Rect(
                        new Point(wndPlacement.normalPosition.Left, wndPlacement.normalPosition.Top),
                        new Point(wndPlacement.normalPosition.Right, wndPlacement.normalPosition.Bottom)
                    );

            // Example: normal rectangle (100,50)-(500,350) gives width 400 and height 300; with
            // top 20 and left 30 the new rectangle is (30,20)-(430,320).
            int wndWidth = wndPlacement.normalPosition.Right - wndPlacement.normalPosition.Left;
            int wndHeight = wndPlacement.normalPosition.Bottom - wndPlacement.normalPosition.Top;

            // The casts truncate fractions, so a top of 20.7 becomes 20.
            wndPlacement.normalPosition.Top = (int)top;
            wndPlacement.normalPosition.Left = (int)left;
            wndPlacement.normalPosition.Bottom = wndPlacement.normalPosition.Top + wndHeight;
            wndPlacement.normalPosition.Right = wndPlacement.normalPosition.Left + wndWidth;

            wnd.WindowStartupLocation = WindowStartupLocation.Manual;
            // Unlike the freshly built placements above, this keeps the window's current show
            // state, except that minimized becomes normal.
            RestoreWindowPlacement(wnd, wndPlacement);
        }
    }
}
