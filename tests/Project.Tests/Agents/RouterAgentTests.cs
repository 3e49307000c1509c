using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using MInfraIS2Agents;
using MInfraIS2Core;
using Project.Tests.Router;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Xunit;

namespace Project.Tests.Agents
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class RouterCallback : IAgentRouterCallback
    {
        public void StateChanged(StateChange e) { }
        public void PrioChanged(PrioChange e) { }
        public void IsAlive() { }
    }

    /// <summary>
    /// The router agent as the adapter agent's RouterAgentHandler starts it, against the stand-in
    /// router: it detects the router behind the adapter's gateway and writes it into the CMIOB
    /// database.
    /// </summary>
    [Collection("Router")]
    public class RouterAgentTests
    {
        public RouterAgentTests(RouterFixture fixture)
        {
        }

        [Fact]
        public void RouterBehindTheAdaptersGatewayIsDetectedAndStored()
        {
            using (AgentDatabase db = new AgentDatabase())
            {
                CMIOB_Adapter adapter = db.Database.GetOrCreateCMIOB_Adapter("dev-lan");
                adapter.DefaultIPGatewayIPv4 = new[] { RouterFixture.Gateway };
                db.Signals.InfoCMIOB_AdapterChange(adapter);

                IAgentRouter agent = InProcFactory.GenerateHostWithProxy<AgentRouterIF, IAgentRouter>(new RouterCallback());
                Assert.Equal(AgentReturn.OK, agent.Init());
                Assert.Equal(AgentReturn.OK, agent.StartRouterScanning(new AgentPrio(1), "", "", adapter.ID));
                Assert.Equal(AgentState.Running, agent.GetState().actState);

                CMIOB_TR64Router router = null;
                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 40000 && (router == null || router.Modelname == null))
                {
                    Thread.Sleep(200);
                    router = db.Database.FindCMIOB_TR64Router("SN-4711");
                }
                Assert.NotNull(router);
                Assert.Equal("Stand-in Router", router.Modelname);
                Assert.True(router.IsTR064);
                Assert.Equal("dev-lan", router.DeviceIDAdapterLastSeen_Ref);
                Assert.Equal(AgentReturn.OK, agent.Abort());
                InProcFactory.CloseProxy(agent);
            }
        }
    }
}
