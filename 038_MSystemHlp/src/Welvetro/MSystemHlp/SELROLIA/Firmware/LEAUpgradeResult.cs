namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Outcome of a HomePlug (LEA) firmware upgrade, reported from the service to the client.
    /// </summary>
    public enum LEAUpgradeResult
    {
        None = 0,
    }
}
