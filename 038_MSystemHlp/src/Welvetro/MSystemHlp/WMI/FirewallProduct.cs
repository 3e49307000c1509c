using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>A firewall product of the Windows XP security center.</summary>
    public class FirewallProduct
    {
        public string companyName;
        public string displayName;
        public string versionNumber;
        public bool enabled;
    }
}
