namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Where a firmware download comes from (the update server's base address) and where it goes.
    /// </summary>
    public class DownloadConfig
    {
        public DownloadConfig(string serverUri, string downloadDirectory)
        {
            ServerUri = serverUri;
            DownloadDirectory = downloadDirectory;
        }

        public string ServerUri { get; private set; }
        public string DownloadDirectory { get; private set; }
    }
}
