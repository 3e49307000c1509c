using System;

namespace MCommon.LocalShare
{
    /// <summary>
    /// Network location categories of Vista and later; the share functions combine them.
    /// </summary>
    [Flags]
    public enum LocalShareHelper_Network_Category
    {
        None = 0,
        privateNetwork = 1,
        publicNetwork = 2,
        domainNetwork = 4,
        Unknown = None,
        Private = privateNetwork,
        Public = publicNetwork
    }
}
