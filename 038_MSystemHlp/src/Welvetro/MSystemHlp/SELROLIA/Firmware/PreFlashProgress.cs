namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Steps before flashing; the pages' spellings of one step are aliases.
    /// </summary>
    public enum PreFlashProgress
    {
        Started,
        PreFlashInit = Started,
        Ended,
        PreFlashFinish = Ended
    }
}
