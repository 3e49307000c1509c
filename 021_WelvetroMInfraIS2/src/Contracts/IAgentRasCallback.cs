using System.ServiceModel;
using Welvetro.MInfraIS2.Info;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the RAS agent: the phonebook entries and the state of a dial-up connection.
    /// </summary>
    public interface IAgentRasCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void EntryListReceived(CMIOB_RASEntry[] e);

        [OperationContract(IsOneWay = true)]
        void ConnectionStateReceived(CMIOB_Connection e);
    }
}
