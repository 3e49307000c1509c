namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Kind of client registering at the service; the desktop program.
    /// </summary>
    public enum ClientType
    {
        UI = 0,
        CtApplication = UI,
    }
}
