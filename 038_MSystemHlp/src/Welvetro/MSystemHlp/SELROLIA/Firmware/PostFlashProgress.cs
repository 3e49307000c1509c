namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Steps after flashing (restart, finding the device again); the pages' spellings of one step
    /// are aliases.
    /// </summary>
    public enum PostFlashProgress
    {
        Started,
        PostFlashInit = Started,
        PostFlashRunning,
        PostFlashWaitForConnect,
        PostFlashSearchDevice,
        Ended,
        PostFlashFinish = Ended
    }
}
