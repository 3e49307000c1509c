/*
 * Links a WLan agent handler to its host and manages the lifetime of its WLan agent proxy.
 */
using System;
using Welvetro.MInfraIS2;
using MInfraIS2Core;
//-----
using MInfraIS2Agents;
//-----

namespace Agent
{
	sealed partial class WLanAgentHandler : IAgentBase, IAgentBaseCallback, IAgentWLanCallback, IDisposable
    {
        AgentPrio m_Prio;
        Guid m_AdapterGuid;
        string m_ProfileName;
        string m_DeviceID;
        IAgentHost m_Host;
        volatile bool m_bDisposed;
        IAgentWLan m_AgentWLan;

        internal WLanAgentHandler(IAgentHost host)
        {
            m_Host = host;
        }

        public void Dispose()
        {
	        // Marks the handler disposed before releasing resources, then drops the proxy and host
	        // references.
	        m_bDisposed = true;
            ((IAgentBase)this).ReleaseResources();
            m_AgentWLan = null;
            m_Host = null;
        }

        IAgentWLan AgentWLan
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get { return m_AgentWLan; }
            
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                if (null == value)
                {
                    if (m_AgentWLan != null)
                    {
	                    // If closing throws CommunicationObjectFaultedException, the field keeps
	                    // the old proxy, because the reset comes after the close; the exception is
	                    // swallowed.
	                    try
                        {
		                    InProcFactory.CloseProxy(m_AgentWLan);
		                    m_AgentWLan = null;
	                    }
                        catch (System.ServiceModel.CommunicationObjectFaultedException faultedException)
                        {
		                    Exception innerException = faultedException.InnerException;
	                    }
                    }
                }
                else
                    m_AgentWLan = value;
            }
        }
    }
}
