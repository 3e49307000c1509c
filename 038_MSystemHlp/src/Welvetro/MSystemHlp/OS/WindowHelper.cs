using System;
using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>Windows of other program instances.</summary>
    public static class WindowHelper
    {
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>Brings the main window of another running instance of this program to the front; false when there is none.</summary>
        public static bool BringProcessWithNameOfCurrentProcessToForeground()
        {
            try
            {
                System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
                foreach (System.Diagnostics.Process other in System.Diagnostics.Process.GetProcessesByName(current.ProcessName))
                {
                    if (other.Id == current.Id) continue;
                    IntPtr hwnd = other.MainWindowHandle;
                    if (hwnd == IntPtr.Zero) continue;
                    if (IsIconic(hwnd)) ShowWindowAsync(hwnd, SW_RESTORE);
                    return SetForegroundWindow(hwnd);
                }
            }
            catch (Exception e)
            {
                OutputHelper.WriteLine("WindowHelper: {0}", e.Message);
            }
            return false;
        }
    }
}
