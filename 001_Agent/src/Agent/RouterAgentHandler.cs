/*
 * Holds what a router agent handler needs: its host, the device ID and gateway address given to
 * the constructor, and extended data that starts as an empty string.
 */
using System;
using Welvetro.MInfraIS2;
using MInfraIS2Core;
//-----
using MInfraIS2Agents;
//-----

namespace Agent
{
	sealed partial class RouterAgentHandler : IAgentBase, IAgentBaseCallback, IAgentRouterCallback, IDisposable
    {
        string m_DeviceID;
        string m_GatewayAddress;
        string m_ExtData = "";
        AgentPrio m_Prio;
        IAgentHost m_Host;
        volatile bool m_bDisposed;
        IAgentRouter m_AgentRouter;
        internal RouterAgentHandler(IAgentHost host, string deviceID, string gatewayAddress)
        {
            m_Host = host;
            m_DeviceID = deviceID;
            m_GatewayAddress = gatewayAddress;
        }
    }
}
