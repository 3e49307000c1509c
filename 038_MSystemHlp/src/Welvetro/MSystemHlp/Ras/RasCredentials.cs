using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASCREDENTIALSW: user name, password and domain stored with a phonebook entry; dwMask says
    /// which of them are valid.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RasCredentials
    {
        internal int dwSize;
        public RasCredentialsMask dwMask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.UNLEN + 1)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.PWLEN + 1)]
        public string szPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.DNLEN + 1)]
        public string szDomain;
    }
}
