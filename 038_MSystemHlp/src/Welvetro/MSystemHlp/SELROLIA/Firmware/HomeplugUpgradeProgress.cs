namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Progress step of a HomePlug (LEA) firmware upgrade, reported from the service to the client.
    /// </summary>
    public enum HomeplugUpgradeProgress
    {
        None = 0,
        Started = 1,
        Finished = 2,
    }
}
