namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// A finished firmware download: its outcome, the firmware, the local file and, for a packed
    /// firmware, the folder it was unpacked to.
    /// </summary>
    public interface IDownloadResult
    {
        DownloadResultCode ResultCode { get; }
        Firmware Firmware { get; }
        string FirmwareFile { get; }
        string FirmwareDirectory { get; }
    }
}
