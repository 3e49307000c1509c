using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp.Web;
using Xunit;
using ProxyType = Welvetro.MSystemHlp.Web.InternetProxySettings.ProxyTypeFlags;

namespace Project.Tests.Service
{
    public partial class ServiceTests
    {
        /// <summary>
        /// The online check goes through the user's proxy as Windows' settings say: after a
        /// proxy that does not answer (the check turns offline), each of these settings brings
        /// it back online: proxy switched off with the last server kept, Windows' bypass list,
        /// the per-protocol server list. The check's server listens on an address of this
        /// machine that is not loopback (a request to loopback never goes to a proxy).
        /// </summary>
        [Fact]
        public void OnlineCheckUsesTheUsersProxyAsTheSettingsSay()
        {
            string address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .First(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Address.ToString();
            int port = FreePort();
            string deadProxy = "127.0.0.1:" + FreePort();
            Agents.LocalHttpServer server = new Agents.LocalHttpServer(port, (method, path, body) => "online", address);
            RecordingClientCallback callback = new RecordingClientCallback();
            Guid id = Guid.NewGuid();
            IClientInfo client = Registered(callback, id);
            try
            {
                client.StartScan(id, 1, new StartScanParams { ClientDataRootPath = root, OnlineCheckURI = "http://" + address + ":" + port + "/check", OnlineCheckInterval = 2 });
                Assert.True(callback.WaitFor("Connection Changed OnlineState True True True", 180000));

                InternetProxySettings[] settings =
                {
                    new InternetProxySettings { Flags = ProxyType.PROXY_TYPE_DIRECT, ProxyServer = deadProxy },
                    new InternetProxySettings { Flags = ProxyType.PROXY_TYPE_DIRECT | ProxyType.PROXY_TYPE_PROXY, ProxyServer = deadProxy, ProxyBypass = "*.local;<local>" },
                    new InternetProxySettings { Flags = ProxyType.PROXY_TYPE_DIRECT | ProxyType.PROXY_TYPE_PROXY, ProxyServer = "https=" + deadProxy + ";http=" + address + ":" + port },
                };
                foreach (InternetProxySettings setting in settings)
                {
                    lock (callback.Received)
                        callback.Received.Clear();
                    client.SetUserProxy(id, new InternetProxySettings { Flags = ProxyType.PROXY_TYPE_DIRECT | ProxyType.PROXY_TYPE_PROXY, ProxyServer = deadProxy });
                    Assert.True(callback.WaitFor("Connection Changed OnlineState True False True", 60000));
                    client.SetUserProxy(id, setting);
                    Assert.True(callback.WaitFor("Connection Changed OnlineState True True True", 60000), setting.ToString());
                }
            }
            finally
            {
                server.Dispose();
                Drop(client);
            }
        }
    }
}
