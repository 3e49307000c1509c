namespace MInfraIS2Agents.INetAvailability
{
    /// <summary>
    /// The reports of the availability state machine's steps: the web check ("Inpix") asked for,
    /// its result, the remote (WAN) address read and the router seen.
    /// </summary>
    public interface INetSMInpix
    {
    }

    public interface INetSMInpixResult
    {
    }

    public interface INetSMRemoteIpResult
    {
    }

    public interface INetSMRouter
    {
    }
}
