namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Win32_LogicalDisk drive type (4 = network drive).
    /// </summary>
    public enum LogicalDiskInfo_DiskType
    {
        Unknown = 0,
        Network_Drive = 4,
    }
}
