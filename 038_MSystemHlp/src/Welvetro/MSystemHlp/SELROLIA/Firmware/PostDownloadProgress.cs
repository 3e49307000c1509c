namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Steps after a firmware download (unpacking); the pages' spellings of one step are aliases.
    /// </summary>
    public enum PostDownloadProgress
    {
        Started,
        PostDownloadInit = Started,
        UnzippingStarted,
        ExtractFiles = UnzippingStarted,
        UnzippingEnded,
        ExtractFinish = UnzippingEnded,
        Ended,
        PostDownloadFinish = Ended
    }
}
