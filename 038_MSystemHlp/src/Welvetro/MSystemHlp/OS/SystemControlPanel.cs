using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// Opens Windows control-panel dialogs: network connections, Windows Update, a page of the
    /// Internet options, the telephone and modem options, and the device-manager properties of a
    /// network adapter (by its GUID) or of a device (by its name). Each returns false when the
    /// dialog could not be started.
    /// </summary>
    public static class SystemControlPanel
    {
        /// <summary>Pages of the Internet options (inetcpl.cpl), by tab index.</summary>
        public enum IESettingsProperty
        {
            SECURITY = 1,
        }

        /// <summary>Pages of the telephone and modem options (telephon.cpl), by tab index.</summary>
        public enum TelephoneAndModemProperty
        {
            TelephoneOptions = 0,
        }

        public static bool OpenNetworkConnectionsDlg()
        {
            return Start("control.exe", "ncpa.cpl");
        }

        public static bool OpenWindowsUpdateDlg()
        {
            return Start("control.exe", "/name Microsoft.WindowsUpdate");
        }

        public static bool OpenInternetSettingsDlg(IESettingsProperty page)
        {
            return Start("rundll32.exe", "shell32.dll,Control_RunDLL inetcpl.cpl,," + (int)page);
        }

        public static bool OpenTelephoneAndModemOptionsDlg(TelephoneAndModemProperty page)
        {
            return Start("rundll32.exe", "shell32.dll,Control_RunDLL telephon.cpl,," + (int)page);
        }

        /// <summary>
        /// Properties of the network adapter with this interface GUID ("{...}" or plain form).
        /// </summary>
        public static bool OpenDevicePropertiesDlg(string adapterGuid)
        {
            Guid guid;
            if (!Guid.TryParse(adapterGuid, out guid))
            {
                return false;
            }
            return OpenDeviceManagerProperties(FindPnPDeviceID(
                "SELECT PNPDeviceID FROM Win32_NetworkAdapter WHERE GUID = '" + guid.ToString("B").ToUpperInvariant() + "'"));
        }

        /// <summary>
        /// Properties of the device (e.g. a modem or an ISDN adapter) with this name.
        /// </summary>
        public static bool OpenDeviceSettingsDlg(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName))
            {
                return false;
            }
            return OpenDeviceManagerProperties(FindPnPDeviceID(
                "SELECT PNPDeviceID FROM Win32_PnPEntity WHERE Name = '" + deviceName.Replace("\\", "\\\\").Replace("'", "\\'") + "'"));
        }

        private static string FindPnPDeviceID(string query)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        string id = device["PNPDeviceID"] as string;
                        if (!string.IsNullOrEmpty(id))
                        {
                            return id;
                        }
                    }
                }
            }
            catch (Exception exc) when (exc is ManagementException || exc is COMException || exc is PlatformNotSupportedException || exc is TypeInitializationException)
            {
                OutputHelper.WriteLine("SystemControlPanel: device query failed: {0}", exc.Message);
            }
            return null;
        }

        private static bool OpenDeviceManagerProperties(string pnpDeviceID)
        {
            if (string.IsNullOrEmpty(pnpDeviceID))
            {
                return false;
            }
            return Start("rundll32.exe", "devmgr.dll,DeviceProperties_RunDLL /DeviceID \"" + pnpDeviceID + "\"");
        }

        private static bool Start(string fileName, string arguments)
        {
            try
            {
                using (System.Diagnostics.Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = true }))
                {
                }
                return true;
            }
            catch (Exception exc) when (exc is Win32Exception || exc is InvalidOperationException || exc is System.IO.FileNotFoundException)
            {
                OutputHelper.WriteLine("SystemControlPanel: {0} {1} could not be started: {2}", fileName, arguments, exc.Message);
                return false;
            }
        }
    }
}
