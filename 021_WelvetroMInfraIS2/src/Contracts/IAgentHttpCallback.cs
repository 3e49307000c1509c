using System.ServiceModel;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the HTTP agent: a page probe has finished.
    /// </summary>
    public interface IAgentHttpCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void MainPageFinished(MainPageResult res);

        [OperationContract(IsOneWay = true)]
        void SpecialPageFinished(HTTPSpecialDevice res, HTTPSpecialDetectType detectionType);
    }
}
