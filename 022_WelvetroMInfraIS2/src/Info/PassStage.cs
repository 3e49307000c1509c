namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Speed stage of a mobile data pass.
    /// </summary>
    public enum PassStage
    {
        NORMAL = 0,
        REDUCED_SPEED = 1,
    }
}
