using System.Net;
using System.ServiceModel;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The HTTP agent: reads a device's main web page, or probes it for a special device kind.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentHttpCallback))]
    public interface IAgentHttp : IAgentBase
    {
        [OperationContract]
        AgentReturn StartGetMainPage(IPAddress ipAddr);

        [OperationContract]
        MainPageResult GetMainPageResult();

        [OperationContract]
        AgentReturn StartGetSpecialPage(IPAddress ipAddr, HTTPSpecialDetectType detectionType);

        [OperationContract]
        HTTPSpecialDevice GetSpecialDevicePageResult();
    }
}
