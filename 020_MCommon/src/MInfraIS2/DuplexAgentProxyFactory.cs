using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace MCommon.MInfraIS2
{
    /// <summary>
    /// Builds duplex proxies of a service contract at the service's base address (ABC.BaseAddress)
    /// with the given binding; the callback object receives the service's calls. Credentials are
    /// set on the factory before the first channel is created.
    /// </summary>
    internal class DuplexAgentProxyFactory<TContract, TCallback, TCbImpl> where TCbImpl : TCallback
    {
        readonly DuplexChannelFactory<TContract> _factory;

        public DuplexAgentProxyFactory(TCbImpl callback, Binding binding)
        {
            _factory = new DuplexChannelFactory<TContract>(new InstanceContext(callback), binding, new EndpointAddress(ABC.BaseAddress));
        }

        public ClientCredentials Credentials
        {
            get { return _factory.Credentials; }
        }

        public TContract CreateChannel()
        {
            return _factory.CreateChannel();
        }

        /// <summary>
        /// A faulted factory cannot be closed and is aborted instead.
        /// </summary>
        public void Close()
        {
            try
            {
                _factory.Close();
            }
            catch (CommunicationException)
            {
                _factory.Abort();
            }
            catch (TimeoutException)
            {
                _factory.Abort();
            }
        }
    }
}
