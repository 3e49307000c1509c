using System.Security.Cryptography;
using System.Threading;
using FENLENOR;
using Welvetro.RtrAgent;
using System.Net.NetworkInformation;

namespace RouterConfigs
{
    /// <summary>
    /// Holds one router's service proxies and connection state for a RouterWorker; the proxies
    /// start null and the session starts enabled but not connected.
    /// </summary>
    internal sealed class RouterSession
    {
        private CRouterProxy routerProxy;                 //Proxy High Level
        private FENLENOR.InternetGatewayDevice.DeviceInfo.CDeviceInfo deviceInfo;
        private FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection.CWANPPPConnection wanPppConnection;
        private FENLENOR.WANDevice.WANDSLInterfaceConfig.CWANDSLInterfaceConfig wanDslInterfaceConfig;
        private FENLENOR.InternetGatewayDevice.DeviceConfig.CDeviceConfig deviceConfig;
        private FENLENOR.InternetGatewayDevice.X_WANDeviceConfig.CX_WANDeviceConfig wanDeviceConfig;
        private FENLENOR.LANDevice.WLANConfiguration.CWLANConfiguration wlanConfiguration;
        private FENLENOR.InternetGatewayDevice.X_VoIP.CX_VoIP voip;
        private FENLENOR.WANDevice.WANCommonInterfaceConfig.CWANCommonInterfaceConfig wanCommonInterfaceConfig;

        private bool enabled;
        private RtrManagment owner;
        private bool connected;
        private bool cancelled;

        public Welvetro.RtrAgent.MacAddress RouterMac;
        public string RouterAddress;

        private System.Threading.ManualResetEvent doneEvent;

        public RouterSession(RtrManagment owner)
        {
            this.connected = false;
            this.routerProxy = null;
            this.owner = owner;

            // Only some proxies are cleared here; the rest keep the default null a field gets
            // anyway.
            this.deviceInfo = null;
            this.wanPppConnection = null;
            this.wanDslInterfaceConfig = null;
            this.voip = null;
            this.enabled = true;
        }
    }
}
