namespace Welvetro.MInfraIS2.Common
{
    /// <summary>
    /// Kind of UPnP device a device was detected as.
    /// </summary>
    public enum UPnPDetectType
    {
        None = 0,
    }
}
