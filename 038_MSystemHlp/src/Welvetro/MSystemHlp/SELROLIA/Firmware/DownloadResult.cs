namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    public class DownloadResult : IDownloadResult
    {
        public DownloadResult(Firmware firmware)
        {
            Firmware = firmware;
        }

        public DownloadResultCode ResultCode { get; internal set; }
        public Firmware Firmware { get; private set; }
        public string FirmwareFile { get; internal set; }
        public string FirmwareDirectory { get; internal set; }
    }
}
