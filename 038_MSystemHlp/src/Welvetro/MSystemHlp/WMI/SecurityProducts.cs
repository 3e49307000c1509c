using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>An antivirus product of the Windows XP security center (root\SecurityCenter).</summary>
    public class AntiVirusProduct
    {
        public string companyName;
        public string displayName;
        public string versionNumber;
        public bool onAccessScanningEnabled;
        public bool productUptoDate;
    }

    /// <summary>A firewall product of the Windows XP security center.</summary>
    public class FirewallProduct
    {
        public string companyName;
        public string displayName;
        public string versionNumber;
        public bool enabled;
    }

    /// <summary>An anti-spyware product of the Windows XP security center.</summary>
    public class AntiSpywareProduct
    {
        public string companyName;
        public string displayName;
        public string versionNumber;
        public bool enabled;
    }

    /// <summary>A security product of the security center of Vista and later (root\SecurityCenter2).</summary>
    public class VistaSecurityProductInfos
    {
        public string displayName;
        public uint productState;
    }

    /// <summary>Security level of an Internet Explorer zone.</summary>
    public enum IESecurityLevel
    {
        Unknown,
        Custom,
        Minimal,
        Low,
        MediumLow,
        Medium,
        High,
    }

    /// <summary>The automatic update setting (AUOptions: 1 off, 2 notify, 3 download, 4 install, 5 local choice).</summary>
    public class WinAutoUpdateSettings
    {
        public int AUOptions;
    }

    /// <summary>A physical disk and its drives.</summary>
    public class DiskDriveInfo
    {
        public string _strCaption;
        public List<LogicalDiskInfo> _logicalInfoList = new List<LogicalDiskInfo>();
    }

    /// <summary>A drive of a disk: letter, size and free space as text.</summary>
    public class LogicalDiskInfo
    {
        public string _sDeviceID;
        public string _sSize;
        public string _sFreeSpace;
    }
}
