using System.Diagnostics;
using System.Linq;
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
    public sealed class StateRecorder : IAgentRouterI2Callback
    {
        public readonly System.Collections.Generic.List<AgentState> States = new System.Collections.Generic.List<AgentState>();

        public void StateChanged(StateChange e) { lock (States) { States.Add(e.actState); Monitor.PulseAll(States); } }
        public void PrioChanged(PrioChange e) { }
        public void IsAlive() { }

        public void WaitFor(AgentState state)
        {
            lock (States)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!States.Contains(state) && watch.ElapsedMilliseconds < 20000)
                    Monitor.Wait(States, 500);
                Assert.Contains(state, States);
            }
        }
    }

    /// <summary>
    /// The scan framework through the I2 router agent (a worker pool: a master that searches, one
    /// worker per router found) as the adapter agent's AgentRouterClient starts it, against the
    /// stand-in router.
    /// </summary>
    [Collection("Router")]
    public class ScanFrameworkTests
    {
        public ScanFrameworkTests(RouterFixture fixture)
        {
        }

        private static CMIOB_TR64Router WaitForRouter(AgentDatabase db)
        {
            Stopwatch watch = Stopwatch.StartNew();
            CMIOB_TR64Router router = null;
            while (watch.ElapsedMilliseconds < 40000 && (router == null || !router.IsTR_064_I2))
            {
                Thread.Sleep(200);
                router = db.Database.FindCMIOB_TR64Router("SN-4711");
            }
            return router;
        }

        [Fact]
        public void PoolFindsTheRouterAndGoesThroughPauseResumeAbortAndCleanup()
        {
            using (AgentDatabase db = new AgentDatabase())
            {
                StateRecorder states = new StateRecorder();
                IAgentRouterI2 agent = InProcFactory.GenerateHostWithProxy<AgentRouterI2IF, IAgentRouterI2>(states);
                Assert.Equal(AgentReturn.Error, agent.StartScan(new AgentPrio(1), RouterFixture.Gateway, "dev-lan"));
                Assert.Equal(AgentReturn.OK, agent.Init());
                Assert.Equal(AgentReturn.OK, agent.StartScan(new AgentPrio(1), RouterFixture.Gateway, "dev-lan"));

                CMIOB_TR64Router router = WaitForRouter(db);
                Assert.NotNull(router);
                Assert.True(router.IsTR_064_I2);
                Assert.Equal("Stand-in Router", router.Modelname);
                Assert.Equal("dev-lan", router.DeviceIDAdapterLastSeen_Ref);

                Assert.Equal(AgentReturn.OK, agent.Pause());
                Assert.Equal(AgentState.Paused, agent.GetState().actState);
                Assert.Equal(AgentReturn.Error, agent.Pause());
                Assert.Equal(AgentReturn.OK, agent.Resume());
                Assert.Equal(AgentState.Running, agent.GetState().actState);

                Assert.Equal(AgentReturn.OK, agent.Abort());
                states.WaitFor(AgentState.Aborting);
                Assert.Equal(AgentReturn.Error, agent.Resume());
                Stopwatch watch = Stopwatch.StartNew();
                while (agent.GetState().actState != AgentState.Init && watch.ElapsedMilliseconds < 20000)
                    Thread.Sleep(100);
                Assert.Equal(AgentState.Init, agent.GetState().actState);

                Assert.Equal(AgentReturn.OK, agent.Cleanup());
                Assert.Equal(AgentState.Stopped, agent.GetState().actState);
                InProcFactory.CloseProxy(agent);
            }
        }

        [Fact]
        public void MasterThatCannotScanEndsThePoolWithItsError()
        {
            using (AgentDatabase db = new AgentDatabase())
            {
                StateRecorder states = new StateRecorder();
                IAgentRouterI2 agent = InProcFactory.GenerateHostWithProxy<AgentRouterI2IF, IAgentRouterI2>(states);
                agent.Init();
                Assert.Equal(AgentReturn.OK, agent.StartScan(new AgentPrio(1), "no-gateway", "dev-lan"));
                states.WaitFor(AgentState.Stopped);
                StateChange state = agent.GetState();
                Assert.Equal(AgentState.Stopped, state.actState);
                Assert.Equal(1, state.lastError);
                InProcFactory.CloseProxy(agent);
            }
        }
    }
}
