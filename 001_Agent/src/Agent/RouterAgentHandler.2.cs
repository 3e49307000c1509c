using System;

namespace Agent
{
	internal sealed partial class RouterAgentHandler : IAgentBase, Welvetro.MInfraIS2.IAgentBaseCallback, Welvetro.MInfraIS2.IAgentRouterCallback, IDisposable
	{
		#region Dispose management

		#region Dispose

		/// <summary>
		/// Sets the disposed flag first, then releases base resources before dropping the proxy and
		/// node references.
		/// </summary>
		public void Dispose()
		{
			this.disposed = true;
			Log("***** Dispose() *****");
			((IAgentBase)this).ReleaseResources();
			_ArpRules = null;
			OriNode = null;
		}

		#endregion Dispose

		#endregion Dispose management

		#region owned property accessor	

		/// <summary>
		/// Null closes the proxy; only a faulted-channel exception is caught and logged, and then
		/// the field stays set.
		/// </summary>
		private Welvetro.MInfraIS2.IAgentRouter AgentRouter 
		{
			[System.Diagnostics.DebuggerNonUserCode]
			get 
			{
				return _ArpRules; 
			}
			[System.Diagnostics.DebuggerNonUserCode]
			set 
			{
				if (_ArpRules != null && value == null)
				{	 
					try
					{
						MInfraIS2Core.InProcFactory.CloseProxy<Welvetro.MInfraIS2.IAgentRouter>(_ArpRules);
						Log("***** CloseProxy(" + typeof(Welvetro.MInfraIS2.IAgentRouter).ToString());
						_ArpRules = null;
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
					// A non-null value overwrites the stored proxy without closing the previous
					// one.
					_ArpRules = value;
				}
			}
		}

		#endregion

	}
}
