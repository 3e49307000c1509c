namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Validity period of a mobile data pass.
    /// </summary>
    public enum ValidityPeriod
    {
        None = 0,
        DAY = 1,
        MONTH = 2,
    }
}
