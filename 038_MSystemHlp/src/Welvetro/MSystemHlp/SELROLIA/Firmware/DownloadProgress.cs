namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Steps of a firmware download; the pages' spellings of one step are aliases.
    /// </summary>
    public enum DownloadProgress
    {
        Started,
        DownloadStart = Started,
        Ended,
        DownloadFinish = Ended
    }
}
