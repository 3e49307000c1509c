using System;
using System.ServiceModel;
using System.Threading;
using MInfraIS2Agents;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.HomePlug;
using Welvetro.MInfraIS2.Info;

namespace Agent
{
	/// <summary>
	/// Cleanup of a sub-agent before its proxy is closed; a channel that already failed is only
	/// logged.
	/// </summary>
	internal static class SubAgent
	{
		internal static void Cleanup(Welvetro.MInfraIS2.IAgentBase agent, IAgentHost host)
		{
			try
			{
				if (agent != null)
					agent.Cleanup();
			}
			catch (CommunicationException e)
			{
				if (host != null)
					host.LogError("cleanup: " + e.Message);
			}
			catch (TimeoutException e)
			{
				if (host != null)
					host.LogError("cleanup: " + e.Message);
			}
		}
	}

	/// <summary>
	/// The adapter agent's client of its IP/MAC agent: the agent is opened (a failed open is tried
	/// again after each delay of m_RetryDelays), initialised and started on the adapter; its
	/// IPMacResult callbacks go to the host.
	/// </summary>
	internal sealed partial class IpMacAgentHandler
	{
		private int m_Interval;
		private string m_DataPath;

		internal void Start(AgentPrio prio, int interval, string dataPath)
		{
			m_Prio = prio;
			m_Interval = interval;
			m_DataPath = dataPath;
			((IAgentBase)this).OnInitialized();
			((IAgentBase)this).OnConnected();
		}

		void IAgentBase.OnInitialized()
		{
			for (m_RetryCount = 0; AgentIPMac == null && m_RetryCount < m_RetryDelays.Length && !m_bDisposed; m_RetryCount++)
			{
				Thread.Sleep(m_RetryDelays[m_RetryCount]);
				try
				{
					AgentIPMac = InProcFactory.GenerateHostWithProxy<AgentIPMacIF, IAgentIPMac>(this);
					AgentIPMac.Init();
				}
				catch (CommunicationException e)
				{
					Log("not opened: " + e.Message);
					AgentIPMac = null;
				}
			}
		}

		void IAgentBase.OnConnected()
		{
			if (AgentIPMac != null)
				m_ResultText = AgentIPMac.StartScan(m_AdapterID, m_Interval, m_DataPath).ToString();
		}

		void IAgentBase.OnDisconnected()
		{
			if (AgentIPMac != null)
				AgentIPMac.Abort();
		}

		void IAgentBase.SetPriority(AgentPrio priority)
		{
			m_Prio = priority;
			if (AgentIPMac != null)
				AgentIPMac.ChangePrio(priority);
		}

		void IAgentBase.ReleaseResources()
		{
			SubAgent.Cleanup(AgentIPMac, m_Host);
			AgentIPMac = null;
		}

		public void IPMacResult(IPMacResult IPMacResult)
		{
			if (m_bDisposed || IPMacResult == null || IPMacResult.IPMac == null)
				return;
			m_TargetAddress = IPMacResult.IPMac.Ip.ToString();
			m_Host.ReportIpMacResult(IPMacResult, m_TargetAddress + " " + IPMacResult.IPMac.Mac);
		}

		public void StateChanged(StateChange e)
		{
			m_ResultText = e.actState.ToString();
			WaitEvent.Set();
		}

		public void PrioChanged(PrioChange e)
		{
		}

		public void IsAlive()
		{
		}

		private void Log(string message)
		{
			if (m_Host != null)
				m_Host.Log("IPMac " + m_AdapterID + " " + message);
		}
	}

	/// <summary>
	/// The adapter agent's client of its router agent: detection of the router behind the
	/// adapter's gateway, then on request its extended data and device info.
	/// </summary>
	internal sealed partial class RouterAgentHandler
	{
		private Guid m_AdapterGuid;

		internal void Start(AgentPrio prio, Guid adapterGuid)
		{
			m_Prio = prio;
			m_AdapterGuid = adapterGuid;
			((IAgentBase)this).OnInitialized();
			((IAgentBase)this).OnConnected();
		}

		internal void AcquireExtData()
		{
			if (AgentRouter != null)
				m_ExtData = AgentRouter.GetExtData().ToString();
		}

		internal void AcquireDeviceInfoData()
		{
			if (AgentRouter != null)
				AgentRouter.GetDeviceInfoData();
		}

		void IAgentBase.OnInitialized()
		{
			try
			{
				AgentRouter = InProcFactory.GenerateHostWithProxy<AgentRouterIF, IAgentRouter>(this);
				AgentRouter.Init();
			}
			catch (CommunicationException e)
			{
				Log("not opened: " + e.Message);
				AgentRouter = null;
			}
		}

		void IAgentBase.OnConnected()
		{
			if (AgentRouter != null)
				AgentRouter.StartRouterScanning(m_Prio, string.Empty, string.Empty, m_AdapterGuid);
		}

		void IAgentBase.OnDisconnected()
		{
			if (AgentRouter != null)
				AgentRouter.Abort();
		}

		void IAgentBase.SetPriority(AgentPrio priority)
		{
			m_Prio = priority;
			if (AgentRouter != null)
				AgentRouter.ChangePrio(priority);
		}

		void IAgentBase.ReleaseResources()
		{
			SubAgent.Cleanup(AgentRouter, m_Host);
			AgentRouter = null;
		}

		public void StateChanged(StateChange e)
		{
		}

		public void PrioChanged(PrioChange e)
		{
		}

		public void IsAlive()
		{
		}

		private void Log(string message)
		{
			if (m_Host != null)
				m_Host.Log("Router " + m_DeviceID + " " + m_GatewayAddress + " " + message);
		}
	}

	/// <summary>
	/// The adapter agent's client of its HomePlug agent: the powerline devices behind the adapter.
	/// </summary>
	internal sealed partial class HomePlugAgentHandler
	{
		internal void Start(AgentPrio prio)
		{
			m_Prio = prio;
			((IAgentBase)this).OnInitialized();
			((IAgentBase)this).OnConnected();
		}

		void IAgentBase.OnInitialized()
		{
			try
			{
				hpAgent = InProcFactory.GenerateHostWithProxy<AgentHomePlugIF, IAgentHomePlug>(this);
				hpAgent.Init();
			}
			catch (CommunicationException e)
			{
				Log("not opened: " + e.Message);
				hpAgent = null;
			}
		}

		void IAgentBase.OnConnected()
		{
			if (hpAgent != null)
				hpAgent.StartHomePlugScan(m_Prio, m_DeviceID, m_DeviceID, false);
		}

		void IAgentBase.OnDisconnected()
		{
			if (hpAgent != null)
				hpAgent.Abort();
		}

		void IAgentBase.SetPriority(AgentPrio priority)
		{
			m_Prio = priority;
			if (hpAgent != null)
				hpAgent.ChangePrio(priority);
		}

		void IAgentBase.ReleaseResources()
		{
			SubAgent.Cleanup(hpAgent, m_Host);
			hpAgent = null;
		}

		public void HomePlugDeviceFound(HomePlugDevice device)
		{
			m_MacAddress = device.PlcMac;
			Log("powerline device " + device.PlcMac);
		}

		public void HomePlugResultReceived(HomePlugResult result)
		{
			m_HomePlugID = result.AdapterMac;
			Log((result.devices == null ? 0 : result.devices.Count) + " powerline device(s)");
		}

		public void StateChanged(StateChange e)
		{
		}

		public void PrioChanged(PrioChange e)
		{
		}

		public void IsAlive()
		{
		}

		private void Log(string message)
		{
			if (m_Host != null)
				m_Host.Log("HomePlug " + m_LogPrefix + " " + message);
		}
	}

	/// <summary>
	/// The adapter agent's client of its WLAN agent: access points and profiles of the wireless
	/// adapter, refreshed on request and when the adapter's state changes.
	/// </summary>
	internal sealed partial class WLanAgentHandler
	{
		private string m_DeviceName;

		internal void Start(AgentPrio prio, Guid adapterGuid, string deviceID, string deviceName)
		{
			m_Prio = prio;
			m_AdapterGuid = adapterGuid;
			m_DeviceID = deviceID;
			m_DeviceName = deviceName;
			((IAgentBase)this).OnInitialized();
			((IAgentBase)this).OnConnected();
		}

		internal void ForceRefresh(string profileName)
		{
			m_ProfileName = profileName;
			if (AgentWLan != null)
				AgentWLan.ForceProfileRefresh(m_AdapterGuid, profileName);
		}

		internal void SignalAdapterState(AdapterStateValues state)
		{
			if (AgentWLan != null)
				AgentWLan.SignalAdapterState(state);
		}

		void IAgentBase.OnInitialized()
		{
			try
			{
				AgentWLan = InProcFactory.GenerateHostWithProxy<AgentWLanIF, IAgentWLan>(this);
				AgentWLan.Init();
			}
			catch (CommunicationException e)
			{
				if (m_Host != null)
					m_Host.LogError("WLan agent not opened: " + e.Message);
				AgentWLan = null;
			}
		}

		void IAgentBase.OnConnected()
		{
			if (AgentWLan != null)
				AgentWLan.StartWLanScan(m_Prio, m_AdapterGuid, Environment.OSVersion.Version.Major >= 6, m_DeviceID, m_DeviceName);
		}

		void IAgentBase.OnDisconnected()
		{
			if (AgentWLan != null)
				AgentWLan.Abort();
		}

		void IAgentBase.SetPriority(AgentPrio priority)
		{
			m_Prio = priority;
			if (AgentWLan != null)
				AgentWLan.ChangePrio(priority);
		}

		void IAgentBase.ReleaseResources()
		{
			SubAgent.Cleanup(AgentWLan, m_Host);
			AgentWLan = null;
		}

		public void StateChanged(StateChange e)
		{
		}

		public void PrioChanged(PrioChange e)
		{
		}

		public void IsAlive()
		{
		}
	}

	/// <summary>
	/// The adapter agent's client of its I2 router agent: the search for TR-064 I2 routers behind
	/// the gateway (agentName) of the adapter (agentKey).
	/// </summary>
	internal sealed partial class AgentRouterClient
	{
		internal void Start(AgentPrio prio)
		{
			priority = prio;
			((IAgentBase)this).OnInitialized();
			((IAgentBase)this).OnConnected();
		}

		void IAgentBase.OnInitialized()
		{
			try
			{
				RouterProxy = InProcFactory.GenerateHostWithProxy<AgentRouterI2IF, IAgentRouterI2>(this);
				RouterProxy.Init();
			}
			catch (CommunicationException e)
			{
				StatusTrace(StringTable.bx(6619) + e.Message);
				RouterProxy = null;
			}
		}

		void IAgentBase.OnConnected()
		{
			if (RouterProxy != null)
				RouterProxy.StartScan(priority, agentName, agentKey);
		}

		void IAgentBase.OnDisconnected()
		{
			if (RouterProxy != null)
				RouterProxy.Abort();
		}

		void IAgentBase.SetPriority(AgentPrio newPriority)
		{
			priority = newPriority;
			if (RouterProxy != null)
				RouterProxy.ChangePrio(newPriority);
		}

		void IAgentBase.ReleaseResources()
		{
			SubAgent.Cleanup(RouterProxy, host);
			RouterProxy = null;
		}

		public void StateChanged(StateChange e)
		{
		}

		public void PrioChanged(PrioChange e)
		{
		}

		public void IsAlive()
		{
		}

		private void StatusTrace(string message)
		{
			if (host != null)
				host.Log("RouterI2 " + agentName + " " + message);
		}
	}

	/// <summary>
	/// Stand-in for the adapter agent's hidden string table (the maker's obfuscated strings): it
	/// does not decode them and answers each id with the placeholder "#" + id.
	/// </summary>
	internal static class StringTable
	{
		internal static string bx(int id)
		{
			return "#" + id.ToString();
		}
	}
}
