using System.Collections.Generic;

namespace Welvetro.MSystemHlp.WMI
{
    /// <summary>A physical disk and its drives.</summary>
    public class DiskDriveInfo
    {
        public string _strCaption;
        public List<LogicalDiskInfo> _logicalInfoList = new List<LogicalDiskInfo>();
    }
}
