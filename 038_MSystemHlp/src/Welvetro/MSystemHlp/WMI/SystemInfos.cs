using System;
using System.Collections.Generic;
using System.Management;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>
    /// System information through WMI (System.Management) and the registry: services, security
    /// center products, update and Internet Explorer zone settings, processors, memory, disks.
    /// A query that fails answers null.
    /// </summary>
    public static class SystemInfos
    {
        private static List<ManagementBaseObject> Query(string scope, string wql)
        {
            try
            {
                var list = new List<ManagementBaseObject>();
                using (var searcher = new ManagementObjectSearcher(scope, wql))
                {
                    foreach (ManagementBaseObject o in searcher.Get()) list.Add(o);
                }
                return list;
            }
            catch (Exception e)
            {
                OutputHelper.WriteLine("SystemInfos: {0} on {1}: {2}", wql, scope, e.Message);
                return null;
            }
        }

        private static string Str(ManagementBaseObject o, string name)
        {
            try { object v = o[name]; return v == null ? null : v.ToString(); }
            catch (ManagementException) { return null; }
        }

        private static bool Bool(ManagementBaseObject o, string name)
        {
            try { object v = o[name]; return v != null && Convert.ToBoolean(v); }
            catch (ManagementException) { return false; }
        }

        public static WMIWin32_Service[] GetServiceInfos(string serviceName)
        {
            var found = Query(@"root\cimv2", "SELECT Name, DisplayName, State, StartMode FROM Win32_Service WHERE Name = '" + serviceName.Replace("'", "\\'") + "'");
            if (found == null) return null;
            var result = new List<WMIWin32_Service>();
            foreach (var o in found)
            {
                var s = new WMIWin32_Service { Name = Str(o, "Name"), DisplayName = Str(o, "DisplayName") };
                s.State = ParseState(Str(o, "State"));
                s.StartMode = ParseStartMode(Str(o, "StartMode"));
                result.Add(s);
            }
            return result.ToArray();
        }

        internal static WMIWIN32_Service_State ParseState(string state)
        {
            WMIWIN32_Service_State s;
            return state != null && Enum.TryParse(state.Replace(' ', '_'), true, out s) ? s : WMIWIN32_Service_State.UNKNOWN;
        }

        internal static WMIWIN32_Service_StartMode ParseStartMode(string mode)
        {
            if (mode == null) return WMIWIN32_Service_StartMode.UNKNOWN;
            if (mode.Equals("Auto", StringComparison.OrdinalIgnoreCase) || mode.Equals("Automatic", StringComparison.OrdinalIgnoreCase)) return WMIWIN32_Service_StartMode.AUTO;
            WMIWIN32_Service_StartMode m;
            return Enum.TryParse(mode, true, out m) ? m : WMIWIN32_Service_StartMode.UNKNOWN;
        }

        public static AntiVirusProduct[] GetAntivirusInfos()
        {
            var found = Query(@"root\SecurityCenter", "SELECT * FROM AntiVirusProduct");
            if (found == null) return null;
            var result = new List<AntiVirusProduct>();
            foreach (var o in found)
            {
                result.Add(new AntiVirusProduct
                {
                    companyName = Str(o, "companyName"),
                    displayName = Str(o, "displayName"),
                    versionNumber = Str(o, "versionNumber"),
                    onAccessScanningEnabled = Bool(o, "onAccessScanningEnabled"),
                    productUptoDate = Bool(o, "productUptoDate"),
                });
            }
            return result.ToArray();
        }

        public static FirewallProduct[] GetFirewallInfos()
        {
            var found = Query(@"root\SecurityCenter", "SELECT * FROM FirewallProduct");
            if (found == null) return null;
            var result = new List<FirewallProduct>();
            foreach (var o in found)
            {
                result.Add(new FirewallProduct { companyName = Str(o, "companyName"), displayName = Str(o, "displayName"), versionNumber = Str(o, "versionNumber"), enabled = Bool(o, "enabled") });
            }
            return result.ToArray();
        }

        public static AntiSpywareProduct[] GetAntiSpywareInfos()
        {
            var found = Query(@"root\SecurityCenter", "SELECT * FROM AntiSpywareProduct");
            if (found == null) return null;
            var result = new List<AntiSpywareProduct>();
            foreach (var o in found)
            {
                result.Add(new AntiSpywareProduct { companyName = Str(o, "companyName"), displayName = Str(o, "displayName"), versionNumber = Str(o, "versionNumber"), enabled = Bool(o, "productEnabled") });
            }
            return result.ToArray();
        }

        private static VistaSecurityProductInfos[] GetVista(string wmiClass)
        {
            var found = Query(@"root\SecurityCenter2", "SELECT * FROM " + wmiClass);
            if (found == null) return null;
            var result = new List<VistaSecurityProductInfos>();
            foreach (var o in found)
            {
                uint state = 0;
                string s = Str(o, "productState");
                if (s != null) uint.TryParse(s, out state);
                result.Add(new VistaSecurityProductInfos { displayName = Str(o, "displayName"), productState = state });
            }
            return result.ToArray();
        }

        public static VistaSecurityProductInfos[] GetAntivirusInfosVISTA() { return GetVista("AntiVirusProduct"); }
        public static VistaSecurityProductInfos[] GetFirewallInfosVISTA() { return GetVista("FirewallProduct"); }
        public static VistaSecurityProductInfos[] GetAntiSpywareVISTA() { return GetVista("AntiSpywareProduct"); }

        /// <summary>The AUOptions value of the automatic updates (policy first, then the user setting); null when unknown.</summary>
        public static WinAutoUpdateSettings GetCurrentWindowsAutoUpdateSettings()
        {
            try
            {
                foreach (string key in new[] { @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate\AU", @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update" })
                {
                    using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
                    {
                        object v = k == null ? null : k.GetValue("AUOptions");
                        if (v is int) return new WinAutoUpdateSettings { AUOptions = (int)v };
                    }
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>Levels of the zones Internet, local intranet, trusted, restricted (in this order).</summary>
        public static IESecurityLevel[] GetCurrentLevel4IEZones()
        {
            int[] zones = { 3, 1, 2, 4 };
            var result = new IESecurityLevel[zones.Length];
            for (int i = 0; i < zones.Length; i++)
            {
                result[i] = IESecurityLevel.Unknown;
                try
                {
                    using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\" + zones[i]))
                    {
                        object v = k == null ? null : k.GetValue("CurrentLevel");
                        if (v is int) result[i] = LevelOf((int)v);
                    }
                }
                catch (Exception) { }
            }
            return result;
        }

        internal static IESecurityLevel LevelOf(int level)
        {
            switch (level)
            {
                case 0: return IESecurityLevel.Custom;
                case 0x10000: return IESecurityLevel.Low;
                case 0x10500: return IESecurityLevel.MediumLow;
                case 0x11000: return IESecurityLevel.Medium;
                case 0x12000: return IESecurityLevel.High;
                default: return level < 0x10000 ? IESecurityLevel.Minimal : IESecurityLevel.Unknown;
            }
        }

        public static string[] GetProcessor()
        {
            var found = Query(@"root\cimv2", "SELECT Name FROM Win32_Processor");
            if (found == null) return null;
            var result = new List<string>();
            foreach (var o in found) result.Add((Str(o, "Name") ?? string.Empty).Trim());
            return result.ToArray();
        }

        public static string GetRAM()
        {
            var found = Query(@"root\cimv2", "SELECT TotalPhysicalMemory FROM Win32_ComputerSystem");
            if (found == null || found.Count == 0) return null;
            ulong bytes;
            return ulong.TryParse(Str(found[0], "TotalPhysicalMemory"), out bytes) ? FormatBytes(bytes) : null;
        }

        public static DiskDriveInfo[] GetDiskInfos()
        {
            var disks = Query(@"root\cimv2", "SELECT DeviceID, Caption FROM Win32_DiskDrive");
            if (disks == null) return null;
            var result = new List<DiskDriveInfo>();
            foreach (var d in disks)
            {
                var info = new DiskDriveInfo { _strCaption = Str(d, "Caption") };
                string diskId = (Str(d, "DeviceID") ?? string.Empty).Replace("\\", "\\\\");
                var parts = Query(@"root\cimv2", "ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + diskId + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition");
                foreach (var p in parts ?? new List<ManagementBaseObject>())
                {
                    var logicals = Query(@"root\cimv2", "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + Str(p, "DeviceID") + "'} WHERE AssocClass = Win32_LogicalDiskToPartition");
                    foreach (var l in logicals ?? new List<ManagementBaseObject>())
                    {
                        ulong size, free;
                        ulong.TryParse(Str(l, "Size"), out size);
                        ulong.TryParse(Str(l, "FreeSpace"), out free);
                        info._logicalInfoList.Add(new LogicalDiskInfo { _sDeviceID = Str(l, "DeviceID"), _sSize = FormatBytes(size), _sFreeSpace = FormatBytes(free) });
                    }
                }
                result.Add(info);
            }
            return result.ToArray();
        }

        private static string FormatBytes(ulong bytes)
        {
            string[] units = { "Byte", "KB", "MB", "GB", "TB" };
            double value = bytes;
            int unit = 0;
            while (value >= 1024 && unit < units.Length - 1) { value /= 1024; unit++; }
            return string.Format("{0:0.##} {1}", value, units[unit]);
        }
    }
}
