using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASDIALPARAMSW: the dial data of a phonebook entry (user name, password, callback id ...).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasDialParams
    {
        internal int dwSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxEntryName + 1)]
        internal string szEntryName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxPhoneNumber + 1)]
        internal string szPhoneNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxCallbackNumber + 1)]
        internal string szCallbackNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.UNLEN + 1)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.PWLEN + 1)]
        internal string szPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.DNLEN + 1)]
        internal string szDomain;
        internal uint dwSubEntry;
        internal uint dwCallbackId;
        internal uint dwIfIndex;
    }
}
