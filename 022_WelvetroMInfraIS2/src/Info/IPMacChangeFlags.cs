using System;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Recent visibility changes of a device on a network.
    /// </summary>
    [Flags]
    public enum IPMacChangeFlags
    {
        none = 0,
        LastChangeToDetected = 1,
        LastActiveChangeToNotDetected = 2,
    }
}
