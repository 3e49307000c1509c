namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Life-cycle state of an agent: not initialised, initialised (ready), running, paused, aborting, and
    /// stopped (finished or cleaned up). The other spellings used by the agents are aliases.
    /// </summary>
    public enum AgentState
    {
        NotInit = 0,
        None = NotInit,
        AgentsStateUnknown = NotInit,
        Init = 1,
        AGT_INITIALIZED = Init,
        AgtStateIdle = Init,
        Idle = Init,
        Running = 2,
        AGT_RUNNING = Running,
        AgtStateProcessing = Running,
        Starting = Running,
        agroup = Running,
        Paused = 3,
        AGT_PAUSED = Paused,
        AgtStatePaused = Paused,
        Incomplete = Paused,
        Aborting = 4,
        AGT_ABORTED = Aborting,
        AgtStateAborting = Aborting,
        Stopped = 5,
        AGT_IDLE = Stopped,
        AgtStateSidle = Stopped,
        Cleaning = Stopped,
        AS_INACTIVE = Stopped,
        AS_HALTED = Stopped,
        AgIdle = Stopped,
    }
}
