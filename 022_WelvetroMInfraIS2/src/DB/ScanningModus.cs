namespace Welvetro.MInfraIS2.DB
{
    /// <summary>
    /// Scanning mode of the service.
    /// </summary>
    public enum ScanningModus
    {
        None = 0,
    }
}
