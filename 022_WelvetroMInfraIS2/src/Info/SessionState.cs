namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// State of a mobile volume session.
    /// </summary>
    public enum SessionState
    {
        Unknown = 0,
    }
}
