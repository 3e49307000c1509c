using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The RAS agent: reads the phonebook entries and the state of dial-up connections.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentRasCallback))]
    public interface IAgentRas : IAgentBase
    {
        /// <summary>
        /// Reads the entry again (all entries for null or empty).
        /// </summary>
        [OperationContract]
        void ForceRasRefresh(string EntryName);

        /// <summary>
        /// The phonebook of the user, read besides the system phonebook.
        /// </summary>
        [OperationContract]
        void SetUserRasPhonebook(string User, string PhoneBookPath);
    }
}
