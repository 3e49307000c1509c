namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Steps before a firmware download; the pages' spellings of one step are aliases.
    /// </summary>
    public enum PreDownloadProgress
    {
        Activated,
        PreDownloadInit = Activated,
        FileDeletionStarted,
        FilesDeleted = FileDeletionStarted,
        PreparationEnded,
        PreDownloadFinish = PreparationEnded
    }
}
