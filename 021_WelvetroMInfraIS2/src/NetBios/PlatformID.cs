/*
 * Platform codes as unsigned values: UNKNOWN is zero, others fixed hundreds.
 */
using System;

namespace Welvetro.MInfraIS2.NetBios
{
    public enum PlatformID : uint
    {
        UNKNOWN,
        DOS  = 300,
        OS2 = 400,
        NT = 500,
        OSF = 600,
        VMS = 700,
    }
}
