/*
 * Gives HomePlugAgentHandler its Dispose and the private hpAgent property that owns the in-process
 * proxy. Dispose flags the handler disposed, logs, calls ReleaseResources through IAgentBase, then
 * clears the field directly rather than through hpAgent.
 */
using System;

namespace Agent
{
	internal sealed partial class HomePlugAgentHandler : IAgentBase, Welvetro.MInfraIS2.IAgentBaseCallback, Welvetro.MInfraIS2.IAgentHomePlugCallback, IDisposable
	{

		#region Dispose management

		#region Dispose

		public void Dispose()
		{
			this.m_bDisposed = true;
			Log("***** Dispose() *****");
			((IAgentBase)this).ReleaseResources();
			m_AgentHomePlug = null;
		}

		#endregion Dispose

		#endregion Dispose management

		#region owned property accessor	

		private Welvetro.MInfraIS2.IAgentHomePlug hpAgent 
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get 
			{
				return m_AgentHomePlug; 
			}
			[System.Diagnostics.DebuggerNonUserCode]
			set 
			{
				// Null over a live proxy closes it. A faulted-channel exception is only logged and
				// leaves the old proxy stored, while other exceptions propagate.
				if(value == null && m_AgentHomePlug != null)
				{
					try
					{
						MInfraIS2Core.InProcFactory.CloseProxy<Welvetro.MInfraIS2.IAgentHomePlug>(m_AgentHomePlug);
						Log("***** CloseProxy(" + typeof(Welvetro.MInfraIS2.IAgentHomePlug).ToString());
						m_AgentHomePlug = null;
					}
					catch(System.ServiceModel.CommunicationObjectFaultedException e)
					{
						Log("***** not CloseProxy, Exception : " + e.Message);
						if(e.InnerException != null)
						{
							Log("***** not CloseProxy, Exception : " + e.InnerException.ToString());
						}
					}		   
				}
				else
				{
					m_AgentHomePlug = value;
				}
			}
		}

		#endregion
	}
}
