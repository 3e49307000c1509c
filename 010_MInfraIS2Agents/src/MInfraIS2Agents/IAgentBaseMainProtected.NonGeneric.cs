using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    /// <summary>
    /// The part of an agent that code without its callback type may ask: session id and state.
    /// </summary>
    public interface IAgentBaseMainProtected
    {
        string GetShortSessionID();

        StateChange GetState();
    }
}
