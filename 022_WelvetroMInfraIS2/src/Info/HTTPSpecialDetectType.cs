namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Special device kind the HTTP agent probes for.
    /// </summary>
    public enum HTTPSpecialDetectType
    {
        none = 0,
        RouterNormal = 1,
        Repeater = 2,
        Speedport_W_100_Repeater = Repeater,
    }
}
