using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RCD_* flags that tell how an entry is dialed (custom dial DLL). The tree only stores and compares the value, so no member is named.
    /// </summary>
    [Flags]
    public enum RasCustomDialOptions : uint
    {
    }
}
