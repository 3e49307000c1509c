namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Firmware update state of a device.
    /// </summary>
    public enum FWUpdateState
    {
        None = 0,
        UpdateAvailable = 1,
    }
}
