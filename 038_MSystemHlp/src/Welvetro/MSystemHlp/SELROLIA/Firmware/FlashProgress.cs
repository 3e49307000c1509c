namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Steps of flashing; the pages' spellings of one step are aliases.
    /// </summary>
    public enum FlashProgress
    {
        Activated,
        FlashInit = Activated,
        PreparationStarted,
        AdapterPreparationStarted,
        FlashPrepare = AdapterPreparationStarted,
        FilePreparationStarted,
        FlashProcessFiles = FilePreparationStarted,
        FlashStarted,
        FlashStart = FlashStarted,
        /// <summary>The image goes to the device.</summary>
        FlashTransferToDevice,
        PartFlashStarted,
        FlashRunning = PartFlashStarted,
        FlashEnded,
        Ended,
        FlashFinish = Ended
    }
}
