/*
 * Reads the Windows taskbar's screen rectangle by sending ABM_GETTASKBARPOS through
 * SHAppBarMessage, after finding the taskbar window by its class name.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;

namespace MVShared.View.Helper
{

    public class AppBarHelper
    {
        private const string TASKBARCLASSNAME = "Shell_TrayWnd";

        [DllImport("SHELL32", CallingConvention = CallingConvention.StdCall)]
        static extern nuint SHAppBarMessage(ABMsg dwMessage, ref APPBARDATA pData);

        [DllImport("user32.dll", SetLastError=true)]
        private static extern nint FindWindow(string lpClassName, string lpWindowName);

        public static Rectangle GetTaskBarPosition()
        {
            APPBARDATA appbarData = new APPBARDATA();

            // The shell expects cbSize to hold the structure's size before the call.
            appbarData.cbSize = (uint)Marshal.SizeOf(appbarData);
            appbarData.hWnd = FindWindow(TASKBARCLASSNAME, "");

            nuint ret = SHAppBarMessage(ABMsg.ABM_GETTASKBARPOS, ref appbarData);

            // A zero return means the shell did not report a position.
            if (ret == UIntPtr.Zero)
            {
                throw new Win32Exception("taskbar not found");
            }

            // Converts the RECT edges to position and size: left 0, top 1040, right 1920 and
            // bottom 1080 give a 1920 by 40 rectangle at (0, 1040).
            return new Rectangle(
                appbarData.rc.Left,
                appbarData.rc.Top,
                appbarData.rc.Right - appbarData.rc.Left,
                appbarData.rc.Bottom - appbarData.rc.Top);
        }
    }
}
