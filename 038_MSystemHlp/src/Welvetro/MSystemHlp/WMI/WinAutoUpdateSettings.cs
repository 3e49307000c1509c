using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>The automatic update setting (AUOptions: 1 off, 2 notify, 3 download, 4 install, 5 local choice).</summary>
    public class WinAutoUpdateSettings
    {
        public int AUOptions;
    }
}
