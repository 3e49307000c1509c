namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Command the service sends to its clients.
    /// </summary>
    public enum ClientCommand
    {
        RouterDetected = 0,
    }
}
