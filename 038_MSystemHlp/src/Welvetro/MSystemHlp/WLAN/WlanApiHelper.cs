using System;
using System.Runtime.InteropServices;
using System.Text;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// One client handle of the Native WiFi API (wlanapi.dll): profiles, connect and disconnect,
    /// the current connection, and the notifications of all interfaces as events. Calls return the
    /// Win32 error code.
    /// </summary>
    public partial class WlanApiHelper
    {
        private const int SourceNone = 0;
        private const int OpcodeCurrentConnection = 7;

        public delegate void WlanConnectionNotificationEventHandler(object sender, WlanConnectionNotificationEventArgs e);
        public delegate void WlanConnectionNotificationVistaExEventHandler(object sender, WlanConnectionNotificationVistaExEventArgs e);

        private delegate void WlanNotificationCallback(IntPtr data, IntPtr context);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WLAN_CONNECTION_PARAMETERS
        {
            public int wlanConnectionMode;
            public string strProfile;
            public IntPtr pDot11Ssid;
            public IntPtr pDesiredBssidList;
            public int dot11BssType;
            public int dwFlags;
        }

        [DllImport("wlanapi.dll")]
        private static extern int WlanOpenHandle(int dwClientVersion, IntPtr pReserved, out int pdwNegotiatedVersion, out IntPtr phClientHandle);

        [DllImport("wlanapi.dll")]
        private static extern int WlanCloseHandle(IntPtr hClientHandle, IntPtr pReserved);

        [DllImport("wlanapi.dll")]
        private static extern int WlanRegisterNotification(IntPtr hClientHandle, int dwNotifSource, bool bIgnoreDuplicate,
                                                           WlanNotificationCallback funcCallback, IntPtr pCallbackContext,
                                                           IntPtr pReserved, out int pdwPrevNotifSource);

        [DllImport("wlanapi.dll", CharSet = CharSet.Unicode, EntryPoint = "WlanGetProfile")]
        private static extern int NativeWlanGetProfile(IntPtr hClientHandle, ref Guid pInterfaceGuid, string strProfileName, IntPtr pReserved,
                                                       out IntPtr pstrProfileXml, ref int pdwFlags, out int pdwGrantedAccess);

        [DllImport("wlanapi.dll", CharSet = CharSet.Unicode, EntryPoint = "WlanSetProfile")]
        private static extern int NativeWlanSetProfile(IntPtr hClientHandle, ref Guid pInterfaceGuid, int dwFlags, string strProfileXml,
                                                       string strAllUserProfileSecurity, bool bOverwrite, IntPtr pReserved, out WlanReasonCode pdwReasonCode);

        [DllImport("wlanapi.dll", CharSet = CharSet.Unicode, EntryPoint = "WlanDeleteProfile")]
        private static extern int NativeWlanDeleteProfile(IntPtr hClientHandle, ref Guid pInterfaceGuid, string strProfileName, IntPtr pReserved);

        [DllImport("wlanapi.dll", EntryPoint = "WlanConnect")]
        private static extern int NativeWlanConnect(IntPtr hClientHandle, ref Guid pInterfaceGuid, ref WLAN_CONNECTION_PARAMETERS pConnectionParameters, IntPtr pReserved);

        [DllImport("wlanapi.dll", EntryPoint = "WlanDisconnect")]
        private static extern int NativeWlanDisconnect(IntPtr hClientHandle, ref Guid pInterfaceGuid, IntPtr pReserved);

        [DllImport("wlanapi.dll")]
        private static extern int WlanQueryInterface(IntPtr hClientHandle, ref Guid pInterfaceGuid, int OpCode, IntPtr pReserved,
                                                     out int pdwDataSize, out IntPtr ppData, IntPtr pWlanOpcodeValueType);

        [DllImport("wlanapi.dll", CharSet = CharSet.Unicode, EntryPoint = "WlanReasonCodeToString")]
        private static extern int NativeWlanReasonCodeToString(WlanReasonCode dwReasonCode, int dwBufferSize, StringBuilder pStringBuffer, IntPtr pReserved);

        [DllImport("wlanapi.dll")]
        private static extern void WlanFreeMemory(IntPtr pMemory);

        /// <summary>
        /// SSID of the provider's hotspots.
        /// </summary>
        public const string DefaultHotSpotName = "TalvoZo";

        /// <summary>
        /// Name of the profile kept for a hotspot SSID ({0}).
        /// </summary>
        public const string HotSpotProfileNameFormat = "{0} HotSpot";

        private const int ErrorAccessDenied = 5;
        private const int ErrorServiceNotActive = 1062;

        private IntPtr _handle = IntPtr.Zero;
        private WlanNotificationCallback _callback;
        private WlanConnectionNotificationEventHandler _connectionNotification;
        private WlanConnectionNotificationVistaExEventHandler _connectionNotificationVistaEx;

        /// <summary>
        /// Whether this system offers the WLAN API: it opens and closes a client handle.
        /// </summary>
        public static WlanApiAvailability WlanIsApiAvailable()
        {
            IntPtr handle;
            int negotiated;
            int ret;
            try
            {
                ret = WlanOpenHandle(Environment.OSVersion.Version.Major < 6 ? 1 : 2, IntPtr.Zero, out negotiated, out handle);
            }
            catch (DllNotFoundException)
            {
                return Environment.OSVersion.Version.Major < 6
                    ? WlanApiAvailability.XPInstallMicrosoftdot1x_doer_access_is_not_installed
                    : WlanApiAvailability.WLAN_IsApiAvailable_DoesNotExistDllCouldNotBeLoaded;
            }
            catch (EntryPointNotFoundException)
            {
                return WlanApiAvailability.WLAN_IsApiAvailable_DoesNotExistDllCouldNotBeLoaded;
            }
            switch (ret)
            {
                case 0:
                    WlanCloseHandle(handle, IntPtr.Zero);
                    return WlanApiAvailability.Available;
                case ErrorServiceNotActive:
                    return WlanApiAvailability.ServiceIsNotRunning;
                case ErrorAccessDenied:
                    return WlanApiAvailability.AccessDenied;
                default:
                    return WlanApiAvailability.WLAN_IsApiAvailable_DoesNotExistWlanManagerCouldNotBeOpened;
            }
        }

        public bool IsWlanOpen
        {
            get { return this._handle != IntPtr.Zero; }
        }

        /// <summary>
        /// Opens the client handle with the version of this Windows (1 on XP, 2 from Vista on).
        /// </summary>
        public SystemErrorCodes WlanOpen()
        {
            return this.WlanOpen(Environment.OSVersion.Version.Major < 6 ? WlanClientVersionFlags.One : WlanClientVersionFlags.Two);
        }

        public SystemErrorCodes WlanOpen(WlanClientVersionFlags version)
        {
            if (this.IsWlanOpen)
            {
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            int negotiated;
            return (SystemErrorCodes)WlanOpenHandle((int)version, IntPtr.Zero, out negotiated, out this._handle);
        }

        public SystemErrorCodes WlanClose()
        {
            if (!this.IsWlanOpen)
            {
                return SystemErrorCodes.ERROR_INVALID_HANDLE;
            }
            SystemErrorCodes ret = (SystemErrorCodes)WlanCloseHandle(this._handle, IntPtr.Zero);
            this._handle = IntPtr.Zero;
            this._callback = null;
            return ret;
        }

        public SystemErrorCodes WlanGetProfile(Guid interfaceGuid, string profileName, out WLanProfile profile)
        {
            profile = null;
            int flags = 0;
            int access;
            IntPtr xml;
            SystemErrorCodes ret = (SystemErrorCodes)NativeWlanGetProfile(this._handle, ref interfaceGuid, profileName, IntPtr.Zero, out xml, ref flags, out access);
            if (ret == SystemErrorCodes.ERROR_SUCCESS)
            {
                try
                {
                    profile = WLanProfile.FromXml(Marshal.PtrToStringUni(xml));
                    profile.ProfileFlags = (WlanProfileFlags)flags;
                    profile.AccessFlags = (WlanAccessFlags)access;
                }
                finally
                {
                    WlanFreeMemory(xml);
                }
            }
            return ret;
        }

        /// <summary>
        /// Stores the profile for the interface; reasonCode tells why the API refused it.
        /// </summary>
        public SystemErrorCodes WlanSetProfile(Guid interfaceGuid, WLanProfile profile, bool overwrite, out WlanReasonCode reasonCode)
        {
            return (SystemErrorCodes)NativeWlanSetProfile(this._handle, ref interfaceGuid, (int)profile.ProfileFlags, profile.ToXml(), null,
                                                          overwrite, IntPtr.Zero, out reasonCode);
        }

        public SystemErrorCodes WlanDeleteProfile(Guid interfaceGuid, string profileName)
        {
            return (SystemErrorCodes)NativeWlanDeleteProfile(this._handle, ref interfaceGuid, profileName, IntPtr.Zero);
        }

        /// <summary>
        /// Connects the interface with the stored profile of that name.
        /// </summary>
        public SystemErrorCodes WlanConnect(Guid interfaceGuid, string profileName)
        {
            WLAN_CONNECTION_PARAMETERS p = new WLAN_CONNECTION_PARAMETERS();
            p.strProfile = profileName;
            p.dot11BssType = (int)Dot11BssType.Infrastructure;
            return (SystemErrorCodes)NativeWlanConnect(this._handle, ref interfaceGuid, ref p, IntPtr.Zero);
        }

        public SystemErrorCodes WlanDisconnect(Guid interfaceGuid)
        {
            return (SystemErrorCodes)NativeWlanDisconnect(this._handle, ref interfaceGuid, IntPtr.Zero);
        }

        /// <summary>
        /// State and profile of the interface's current connection; the API answers ERROR_INVALID_STATE
        /// (5023) while the interface is not connected.
        /// </summary>
        public SystemErrorCodes WlanQueryCurrentConnection(Guid interfaceGuid, out WlanConnectionAttributes? attributes)
        {
            attributes = null;
            int size;
            IntPtr data;
            SystemErrorCodes ret = (SystemErrorCodes)WlanQueryInterface(this._handle, ref interfaceGuid, OpcodeCurrentConnection, IntPtr.Zero,
                                                                        out size, out data, IntPtr.Zero);
            if (ret == SystemErrorCodes.ERROR_SUCCESS)
            {
                WlanConnectionAttributes a = new WlanConnectionAttributes();
                a.isState = (WlanInterfaceState)Marshal.ReadInt32(data, 0);
                a.strProfileName = Marshal.PtrToStringUni(IntPtr.Add(data, 8));
                // wlanAssociationAttributes follow the profile name: SSID (36 bytes), BSS type, BSSID
                a.dot11Bssid = new byte[6];
                Marshal.Copy(IntPtr.Add(data, 560), a.dot11Bssid, 0, 6);
                attributes = a;
                WlanFreeMemory(data);
            }
            return ret;
        }

        public SystemErrorCodes WlanReasonCodeToString(WlanReasonCode reasonCode, out string text)
        {
            StringBuilder sb = new StringBuilder(1024);
            SystemErrorCodes ret = (SystemErrorCodes)NativeWlanReasonCodeToString(reasonCode, sb.Capacity, sb, IntPtr.Zero);
            text = ret == SystemErrorCodes.ERROR_SUCCESS ? sb.ToString() : string.Empty;
            return ret;
        }

        /// <summary>
        /// The ACM and MSM notifications of all interfaces, with a payload only for the connection
        /// notifications. Adding the first handler of either event registers for the notifications
        /// (ApplicationException when that fails); removing the last one unregisters.
        /// </summary>
        public event WlanConnectionNotificationEventHandler WlanConnectionNotificationEvent
        {
            add { this._connectionNotification += value; this.UpdateRegistration(); }
            remove { this._connectionNotification -= value; this.UpdateRegistration(); }
        }

        /// <summary>
        /// The ACM and MSM notifications of all interfaces with their payload read; hand them on with
        /// <see cref="WLanNotificationDecoder.DecodeEventArgs"/>.
        /// </summary>
        public event WlanConnectionNotificationVistaExEventHandler WlanConnectionNotificationVistaExEvent
        {
            add { this._connectionNotificationVistaEx += value; this.UpdateRegistration(); }
            remove { this._connectionNotificationVistaEx -= value; this.UpdateRegistration(); }
        }

        private void UpdateRegistration()
        {
            bool wanted = this._connectionNotification != null || this._connectionNotificationVistaEx != null;
            if (wanted == (this._callback != null))
            {
                return;
            }
            WlanNotificationCallback callback = wanted ? new WlanNotificationCallback(this.OnNotification) : null;
            int source = wanted ? WlanConnectionNotificationVistaExEventArgs.SourceAcm | WlanConnectionNotificationVistaExEventArgs.SourceMsm : SourceNone;
            int prev;
            int ret = WlanRegisterNotification(this._handle, source, false, callback, IntPtr.Zero, IntPtr.Zero, out prev);
            if (ret != 0)
            {
                throw new ApplicationException("WlanRegisterNotification failed: " + ret);
            }
            this._callback = callback;
        }

        // WLAN_NOTIFICATION_DATA: source, code, interface guid, size, payload
        private void OnNotification(IntPtr data, IntPtr context)
        {
            WlanConnectionNotificationVistaExEventArgs e = new WlanConnectionNotificationVistaExEventArgs();
            e.notificationSource = Marshal.ReadInt32(data, 0);
            e.notificationCode = Marshal.ReadInt32(data, 4);
            e.guid = (Guid)Marshal.PtrToStructure(IntPtr.Add(data, 8), typeof(Guid));
            int size = Marshal.ReadInt32(data, 24);
            IntPtr p = Marshal.ReadIntPtr(data, IntPtr.Size == 8 ? 32 : 28);
            if (size > 0 && p != IntPtr.Zero)
            {
                e.notifyData = ReadPayload(e.notificationSource, e.notificationCode, p);
            }

            WlanConnectionNotificationEventHandler connection = this._connectionNotification;
            if (connection != null)
            {
                WlanConnectionNotificationEventArgs args = new WlanConnectionNotificationEventArgs();
                args.guid = e.guid;
                if (e.notifyData is WlanConnectionNotificationData)
                {
                    args.connNotifyData = (WlanConnectionNotificationData)e.notifyData;
                }
                connection(this, args);
            }
            WlanConnectionNotificationVistaExEventHandler vistaEx = this._connectionNotificationVistaEx;
            if (vistaEx != null)
            {
                vistaEx(this, e);
            }
        }

        private static object ReadPayload(int source, int code, IntPtr p)
        {
            if (source == WlanConnectionNotificationVistaExEventArgs.SourceAcm)
            {
                switch (code)
                {
                    case 5: return new WlanAcmBssTypeNotificationData { dot11BssType = (Dot11BssType)Marshal.ReadInt32(p) };
                    case 6: return new WlanAcmPowerSettingNotificationData { powerSetting = Marshal.ReadInt32(p) };
                    case 8: return new WlanAcmScanFailNotificationData { wlanReasonCode = (WlanReasonCode)Marshal.ReadInt32(p) };
                    case 9:
                    case 10:
                    case 11:
                    case 20:
                    case 21:
                        WlanConnectionNotificationData c = new WlanConnectionNotificationData();
                        c.wlanConnectionMode = (uint)Marshal.ReadInt32(p, 0);
                        c.strProfileName = Marshal.PtrToStringUni(IntPtr.Add(p, 4));
                        c.dot11Ssid = ReadSsid(IntPtr.Add(p, 516));
                        c.dot11BssType = (Dot11BssType)Marshal.ReadInt32(p, 552);
                        c.bSecurityEnabled = Marshal.ReadInt32(p, 556) != 0;
                        c.wlanReasonCode = (WlanReasonCode)Marshal.ReadInt32(p, 560);
                        return c;
                    case 16:
                        return new WlanAcmProfileNameNotificationData
                        {
                            strOldProfileName = Marshal.PtrToStringUni(p),
                            strNewProfileName = Marshal.PtrToStringUni(IntPtr.Add(p, 512)),
                        };
                    case 22: return new WlanAcmAdhocNetworkStateNotificationData { adhocNetworkState = Marshal.ReadInt32(p) };
                }
            }
            else if (source == WlanConnectionNotificationVistaExEventArgs.SourceMsm)
            {
                switch (code)
                {
                    case 7:
                        return new WlanPhyRadioState
                        {
                            dwPhyIndex = Marshal.ReadInt32(p, 0),
                            dot11SoftwareRadioState = Marshal.ReadInt32(p, 4),
                            dot11HardwareRadioState = Marshal.ReadInt32(p, 8),
                        };
                    case 8: return new WlanMsmSignalQualityNotificationData { signalQuality = (uint)Marshal.ReadInt32(p) };
                    case 14: return new WlanMsmAdapterOperationModeNotificationData { operationMode = (uint)Marshal.ReadInt32(p) };
                    default:
                        WlanMsmNotificationData m = new WlanMsmNotificationData();
                        m.wlanConnectionMode = (uint)Marshal.ReadInt32(p, 0);
                        m.strProfileName = Marshal.PtrToStringUni(IntPtr.Add(p, 4));
                        m.dot11Ssid = ReadSsid(IntPtr.Add(p, 516));
                        m.dot11BssType = (Dot11BssType)Marshal.ReadInt32(p, 552);
                        m.dot11MacAddr = new byte[6];
                        Marshal.Copy(IntPtr.Add(p, 556), m.dot11MacAddr, 0, 6);
                        m.bSecurityEnabled = Marshal.ReadInt32(p, 564) != 0;
                        m.wlanReasonCode = (WlanReasonCode)Marshal.ReadInt32(p, 576);
                        return m;
                }
            }
            return null;
        }

        // DOT11_SSID: length, then up to 32 bytes
        private static string ReadSsid(IntPtr p)
        {
            int length = Math.Min(Marshal.ReadInt32(p), 32);
            byte[] ssid = new byte[length];
            Marshal.Copy(IntPtr.Add(p, 4), ssid, 0, length);
            return Encoding.UTF8.GetString(ssid);
        }
    }
}
