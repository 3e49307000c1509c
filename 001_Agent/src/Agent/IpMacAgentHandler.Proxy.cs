/*
 * Gives IpMacAgentHandler its Dispose and the private AgentIPMac property that owns the in-process
 * proxy. The setter calls InProcFactory.CloseProxy only when null replaces a stored value;
 * otherwise it just stores the value.
 */
using System;

namespace Agent
{
	internal sealed partial class IpMacAgentHandler : IAgentBase, Welvetro.MInfraIS2.IAgentBaseCallback, Welvetro.MInfraIS2.IAgentIPMacCallback, IDisposable
	{

		#region Dispose management

		#region Dispose

		/// <summary>
		/// Marks the handler disposed before teardown, then releases base resources and the proxy.
		/// </summary>
		public void Dispose()
		{
			this.m_bDisposed = true;
			this.Log("***** Dispose() *****"); 
			((IAgentBase)this).ReleaseResources();
			// Writes the field, not AgentIPMac, so the setter's close logic does not run on this
			// path.
			m_AgentIPMac = null;
		}

		#endregion Dispose

		#endregion Dispose management

		#region owned property accessor															 

		private Welvetro.MInfraIS2.IAgentIPMac AgentIPMac 
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get 
			{
				return m_AgentIPMac; 
			}
			[System.Diagnostics.DebuggerNonUserCode]
			set 
			{
				if(value == null && m_AgentIPMac != null)
				{
					try
					{
						MInfraIS2Core.InProcFactory.CloseProxy<Welvetro.MInfraIS2.IAgentIPMac>(m_AgentIPMac);
						Log("***** CloseProxy(" + typeof(Welvetro.MInfraIS2.IAgentIPMac).ToString());
						m_AgentIPMac = null;
					}
					catch(Exception e)
					{
						// Any exception from the close is caught and logged, so none propagates,
						// and the field keeps the old proxy.
						Log("***** not CloseProxy, Exception : " + e.Message);
						if(e.InnerException != null)
						{
							Log("***** not CloseProxy, Inner Exception : " + e.InnerException.ToString());
						}
					}	   
				}
				else
				{
					m_AgentIPMac = value;
				}
			}
		}

		#endregion
	}
}
