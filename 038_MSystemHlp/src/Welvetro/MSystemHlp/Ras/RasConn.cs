using System;
using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASCONNW: one active RAS connection as RasEnumConnections lists it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasConn
    {
        internal int dwSize;
        public IntPtr hrasconn;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxEntryName + 1)]
        public string szEntryname;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxDeviceType + 1)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxDeviceName + 1)]
        public string szDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.MAX_PATH)]
        internal string szPhonebook;
        internal int dwSubEntry;
        public Guid guidEntry;
        internal int dwFlags;
        internal long luid;
        internal Guid guidCorrelationId;
    }
}
