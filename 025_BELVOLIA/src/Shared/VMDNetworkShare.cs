using System;
using MVShared.MView;
using MVShared.View.Interfaces;
using Welvetro.MInfraIS2.Info;

namespace BELVOLIA.Shared
{
    /// <summary>
    /// One entry of the network share list: a disk or printer share of a device in the network
    /// (the device data come from the device's CMIOB_IPMac), or a network drive mapped on this
    /// computer (IsMountedShareElement). Entries are grouped by their Category (the device).
    /// </summary>
    public class VMDNetworkShare : VMDNetworkDevice, IVMDEquals
    {
        /// <summary>Name of the share (or printer) on its device.</summary>
        public string Share { get; set; }
        public string ShareDescription { get; set; }
        public string ShareSizeString { get; set; }
        public string SharesHash { get; set; }

        /// <summary>Device part of the share's path; for a mapped drive its provider path (\\host\share).</summary>
        public string DeviceName { get; set; }

        public new VMDNetworkShareCategory Category { get; set; }

        public bool IsMountedShareElement { get; set; }
        public bool IsLocallyMounted { get; set; }
        public string LocalMountPath { get; set; }
        public string LocalMountSize { get; set; }
        public string LocalMountFreeSpace { get; set; }
        public string LocalMountVolumeSerialNumber { get; set; }

        public bool IsPrinter { get; set; }
        public bool IsPrinterInstalled { get; set; }
        public bool IsPrinterDefault { get; set; }
        public string PrinterName { get; set; }
        /// <summary>The installed printer's name as the printer functions know it.</summary>
        public string PrinterName4APIs { get; set; }

        /// <summary>Name a highlight notification gives this entry: the share name (NetBIOS form for printers).</summary>
        public string ShareNameForHighlighting { get; set; }

        public void FillFromCMIOB_IPMac(CMIOB_IPMac ipmac)
        {
            FillFromCMIOB_IPMac(ipmac, null);
            DeviceName = !string.IsNullOrEmpty(NBName) ? NBName : (!string.IsNullOrEmpty(DNSName) ? DNSName : IP);
        }

        public void SetShare(NBShare share, string sharesHash)
        {
            if (share == null) return;
            Share = share.Name;
            ShareDescription = share.Comment;
            SharesHash = sharesHash;
            ShareNameForHighlighting = share.Name;
            if (share.TotalNumBytes > 0)
            {
                ShareSizeString = FormatBytes(share.TotalNumBytes) + " (" + FormatBytes(share.TotalNumFreeBytes) + " frei)";
            }
        }

        public void SetPrinter(NBShare printer, string sharesHash, Guid ipmacId)
        {
            if (printer == null) return;
            IsPrinter = true;
            Share = printer.Name;
            PrinterName = printer.Name;
            ShareDescription = printer.Comment;
            SharesHash = sharesHash;
            BaseObID = ipmacId;
            ShareNameForHighlighting = printer.Name;
        }

        /// <summary>A mapped drive can be opened by its letter, a share by its path; printers can't be opened.</summary>
        public bool CanShareBeOpened
        {
            get { return !string.IsNullOrEmpty(PathToOpenInExplorer); }
        }

        /// <summary>What the Explorer opens: the mapped drive, else the share's path (NetBIOS, DNS or IP form, the first known).</summary>
        public string PathToOpenInExplorer
        {
            get
            {
                if (IsPrinter) return null;
                if (IsMountedShareElement || IsLocallyMounted)
                {
                    if (!string.IsNullOrEmpty(LocalMountPath)) return LocalMountPath + @"\";
                    if (IsMountedShareElement) return DeviceName;
                }
                return GetCompleteNetbiosSharePath() ?? GetCompleteDNSSharePath() ?? GetCompleteIPSharePath();
            }
        }

        public string GetCompleteNetbiosSharePath() { return UncPath(NBName, Share); }
        public string GetCompleteDNSSharePath() { return UncPath(DNSName, Share); }
        public string GetCompleteIPSharePath() { return UncPath(IP, Share); }
        public string GetCompleteNetbiosPrinterPath() { return UncPath(NBName, PrinterName); }
        public string GetCompleteDNSPrinterPath() { return UncPath(DNSName, PrinterName); }
        public string GetCompleteIPPrinterPath() { return UncPath(IP, PrinterName); }

        private static string UncPath(string host, string share)
        {
            if (string.IsNullOrEmpty(host) || string.IsNullOrEmpty(share)) return null;
            return @"\\" + host + @"\" + share;
        }

        private static string FormatBytes(long bytes)
        {
            string[] units = { "Byte", "KB", "MB", "GB", "TB" };
            double value = bytes;
            int unit = 0;
            while (value >= 1024 && unit < units.Length - 1) { value /= 1024; unit++; }
            return string.Format("{0:0.##} {1}", value, units[unit]);
        }

        /// <summary>The same share (or mapped drive) of the same device.</summary>
        bool IVMDEquals.VMDEquals(IVMDEquals obj)
        {
            VMDNetworkShare other = obj as VMDNetworkShare;
            if (other == null || IsMountedShareElement != other.IsMountedShareElement) return false;
            if (IsMountedShareElement) return string.Equals(LocalMountPath, other.LocalMountPath, StringComparison.OrdinalIgnoreCase);
            return BaseObID == other.BaseObID && IsPrinter == other.IsPrinter && string.Equals(Share, other.Share);
        }

        /// <summary>The same entry showing the same values.</summary>
        bool IVMDEquals.VMDViewRelevantEquals(IVMDEquals obj)
        {
            VMDNetworkShare other = obj as VMDNetworkShare;
            return other != null && ((IVMDEquals)this).VMDEquals(other)
                && VisibilityState == other.VisibilityState && IsSignaled == other.IsSignaled && IsHighlighted == other.IsHighlighted
                && DeviceName == other.DeviceName && ShareDescription == other.ShareDescription && ShareSizeString == other.ShareSizeString
                && IsLocallyMounted == other.IsLocallyMounted && LocalMountPath == other.LocalMountPath && LocalMountFreeSpace == other.LocalMountFreeSpace
                && IsPrinterInstalled == other.IsPrinterInstalled && IsPrinterDefault == other.IsPrinterDefault
                && VMDNetworkShareCategory.ViewEquals(Category, other.Category);
        }
    }
}
