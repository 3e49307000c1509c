/*
 * Holds a router agent client's state; the constructor stores only host, name and key, leaving
 * priority and router at their defaults.
 */
using System;

namespace Agent
{
	internal sealed partial class AgentRouterClient : IAgentBase, Welvetro.MInfraIS2.IAgentBaseCallback, Welvetro.MInfraIS2.IAgentRouterI2Callback, IDisposable
	{
		#region fields

		private string agentName;
		private string agentKey;
		private Welvetro.MInfraIS2.AgentPrio priority;
		private IAgentHost host = null;
		/// <summary>
		/// Volatile, so a write on one thread is seen by reads on other threads.
		/// </summary>
		private volatile bool isDisposed = false;

		private Welvetro.MInfraIS2.IAgentRouterI2 router = null;

		#endregion fields
		#region constructor

		internal AgentRouterClient(IAgentHost host, string agentName, string agentKey)
		{
			this.host = host;
			this.agentName = agentName;
			this.agentKey = agentKey;
		}

		#endregion constructor
	}
}
