using System;
using System.Runtime.InteropServices;

namespace MVShared.View.Helper
{
    /// <summary>Native RECT (user32/shell32 layout).</summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
