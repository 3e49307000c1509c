/*
 * Managed mirrors of the Win32 shell app-bar message codes, ABM_NEW = 0 to ABM_SETSTATE = 10, and
 * of the APPBARDATA structure passed with them.
 */
using System;

namespace MVShared.View.Helper
{
    internal enum ABMsg : uint
    {
        ABM_NEW = 0,
        ABM_REMOVE = 1,
        ABM_QUERYPOS = 2,
        ABM_SETPOS = 3,
        ABM_GETSTATE = 4,
        ABM_GETTASKBARPOS = 5,
        ABM_ACTIVATE = 6,
        ABM_GETAUTOHIDEBAR = 7,
        ABM_SETAUTOHIDEBAR = 8,
        ABM_WINDOWPOSCHANGED = 9,
        ABM_SETSTATE = 10
    }

    internal struct APPBARDATA
    {
        /// <summary>
        /// The shell expects cbSize to hold the marshalled size of this struct. The field order
        /// follows the native layout, so reordering fields breaks interop.
        /// </summary>
        public uint cbSize;
        public IntPtr hWnd;
        public uint uCallbackMessage;
        public uint uEdge;
        public RECT rc;
        public IntPtr lParam;
    }
}
