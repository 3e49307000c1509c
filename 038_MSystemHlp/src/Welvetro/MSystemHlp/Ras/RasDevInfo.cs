using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASDEVINFOW: a RAS capable device (type text such as "modem", "isdn", "PPPoE", and its name).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RasDevInfo
    {
        internal int dwSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxDeviceType + 1)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxDeviceName + 1)]
        public string szDeviceName;
    }
}
