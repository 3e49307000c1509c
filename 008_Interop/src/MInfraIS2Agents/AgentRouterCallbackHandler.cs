using System;
using System.Diagnostics;
using System.ServiceModel;
using MInfraIS2Agents;
using Welvetro.MSystemHlp;
using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
	public sealed class AgentRouterCallbackHandler : AgentBaseCallbackHandler<IAgentRouterCallback>, ICallbackHandler<IAgentRouterCallback>, IAgentBaseCallback, ICallbackMgmt<IAgentRouterCallback>, IAgentRouterCallback
	{
		public AgentRouterCallbackHandler( IAgentBaseMainProtected<IAgentRouterCallback> callingAgent ) :
			base( callingAgent )
		{ }

		#region IAgentBaseCallback

		void IAgentBaseCallback.StateChanged( StateChange stateChanged )
		{
			base.StateChanged( stateChanged );
		}
		
		void IAgentBaseCallback.PrioChanged( PrioChange prioChanged )
		{
			base.PrioChanged( prioChanged );
		}
		
		void IAgentBaseCallback.IsAlive()
		{
			base.IsAlive();
		}

		#endregion // IAgentBaseCallback

		/// <summary>
		/// Because extOut is conditional, this does nothing unless EXTENDED_DEBUGOUT is defined.
		/// </summary>
		public override void SignalDebugOut( string str )
		{
			extOut( str );
		}

		/// <summary>
		/// Without EXTENDED_DEBUGOUT, the call to extOut and its argument are both compiled away,
		/// so the exception text is never built or written.
		/// </summary>
		private void intOut( Exception pE, string callingMethod )
		{
			extOut( "Exception in " + callingMethod + " occured. Continuing execution." + Environment.NewLine + pE.ToString() );
		}

		/// <summary>
		/// Calls to this method compile only in builds that define EXTENDED_DEBUGOUT.
		/// </summary>
		[Conditional("EXTENDED_DEBUGOUT")]
		private void extOut( string str )
		{
			OutputHelper.WriteLine( "AgentRouterCallbackHandler: " + str ); 
		}
    }
}
