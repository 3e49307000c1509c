namespace MInfraIS2Agents
{
    /// <summary>
    /// The list of client callbacks an agent's callback handler sends to.
    /// </summary>
    public interface ICallbackMgmt<C>
    {
        void AddCallback(C callback);

        void RemoveCallback(C callback);
    }
}
