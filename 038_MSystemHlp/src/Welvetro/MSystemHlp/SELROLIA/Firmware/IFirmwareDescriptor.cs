namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// What the firmware update looks a device up by: product class, model and installed version.
    /// </summary>
    public interface IFirmwareDescriptor
    {
        string ProductClass { get; }
        string ModelName { get; }
        string FirmwareVersion { get; }
    }
}
