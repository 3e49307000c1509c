using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>A security product of the security center of Vista and later (root\SecurityCenter2).</summary>
    public class VistaSecurityProductInfos
    {
        public string displayName;
        public uint productState;
    }
}
