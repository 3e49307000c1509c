using System;
using System.Threading;
using Welvetro.RtrAgent;
using Xunit;

namespace Project.Tests.Router
{
    /// <summary>
    /// One stand-in router on 127.0.0.1 for all router tests. Its SSDP port is handed to the native
    /// discovery library through TOTR64DEVICE_SSDP_PORT; the agents are pointed at it by the gateway
    /// address they are given.
    /// </summary>
    public sealed class RouterFixture : IDisposable
    {
        public const string Gateway = "127.0.0.1";
        public const string Password = "geheim";
        public const int Refer = 22;
        /// <summary>The MAC discovery reports for 127.0.0.1 (the loopback interface).</summary>
        public static readonly MacAddress Mac = new MacAddress("00-00-00-00-00-00");

        public readonly StandInRouter.StandInRouter Router;

        public RouterFixture()
        {
            Router = new StandInRouter.StandInRouter(Password);
            Router.Start(0);
            Environment.SetEnvironmentVariable("TOTR64DEVICE_SSDP_PORT", Router.SsdpPort.ToString());
        }

        public void Dispose()
        {
            Router.Dispose();
        }

        /// <summary>An agent set up as MCommon.Router.TRtrProxy sets it up.</summary>
        public static TRtrAgent NewAgent()
        {
            TRtrAgent agent = new TRtrAgent(false);
            Assert.True(agent.Init(false));
            return agent;
        }
    }

    [CollectionDefinition("Router")]
    public sealed class RouterCollection : ICollectionFixture<RouterFixture>
    {
    }

    /// <summary>Catches the event a job ends in.</summary>
    public sealed class EventCatcher<T> where T : EventArgs
    {
        private readonly AutoResetEvent m_arrived = new AutoResetEvent(false);
        private T m_args;

        public void Handler(object sender, T e)
        {
            m_args = e;
            m_arrived.Set();
        }

        public T Wait()
        {
            Assert.True(m_arrived.WaitOne(40000), "no " + typeof(T).Name);
            return m_args;
        }
    }
}
