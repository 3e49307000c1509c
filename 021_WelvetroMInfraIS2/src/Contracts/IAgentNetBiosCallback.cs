using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the NetBIOS agent.
    /// </summary>
    public interface IAgentNetBiosCallback : IAgentBaseCallback
    {
        /// <summary>
        /// The host's names (error 0), or the error of the request and null results.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void NameRequestFinished(int error, NetBios.NBNRResult nbnrResult, NetBios.NameRequestResult nameResult);

        /// <summary>
        /// The host's shares (error 0), or the error of the request and a null result.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ShareEnumFinished(int error, NetBios.NetShareEnumResult result);
    }
}
