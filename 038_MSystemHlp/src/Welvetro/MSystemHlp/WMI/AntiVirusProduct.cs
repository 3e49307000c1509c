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
}
