using System;
using System.Runtime.InteropServices;

namespace MVShared.View.Helper
{
    /// <summary>Native POINT (user32 layout).</summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
