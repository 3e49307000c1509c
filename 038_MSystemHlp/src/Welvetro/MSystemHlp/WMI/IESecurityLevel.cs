using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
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
}
