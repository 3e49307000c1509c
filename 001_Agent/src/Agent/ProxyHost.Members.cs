using System;
using System.Collections.Generic;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using MInfraIS2Agents;
using Info = Welvetro.MInfraIS2.Info;
using SystemNetwork = Welvetro.MSystemHlp.SystemNetwork;

namespace Agent
{
	/// <summary>
	/// The adapter agent's work for one adapter. StartScan and ChangeEvent queue the adapter's
	/// state; the action thread takes the queue in order: a connected adapter gets its sub-agents
	/// (IP/MAC scan while the action mode says ScanAll, router and I2 router behind the gateway,
	/// WLAN for a wireless adapter, HomePlug for a wired one), a disconnected or removed one loses
	/// them, a changed address restarts the IP/MAC and router agents. Their results reach the
	/// clients through IAgentHost.
	/// </summary>
	sealed partial class ProxyHost
	{
		private const int OpStart = 0;
		private const int OpChange = 1;
		private const int ThreadJoinTimeout = 10000;
		private readonly FootprintMethodes m_Footprints = new FootprintMethodes();
		private AgentPrio m_Prio = new AgentPrio(1);
		private volatile bool m_bPaused;
		private int m_AdapterCount;

		#region commands of AgentAdapterIF

		internal AgentReturn Init()
		{
			m_BgWorkerDB.StartManagMIOBs(string.Format("Adapter-WrkDbs[{0}]", m_sSessionID));
			m_evtScanSuccessful = new ManualResetEvent(false);
			m_evtScanBusy = new ManualResetEvent(false);
			m_iActionState = (int)ActionMode.ScanAll;
			m_caller.SetState(AgentState.Init);
			return AgentReturn.OK;
		}

		internal AgentReturn StartScan(Info.CMIOB_Adapter adapter, Info.CMIOB_Adapter lastAdapter, SystemNetwork.AdapterInfoChanges changes, int timeoutMax, string clientDataRootPath)
		{
			m_TimeoutMax = timeoutMax;
			m_ClientDataRootPath = clientDataRootPath;
			m_Ownername = adapter.DeviceID;
			m_LogPrefix = adapter.DeviceID.Substring(0, Math.Min(adapter.DeviceID.Length, 5));
			Enqueue(false, adapter, lastAdapter, changes, IPAddressesChange.None, OpStart);
			m_caller.SetState(AgentState.Running);
			return AgentReturn.OK;
		}

		internal void ChangeEvent(Info.CMIOB_Adapter adapter, Info.CMIOB_Adapter lastAdapter, SystemNetwork.AdapterInfoChanges changes, IPAddressesChange ipChange)
		{
			Enqueue(adapter == null, adapter ?? lastAdapter, lastAdapter, changes, ipChange, OpChange);
		}

		internal AgentReturn Pause()
		{
			m_bPaused = true;
			ForEachHandler(delegate(IAgentBase h) { h.OnDisconnected(); });
			m_caller.SetState(AgentState.Paused);
			return AgentReturn.OK;
		}

		internal AgentReturn Resume()
		{
			m_bPaused = false;
			ForEachHandler(delegate(IAgentBase h) { h.OnConnected(); });
			m_caller.SetState(AgentState.Running);
			return AgentReturn.OK;
		}

		internal AgentReturn Abort()
		{
			StopActions();
			Reset();
			m_caller.SetState(AgentState.Init);
			return AgentReturn.OK;
		}

		internal AgentReturn CleanUp()
		{
			if (m_caller == null)
				return AgentReturn.OK;
			StopActions();
			Reset();
			if (m_BgWorkerDB != null)
				m_BgWorkerDB.StopManagMIOBs();
			m_caller.SetState(AgentState.Stopped);
			return AgentReturn.OK;
		}

		internal void ChangePrio(AgentPrio prio)
		{
			ApplyPriority(prio);
			m_caller.SetPrioSuccess(prio);
		}

		internal Footprint GetFootprintTable(int label)
		{
			return m_Footprints.GetCompleteFootprint(label);
		}

		internal void ForceWLanRefresh(string profileName)
		{
			WLanAgentHandler wlan = m_AgentAdapterWLan;
			if (wlan != null)
				wlan.ForceRefresh(profileName);
		}

		internal void ForceAdapterActionMode(AdapterActionModeParamsEx paramsEx)
		{
			if (paramsEx == null || paramsEx.pars == null)
				return;
			m_iActionState = (int)paramsEx.pars.Action;
			if (paramsEx.ForceScanStart)
				Requeue();
		}

		internal void ForceRouterAcquireExtData()
		{
			RouterAgentHandler router = m_AgentAdapterRouter;
			if (router != null)
				router.AcquireExtData();
		}

		internal void ForceRouterAcquireDeviceInfoData()
		{
			RouterAgentHandler router = m_AgentAdapterRouter;
			if (router != null)
				router.AcquireDeviceInfoData();
		}

		internal void SetClientDataRootPath(string clientDataRootPath)
		{
			m_ClientDataRootPath = clientDataRootPath;
		}

		internal void VolatileOverrideActionMode(ActionMode add, ActionMode remove)
		{
			m_iActionState = (m_iActionState | (int)add) & ~(int)remove;
			Requeue();
		}

		#endregion

		#region IAgentHost

		public void ReportIpMacResult(IPMacResult result, string strIPMac)
		{
			if (!ShouldProcess(result.AdapterDeviceID))
				return;
			Log("IPMac " + strIPMac);
			m_caller.GetCallbackInstance().IPMacResult(result);
		}

		/// <summary>
		/// Results are passed on while the host lives, for an adapter that is not a test adapter.
		/// </summary>
		public bool ShouldProcess(string value)
		{
			return !bIsDisposed && m_caller != null && !ma_DB_Testenv_AdapterList.Contains(value);
		}

		public void Log(string message)
		{
			OutputHelper.WriteLine("Adapter " + m_sSessionID + ":" + m_LogPrefix + ": " + message);
		}

		/// <summary>
		/// A failing sub-agent counts as a scan error for the clients.
		/// </summary>
		public void LogError(string message)
		{
			Log("error: " + message);
			int errors = Interlocked.Increment(ref m_ScanCollisions);
			IAgentBaseMainProtected<IAgentAdapterCallback> caller = m_caller;
			if (caller == null)
				return;
			try
			{
				caller.GetCallbackInstance().ScanErrors(errors);
			}
			catch (Exception e)
			{
				// Reached from the action thread's catch: a callback that is going away must not end the service.
				Log("error count not passed on: " + e.Message);
			}
		}

		public void ApplyPriority(AgentPrio priority)
		{
			m_Prio = priority;
			ForEachHandler(delegate(IAgentBase h) { h.SetPriority(priority); });
		}

		/// <summary>
		/// Closes every sub-agent.
		/// </summary>
		public void Reset()
		{
			lock (m_cScanExecLock)
			{
				if (m_AgentAdapterIPMac != null)
					m_AgentAdapterIPMac.Dispose();
				m_AgentAdapterIPMac = null;
				if (m_AgentAdapterRouter != null)
					m_AgentAdapterRouter.Dispose();
				m_AgentAdapterRouter = null;
				if (m_AgentAdapterRouterI2 != null)
					m_AgentAdapterRouterI2.Dispose();
				m_AgentAdapterRouterI2 = null;
				if (m_AgentAdapterWLan != null)
					m_AgentAdapterWLan.Dispose();
				m_AgentAdapterWLan = null;
				if (m_AgentAdapterHomePlug != null)
					m_AgentAdapterHomePlug.Dispose();
				m_AgentAdapterHomePlug = null;
			}
		}

		public PrioChange GetPrioChange()
		{
			return m_caller.GetPrio();
		}

		#endregion

		#region action thread

		private void Enqueue(bool isRemoval, Info.CMIOB_Adapter adapter, Info.CMIOB_Adapter lastAdapter, SystemNetwork.AdapterInfoChanges changes, IPAddressesChange ipChange, int actionCode)
		{
			PendingOperation op = new PendingOperation();
			op.isRemoval = isRemoval;
			op.adapter = adapter;
			op.lastAdapter = lastAdapter;
			op.adapterInfoChanges = changes;
			op.ipAddressesChange = ipChange;
			op.actionCode = actionCode;
			lock (m_cWorkItemsLock)
			{
				m_WorkItems.Enqueue(op);
				Monitor.Pulse(m_cWorkItemsLock);
			}
			lock (m_cActionLock)
			{
				if (m_tAction == null || !m_tAction.IsAlive)
				{
					m_tAction = new Thread(ActionLoop);
					m_tAction.Name = "ProxyHost " + m_sSessionID;
					m_tAction.IsBackground = true;
					m_tAction.Start();
				}
			}
		}

		/// <summary>
		/// Applies the adapter's last state again, for a changed action mode.
		/// </summary>
		private void Requeue()
		{
			Info.CMIOB_Adapter adapter = m_DbCMIOB == null || m_Ownername == null ? null : m_DbCMIOB.FindCMIOB_Adapter(m_Ownername);
			if (adapter != null)
				Enqueue(false, adapter, adapter, SystemNetwork.AdapterInfoChanges.None, IPAddressesChange.None, OpChange);
		}

		private void StopActions()
		{
			Thread action;
			lock (m_cActionLock)
			{
				action = m_tAction;
				m_tAction = null;
			}
			lock (m_cWorkItemsLock)
			{
				m_WorkItems.Clear();
				Monitor.PulseAll(m_cWorkItemsLock);
			}
			if (action != null && action != Thread.CurrentThread)
				action.Join(ThreadJoinTimeout);
		}

		private void ActionLoop()
		{
			while (!bIsDisposed)
			{
				PendingOperation op;
				lock (m_cWorkItemsLock)
				{
					if (m_WorkItems.Count == 0)
						return;
					op = m_WorkItems.Dequeue();
				}
				m_evtScanBusy.Set();
				try
				{
					lock (m_cScanExecLock)
						Apply(op);
					m_evtScanSuccessful.Set();
				}
				catch (Exception e)
				{
					LogError(e.Message);
				}
				finally
				{
					m_evtScanBusy.Reset();
				}
			}
		}

		private void Apply(PendingOperation op)
		{
			Info.CMIOB_Adapter adapter = op.adapter;
			if (adapter == null)
				return;
			if (op.actionCode == OpStart && Interlocked.Increment(ref m_AdapterCount) == 1)
				m_caller.GetCallbackInstance().AdapterCountChange(adapter.DeviceID, true);
			if (op.isRemoval)
			{
				Reset();
				m_caller.GetCallbackInstance().AdapterCountChange(adapter.DeviceID, false);
				return;
			}
			if (m_AgentAdapterWLan != null)
				m_AgentAdapterWLan.SignalAdapterState(adapter.AdapterState);
			if (AdapterStateValues.Connected != adapter.AdapterState && AdapterStateValues.Up != adapter.AdapterState)
			{
				Reset();
				return;
			}
			if (op.ipAddressesChange != IPAddressesChange.None || AddressChanged(op))
			{
				if (m_AgentAdapterIPMac != null)
					m_AgentAdapterIPMac.Dispose();
				m_AgentAdapterIPMac = null;
				if (m_AgentAdapterRouter != null)
					m_AgentAdapterRouter.Dispose();
				m_AgentAdapterRouter = null;
			}
			if (m_bPaused)
				return;
			string gateway = FirstOf(adapter.DefaultIPGatewayIPv4);
			bool scanAll = (m_iActionState & (int)ActionMode.ScanAll) != 0;
			if (m_AgentAdapterIPMac == null && scanAll && FirstOf(adapter.IPAddressv4) != null)
			{
				m_AgentAdapterIPMac = new IpMacAgentHandler(this, adapter.DeviceID);
				m_AgentAdapterIPMac.Start(m_Prio, m_TimeoutMax * 1000, m_ClientDataRootPath);
			}
			if (m_AgentAdapterRouter == null && gateway != null)
			{
				m_AgentAdapterRouter = new RouterAgentHandler(this, adapter.DeviceID, gateway);
				m_AgentAdapterRouter.Start(m_Prio, adapter.ID);
			}
			if (m_AgentAdapterRouterI2 == null && gateway != null)
			{
				m_AgentAdapterRouterI2 = new AgentRouterClient(this, gateway, adapter.DeviceID);
				m_AgentAdapterRouterI2.Start(m_Prio);
			}
			if (adapter.IsWlan())
			{
				if (m_AgentAdapterWLan == null)
				{
					m_AgentAdapterWLan = new WLanAgentHandler(this);
					m_AgentAdapterWLan.Start(m_Prio, adapter.wmiGUID, adapter.DeviceID, adapter.Name);
				}
			}
			else if (m_AgentAdapterHomePlug == null)
			{
				m_AgentAdapterHomePlug = new HomePlugAgentHandler(this, adapter.Name ?? adapter.DeviceID, adapter.DeviceID, m_ClientDataRootPath);
				m_AgentAdapterHomePlug.Start(m_Prio);
			}
		}

		private static bool AddressChanged(PendingOperation op)
		{
			return op.lastAdapter != null && op.lastAdapter != op.adapter
				&& (FirstOf(op.lastAdapter.IPAddressv4) != FirstOf(op.adapter.IPAddressv4)
					|| FirstOf(op.lastAdapter.DefaultIPGatewayIPv4) != FirstOf(op.adapter.DefaultIPGatewayIPv4));
		}

		private static string FirstOf(string[] values)
		{
			return values != null && values.Length > 0 && !string.IsNullOrEmpty(values[0]) ? values[0] : null;
		}

		private void ForEachHandler(Action<IAgentBase> action)
		{
			List<IAgentBase> handlers = new List<IAgentBase>();
			lock (m_cScanExecLock)
			{
				if (m_AgentAdapterIPMac != null) handlers.Add(m_AgentAdapterIPMac);
				if (m_AgentAdapterRouter != null) handlers.Add(m_AgentAdapterRouter);
				if (m_AgentAdapterRouterI2 != null) handlers.Add(m_AgentAdapterRouterI2);
				if (m_AgentAdapterWLan != null) handlers.Add(m_AgentAdapterWLan);
				if (m_AgentAdapterHomePlug != null) handlers.Add(m_AgentAdapterHomePlug);
			}
			foreach (IAgentBase handler in handlers)
			{
				try
				{
					action(handler);
				}
				catch (System.ServiceModel.CommunicationException e)
				{
					LogError(e.Message);
				}
			}
		}

		#endregion
	}
}
