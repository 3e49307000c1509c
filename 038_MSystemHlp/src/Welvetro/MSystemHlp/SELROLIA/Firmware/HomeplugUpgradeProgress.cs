namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Progress step of a HomePlug (LEA) firmware upgrade, reported from the service to the client.
    /// The steps are named as the wizard's FlashProgress names them; Ended is the last report and
    /// carries the LEAUpgradeResult.
    /// </summary>
    public enum HomeplugUpgradeProgress
    {
        None = 0,
        Activated,
        PreparationStarted,
        AdapterPreparationStarted,
        FilePreparationStarted,
        FlashStarted,
        PartFlashStarted,
        FlashEnded,
        Ended
    }
}
