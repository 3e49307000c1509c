using System;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Which callbacks an agent sends.
    /// </summary>
    [Flags]
    public enum CallbackFlag
    {
        None = 0,
    }
}
