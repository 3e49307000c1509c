/*
 * Wraps an ARP scanning worker behind the agent interfaces, adding a chained mode that runs
 * further worker passes and merges their results. Each scan entry point validates its input while
 * holding a lock on the worker, then returns at once and runs the scan on a named background
 * thread through a per-call state object. The worker is built with this agent as its owner, so
 * SetState can intercept its state reports while a chain is active. Those reports start the next
 * pass from pendingOptions and store earlier results in firstResult and secondResult, which
 * GetResult merges with the worker's current result. Also declares IP Helper imports for reading
 * and deleting ARP table entries.
 */
#define DEBUGOUT

using System;
using System.Collections.Generic;
using System.Text;
using Welvetro.MInfraIS2;
using System.Threading;
using System.Net;
using MInfraIS2Agents;
using MInfraIS2Agents.ARPLib;
using Welvetro.MInfraIS2.Arp;
using System.Runtime.InteropServices;

namespace ArpAgent
{
	internal static partial class IpHelperNative
	{
		/// <summary>
		/// Win32 code for a buffer that is too small; the API writes the required byte count back
		/// through the size argument.
		/// </summary>
		private const int ErrorInsufficientBuffer = 122;

		private const int ErrorMoreData = 234;

		/// <summary>
		/// Matches the SizeConst of IpNetRow.PhysAddr, the fixed hardware-address capacity of one
		/// native row.
		/// </summary>
		private const int MaxPhysAddrLength = 8;

		[return: MarshalAs(UnmanagedType.U4)]
		[DllImport("IpHlpApi.dll", EntryPoint="GetIpNetTable")]
		private static extern int GetIpNetTable(IntPtr pTcpTable, [MarshalAs(UnmanagedType.U4)] ref int pdwSize, bool bOrder);

		[return: MarshalAs(UnmanagedType.U4)]
		[DllImport("IpHlpApi.dll", EntryPoint="DeleteIpNetEntry")]
		private static extern int DeleteIpNetEntry([In] ref IpNetRow pArpEntry);

		/// <summary>
		/// Mirrors the native IP Helper ARP row field by field; a struct lays out sequentially by
		/// default, so field order must not change.
		/// </summary>
		private struct IpNetRow
		{
			[MarshalAs(UnmanagedType.U4)]
			internal int Index;

			[MarshalAs(UnmanagedType.U4)]
			internal int PhysAddrLen;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			internal byte[] PhysAddr;

			[MarshalAs(UnmanagedType.U4)]
			internal int Addr;

			[MarshalAs(UnmanagedType.U4)]
			internal int Type;
		}
	}

	internal interface IArpEvents
	{
		bool HasPendingScan();

		void OnScanStarted();

		void OnScanStopped();

		bool CanRetry();

		void OnResultReceived(ScanSettings settings);

		void OnError();

		void OnCompleted();
	}

	internal enum ArpTableMode
	{
		Default,
		Refresh,
		Flush
	}

	internal enum ArpToggle
	{
		Off,
		On
	}

	/// <summary>
	/// Agent callback handler whose only override routes SignalDebugOut text to the inherited
	/// DebugOut.
	/// </summary>
	internal sealed class ArpCallbackHandler : MInfraIS2Agents.AgentBaseCallbackHandler<Welvetro.MInfraIS2.IAgentArpCallback>, MInfraIS2Agents.ICallbackHandler<Welvetro.MInfraIS2.IAgentArpCallback>, MInfraIS2Agents.ICallbackMgmt<Welvetro.MInfraIS2.IAgentArpCallback>, Welvetro.MInfraIS2.IAgentArpCallback, Welvetro.MInfraIS2.IAgentBaseCallback
	{
		public override void SignalDebugOut(string str)
		{
			DebugOut(str);
		}
	}

	internal sealed partial class ArpAgent2 : IAgentBaseMainProtected<IAgentArpCallback>, IAgentArp, IAgentBase, MInfraIS2Agents.IAgentBaseMainProtected
	{
		/// <summary>
		/// Also serves as the lock object while the scan methods validate their input.
		/// </summary>
		private ArpWorker worker;

		/// <summary>
		/// Options for the next chained pass; SetState copies blockedIPs into them just before the
		/// worker starts it.
		/// </summary>
		private SingleAdapterIPOptionsRange pendingOptions;

		private AgentPrio pendingPrio;

		private IPAddress[] blockedIPs;

		/// <summary>
		/// When set, the next Starting report during a chain launches the follow-up pass and ends
		/// the chain instead of launching the first extra pass.
		/// </summary>
		private bool followUpPending;

		private bool chainActive;

		private bool abortRequested;

		private bool chainStarted;

		private bool pausedInChain;

		/// <summary>
		/// Worker result captured when the first chained pass starts; secondResult is captured when
		/// the follow-up pass starts.
		/// </summary>
		private ArpScanResult firstResult;

		private ArpScanResult secondResult;

		private readonly IAgentBaseMainProtected<IAgentArpCallback> baseAgent;

		internal ArpAgent2(IAgentBaseMainProtected<IAgentArpCallback> agent)
		{
			baseAgent = agent;
			// Passing this agent rather than baseAgent sends the worker's state and priority
			// reports through the overrides below.
			worker = new ArpWorker(this, StringLookup.GetString(2349));
		}

		public AgentReturn ScanIPList(AgentPrio prio, SingleAdapterIPOptionsIPList options)
		{
			ScanIPListState state = new ScanIPListState();
			state.prio = prio;
			state.options = options;
			state.owner = this;
			// Overwritten by the first check, so this value never reaches the caller.
			AgentReturn returnCode = AgentReturn.ErrorBadSession;
			Monitor.Enter(worker);
			try
			{
				if ((returnCode = baseAgent.CheckStartXXX()) != AgentReturn.Ok)
				{
					return returnCode;
				}
				// Runs before any input check, so even a call rejected as wrong input clears
				// stored results and chain state; the range scans do not do this.
				ResetResults();
				StopChain();
				if (state.options == null)
				{
					return AgentReturn.ErrorWrongInput;
				}
				if ((state.options.AlgoInfoListIps == null) || (state.options.AlgoInfoListIps.Count == 0))
				{
					return AgentReturn.ErrorWrongInput;
				}
				if ((state.options.AdapterIp == null) || (state.options.Subnetmask == null))
				{
					return AgentReturn.ErrorWrongInput;
				}
				// CheckPrio receives the priority by reference and may adjust it before the thread
				// sees it.
				if ((returnCode = CheckPrio(ref state.prio)) != AgentReturn.Ok)
				{
					return returnCode;
				}
			}
			finally
			{
				Monitor.Exit(worker);
			}
			if (returnCode != AgentReturn.Ok)
			{
				return returnCode;
			}
			// A background thread does not keep the process alive; Ok here means only that the
			// scan was accepted, not that it finished.
			Thread thread = new Thread(state.Run);
			thread.Name = StringLookup.GetString(640);
			thread.IsBackground = true;
			thread.Start();
			returnCode = AgentReturn.Ok;
			return returnCode;
		}

		public AgentReturn ScanIPRange4List(AgentPrio prio, SingleAdapterIPOptionsRange options, List<IPAddress> preferredAddresses, bool PreferArpTableEntries)
		{
			ScanIPRange4ListState state = new ScanIPRange4ListState();
			state.prio = prio;
			state.options = options;
			state.preferredAddresses = preferredAddresses;
			state.preferArpTableEntries = PreferArpTableEntries;
			state.owner = this;
			AgentReturn returnCode = AgentReturn.ErrorBadSession;
			Monitor.Enter(worker);
			try
			{
				if ((returnCode = baseAgent.CheckStartXXX()) != AgentReturn.Ok)
				{
					return returnCode;
				}
				// By reference so CheckOptions can replace the options the thread will use.
				if ((returnCode = CheckOptions(ref state.options)) != AgentReturn.Ok)
				{
					return returnCode;
				}
				if ((returnCode = CheckPrio(ref state.prio)) != AgentReturn.Ok)
				{
					return returnCode;
				}
			}
			finally
			{
				Monitor.Exit(worker);
			}
			if (returnCode != AgentReturn.Ok)
			{
				return returnCode;
			}
			Thread thread = new Thread(state.Run);
			thread.Name = StringLookup.GetString(661);
			thread.IsBackground = true;
			thread.Start();
			returnCode = AgentReturn.Ok;
			return returnCode;
		}

		public AgentReturn ScanIPRange(AgentPrio prio, SingleAdapterIPOptionsRange options, bool prefereArpTableEntries)
		{
			ScanIPRangeState state = new ScanIPRangeState();
			state.prio = prio;
			state.options = options;
			state.preferArpTableEntries = prefereArpTableEntries;
			state.owner = this;
			AgentReturn returnCode = AgentReturn.ErrorBadSession;
			Monitor.Enter(worker);
			try
			{
				if ((returnCode = baseAgent.CheckStartXXX()) != AgentReturn.Ok)
				{
					return returnCode;
				}
				if ((returnCode = CheckOptions(ref state.options)) != AgentReturn.Ok)
				{
					return returnCode;
				}
				if ((returnCode = CheckPrio(ref state.prio)) != AgentReturn.Ok)
				{
					return returnCode;
				}
			}
			finally
			{
				Monitor.Exit(worker);
			}
			if (returnCode != AgentReturn.Ok)
			{
				return returnCode;
			}
			Thread thread = new Thread(state.Run);
			thread.Name = StringLookup.GetString(694);
			thread.IsBackground = true;
			thread.Start();
			returnCode = AgentReturn.Ok;
			return returnCode;
		}

		/// <summary>
		/// Merged results list secondResult entries first, then firstResult, then the current
		/// worker result; e.g. 2, 3 and 4 entries give one array of 9 in that order. Completeness
		/// combines only firstResult and the current result; secondResult's own flag is not
		/// consulted.
		/// </summary>
		public ArpScanResult GetResult()
		{
			if (secondResult != null)
			{
				ArpScanResult arpScanResult = worker.GetResult();
				if (arpScanResult != null)
				{
					List<IPMACEntry> list = new List<IPMACEntry>();
					if (secondResult.Result != null)
					{
						list.AddRange(secondResult.Result);
					}
					if ((firstResult != null) && (firstResult.Result != null))
					{
						list.AddRange(firstResult.Result);
					}
					if (arpScanResult.Result != null)
					{
						list.AddRange(arpScanResult.Result);
					}
					IPMACEntry[] result = list.ToArray();
					bool isResultComplete = firstResult.IsResultComplete && arpScanResult.IsResultComplete;
					return new ArpScanResult(result, isResultComplete);
				}
				// With no current worker result, the stored entries are returned and marked
				// incomplete.
				return new ArpScanResult(secondResult.Result, false);
			}
			if (firstResult != null)
			{
				ArpScanResult arpScanResult2 = worker.GetResult();
				if (arpScanResult2 != null)
				{
					List<IPMACEntry> list2 = new List<IPMACEntry>();
					if (firstResult.Result != null)
					{
						list2.AddRange(firstResult.Result);
					}
					if ((arpScanResult2 != null) && (arpScanResult2.Result != null))
					{
						list2.AddRange(arpScanResult2.Result);
					}
					ArpScanResult arpScanResult3 = new ArpScanResult(list2.ToArray(), firstResult.IsResultComplete && arpScanResult2.IsResultComplete);
					return arpScanResult3;
				}
				return new ArpScanResult(firstResult.Result, false);
			}
			// No chained pass has stored anything, so the worker's result is returned unchanged.
			return worker.GetResult();
		}

		public void SetEnableCallback(CallbackFlag flag)
		{
			worker.SetEnableCallback(flag);
		}

		public ArpTableRow[] GetArpTableList()
		{
			return IpHelperNative.GetArpTable();
		}

		public AgentReturn Init()
		{
			// Only chainActive is cleared; the other chain flags and stored results are left as
			// they are.
			chainActive = false;
			return worker.Init();
		}

		public AgentReturn Abort()
		{
			return worker.Abort();
		}

		public AgentReturn Pause()
		{
			return worker.Pause();
		}

		public AgentReturn Resume()
		{
			return worker.Resume();
		}

		public AgentReturn Cleanup()
		{
			return worker.Cleanup();
		}

		/// <summary>
		/// Priority is forwarded unless a chain is active whose second stage has not started; then
		/// the call does nothing.
		/// </summary>
		public void ChangePrio(AgentPrio prio)
		{
			if (!chainActive || chainStarted)
			{
				worker.ChangePrio(prio);
			}
		}

		public Footprint GetFootprintTable(int label)
		{
			return worker.GetFootprintTable(label);
		}

		public StateChange GetState()
		{
			return baseAgent.GetState();
		}

		public PrioChange GetPrio()
		{
			return baseAgent.GetPrio();
		}

		public void EnableTracing()
		{
		}

		public int GetAbortTimeout()
		{
			return baseAgent.GetAbortTimeout();
		}

		public string GetSessionID()
		{
			return baseAgent.GetSessionID();
		}

		public string GetShortSessionID()
		{
			return baseAgent.GetShortSessionID();
		}

		public StateChange GetAlive(bool WithCallback)
		{
			return worker.GetAlive(WithCallback);
		}

		public IAgentArpCallback GetCallbackInstance()
		{
			return baseAgent.GetCallbackInstance();
		}

		/// <summary>
		/// While a chain is active and its extra pass has not started, the worker's reports are
		/// filtered: Starting launches the next pass, Cleaning drops pending data, Paused and
		/// Incomplete are forwarded, Aborting is only recorded, and anything else is swallowed
		/// while still returning true. Once the pass has started, only Incomplete is intercepted.
		/// </summary>
		public bool SetState(AgentState newState)
		{
			if (chainActive)
			{
				if (!chainStarted)
				{
					if (AgentState.Starting == newState)
					{
						// After an abort was recorded, Starting is forwarded instead of launching
						// another pass.
						if (abortRequested)
						{
							return baseAgent.SetState(newState);
						}
						if (followUpPending)
						{
							// Chain flags are cleared before Start, so the follow-up pass reports
							// its states straight to baseAgent.
							pendingOptions.BlockedIPs = blockedIPs;
							chainStarted = false;
							followUpPending = false;
							chainActive = false;
							secondResult = worker.GetResult();
							worker.Start(pendingPrio, pendingOptions, true);
						}
						else
						{
							// Setting chainStarted first sends this pass's later reports through
							// the started branch below.
							pendingOptions.BlockedIPs = blockedIPs;
							chainStarted = true;
							firstResult = worker.GetResult();
							worker.Start(pendingPrio, pendingOptions, false);
						}
						return true;
					}
					if (AgentState.Cleaning == newState)
					{
						pendingOptions = null;
						blockedIPs = null;
						pendingPrio = null;
						return baseAgent.SetState(newState);
					}
					if (AgentState.Paused == newState)
					{
						return baseAgent.SetState(newState);
					}
					if (AgentState.Incomplete == newState)
					{
						return baseAgent.SetState(newState);
					}
					if (AgentState.Aborting != newState)
					{
						return true;
					}
					abortRequested = true;
					return true;
				}
				if (AgentState.Incomplete == newState)
				{
					StopChain();
					// From here SetPrioSuccess and SetPrioFailed stop reaching baseAgent.
					pausedInChain = true;
					return true;
				}
				return baseAgent.SetState(newState);
			}
			return baseAgent.SetState(newState);
		}

		public void SetLastError(int Error)
		{
			baseAgent.SetLastError(Error);
		}

		public void SetCapabilities(CapabilitiesFlags i)
		{
			baseAgent.SetCapabilities(i);
		}

		public void SetAbortTimeout(int iMillisec)
		{
			baseAgent.SetAbortTimeout(iMillisec);
		}

		public void SetPrioSuccess(AgentPrio newPrio)
		{
			// Priority outcomes are dropped once a chain stopped on Incomplete.
			if (pausedInChain)
			{
				return;
			}
			baseAgent.SetPrioSuccess(newPrio);
		}

		public void SetPrioFailed()
		{
			if (!pausedInChain)
			{
				baseAgent.SetPrioFailed();
			}
		}

		public AgentReturn CheckInit()
		{
			return baseAgent.CheckInit();
		}

		public AgentReturn CheckCleanup()
		{
			return baseAgent.CheckCleanup();
		}

		public AgentReturn CheckPause()
		{
			return baseAgent.CheckPause();
		}

		public AgentReturn CheckResume()
		{
			return baseAgent.CheckResume();
		}

		public AgentReturn CheckAbort()
		{
			return baseAgent.CheckAbort();
		}

		public AgentReturn CheckStartXXX()
		{
			return baseAgent.CheckStartXXX();
		}

		private sealed partial class ScanIPListState
		{
			public ArpAgent2 owner;

			public AgentPrio prio;

			public SingleAdapterIPOptionsIPList options;
		}

		private sealed partial class ScanIPRange4ListState
		{
			public ArpAgent2 owner;

			public AgentPrio prio;

			public SingleAdapterIPOptionsRange options;

			public List<IPAddress> preferredAddresses;

			public bool preferArpTableEntries;
		}

		private sealed partial class ScanIPRangeState
		{
			public ArpAgent2 owner;

			public AgentPrio prio;

			public SingleAdapterIPOptionsRange options;

			public bool preferArpTableEntries;
		}
	}
}

namespace MInfraIS2Agents.ARPLib
{
	/// <summary>
	/// Explicit numeric values keep each status stable if members are reordered.
	/// </summary>
	internal enum WorkerStatus
	{
		Uninitialized = 0,
		Initialized = 1,
		Working = 2,
		Stopping = 3,
		Stopped = 4,
		Pausing = 5,
		Paused = 6,
		Error = 7,
		Completed = 8
	}
}
