using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    /// <summary>
    /// What an agent's worker may ask of and report to its WCF facade: state, priority, capabilities,
    /// abort timeout, the callback to its clients, and the state checks of each command.
    /// </summary>
    public interface IAgentBaseMain<C> : IAgentBaseMainProtected where C : IAgentBaseCallback
    {
        PrioChange GetPrio();

        int GetAbortTimeout();

        string GetSessionID();

        StateChange GetAlive(bool WithCallback);

        C GetCallbackInstance();

        bool SetState(AgentState newState);

        void SetLastError(int Error);

        void SetCapabilities(CapabilitiesFlags i);

        void SetAbortTimeout(int iMillisec);

        void SetPrioSuccess(AgentPrio newPrio);

        void SetPrioFailed();

        AgentReturn CheckInit();

        AgentReturn CheckCleanup();

        AgentReturn CheckPause();

        AgentReturn CheckResume();

        AgentReturn CheckAbort();

        AgentReturn CheckStartXXX();
    }
}
