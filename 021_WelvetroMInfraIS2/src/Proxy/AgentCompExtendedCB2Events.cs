/*
 * Adds a Finished notification to the base callback events: when the agent reports completion,
 * FinishedEvent is raised with a new, empty FinishedEventArgs.
 */
using System;
using System.Runtime;
using System.Security.Permissions;
using Microsoft.Win32;

namespace Welvetro.MInfraIS2.Proxy
{
	using System.ServiceModel;


	public sealed class AgentCompExtendedCB2Events : AgentBaseCB2Events, IAgentCompExtendedCallback
	{
		/// <summary>
		/// A public field that subscribers attach to directly.
		/// </summary>
		public MSystemHlp.GenericEventHandlerList<FinishedEventArgs> FinishedEvent = new MSystemHlp.GenericEventHandlerList<FinishedEventArgs>();

		#region IAgentCompExtendedCallback Members

		void IAgentCompExtendedCallback.Finished()
		{
			FinishedEvent.RaiseGenericEvent(this, new FinishedEventArgs());
		}
		#endregion

		public sealed class FinishedEventArgs : EventArgs
		{
			public FinishedEventArgs()
			{
			}
		}
	}
}
