using System;
using System.Runtime.Serialization;

namespace Welvetro.MSystemHlp.Web
{
    /// <summary>
    /// The user's internet proxy configuration (WinINet per-connection options), handed from the
    /// desktop program to the service so that its agents reach the internet the same way.
    /// </summary>
    [DataContract]
    public sealed class InternetProxySettings
    {
        /// <summary>WinINet PROXY_TYPE_* flags.</summary>
        [Flags]
        public enum ProxyTypeFlags
        {
            PROXY_TYPE_DIRECT = 1,
            PROXY_TYPE_PROXY = 2,
            PROXY_TYPE_AUTO_PROXY_URL = 4,
            PROXY_TYPE_AUTO_DETECT = 8,
        }

        public InternetProxySettings()
        {
            Flags = ProxyTypeFlags.PROXY_TYPE_DIRECT;
        }

        [DataMember(Order = 1)]
        public ProxyTypeFlags Flags { get; set; }

        /// <summary>Proxy server list, "host:port" or "http=host:port;https=host:port".</summary>
        [DataMember(Order = 2)]
        public string ProxyServer { get; set; }

        [DataMember(Order = 3)]
        public string ProxyBypass { get; set; }

        [DataMember(Order = 4)]
        public string AutoConfigUrl { get; set; }

        public override string ToString()
        {
            return string.Format("Flags={0}, Proxy={1}, Bypass={2}, AutoConfigUrl={3}", Flags, ProxyServer, ProxyBypass, AutoConfigUrl);
        }
    }
}
