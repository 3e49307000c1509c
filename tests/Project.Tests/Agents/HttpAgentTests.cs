using System.Net;
using System.ServiceModel;
using System.Threading;
using MInfraIS2Agents;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;
using Xunit;

namespace Project.Tests.Agents
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class HttpCallback : IAgentHttpCallback
    {
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public MainPageResult Page;
        public HTTPSpecialDevice Device;

        public void MainPageFinished(MainPageResult res) { Page = res; Done.Set(); }
        public void SpecialPageFinished(HTTPSpecialDevice res, HTTPSpecialDetectType detectionType) { Device = res; Done.Set(); }
        public void StateChanged(StateChange e) { }
        public void PrioChanged(PrioChange e) { }
        public void IsAlive() { }
    }

    /// <summary>
    /// The HTTP agent as the IP/MAC scanner's HttpProbe starts it: an in-process host with a proxy,
    /// Init, a start, then the result by callback.
    /// </summary>
    [Collection("LocalPorts")]
    public class HttpAgentTests
    {
        /// <summary>
        /// The agent probes the fixed ports 80 and 8080: a loopback address of its own keeps test
        /// runs side by side apart.
        /// </summary>
        private readonly string device = "127.0." + new System.Random().Next(1, 255) + "." + new System.Random().Next(1, 255);

        [Fact]
        public void MainPageIsReadFromPort8080WhenPort80RefusesAndTheDeviceIsKnownByItsTitle()
        {
            using (new LocalHttpServer(8080, (method, path, body) => "<html><head><title>FRITZ!Box Fon WLAN 7390</title></head><body>login</body></html>", device))
            {
                HttpCallback cb = new HttpCallback();
                IAgentHttp agent = InProcFactory.GenerateHostWithProxy<AgentHttpIF, IAgentHttp>(cb);
                Assert.Equal(AgentReturn.OK, agent.Init());
                Assert.Equal(AgentReturn.OK, agent.StartGetMainPage(IPAddress.Parse(device)));
                Assert.True(cb.Done.WaitOne(30000));
                Assert.Equal(HttpReqResult.OK, cb.Page.HttpReqResult);
                Assert.Equal(HTTPDeviceType.FRITZ_Box, cb.Page.HTTPType);
                Assert.Equal("8080", cb.Page.HttpPort);
                Assert.Equal("FRITZ!Box Fon WLAN 7390", agent.GetMainPageResult().Title);
                Assert.Equal(AgentState.Init, agent.GetState().actState);
                InProcFactory.CloseProxy(agent);
            }
        }

        [Fact]
        public void SpecialDeviceAnswersItsStatusCgiWithFirmwareSerialAndModel()
        {
            string query = null;
            using (new LocalHttpServer(80, (method, path, body) =>
            {
                query = method + " " + path + " " + body;
                return "\"InternetGatewayDevice.DeviceInfo\",\"1.30.000\"|\"SN0815\"|\"Speedport W 100\"|";
            }, device))
            {
                HttpCallback cb = new HttpCallback();
                IAgentHttp agent = InProcFactory.GenerateHostWithProxy<AgentHttpIF, IAgentHttp>(cb);
                agent.Init();
                agent.StartGetSpecialPage(IPAddress.Parse(device), HTTPSpecialDetectType.Repeater);
                Assert.True(cb.Done.WaitOne(30000));
                Assert.Equal("POST /html/getstatus.cgi InternetGatewayDevice.DeviceInfo,SoftwareVersion|SerialNumber|ModelName", query);
                Assert.Equal(HttpReqResult.OK, cb.Device.HttpReqResult);
                Assert.Equal(HTTPSpecialDetectType.Repeater, cb.Device.SpecialType);
                Assert.Equal("1.30.000", cb.Device.FirmwareVersion);
                Assert.Equal("SN0815", cb.Device.SerialNumber);
                Assert.Equal("Speedport W 100", agent.GetSpecialDevicePageResult().ModelName);
                InProcFactory.CloseProxy(agent);
            }
        }
    }
}
