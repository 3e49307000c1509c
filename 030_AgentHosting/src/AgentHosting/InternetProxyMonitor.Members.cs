using System;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Web;

namespace AgentHosting
{
    /// <summary>
    /// The callback end of the agents AgentManager hosts: their state changes go to the listener,
    /// and it keeps the user's internet proxy for them.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    internal sealed partial class InternetProxyMonitor : IAgentCompExtendedCallback, IAgentRasCallback, IAgentUPnPCallback
    {
        private volatile bool monitoring = true;

        internal InternetProxySettings ProxySettings
        {
            get { return proxySettings; }
        }

        /// <summary>
        /// Takes the user's proxy; ProxyServer "host:port" gives host and port.
        /// </summary>
        internal void SetProxy(InternetProxySettings settings)
        {
            ReleaseProxy();
            proxySettings = settings;
            if (settings == null || string.IsNullOrEmpty(settings.ProxyServer))
                return;
            string[] parts = settings.ProxyServer.Split(':');
            proxyHost = parts[0];
            int port;
            if (parts.Length > 1 && int.TryParse(parts[1], out port))
                proxyPort = port;
            statusMessage = "Proxy " + proxyHost + ":" + proxyPort.ToString();
        }

        private void StopMonitoring()
        {
            monitoring = false;
        }

        private void ReleaseProxy()
        {
            proxySettings = null;
            proxyHost = null;
            proxyPort = 0;
        }

        public void StateChanged(StateChange e)
        {
            if (monitoring && listener != null)
                listener.OnScanStateChange(e);
        }

        public void PrioChanged(PrioChange e)
        {
            statusMessage = e.ToString();
        }

        public void IsAlive()
        {
        }

        public void Finished()
        {
            statusMessage = "CompExtended finished";
        }

        public void EntryListReceived(CMIOB_RASEntry[] e)
        {
            statusMessage = "RAS entries: " + (e != null ? e.Length : 0).ToString();
        }

        public void ConnectionStateReceived(CMIOB_Connection e)
        {
            statusMessage = "RAS connection: " + e;
        }

        public void DeviceListReceived(CMIOB_UPnPDevice[] deviceList)
        {
            statusMessage = "UPnP devices: " + (deviceList != null ? deviceList.Length : 0).ToString();
        }
    }
}
