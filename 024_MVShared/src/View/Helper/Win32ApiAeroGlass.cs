/*
 * Wraps the desktop window manager calls that extend a window's frame into its client area and
 * blur its background, and applies them to a WPF window. Win32ApiAeroGlass guards every dwmapi
 * call with an XP check and returns false or 0 on XP. HelperAeroGlass builds on it.
 * ExtendAeroGlassFrame must run first, once the window has a handle, because it records whether
 * glass is in use. UpdateGlass then sets blur behind to the window's current size, and does
 * nothing otherwise.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Media;
using MVShared;
using Welvetro.MSystemHlp.OS;

namespace MVShared.View.Helper
{
    public static class Win32ApiAeroGlass
    {
        // AERO GLASS

        [StructLayout(LayoutKind.Sequential)] 
        public struct MARGINS
        {
        public int Left; 
        public int Right; 
        public int Top; 
        public int Bottom;
        /// <summary>
        /// Margins are truncated toward zero; for example, a Thickness of 10.7 gives 10 on that
        /// side.
        /// </summary>
        public MARGINS(Thickness t)
        {
            Left = (int)t.Left;
            Right = (int)t.Right;
            Top = (int)t.Top;
            Bottom = (int)t.Bottom;
        }
        }

            #region Aero Glass Interop

        // Blur behing
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

        [StructLayout(LayoutKind.Sequential)]
        public struct DWM_BLURBEHIND
        {
            public int dwFlags;
            public bool bEnable;
            public IntPtr hrgnBlur;
            public bool bTransitionOnMaximized;
        }

        /// <summary>
        /// The raw imports are private, so callers go through the wrappers below. dwmapi.dll is
        /// resolved only when one of them is first called, which the XP checks avoid on XP.
        /// </summary>
        private static class InterOp
        {
            [DllImport("dwmapi.dll", PreserveSig = false), ResourceExposure(ResourceScope.None)]
            internal static extern bool DwmIsCompositionEnabled();

            [DllImport("dwmapi.dll"), ResourceExposure(ResourceScope.None)]
            internal static extern void DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);

            [DllImport("dwmapi.dll"), ResourceExposure(ResourceScope.None)]
            internal static extern int DwmEnableBlurBehindWindow(IntPtr hwnd, ref DWM_BLURBEHIND pbb);
        }

        /// <summary>
        /// Returns false on XP without calling into dwmapi.
        /// </summary>
        public static bool DwmIsCompositionEnabled()
        {
            bool res = false;
            
            if (!OSInfo.IsOSWinXP())
            {
                res = Win32ApiAeroGlass.InterOp.DwmIsCompositionEnabled();
            }

            return res;
        }

        public static void DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset)
        {
            if (!OSInfo.IsOSWinXP())
            {
                Win32ApiAeroGlass.InterOp.DwmExtendFrameIntoClientArea(hWnd, ref pMarInset);
            }
        }

        public static int DwmEnableBlurBehindWindow(IntPtr hwnd, ref DWM_BLURBEHIND pbb)
        {
            int res = 0;
            if (!OSInfo.IsOSWinXP())
            {
                res = Win32ApiAeroGlass.InterOp.DwmEnableBlurBehindWindow(hwnd, ref pbb);
            }

            return res;
        }

        #endregion
    }

    public class HelperAeroGlass:IDisposable
    {
        WindowInteropHelper _hwnd;

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        bool _useGlassExt;
        Window _window;

        public HelperAeroGlass(Window window, WindowInteropHelper hwnd)
        {
            _useGlassExt = false;
            _window = window;
            _hwnd = hwnd;
        }

        /// <summary>
        /// Always returns true. The only failure is the exception thrown when composition is on but
        /// the window has no handle yet, as before its HwndSource exists.
        /// </summary>
        public bool ExtendAeroGlassFrame(Thickness margin)
        {
            if (Win32ApiAeroGlass.DwmIsCompositionEnabled())
            {
                _useGlassExt = true;

                if (_hwnd.Handle == IntPtr.Zero)
                {
                    throw new InvalidOperationException("BaseWindow: No hwnd for frame extend");
                }

                // DwmIsCompositionEnabled gibt als Rueckgabe nur true wenn man sich im
                // Glasmodus befindet also AERO ein ist.
                // Damit die Grafiken nicht schwarz dargestellt werden wird die Hintergrundfarbe der
                // WPF <window> auf transparent gesetzt und danach der transparente Bereich (farbige Fläche) im
                // Win32 zeichenbereich angelegt

                // Set window's background color to Transparent
                _window.Background = System.Windows.Media.Brushes.Transparent;
                HwndSource.FromHwnd(_hwnd.Handle).CompositionTarget.BackgroundColor = System.Windows.Media.Colors.Transparent;

                Win32ApiAeroGlass.MARGINS margins = new Win32ApiAeroGlass.MARGINS(margin);

                Win32ApiAeroGlass.DwmExtendFrameIntoClientArea(_hwnd.Handle, ref margins);
            }
            else
            {
                // Without composition, the window is painted with the system's active border brush
                // and color instead of transparency, and no frame extension is made.
                this._window.Background = SystemColors.ActiveBorderBrush;
                HwndSource.FromHwnd(_hwnd.Handle).CompositionTarget.BackgroundColor = SystemColors.ActiveBorderColor;

            }

            return true;
        }

        /// <summary>
        /// Acts only after ExtendAeroGlassFrame found composition enabled. The blur region covers
        /// the whole window: an ActualWidth of 800.6 and an ActualHeight of 600.4 give a rectangle
        /// from 0,0 to 800,600.
        /// </summary>
        public void UpdateGlass()
        {
            if (_useGlassExt && (_hwnd != null))
            {
                // Update blur behind for the whole window when y position of the whole window is changed                                 
                IntPtr hDwmRgn = IntPtr.Zero;
                hDwmRgn = Win32ApiAeroGlass.CreateRectRgn(
                    0, 0, (int)_window.ActualWidth, (int)_window.ActualHeight);
                if (hDwmRgn != IntPtr.Zero)
                {
                    // All four fields are assigned before the call, as C# requires for a local
                    // struct passed by ref.
                    Win32ApiAeroGlass.DWM_BLURBEHIND dwm_bh_param;
                    dwm_bh_param.bEnable = true;
                    dwm_bh_param.dwFlags = 0x1 + 0x2;
                    dwm_bh_param.hrgnBlur = hDwmRgn;
                    dwm_bh_param.bTransitionOnMaximized = false;
                    Win32ApiAeroGlass.DwmEnableBlurBehindWindow(_hwnd.Handle, ref dwm_bh_param);
                    // The region is deleted right after the call, so each UpdateGlass call creates
                    // and frees its own region.
                    DeleteObject(hDwmRgn);
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose only drops the window and interop references. Afterward UpdateGlass does
        /// nothing, and any glass or background changes already made stay on the window.
        /// </summary>
        public void Dispose()
        {
            _window = null;
            _hwnd = null;
        }

        #endregion
    }
}
