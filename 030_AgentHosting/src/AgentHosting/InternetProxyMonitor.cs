using System;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp.Web;

namespace AgentHosting
{
    internal sealed partial class InternetProxyMonitor : IAgentBaseCallback, IAgentINetAvailabilityCallback, IDisposable
    {
        InternetProxySettings proxySettings;
        string proxyHost;
        int proxyPort;
        /// <summary>
        /// Readonly, so the listener given to the constructor stays the same for the monitor's
        /// whole lifetime.
        /// </summary>
        readonly IStateChangeListener listener;
        string statusMessage;

        internal InternetProxyMonitor ( IStateChangeListener stateListener )
        {
            listener = stateListener;
        }

        /// <summary>
        /// Calls StopMonitoring before ReleaseProxy.
        /// </summary>
        public void Dispose ( )
        {
            StopMonitoring ( );
            ReleaseProxy ( );
        }
    }
}
