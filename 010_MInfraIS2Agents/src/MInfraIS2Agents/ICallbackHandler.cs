namespace MInfraIS2Agents
{
    /// <summary>
    /// An agent's callback handler: it implements the callback contract C itself and passes each
    /// call on to every registered client.
    /// </summary>
    public interface ICallbackHandler<C> : ICallbackMgmt<C>
    {
        C GetCallbackInstance();
    }
}
