/*
 * Sets up an IpMac agent handler bound to a host and an adapter ID, with a wait event, retry state
 * and an empty result text.
 */
using System;
using System.Threading;
using Welvetro.MInfraIS2;
using MInfraIS2Core;
//-----
using MInfraIS2Agents;
//-----

namespace Agent
{
	sealed partial class IpMacAgentHandler : IAgentBase, IAgentBaseCallback, IAgentIPMacCallback, IDisposable
    {
        AgentPrio m_Prio;
        volatile AutoResetEvent m_WaitEvent;
        int m_RetryCount;
        string m_TargetAddress;
        string m_ResultText;
        /// <summary>
        /// Six delay steps: the first is zero, and each later one doubles the one before it,
        /// starting at 500.
        /// </summary>
        int[] m_RetryDelays = { 0, 500, 1000, 2000, 4000, 8000 };
        IAgentHost m_Host;
        readonly string m_AdapterID;
        volatile bool m_bDisposed;
        IAgentIPMac m_AgentIPMac;
        internal IpMacAgentHandler(IAgentHost host, string adapterID)
        {
            m_Host = host;
            // The event starts unsignaled, so a first wait blocks until it is set, and it resets
            // itself after releasing one waiter.
            WaitEvent = new AutoResetEvent(false);
            m_ResultText = string.Empty;
            m_AdapterID = adapterID;
        }
        internal AutoResetEvent WaitEvent
        {
            get { return m_WaitEvent; }
            set { m_WaitEvent = value; }
        }
    }
}
