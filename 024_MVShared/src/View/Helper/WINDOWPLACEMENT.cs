using System;
using System.Runtime.InteropServices;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Native WINDOWPLACEMENT (Get/SetWindowPlacement); kept in the settings through
    /// WINDOWPLACEMENTWrapper.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}
