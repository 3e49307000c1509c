using System;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// What the adapter agent scans on an adapter.
    /// </summary>
    [Flags]
    public enum ActionMode
    {
        None = 0,
        ScanAll = 1,
    }
}
