using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>An anti-spyware product of the Windows XP security center.</summary>
    public class AntiSpywareProduct
    {
        public string companyName;
        public string displayName;
        public string versionNumber;
        public bool enabled;
    }
}
