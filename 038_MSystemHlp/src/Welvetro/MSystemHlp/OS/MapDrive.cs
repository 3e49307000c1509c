using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// Network drive letters through the Windows networking API (mpr.dll): mount the provider's
    /// WebDAV store (MedienCenter), show the connect dialog, disconnect a drive. Where the API is
    /// missing the calls report ERROR_NOT_SUPPORTED.
    /// </summary>
    public static class MapDrive
    {
        const int RESOURCETYPE_DISK = 1;
        const int CONNECT_UPDATE_PROFILE = 1;
        const int CONNECT_INTERACTIVE = 8;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class NETRESOURCE
        {
            public int dwScope;
            public int dwType = RESOURCETYPE_DISK;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct CONNECTDLGSTRUCT
        {
            public int cbStructure;
            public IntPtr hwndOwner;
            public IntPtr lpConnRes;
            public int dwFlags;
            public int dwDevNum;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        static extern int WNetCancelConnection2(string name, int flags, bool force);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        static extern int WNetConnectionDialog1(ref CONNECTDLGSTRUCT dlg);

        public static string GetDefaultSELROLIAWebDAVLocation()
        {
            return "https://webdav.mediencenter.example/";
        }

        public static string GetDefaultShellName()
        {
            return "MedienCenter";
        }

        public static string GetDefaultWebDAVDriveLetterChoices()
        {
            return "MNOPQRSTUVWXYZ";
        }

        /// <summary>
        /// WebDAV drives need the WebClient redirector of Vista and later.
        /// </summary>
        public static bool IsWebDAVShareMappingSupported()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>
        /// Maps the location to the first free letter of the choices and names the drive
        /// shellName in Explorer; a letter already connected to it counts as done.
        /// </summary>
        public static SystemErrorCodes MountSELROLIAWebDAVShare(string user, string password, string location,
            string shellName, string driveLetterChoices, OutputHelper.DebugOut debugOut)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(location) || string.IsNullOrEmpty(driveLetterChoices))
                throw new ArgumentException("user, location and drive letters are needed");
            if (!IsWebDAVShareMappingSupported())
                return SystemErrorCodes.ERROR_NOT_SUPPORTED;
            foreach (char letter in driveLetterChoices)
            {
                string drive = letter + ":";
                if (Directory.Exists(drive + "\\"))
                    continue;
                NETRESOURCE res = new NETRESOURCE { lpLocalName = drive, lpRemoteName = location };
                int rc = WNetAddConnection2(res, password, user, CONNECT_UPDATE_PROFILE);
                if (debugOut != null)
                    debugOut("MapDrive " + drive + " -> " + location + ": " + rc);
                if (rc == 0)
                    SetShellName(location, shellName);
                if (rc != (int)SystemErrorCodes.ERROR_ALREADY_ASSIGNED)
                    return (SystemErrorCodes)rc;
            }
            return SystemErrorCodes.ERROR_NO_MORE_DEVICES;
        }

        /// <summary>
        /// Shows the connect dialog for remotePath; connectedDrive is the letter chosen.
        /// </summary>
        public static SystemErrorCodes MapDriveDlg(string remotePath, IntPtr hWndParent, bool restoreLink, out string connectedDrive)
        {
            connectedDrive = null;
            try
            {
                NETRESOURCE res = new NETRESOURCE { lpRemoteName = remotePath };
                IntPtr pRes = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NETRESOURCE)));
                try
                {
                    Marshal.StructureToPtr(res, pRes, false);
                    CONNECTDLGSTRUCT dlg = new CONNECTDLGSTRUCT();
                    dlg.cbStructure = Marshal.SizeOf(typeof(CONNECTDLGSTRUCT));
                    dlg.hwndOwner = hWndParent;
                    dlg.lpConnRes = pRes;
                    dlg.dwFlags = restoreLink ? 0x10 : 0x20;
                    int rc = WNetConnectionDialog1(ref dlg);
                    if (rc == -1)
                        return SystemErrorCodes.SC_CANCELED;
                    if (rc == 0 && dlg.dwDevNum > 0)
                        connectedDrive = (char)('A' + dlg.dwDevNum - 1) + ":";
                    return (SystemErrorCodes)rc;
                }
                finally
                {
                    Marshal.DestroyStructure(pRes, typeof(NETRESOURCE));
                    Marshal.FreeHGlobal(pRes);
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
        }

        public static SystemErrorCodes UnmapDrive(string drive, IntPtr hWndParent, bool restoreLink, bool forceDisconnect)
        {
            try
            {
                return (SystemErrorCodes)WNetCancelConnection2(drive.TrimEnd('\\'), restoreLink ? 0 : CONNECT_UPDATE_PROFILE, forceDisconnect);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
        }

        /// <summary>
        /// Explorer shows a network drive under the label stored for its remote name.
        /// </summary>
        static void SetShellName(string location, string shellName)
        {
            if (string.IsNullOrEmpty(shellName))
                return;
            try
            {
                string key = @"Software\Microsoft\Windows\CurrentVersion\Explorer\MountPoints2\" + location.TrimEnd('/').Replace('/', '#').Replace('\\', '#');
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                    k.SetValue("_LabelFromReg", shellName);
            }
            catch (Exception)
            {
            }
        }
    }
}
