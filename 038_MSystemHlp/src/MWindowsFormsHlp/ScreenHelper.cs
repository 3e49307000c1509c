using System;
using System.Drawing;
using System.Windows.Forms;

namespace MWindowsFormsHlp
{
    /// <summary>
    /// Screen geometry for WPF windows through WinForms' Screen. WPF works in device-independent
    /// units (DIP, 1/96 inch); the screens are given in pixels, so values are scaled by dpi/96.
    /// </summary>
    public static class ScreenHelper
    {
        private static double ToDip(double pixel, double dpi)
        {
            return dpi > 0 ? pixel * 96.0 / dpi : pixel;
        }

        private static double ToPixel(double dip, double dpi)
        {
            return dpi > 0 ? dip * dpi / 96.0 : dip;
        }

        /// <summary>True when the point (left, top) lies on one of the screens.</summary>
        public static bool IsTopLeftOnScreen(int top, int left)
        {
            Point topLeft = new Point(left, top);
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(topLeft))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A position for a window that lies on no screen: same size, centred in the working area
        /// of the primary screen (shrunk to fit it).
        /// </summary>
        public static bool GetNewPositionForWindow(System.Windows.Rect wndRect, ref System.Windows.Rect newRect)
        {
            Screen primary = Screen.PrimaryScreen;
            if (primary == null)
            {
                return false;
            }
            Rectangle area = primary.WorkingArea;
            double width = Math.Min(wndRect.Width, area.Width);
            double height = Math.Min(wndRect.Height, area.Height);
            double left = area.Left + (area.Width - width) / 2;
            double top = area.Top + (area.Height - height) / 2;
            newRect = new System.Windows.Rect(left, top, width, height);
            return true;
        }

        /// <summary>
        /// First position of the compact window: its size in the bottom right corner of the
        /// primary working area, xOffset and yOffset away from the right and bottom edge.
        /// </summary>
        public static bool GetInitialPositionForMiniNM(System.Windows.Rect wndRect, ref System.Windows.Rect newRect, double xOffset, double yOffset)
        {
            Screen primary = Screen.PrimaryScreen;
            if (primary == null || wndRect.IsEmpty || wndRect.Width <= 0 || wndRect.Height <= 0)
            {
                return false;
            }
            Rectangle area = primary.WorkingArea;
            double left = Math.Max(area.Left, area.Right - wndRect.Width - xOffset);
            double top = Math.Max(area.Top, area.Bottom - wndRect.Height - yOffset);
            newRect = new System.Windows.Rect(left, top, wndRect.Width, wndRect.Height);
            return true;
        }

        /// <summary>Bounds of the whole virtual screen (all monitors) in DIP.</summary>
        public static void GetFullScreenValues(double dpiX, double dpiY, ref double top, ref double left, ref double width, ref double height)
        {
            Rectangle virtualScreen = SystemInformation.VirtualScreen;
            left = ToDip(virtualScreen.Left, dpiX);
            top = ToDip(virtualScreen.Top, dpiY);
            width = ToDip(virtualScreen.Width, dpiX);
            height = ToDip(virtualScreen.Height, dpiY);
        }

        /// <summary>Working area, in DIP, of the screen that holds most of the window (given in DIP).</summary>
        public static bool GetNearestScreenDIP(System.Windows.Rect wndRectDIP, double dpiX, double dpiY, ref System.Windows.Rect screenDIP)
        {
            Rectangle wndPixel = new Rectangle(
                (int)ToPixel(wndRectDIP.Left, dpiX), (int)ToPixel(wndRectDIP.Top, dpiY),
                (int)ToPixel(wndRectDIP.Width, dpiX), (int)ToPixel(wndRectDIP.Height, dpiY));
            Screen screen = Screen.FromRectangle(wndPixel);
            if (screen == null)
            {
                return false;
            }
            Rectangle area = screen.WorkingArea;
            screenDIP = new System.Windows.Rect(ToDip(area.Left, dpiX), ToDip(area.Top, dpiY), ToDip(area.Width, dpiX), ToDip(area.Height, dpiY));
            return true;
        }

        /// <summary>
        /// Position (DIP) of the notification window: in the corner of the working area next to
        /// the taskbar (given in pixels), at its right end, or at its bottom end when the taskbar
        /// stands at the left or right edge.
        /// </summary>
        public static void GetNotificationSystemPositionDIP(Rectangle taskbar, double dpiX, double dpiY, double width, double height, out double left, out double top)
        {
            Screen screen = Screen.FromRectangle(taskbar);
            Rectangle bounds = screen.Bounds;
            Rectangle area = screen.WorkingArea;
            double areaLeft = ToDip(area.Left, dpiX);
            double areaTop = ToDip(area.Top, dpiY);
            double areaRight = ToDip(area.Right, dpiX);
            double areaBottom = ToDip(area.Bottom, dpiY);

            bool vertical = taskbar.Height > taskbar.Width;
            if (vertical && taskbar.Left <= bounds.Left)
            {
                // taskbar at the left edge
                left = areaLeft;
                top = areaBottom - height;
            }
            else if (!vertical && taskbar.Top <= bounds.Top)
            {
                // taskbar at the top edge
                left = areaRight - width;
                top = areaTop;
            }
            else
            {
                // taskbar at the bottom or right edge
                left = areaRight - width;
                top = areaBottom - height;
            }
        }
    }
}
