using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>A drive of a disk: letter, size and free space as text.</summary>
    public class LogicalDiskInfo
    {
        public string _sDeviceID;
        public string _sSize;
        public string _sFreeSpace;
    }
}
