using System.Collections.Generic;
using System.Net;
using MInfraIS2Agents;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Arp;

namespace ArpAgent
{
	/// <summary>
	/// The starts of the ARP agent's scans on their own threads. A range scan for a list of
	/// preferred addresses is a chain: the preferred addresses are probed first, then the Starting
	/// signal (SetState) launches the run over the rest of the range with them blocked, and
	/// GetResult merges both stages.
	/// </summary>
	internal sealed partial class ArpAgent2
	{
		public CapabilitiesFlags GetCapabilities()
		{
			return ((IAgentBase)baseAgent).GetCapabilities();
		}

		public AgentType GetAgentType()
		{
			return ((IAgentBase)baseAgent).GetAgentType();
		}

		private void ResetResults()
		{
			firstResult = null;
			secondResult = null;
		}

		private void StopChain()
		{
			chainActive = false;
			chainStarted = false;
			followUpPending = false;
			abortRequested = false;
			pausedInChain = false;
		}

		private AgentReturn CheckPrio(ref AgentPrio prio)
		{
			if (prio == null)
				prio = new AgentPrio(1);
			return prio.Prio > 0 ? AgentReturn.OK : AgentReturn.ErrorWrongInput;
		}

		private AgentReturn CheckOptions(ref SingleAdapterIPOptionsRange options)
		{
			if (options == null || options.AdapterIp == null || options.Subnetmask == null)
				return AgentReturn.ErrorWrongInput;
			return AgentReturn.OK;
		}

		private sealed partial class ScanIPListState
		{
			public void Run()
			{
				owner.worker.Start(prio, options);
			}
		}

		private sealed partial class ScanIPRangeState
		{
			public void Run()
			{
				lock (owner.worker)
				{
					owner.ResetResults();
					owner.StopChain();
				}
				owner.worker.Start(prio, options, preferArpTableEntries);
			}
		}

		private sealed partial class ScanIPRange4ListState
		{
			public void Run()
			{
				if (preferredAddresses == null || preferredAddresses.Count == 0)
				{
					owner.worker.Start(prio, options, preferArpTableEntries);
					return;
				}
				lock (owner.worker)
				{
					owner.ResetResults();
					owner.StopChain();
					owner.pendingPrio = prio;
					owner.pendingOptions = options;
					owner.blockedIPs = preferredAddresses.ToArray();
					owner.chainActive = true;
				}
				owner.worker.ScanNow(preferredAddresses);
				owner.SetState(AgentState.Starting);
			}
		}
	}
}
