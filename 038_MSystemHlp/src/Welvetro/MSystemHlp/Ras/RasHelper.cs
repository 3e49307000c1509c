using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// The RAS API (rasapi32.dll, rasdlg.dll) for the dialer and the connection wizards. Every call
    /// returns the RAS error code; a null phonebook means the system phonebook.
    /// </summary>
    public static class RasHelper
    {
        internal const int RAS_MaxEntryName = 256;
        internal const int RAS_MaxDeviceType = 16;
        internal const int RAS_MaxDeviceName = 128;
        internal const int RAS_MaxPhoneNumber = 128;
        internal const int RAS_MaxCallbackNumber = 128;
        internal const int RAS_MaxAreaCode = 10;
        internal const int MAX_PATH = 260;
        internal const int UNLEN = 256;
        internal const int PWLEN = 256;
        internal const int DNLEN = 15;

        internal const uint RASNP_Ip = 0x4;
        internal const uint RASFP_Ppp = 0x1;
        internal const uint RASEO_RemoteDefaultGateway = 0x10;
        internal const uint RASEO_ModemLights = 0x100;
        internal const uint RASEO_PreviewUserPw = 0x01000000;
        internal const uint RASEO_ShowDialingProgress = 0x04000000;
        internal const int ET_Optional = 3;

        private const int RASP_PppIp = 0x8021;
        private const string PppoeDeviceType = "PPPoE";
        private const string TapiNetworkDevicePrefix = "WAN Miniport";
        private const string RemoteAccessKey = "RemoteAccess";
        private const string DefaultConnectionValue = "InternetProfile";
        private const string InternetSettingsKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";

        /// <summary>
        /// RasDial notifier type 2: called for each state change of an asynchronous dial. The return
        /// value 0 stops further notifications.
        /// </summary>
        public delegate uint RasDialFunc2(uint dwCallbackId, uint dwSubEntry, IntPtr hrasconn, uint unMsg,
                                          RasConnState rascs, RasError dwError, uint dwExtendedError);

        #region native

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RASPPPIP
        {
            public int dwSize;
            public int dwError;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szIpAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szServerIpAddress;
            public int dwOptions;
            public int dwServerOptions;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
        private struct RASDIALDLG
        {
            public int dwSize;
            public IntPtr hwndOwner;
            public int dwFlags;
            public int xDlg;
            public int yDlg;
            public int dwSubEntry;
            public int dwError;
            public IntPtr reserved;
            public IntPtr reserved2;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
        private struct RASENTRYDLG
        {
            public int dwSize;
            public IntPtr hwndOwner;
            public int dwFlags;
            public int xDlg;
            public int yDlg;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntry;
            public int dwError;
            public IntPtr reserved;
            public IntPtr reserved2;
        }

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RasDial(IntPtr lpRasDialExtensions, string lpszPhonebook, ref RasDialParams lpRasDialParams,
                                          int dwNotifierType, RasDialFunc2 lpvNotifier, ref IntPtr lphRasConn);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasHangUpW")]
        private static extern int NativeRasHangUp(IntPtr hrasconn);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RasGetConnectStatus(IntPtr hrasconn, IntPtr lprasconnstatus);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasGetEntryDialParamsW")]
        private static extern int NativeRasGetEntryDialParams(string lpszPhonebook, ref RasDialParams lprasdialparams, out bool lpfPassword);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasGetEntryPropertiesW")]
        private static extern int NativeRasGetEntryProperties(string lpszPhonebook, string lpszEntry, IntPtr lpRasEntry,
                                                               ref int lpdwEntryInfoSize, IntPtr lpbDeviceInfo, IntPtr lpdwDeviceInfoSize);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
        private struct RASENTRYNAME
        {
            public int dwSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
            public string szEntryName;
            public int dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH + 1)]
            public string szPhonebookPath;
        }

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasEnumEntriesW")]
        private static extern int NativeRasEnumEntries(string reserved, string lpszPhonebook, [In, Out] RASENTRYNAME[] lprasentryname, ref int lpcb, out int lpcEntries);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasEnumConnectionsW")]
        private static extern int NativeRasEnumConnections([In, Out] RasConn[] lprasconn, ref int lpcb, out int lpcConnections);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasEnumDevicesW")]
        private static extern int NativeRasEnumDevices([In, Out] RasDevInfo[] lpRasDevInfo, ref int lpcb, out int lpcDevices);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RasGetProjectionInfo(IntPtr hrasconn, int rasprojection, ref RASPPPIP lpprojection, ref int lpcb);

        [DllImport("rasdlg.dll", CharSet = CharSet.Unicode, EntryPoint = "RasDialDlgW")]
        private static extern bool NativeRasDialDlg(string lpszPhonebook, string lpszEntry, string lpszPhoneNumber, ref RASDIALDLG lpInfo);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasSetEntryPropertiesW")]
        private static extern int NativeRasSetEntryProperties(string lpszPhonebook, string lpszEntry, ref RasEntry lpRasEntry,
                                                               int dwEntryInfoSize, byte[] lpbDeviceInfo, int dwDeviceInfoSize);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasDeleteEntryW")]
        private static extern int NativeRasDeleteEntry(string lpszPhonebook, string lpszEntry);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasValidateEntryNameW")]
        private static extern int NativeRasValidateEntryName(string lpszPhonebook, string lpszEntry);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasRenameEntryW")]
        private static extern int NativeRasRenameEntry(string lpszPhonebook, string lpszOldEntry, string lpszNewEntry);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasSetCredentialsW")]
        private static extern int NativeRasSetCredentials(string lpszPhonebook, string lpszEntry, ref RasCredentials lpCredentials, bool fClearCredentials);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasGetCredentialsW")]
        private static extern int NativeRasGetCredentials(string lpszPhonebook, string lpszEntry, ref RasCredentials lpCredentials);

        [DllImport("rasdlg.dll", CharSet = CharSet.Unicode, EntryPoint = "RasEntryDlgW")]
        private static extern bool NativeRasEntryDlg(string lpszPhonebook, string lpszEntry, ref RASENTRYDLG lpInfo);

        #endregion

        /// <summary>
        /// Starts an asynchronous dial of the entry with its stored credentials; the state changes
        /// arrive at notify with callbackId. hConnection receives the handle, which must be hung up
        /// even when the dial fails.
        /// </summary>
        public static RasError RasDial(string phonebook, string entryName, uint callbackId, RasDialFunc2 notify, ref IntPtr hConnection)
        {
            RasDialParams dialParams = new RasDialParams();
            bool passwordSaved = false;
            RasError err = RasGetEntryDialParams(phonebook, entryName, ref dialParams, ref passwordSaved);
            if (err != RasError.ERROR_SUCCESS)
            {
                return err;
            }
            dialParams.dwCallbackId = callbackId;
            return (RasError)RasDial(IntPtr.Zero, phonebook, ref dialParams, 2, notify, ref hConnection);
        }

        /// <summary>
        /// Hangs up the connection and waits (at most 3 s) until RAS has released it, as the RAS API
        /// asks before the port may be used again.
        /// </summary>
        public static RasError RasHangUp(IntPtr hConnection)
        {
            RasError err = (RasError)NativeRasHangUp(hConnection);
            if (err == RasError.ERROR_SUCCESS)
            {
                IntPtr status = Marshal.AllocHGlobal(2048);
                try
                {
                    for (int i = 0; i < 60; i++)
                    {
                        // dwSize of the oldest RASCONNSTATUSW, which every Windows version accepts.
                        Marshal.WriteInt32(status, 304);
                        if (RasGetConnectStatus(hConnection, status) == (int)RasError.ERROR_INVALID_HANDLE)
                        {
                            break;
                        }
                        Thread.Sleep(50);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(status);
                }
            }
            return err;
        }

        /// <summary>
        /// Reads the dial data of the entry; passwordSaved tells whether a password is stored.
        /// </summary>
        public static RasError RasGetEntryDialParams(string phonebook, string entryName, ref RasDialParams dialParams, ref bool passwordSaved)
        {
            dialParams.dwSize = Marshal.SizeOf(typeof(RasDialParams));
            dialParams.szEntryName = entryName;
            bool saved;
            RasError err = (RasError)NativeRasGetEntryDialParams(phonebook, ref dialParams, out saved);
            passwordSaved = saved;
            return err;
        }

        /// <summary>
        /// Lets the system dial dialog (owned by owner) dial the entry. A cancelled dialog gives
        /// ERROR_CANCELLED.
        /// </summary>
        public static RasError RasDialDlg(string phonebook, string entryName, string phoneNumber, IntPtr owner)
        {
            RASDIALDLG info = new RASDIALDLG();
            info.dwSize = Marshal.SizeOf(typeof(RASDIALDLG));
            info.hwndOwner = owner;
            if (NativeRasDialDlg(phonebook, entryName, phoneNumber, ref info))
            {
                return RasError.ERROR_SUCCESS;
            }
            return info.dwError == 0 ? RasError.ERROR_CANCELLED : (RasError)info.dwError;
        }

        /// <summary>
        /// Reads the properties of the entry and its alternate phone numbers.
        /// </summary>
        public static RasError RasGetEntryProperties(string phonebook, string entryName, ref RasEntry entry, ref string[] alternates)
        {
            int size = 0;
            RasError err = (RasError)NativeRasGetEntryProperties(phonebook, entryName, IntPtr.Zero, ref size, IntPtr.Zero, IntPtr.Zero);
            if (err != RasError.ERROR_BUFFER_TOO_SMALL)
            {
                return err;
            }
            int structSize = Marshal.SizeOf(typeof(RasEntry));
            size = Math.Max(size, structSize);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                RasEntry empty = new RasEntry();
                empty.dwSize = structSize;
                Marshal.StructureToPtr(empty, buffer, false);
                err = (RasError)NativeRasGetEntryProperties(phonebook, entryName, buffer, ref size, IntPtr.Zero, IntPtr.Zero);
                if (err == RasError.ERROR_SUCCESS)
                {
                    entry = (RasEntry)Marshal.PtrToStructure(buffer, typeof(RasEntry));
                    List<string> numbers = new List<string>();
                    if (entry.dwAlternateOffset > 0)
                    {
                        IntPtr p = new IntPtr(buffer.ToInt64() + entry.dwAlternateOffset);
                        for (string s = Marshal.PtrToStringUni(p); !string.IsNullOrEmpty(s); s = Marshal.PtrToStringUni(p))
                        {
                            numbers.Add(s);
                            p = new IntPtr(p.ToInt64() + (s.Length + 1) * 2);
                        }
                    }
                    alternates = numbers.ToArray();
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return err;
        }

        /// <summary>
        /// Lists the entries of the phonebook (null: all phonebooks) with their phonebook files and
        /// whether they belong to all users.
        /// </summary>
        public static RasError RasEnumEntries(string phonebook, out string[] entryNames, out string[] phonebookPaths, out bool[] allUsers)
        {
            int structSize = Marshal.SizeOf(typeof(RASENTRYNAME));
            RASENTRYNAME[] buffer = new RASENTRYNAME[1];
            buffer[0].dwSize = structSize;
            int size = structSize;
            int count;
            RasError err = (RasError)NativeRasEnumEntries(null, phonebook, buffer, ref size, out count);
            if (err == RasError.ERROR_BUFFER_TOO_SMALL)
            {
                buffer = new RASENTRYNAME[size / structSize];
                buffer[0].dwSize = structSize;
                err = (RasError)NativeRasEnumEntries(null, phonebook, buffer, ref size, out count);
            }
            count = err == RasError.ERROR_SUCCESS ? count : 0;
            entryNames = new string[count];
            phonebookPaths = new string[count];
            allUsers = new bool[count];
            for (int i = 0; i < count; i++)
            {
                entryNames[i] = buffer[i].szEntryName;
                phonebookPaths[i] = buffer[i].szPhonebookPath;
                allUsers[i] = (buffer[i].dwFlags & 1) != 0;
            }
            return err;
        }

        /// <summary>
        /// Lists the active RAS connections.
        /// </summary>
        public static RasError RasEnumConnections(out RasConn[] connections)
        {
            int structSize = Marshal.SizeOf(typeof(RasConn));
            RasConn[] buffer = new RasConn[1];
            buffer[0].dwSize = structSize;
            int size = structSize;
            int count;
            RasError err = (RasError)NativeRasEnumConnections(buffer, ref size, out count);
            if (err == RasError.ERROR_BUFFER_TOO_SMALL)
            {
                buffer = new RasConn[size / structSize];
                buffer[0].dwSize = structSize;
                err = (RasError)NativeRasEnumConnections(buffer, ref size, out count);
            }
            connections = new RasConn[err == RasError.ERROR_SUCCESS ? count : 0];
            Array.Copy(buffer, connections, connections.Length);
            return err;
        }

        /// <summary>
        /// The IPv4 addresses of the client and the server of a connected PPP link.
        /// </summary>
        public static RasError RasGetIPv4Address(IntPtr hConnection, out IPAddress clientAddress, out IPAddress serverAddress)
        {
            clientAddress = IPAddress.None;
            serverAddress = IPAddress.None;
            RASPPPIP ip = new RASPPPIP();
            ip.dwSize = Marshal.SizeOf(typeof(RASPPPIP));
            int size = ip.dwSize;
            RasError err = (RasError)RasGetProjectionInfo(hConnection, RASP_PppIp, ref ip, ref size);
            if (err == RasError.ERROR_SUCCESS)
            {
                if (ip.dwError != 0)
                {
                    return (RasError)ip.dwError;
                }
                IPAddress.TryParse(ip.szIpAddress, out clientAddress);
                IPAddress.TryParse(ip.szServerIpAddress, out serverAddress);
            }
            return err;
        }

        /// <summary>
        /// Lists the RAS devices of the kinds in typeMask, filtered and named as filter says.
        /// </summary>
        public static RasError RasEnumDevicesEx(RasDeviceTypeMask typeMask, RasDeviceNameFilterOption filter, out RasDevInfo[] devices)
        {
            devices = new RasDevInfo[0];
            int structSize = Marshal.SizeOf(typeof(RasDevInfo));
            int size = 0;
            int count;
            RasError err = (RasError)NativeRasEnumDevices(null, ref size, out count);
            if (err != RasError.ERROR_BUFFER_TOO_SMALL)
            {
                return err;
            }
            RasDevInfo[] all = new RasDevInfo[size / structSize];
            all[0].dwSize = structSize;
            err = (RasError)NativeRasEnumDevices(all, ref size, out count);
            if (err != RasError.ERROR_SUCCESS)
            {
                return err;
            }
            List<RasDevInfo> list = new List<RasDevInfo>();
            for (int i = 0; i < count; i++)
            {
                RasDevInfo d = all[i];
                RasDeviceTypeMask kind = DeviceKind(d.szDeviceType);
                bool phone = kind == RasDeviceTypeMask.RDT_Modem || kind == RasDeviceTypeMask.RDT_Isdn;
                if ((kind & typeMask) == 0
                    || ((filter & RasDeviceNameFilterOption.NoPhones) != 0 && phone)
                    || ((filter & RasDeviceNameFilterOption.RASDNF_NON_VPN) != 0 && string.Equals(d.szDeviceType, "vpn", StringComparison.OrdinalIgnoreCase))
                    || ((filter & RasDeviceNameFilterOption.RASDNF_TAPI_NETWORK_DEV) != 0
                        && !d.szDeviceName.StartsWith(TapiNetworkDevicePrefix, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                int cut = d.szDeviceName.LastIndexOf(" - ", StringComparison.Ordinal);
                if ((filter & RasDeviceNameFilterOption.ShortenDeviceNames) != 0 && cut > 0)
                {
                    d.szDeviceName = d.szDeviceName.Substring(0, cut);
                }
                list.Add(d);
            }
            devices = list.ToArray();
            return RasError.ERROR_SUCCESS;
        }

        /// <summary>
        /// The kind of the device of that name; ERROR_DEVICE_DOES_NOT_EXIST when no RAS device has it.
        /// </summary>
        public static RasError RasGetDeviceTypeFromName(string deviceName, ref RasDeviceTypeMask deviceType)
        {
            RasDevInfo[] devices;
            RasError err = RasEnumDevicesEx(RasDeviceTypeMask.RDT_Modem | RasDeviceTypeMask.RDT_Isdn | RasDeviceTypeMask.RDT_PPPoE,
                                            RasDeviceNameFilterOption.NoFiltering, out devices);
            if (err != RasError.ERROR_SUCCESS)
            {
                return err;
            }
            foreach (RasDevInfo d in devices)
            {
                if (d.szDeviceName == deviceName)
                {
                    deviceType = DeviceKind(d.szDeviceType);
                    return RasError.ERROR_SUCCESS;
                }
            }
            return RasError.ERROR_DEVICE_DOES_NOT_EXIST;
        }

        private static RasDeviceTypeMask DeviceKind(string deviceType)
        {
            if (RasIsPppoeType(deviceType))
            {
                return RasDeviceTypeMask.RDT_PPPoE;
            }
            if (string.Equals(deviceType, "isdn", StringComparison.OrdinalIgnoreCase))
            {
                return RasDeviceTypeMask.RDT_Isdn;
            }
            return string.Equals(deviceType, "modem", StringComparison.OrdinalIgnoreCase) ? RasDeviceTypeMask.RDT_Modem : 0;
        }

        /// <summary>
        /// Writes the entry (new or changed); deviceInfo is the device configuration or null.
        /// </summary>
        public static RasError RasSetEntryProperties(string phonebook, string entryName, RasEntry entry, byte[] deviceInfo)
        {
            entry.dwSize = Marshal.SizeOf(typeof(RasEntry));
            return (RasError)NativeRasSetEntryProperties(phonebook, entryName, ref entry, entry.dwSize, deviceInfo,
                                                         deviceInfo == null ? 0 : deviceInfo.Length);
        }

        public static RasError RasDeleteEntry(string phonebook, string entryName)
        {
            return (RasError)NativeRasDeleteEntry(phonebook, entryName);
        }

        /// <summary>
        /// ERROR_SUCCESS for a free valid name, AlreadyExists when an entry has it, InvalidNameBlank
        /// for an invalid name.
        /// </summary>
        public static RasError RasValidateEntryName(string phonebook, string entryName)
        {
            return (RasError)NativeRasValidateEntryName(phonebook, entryName);
        }

        public static RasError RasRenameEntry(string phonebook, string oldName, string newName)
        {
            return (RasError)NativeRasRenameEntry(phonebook, oldName, newName);
        }

        /// <summary>
        /// Stores the members of credentials named in its dwMask; clear deletes them instead.
        /// </summary>
        public static RasError RasSetCredentials(string phonebook, string entryName, RasCredentials credentials, bool clear)
        {
            credentials.dwSize = Marshal.SizeOf(typeof(RasCredentials));
            return (RasError)NativeRasSetCredentials(phonebook, entryName, ref credentials, clear);
        }

        /// <summary>
        /// The stored user name, password and domain; dwMask tells which are there.
        /// </summary>
        public static RasError RasGetCredentials(string phonebook, string entryName, out RasCredentials credentials)
        {
            credentials = new RasCredentials();
            credentials.dwSize = Marshal.SizeOf(typeof(RasCredentials));
            credentials.dwMask = RasCredentialsMask.User | RasCredentialsMask.Password | RasCredentialsMask.Domain;
            return (RasError)NativeRasGetCredentials(phonebook, entryName, ref credentials);
        }

        /// <summary>
        /// Opens the system dialog that edits the entry, owned by owner. A cancelled dialog gives
        /// ERROR_CANCELLED.
        /// </summary>
        public static RasError RasEntryDlg(string phonebook, string entryName, IntPtr owner)
        {
            RASENTRYDLG info = new RASENTRYDLG();
            info.dwSize = Marshal.SizeOf(typeof(RASENTRYDLG));
            info.hwndOwner = owner;
            if (NativeRasEntryDlg(phonebook, entryName, ref info))
            {
                return RasError.ERROR_SUCCESS;
            }
            return info.dwError == 0 ? RasError.ERROR_CANCELLED : (RasError)info.dwError;
        }

        /// <summary>
        /// True with the entry name when a default (auto connect) Internet connection is set.
        /// </summary>
        public static bool CheckGetAutoConnectRasEntry(out string entryName)
        {
            // The user's default Internet connection (Internet Explorer: "always dial the default
            // connection") is kept in the RemoteAccess key.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RemoteAccessKey))
            {
                entryName = key == null ? null : key.GetValue(DefaultConnectionValue) as string;
            }
            return !string.IsNullOrEmpty(entryName);
        }

        /// <summary>
        /// Makes the entry the user's default Internet connection (the one the Internet options
        /// dial). XP and later Windows keep it in the same value of the RemoteAccess key.
        /// </summary>
        public static RegistryError InetSetDefaultConnection(bool isXP, string entryName)
        {
            return SetUserValue(RemoteAccessKey, DefaultConnectionValue, entryName, RegistryValueKind.String);
        }

        /// <summary>
        /// Removes the user's default Internet connection.
        /// </summary>
        public static RegistryError InetRemoveDefaultConnection(bool isXP)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RemoteAccessKey, true))
                {
                    if (key != null)
                    {
                        key.DeleteValue(DefaultConnectionValue, false);
                    }
                }
                return RegistryError.OK;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
            {
                return RegistryError.REGERR_ACCESSDENIED;
            }
        }

        /// <summary>
        /// The user's dial setting: EnableAutodial 0 is NEVER; with EnableAutodial 1, NoNetAutodial 1
        /// is ONLY and 0 is ALWAYS.
        /// </summary>
        public static RegistryError InetGetCUAutodialEnabled(out InetAutodialOptions option)
        {
            option = InetAutodialOptions.NEVER;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(InternetSettingsKey))
            {
                if (key == null)
                {
                    return RegistryError.REGERR_NOFIND;
                }
                if (Convert.ToInt32(key.GetValue("EnableAutodial", 0)) != 0)
                {
                    option = Convert.ToInt32(key.GetValue("NoNetAutodial", 0)) != 0 ? InetAutodialOptions.ONLY : InetAutodialOptions.ALWAYS;
                }
            }
            return RegistryError.OK;
        }

        public static RegistryError InetSetCUAutodialEnabled(InetAutodialOptions option)
        {
            RegistryError err = SetUserValue(InternetSettingsKey, "EnableAutodial", option == InetAutodialOptions.NEVER ? 0 : 1, RegistryValueKind.DWord);
            if (err == RegistryError.OK && option != InetAutodialOptions.NEVER)
            {
                err = SetUserValue(InternetSettingsKey, "NoNetAutodial", option == InetAutodialOptions.ONLY ? 1 : 0, RegistryValueKind.DWord);
            }
            return err;
        }

        private static RegistryError SetUserValue(string keyName, string valueName, object value, RegistryValueKind kind)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
                {
                    key.SetValue(valueName, value, kind);
                }
                return RegistryError.OK;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
            {
                return RegistryError.REGERR_ACCESSDENIED;
            }
        }

        /// <summary>
        /// True for the RAS device type of PPPoE (DSL) devices.
        /// </summary>
        public static bool RasIsPppoeType(string deviceType)
        {
            return string.Equals(deviceType, PppoeDeviceType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The path of the current user's RAS phonebook.
        /// </summary>
        public static string RasGetUserPhonebook()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                "Microsoft", "Network", "Connections", "Pbk", "rasphone.pbk");
        }
    }
}
