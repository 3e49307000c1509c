namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Result of an agent call; success is 0. The other spellings used by the agents are aliases.
    /// </summary>
    public enum AgentReturn
    {
        OK = 0,
        Ok = OK,
        SUCCESS = OK,
        Sucess = OK,
        AGT_OK = OK,
        AR_OK = OK,
        ReturnAllClear = OK,
        AGENT_RETURN_SUCCESS = OK,
        Error = 1,
        AGT_ERROR = Error,
        AGENT_RETURN_ERROR = Error,
        ErrorBadSession = 2,
        ErrorWrongInput = 3,
        ERR_INVALID_PARAM = ErrorWrongInput,
        ERR_NO_CALLBACK_INIT = 4,
    }
}
