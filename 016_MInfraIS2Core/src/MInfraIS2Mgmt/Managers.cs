using Welvetro.MInfraIS2;
using MInfraIS2Mgmt.MIOBSignals;

namespace MInfraIS2Mgmt
{
    /// <summary>
    /// The service-wide managers, set by SrvManag when the service starts: the proxy factory the
    /// agents use to reach the service, the client-signal handler, the CMIOB database and the
    /// signal fan-out to the registered clients.
    /// </summary>
    public static class Managers
    {
        public static MInfraIS2Core.IProxyFactory IProxyFactory { get; set; }

        public static ISrvManagSignals SrvManagSignals { get; set; }

        public static IMioDatabase4Signal MioDatabase4Signal { get; set; }

        public static ManagMIOBSignalsImpl MIOBSignals { get; set; }
    }
}
