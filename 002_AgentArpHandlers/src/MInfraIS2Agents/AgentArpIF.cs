using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Arp;

namespace MInfraIS2Agents
{
	/// <summary>
	/// WCF end of the ARP agent that the IP/MAC scanner opens for each scan: the checks and the
	/// callback are the AgentBase's, the work is ArpAgent2's.
	/// </summary>
	[ServiceBehavior(Namespace = "MInfraIS2AgentsBH", InstanceContextMode = InstanceContextMode.PerSession)]
	public sealed class AgentArpIF : AgentBase<IAgentArp, IAgentArpCallback>, IAgentArp
	{
		private ArpAgent.ArpAgent2 impl;

		public AgentArpIF()
			: base(AgentType.Arp, false)
		{
			impl = new ArpAgent.ArpAgent2(this);
		}

		protected override ICallbackHandler<IAgentArpCallback> CreateCallbackInstance()
		{
			return new ArpAgent.ArpCallbackHandler();
		}

		protected override void OnDispose()
		{
			if (impl != null)
				impl.Cleanup();
			impl = null;
		}

		public AgentReturn Init()
		{
			AgentReturn ret = CheckInit();
			if (ret != AgentReturn.OK)
				return ret;
			AddCallback();
			return impl.Init();
		}

		public AgentReturn Cleanup()
		{
			AgentReturn ret = CheckCleanup();
			return ret != AgentReturn.OK ? ret : impl.Cleanup();
		}

		public AgentReturn Pause()
		{
			AgentReturn ret = CheckPause();
			return ret != AgentReturn.OK ? ret : impl.Pause();
		}

		public AgentReturn Resume()
		{
			AgentReturn ret = CheckResume();
			return ret != AgentReturn.OK ? ret : impl.Resume();
		}

		public AgentReturn Abort()
		{
			AgentReturn ret = CheckAbort();
			return ret != AgentReturn.OK ? ret : impl.Abort();
		}

		public void ChangePrio(AgentPrio prio)
		{
			AddCallback();
			impl.ChangePrio(prio);
		}

		public Footprint GetFootprintTable(int label)
		{
			return impl.GetFootprintTable(label);
		}

		public AgentReturn ScanIPList(AgentPrio prio, SingleAdapterIPOptionsIPList options)
		{
			AddCallback();
			return impl.ScanIPList(prio, options);
		}

		public AgentReturn ScanIPRange(AgentPrio prio, SingleAdapterIPOptionsRange options, bool prefereArpTableEntries)
		{
			AddCallback();
			return impl.ScanIPRange(prio, options, prefereArpTableEntries);
		}

		public AgentReturn ScanIPRange4List(AgentPrio prio, SingleAdapterIPOptionsRange options, List<IPAddress> preferredAddresses, bool PreferArpTableEntries)
		{
			AddCallback();
			return impl.ScanIPRange4List(prio, options, preferredAddresses, PreferArpTableEntries);
		}

		public ArpScanResult GetResult()
		{
			return impl.GetResult();
		}

		public void SetEnableCallback(CallbackFlag flag)
		{
			impl.SetEnableCallback(flag);
		}

		public ArpTableRow[] GetArpTableList()
		{
			return impl.GetArpTableList();
		}
	}
}
