/*
 * A combinable set of follow-up actions and an error category, both returned by dial error
 * explanations; several members are alias names for the same values.
 */
using System;
using MCommon.Helper;

namespace MCommon.Dialer
{
    [Flags]
    public enum ErrorActionFlags : uint
    {
        NONE = 0,
        eNone = NONE,
        no_action = NONE,
        RETRY       = 1 << 0,
        CONFIG      = 1 << 1,
        WLANCONFIG  = 1 << 2,
        ErrorWIzzard = 1 << 3,
        start_wizaccerr = ErrorWIzzard,
    }

    public enum ErrorType : uint
    {
        NONE = 0,
        eEmpty = NONE,
        CONFIG = 1,
        ACCESSDATA,
        INSTALL
    }
}
