namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Extended UPnP detection kind of a device.
    /// </summary>
    public enum UPnPDetectTypeEx
    {
        none = 0,
    }
}
