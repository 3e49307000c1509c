namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Outcome of a HomePlug (LEA) firmware upgrade, reported from the service to the client.
    /// </summary>
    public enum LEAUpgradeResult
    {
        None = 0,
        Success = 1,
        Canceled = 2,
        NetworkError = 3,
        NetworkTimeout = 4,
        NmkMismatch = 5,
        MacMismatch = 6,
        DakMismatch = 7,
        VersionMismatch = 8,
        UnknownError = 9,
    }
}
