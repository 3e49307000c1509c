namespace Welvetro.MInfraIS2.DB
{
    /// <summary>
    /// Scanning mode of the service. Low/Medium/High are the program's three scan levels
    /// (MVShared.Model.ScanMode low/medium/high, set on the settings page and sent by
    /// MVShared.Model.ServiceScanMode).
    /// </summary>
    public enum ScanningModus
    {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3,
    }
}
