using System;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Recent visibility changes of a NetBIOS share.
    /// </summary>
    [Flags]
    public enum NBShareChangeFlags
    {
        No_Change = 0,
        LastChangeToDetected = 1,
        LastActiveChangeToNotDetected = 2,
    }
}
