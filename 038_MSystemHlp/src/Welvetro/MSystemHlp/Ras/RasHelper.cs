using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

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

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasEnumConnectionsW")]
        private static extern int NativeRasEnumConnections([In, Out] RasConn[] lprasconn, ref int lpcb, out int lpcConnections);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasEnumDevicesW")]
        private static extern int NativeRasEnumDevices([In, Out] RasDevInfo[] lpRasDevInfo, ref int lpcb, out int lpcDevices);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RasGetProjectionInfo(IntPtr hrasconn, int rasprojection, ref RASPPPIP lpprojection, ref int lpcb);

        [DllImport("rasdlg.dll", CharSet = CharSet.Unicode, EntryPoint = "RasDialDlgW")]
        private static extern bool NativeRasDialDlg(string lpszPhonebook, string lpszEntry, string lpszPhoneNumber, ref RASDIALDLG lpInfo);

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
