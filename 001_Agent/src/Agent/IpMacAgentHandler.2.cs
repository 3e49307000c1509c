using System;

namespace Agent
{
	internal sealed partial class IpMacAgentHandler : IAgentBase, Welvetro.MInfraIS2.IAgentBaseCallback, Welvetro.MInfraIS2.IAgentIPMacCallback, IDisposable
	{

		#region Dispose management

		#region Dispose

		/// <summary>
		/// Marks the handler disposed before teardown, then releases the licensor, base resources
		/// and proxy, and drops node references.
		/// </summary>
		public void Dispose()
		{
			this.disposed = true;
			this.Log("***** Dispose() *****"); 
			if (this.MetaDataLicensor != null )
			{
				MetaDataLicensor.Close();
				MetaDataLicensor = null;
			} 
			this.TargetNode = null;
			((IAgentBase)this).ReleaseResources();
			_AgentIPMac = null;
			OriNode = null;
		}

		#endregion Dispose

		#endregion Dispose management

		#region owned property accessor															 

		private Welvetro.MInfraIS2.IAgentIPMac AgentIPMac 
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get 
			{
				return _AgentIPMac; 
			}
			[System.Diagnostics.DebuggerNonUserCode]
			set 
			{
				// Assigning null closes the current proxy; the field is cleared only if the close
				// succeeds, so a failed close leaves it set.
				if(value == null && _AgentIPMac != null)
				{
					try
					{
						MInfraIS2Core.InProcFactory.CloseProxy<Welvetro.MInfraIS2.IAgentIPMac>(_AgentIPMac);
						Log("***** CloseProxy(" + typeof(Welvetro.MInfraIS2.IAgentIPMac).ToString());
						_AgentIPMac = null;
					}
					catch(Exception e)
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
					// Any non-null value replaces the old proxy without closing it, and null on an
					// empty field is a no-op.
					_AgentIPMac = value;
				}
			}
		}

		#endregion
	}
}
