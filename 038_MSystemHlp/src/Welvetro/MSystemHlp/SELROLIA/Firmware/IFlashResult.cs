namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// The outcome of flashing a device.
    /// </summary>
    public interface IFlashResult
    {
        FlashResultCodes ResultCode { get; }
    }
}
