/*
 * Exposes the UPnP scanner agent as a per-session WCF service and relays its callbacks to clients.
 * AgentUPnPIF lets the AgentBase guards (CheckInit, CheckPause and the others) decide whether a
 * lifecycle call is allowed. When a guard returns OK, the call is forwarded to the UpnpScanContext
 * held in ctrl, which owns the scan and its database worker. Any exception is traced with a
 * location tag and rethrown unchanged. AgentUPnPCallbackHandler is the callback object returned by
 * CreateCallbackInstance; it forwards each device list to every registered client callback and
 * routes the base callback events to AgentBaseCallbackHandler.
 */
#define DEBUGOUT

using System;

namespace MInfraIS2Agents
{
	/// <summary>
	/// PerSession gives each client session its own AgentUPnPIF and therefore its own
	/// UpnpScanContext, so the state in ctrl is not shared between sessions.
	/// </summary>
	[System.ServiceModel.ServiceBehavior
	(
		Namespace = "MInfraIS2AgentsBH",
		InstanceContextMode =
			System.ServiceModel.InstanceContextMode.PerSession
	)]
	public sealed class AgentUPnPIF : AgentBase<Welvetro.MInfraIS2.IAgentUPnP, Welvetro.MInfraIS2.IAgentUPnPCallback>,
		Welvetro.MInfraIS2.IAgentUPnP
	{
		// /////////////////////////////////////////////////////////////////////
		// Class local member
		// /////////////////////////////////////////////////////////////////////
		UPnPAgent.Internal.UpnpScanContext ctrl;

		// /////////////////////////////////////////////////////////////////////
		// Constructors
		// /////////////////////////////////////////////////////////////////////
		public AgentUPnPIF()
			: base(Welvetro.MInfraIS2.AgentType.UPnPScanner, false)
		{
			// The context receives this agent so that its own constructor can read the callback
			// instance and set the capabilities and abort timeout on it; base construction has
			// already finished at this point.
			ctrl = new UPnPAgent.Internal.UpnpScanContext(this);
		}

		protected override ICallbackHandler<Welvetro.MInfraIS2.IAgentUPnPCallback> CreateCallbackInstance()
		{
			return new AgentUPnPCallbackHandler(this);
		}

		protected override void OnDispose()
		{
			// After disposal ctrl is null, and GetAlive checks for that so it can still report the
			// base state.
			ctrl?.Dispose();
			ctrl = null;
		}

		public override Welvetro.MInfraIS2.StateChange GetAlive(bool WithCallback)
		{
			Welvetro.MInfraIS2.StateChange sc = base.GetAlive(WithCallback);
			// The base state is passed through the context, which returns the value that is
			// finally reported and so can replace or extend it.
			if (ctrl != null)
				sc = ctrl.GetAlive(sc);
			return sc;
		}

		public void ChangePrio(Welvetro.MInfraIS2.AgentPrio prio)
		{
			// The caller's callback is registered before forwarding, as in GetFootprintTable, Init
			// and StartUPnPScan; Cleanup, Pause, Resume, Abort and ForceRefresh forward without
			// it.
			AddCallback();
			try
			{
				ctrl.ChangePrio(prio);
			}
			catch (Exception ex)
			{
				SignalDebugOut(ex, "ChangePrio");
				// A bare throw keeps the original stack trace, so the caller sees the context's
				// exception unchanged.
				throw;
			}
		}

		/// <summary>
		/// Simply returns the current footprint table
		/// </summary>
		public Welvetro.MInfraIS2.Footprint GetFootprintTable(int label)
		{
			AddCallback();
			try
			{
				return ctrl.GetFootprintTable(label);
			}
			catch (Exception ex)
			{
				// The trace tag here is GetFootprint, not the method name.
				SignalDebugOut(ex, "GetFootprint");
				throw;
			}
		}

		public Welvetro.MInfraIS2.AgentReturn Init()
		{	//- Thought twice:
			// create callback in member Init not in state INITED because some external
			// agent can assume a callback when the result of member Init is waited for.

			Welvetro.MInfraIS2.AgentReturn err = CheckInit();
			// Any result other than OK from the base guard is returned as it is, without touching
			// ctrl.
			if (err == Welvetro.MInfraIS2.AgentReturn.OK)
			{
				AddCallback();    // add a temporary callback for init
				try
				{
					return ctrl.Init();
				}
				catch (Exception ex)
				{
					SignalDebugOut(ex, "Init");
					throw;
				}
			}
			else
			{ return err; }
		}

		public Welvetro.MInfraIS2.AgentReturn Cleanup()
		{
			Welvetro.MInfraIS2.AgentReturn err = CheckCleanup();
			if (err == Welvetro.MInfraIS2.AgentReturn.OK)
			{
				try
				{
					return ctrl.Cleanup();
				}
				catch (Exception ex)
				{
					SignalDebugOut(ex, "Cleanup");
					throw;
				}
			}
			return err;
		}

		public Welvetro.MInfraIS2.AgentReturn Pause()
		{
			Welvetro.MInfraIS2.AgentReturn err = CheckPause();
			if (err == Welvetro.MInfraIS2.AgentReturn.OK)
			{
				try
				{
					return ctrl.Pause();
				}
				catch (Exception ex)
				{
					SignalDebugOut(ex, "Pause");
					throw;
				}
			}
			return err;
		}

		public Welvetro.MInfraIS2.AgentReturn Resume()
		{
			Welvetro.MInfraIS2.AgentReturn err = CheckResume();
			if (err == Welvetro.MInfraIS2.AgentReturn.OK)
			{
				try
				{
					return ctrl.Resume();
				}
				catch (Exception ex)
				{
					SignalDebugOut(ex, "Resume");
					throw;
				}
			}
			return err;
		}

		public Welvetro.MInfraIS2.AgentReturn Abort()
		{
			Welvetro.MInfraIS2.AgentReturn err = CheckAbort();
			if (err == Welvetro.MInfraIS2.AgentReturn.OK)
			{
				try
				{
					return ctrl.Abort();
				}
				catch (Exception ex)
				{
					SignalDebugOut(ex, "Abort");
					throw;
				}
			}
			return err;
		}

		public Welvetro.MInfraIS2.AgentReturn StartUPnPScan(Welvetro.MInfraIS2.AgentPrio prio)
		{
			Welvetro.MInfraIS2.AgentReturn err = CheckStartXXX();
			if (err == Welvetro.MInfraIS2.AgentReturn.OK)
			{
				AddCallback();
				try
				{
					return ctrl.StartUPnPScan(prio);
				}
				catch (Exception ex)
				{
					// This call is logged under the tag StartULP.
					SignalDebugOut(ex, "StartULP");
					throw;
				}
			}
			return err;
		}

		public void ForceRefresh()
		{
			try
			{
				// There is no state guard and no AddCallback here. The wait limit is the agent's
				// abort timeout, which UpnpScanContext sets with SetAbortTimeout(500).
				ctrl.ForceRefresh(GetAbortTimeout());
			}
			catch (Exception ex)
			{
				SignalDebugOut(ex, "ForceRefresh");
				throw;
			}
		}

		// /////////////////////////////////////////////////////////////////////
		// Exportable internal members of Welvetro.MInfraIS2.IAgentBase
		// /////////////////////////////////////////////////////////////////////

		void Welvetro.MInfraIS2.IAgentBase.EnableTracing()
		{
			base.EnableTracing();
		}

		Welvetro.MInfraIS2.CapabilitiesFlags Welvetro.MInfraIS2.IAgentBase.GetCapabilities()
		{
			return base.GetCapabilities();
		}

		// /////////////////////////////////////////////////////////////////////
		// Local helper
		// /////////////////////////////////////////////////////////////////////

		void SignalDebugOut(Exception ex, string loc)
		{
			// For Init this builds "[Init] THROW EXCEPTION:", a newline and then the full
			// exception text including its stack trace.
			string errmsg = "["
				+ loc.ToString()
				+ "] THROW EXCEPTION:"
				+ System.Environment.NewLine + ex.ToString();
			SignalDebugOut(errmsg);
		}

		/// <summary>
		/// Calls to this method are compiled only where DEBUGOUT is defined, which the #define at
		/// the top does for this file. The exception overload above is not conditional, so it still
		/// builds its text.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUGOUT")]
		void SignalDebugOut(string str)
		{
			MTraceBase.Trace("[Agent=" + GetShortSessionID() + "] " + str);
		}
	}

	/// <summary>
	/// This anyhow implementing type is a stand-in for the WCF generated namepace specific interface
	/// declaration which is needed for the handler of the callback.
	/// </summary>
	public sealed class AgentUPnPCallbackHandler : AgentBaseCallbackHandler<Welvetro.MInfraIS2.IAgentUPnPCallback>,
		Welvetro.MInfraIS2.IAgentUPnPCallback
	{
		// /////////////////////////////////////////////////////////////////////
		// Constructors
		// /////////////////////////////////////////////////////////////////////
		public AgentUPnPCallbackHandler(IAgentBaseMainProtected<Welvetro.MInfraIS2.IAgentUPnPCallback> callingAgent)
			: base(callingAgent)
		{
		}

		// /////////////////////////////////////////////////////////////////////
		// Exportable members of Welvetro.MInfraIS2.IAgentUPnPCallback
		// /////////////////////////////////////////////////////////////////////

		public override void SignalDebugOut(string str)
		{
			// The Conditional attribute is not allowed on an override, so this override forwards
			// to the conditional SignalDebugOut2.
			SignalDebugOut2(str);
		}

		public void DeviceListReceived(Welvetro.MInfraIS2.Info.CMIOB_UPnPDevice[] deviceList)
		{
			// The same deviceList array is passed to each registered callback in turn.
			base.MyCallbacks.ForEach(delegate (Welvetro.MInfraIS2.IAgentUPnPCallback cb)
			{
				cb.DeviceListReceived(deviceList);
			}
			);
		}

		// /////////////////////////////////////////////////////////////////////
		// Local helper
		// /////////////////////////////////////////////////////////////////////

		[System.Diagnostics.Conditional("DEBUGOUT")]
		void SignalDebugOut2(string str)
		{
			MTraceBase.Trace("[CallbackHandler] " + str);
		}

		// /////////////////////////////////////////////////////////////////////
		// Exportable members of Welvetro.MInfraIS2.IAgentBaseCallback
		// /////////////////////////////////////////////////////////////////////

		void Welvetro.MInfraIS2.IAgentBaseCallback.StateChanged(Welvetro.MInfraIS2.StateChange stateChange)
		{
			// The IAgentBaseCallback members are implemented explicitly, and each one hands its
			// event to AgentBaseCallbackHandler.
			base.StateChanged(stateChange);
		}

		void Welvetro.MInfraIS2.IAgentBaseCallback.PrioChanged(Welvetro.MInfraIS2.PrioChange prioChange)
		{
			base.PrioChanged(prioChange);
		}

		void Welvetro.MInfraIS2.IAgentBaseCallback.IsAlive()
		{
			base.IsAlive();
		}
	}
}
