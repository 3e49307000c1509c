/*
 * Gives RouterAgentHandler its Dispose and the private AgentRouter property that owns the
 * in-process router proxy. Dispose marks the handler disposed, logs, runs ReleaseResources through
 * IAgentBase, then nulls the field itself.
 */
using System;

namespace Agent
{
	internal sealed partial class RouterAgentHandler : IAgentBase, Welvetro.MInfraIS2.IAgentBaseCallback, Welvetro.MInfraIS2.IAgentRouterCallback, IDisposable
	{
		#region Dispose management

		#region Dispose

		/// <summary>
		/// Sets the disposed flag first, then releases base resources before dropping the proxy.
		/// </summary>
		public void Dispose()
		{
			this.m_bDisposed = true;
			Log("***** Dispose() *****");
			((IAgentBase)this).ReleaseResources();
			m_AgentRouter = null;
		}

		#endregion Dispose

		#endregion Dispose management

		#region owned property accessor	

		private Welvetro.MInfraIS2.IAgentRouter AgentRouter 
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get 
			{
				return m_AgentRouter; 
			}
			[System.Diagnostics.DebuggerNonUserCode]
			set 
			{
				// Closing happens only when null replaces a non-null proxy. A null assigned when
				// none is stored falls through to the plain store.
				if (m_AgentRouter != null && value == null)
				{	 
					try
					{
						MInfraIS2Core.InProcFactory.CloseProxy<Welvetro.MInfraIS2.IAgentRouter>(m_AgentRouter);
						Log("***** CloseProxy(" + typeof(Welvetro.MInfraIS2.IAgentRouter).ToString());
						// Reached only when CloseProxy returns. On a faulted-channel exception the
						// old proxy stays stored, and other exception types propagate.
						m_AgentRouter = null;
					}
					catch(System.ServiceModel.CommunicationObjectFaultedException e)
					{
						Log("***** not CloseProxy, Exception : " + e.Message);
						if(e.InnerException != null)
						{
							Log("***** not CloseProxy, Inner Exception : " + e.InnerException.ToString());
						}
					}		   
				}
				else
				{
					m_AgentRouter = value;
				}
			}
		}

		#endregion

	}
}
