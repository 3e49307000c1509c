/*
 * Manages one in-process agent service, implemented by T0 and reached through a proxy of contract
 * T1 with a T2 callback, by way of the static Proxy property. Start creates the host and proxy
 * through InProcFactory and calls Init only when the agent reports NotInit. ShutdownAgent aborts
 * an active agent, then cleans it up, which also closes the proxy. Assigning null to Proxy is the
 * one path that closes a proxy through InProcFactory; several catch blocks instead just drop the
 * reference.
 */
using System;
using System.Security.Permissions;
using System.Diagnostics;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using System.ServiceModel;

namespace AgentHosting
{
    /// <summary>
    /// T0 must implement T1, so the service class can be hosted under the agent contract T1.
    /// </summary>
    internal sealed class AgentHost<T0, T1, T2> : AgentHostBase
        where T0 : class, T1
        where T1 : class, IAgentBase
        where T2 : class, IAgentBaseCallback
    {
        HostRecord hostRecord;
        /// <summary>
        /// Static, so one proxy is shared by every AgentHost with the same three type arguments; a
        /// second instance's Start replaces the first one's proxy.
        /// </summary>
        static T1 proxy = null;

        #region Methods
        static public T1 Proxy
        {
            [DebuggerNonUserCode]
            get
            {
                return proxy;
            }
            [DebuggerNonUserCode]
            set
            {
                // A non-null value is stored as is; null means close the current proxy, and is
                // ignored when there is none.
                if ( value != null )
                {
                    proxy = value;
                    return;
                }

                if ( proxy == null )
                {
                    return;
                }
                try
                {
                    InProcFactory.CloseProxy<T1> ( proxy );
                    OutputHelper.WriteLine ( "Close Proxy " + typeof ( T1 ).ToString ( ) );
                    proxy = null;
                }
                catch ( CommunicationObjectFaultedException e )
                {
                    // On a faulted channel the field is left set, so a later null assignment tries
                    // to close it again.
                    OutputHelper.WriteLine ( "CommunicationObjectFaultedException " + e.Message );

                    if ( e.InnerException != null )
                    {
                        OutputHelper.WriteLine ( "CommunicationObjectFaultedException " + e.InnerException.ToString ( ) );
                    }
                }
                catch ( ObjectDisposedException ode )
                {
                    OutputHelper.WriteLine ( "ObjectDisposedException " + ode.Message );
                    proxy = null;
                }
            }
        }

        /// <summary>
        /// Creates the host of agent, when used with proxy create via SrvManagerClient is not needed
        /// </summary>
        /// <returns>Always true</returns>
        public bool CreateHost ( )
        {
            hostRecord = InProcFactory.CreateServiceHost<T0, T1> ( );
            return true;
        }

        public void Start ( T2 e )
        {
            // Builds a host and a proxy whose callbacks go to e, and stores it through the setter.
            var newproxy = InProcFactory.GenerateHostWithProxy<T0, T1> ( e );
            Proxy = newproxy;
            if ( Proxy != null )
            {
                T1 agent = Proxy;
                var state = agent.GetState ( ).actState;
                // Init is called only for an agent still in NotInit; any other state is logged and
                // left unchanged, and Init's result is not checked.
                if ( state == AgentState.NotInit )
                {
                    T1 initAgent = Proxy;
                    var result = initAgent.Init ( );
                    return;
                }
                WriteMessage ( "agent should in NotInit state, but is:" + state.ToString ( ) );
                return;
            }
            WriteMessage ( "Host of agent was declared not to use or Proxy not able tro gerate an instance" );
        }

        public T1 GetProxy ( )
        {
            return Proxy;
        }

        public void Restart ( T2 e )
        {
            // Assigning null closes the old proxy first; Start's later assignment would otherwise
            // replace it without closing it.
            Proxy = null;
            Start ( e );
        }

        public void ShutdownAgent ( )
        {
            // Abort runs first so an active agent is stopped before Cleanup, and CleanupAgent then
            // sets Proxy to null, closing it.
            AbortAgent ( );
            CleanupAgent ( );
        }

        public void SetPriority ( int e )
        {
            if ( Proxy != null )
            {
                try {
                    T1 agent = Proxy;
                    agent.ChangePrio( new AgentPrio( e ) );
                }
                catch ( CommunicationException e1 ) {
                    WriteMessage ( "AgentBase - chngPrio" + e1.Message.ToString( ) );
                }
            }
        }

        public void AbortAgent ( )
        {
            if ( Proxy != null )
            {
                try
                {
                    T1 agent = Proxy;
                    var state = agent.GetState ( ).actState;

                    // Abort is sent only to an agent that is in none of NotInit, Init or Stopped.
                    if ( state != AgentState.NotInit &&
                         AgentState.Init != state &&
                         AgentState.Stopped != state )
                    {
                        T1 abortAgent = Proxy;
                        var result = abortAgent.Abort ( );
                    }
                }
                catch ( CommunicationException e )
                {
                    WriteMessage ( "AgentBase - Abort" + e.Message.ToString ( ) );
                    // Clears the field rather than the property, so the proxy is dropped without
                    // calling CloseProxy.
                    proxy = null;
                }
                catch ( ObjectDisposedException ode )
                {
                    OutputHelper.WriteLine ( "ObjectDisposedException " + ode.Message );
                    proxy = null;
                }
            }
        }
        public void CleanupAgent ( )
        {
            if ( Proxy != null )
            {
                try
                {
                    T1 agent = Proxy;
                    var hd = agent.GetState ( );
                    // Cleanup is skipped only for NotInit; afterwards default(T1), which is null
                    // because T1 is a class, goes through the setter and closes the proxy.
                    if ( hd.actState != AgentState.NotInit )
                    {
                        T1 cleanupAgent = Proxy;
                        var result = cleanupAgent.Cleanup ( );
                    }
                    T1 empty;
                    empty = default ( T1 );
                    Proxy = empty;
                }
                catch ( CommunicationException e )
                {
                    WriteMessage ( "AgentBase - Cleanup" + e.Message.ToString ( ) );
                    proxy = null;
                }
                catch ( ObjectDisposedException ode )
                {
                    OutputHelper.WriteLine ( "ObjectDisposedException " + ode.Message );
                    proxy = null;
                }
            }
        }
        public StateChange CheckAlive ( bool e )
        {
            // Returns null both when there is no proxy and when the call fails; e is passed
            // unchanged to GetAlive.
            if ( Proxy == null )
            {
                return null;
            }
            try
            {
                T1 agent = Proxy;
                return agent.GetAlive ( e );
            }
            catch ( CommunicationException e1 )
            {
                WriteMessage ( "AgentBase - GetAlive" + e1.Message.ToString ( ) );
            }
            catch ( ObjectDisposedException ode )
            {
                OutputHelper.WriteLine ( "ObjectDisposedException " + ode.Message );
                proxy = null;
            }

            return null;
        }

        public override String GetAgentTypeName ( )
        {
            // Reads the field directly and asks the agent for its type; without a proxy it falls
            // back to the name of the contract type T1.
            if ( proxy != null )
            {
                var agtType = proxy.GetAgentType ( );
                return agtType.ToString ( );
            }
            return typeof ( T1 ).ToString ( );
        }
        private void WriteMessage ( string e )
        {
            OutputHelper.WriteLine ( "AgentProxy:" + e );
        }
        #endregion
    }
}
