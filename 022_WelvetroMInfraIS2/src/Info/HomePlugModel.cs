namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// HomePlug adapter model.
    /// </summary>
    public enum HomePlugModel
    {
        Unknown = 0,
        SpeedportPowerlan = 1,
    }
}
