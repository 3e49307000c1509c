using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using MInfraIS2Agents;
using MInfraIS2Agents.ARPLib;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Arp;
using Welvetro.MSystemHlp.Container;

namespace ArpAgent
{
	/// <summary>
	/// One address batch of a run, probed by one thread.
	/// </summary>
	internal sealed class ScanTask
	{
		internal readonly List<IPAddress> Addresses = new List<IPAddress>();
		internal Thread Thread;
	}

	internal sealed class ScanEventArgs : EventArgs
	{
		internal readonly IPMACEntry[] Entries;

		internal ScanEventArgs(IPMACEntry[] entries)
		{
			Entries = entries;
		}
	}

	internal sealed partial class ScanEvents
	{
		private void CreateScanList()
		{
			listScan = new List<IPMACEntry>();
		}
	}

	/// <summary>
	/// The ARP agent's scanner: a run sends one ARP request (SendARP) to every address of its list,
	/// spread over a few threads, and keeps the hosts that answer as its result. Hosts already in
	/// the OS ARP table can be taken from there without a request. A paused run keeps the addresses
	/// it has not reached yet for Resume. The run reports Running at its start and Init at its end
	/// to the agent.
	/// </summary>
	internal sealed partial class ArpWorker
	{
		private const int ThreadCount = 8;
		private readonly FootprintMethodes footprints = new FootprintMethodes();
		private readonly ScanSettings settings = new ScanSettings(0, 0, ThreadCount);
		private List<IPMACEntry> found = new List<IPMACEntry>();
		private List<IPAddress> pending;
		private volatile bool stopRequested;
		private bool complete;
		private CallbackFlag callbackFlag;
		private AgentPrio prio = new AgentPrio(1);

		internal AgentReturn Init()
		{
			lock (lockObject)
			{
				results = null;
				pending = null;
			}
			SetWorkerState(AgentState.Init, true);
			return AgentReturn.OK;
		}

		internal AgentReturn Cleanup()
		{
			StopTasks();
			SetWorkerState(AgentState.Stopped, true);
			return AgentReturn.OK;
		}

		internal AgentReturn Pause()
		{
			if (!scanRunning)
				return AgentReturn.Error;
			StopTasks();
			SetWorkerState(AgentState.Paused, true);
			return AgentReturn.OK;
		}

		internal AgentReturn Resume()
		{
			List<IPAddress> rest;
			lock (lockObject)
			{
				rest = pending;
			}
			if (rest == null)
				return AgentReturn.Error;
			Begin(rest, false);
			return AgentReturn.OK;
		}

		internal AgentReturn Abort()
		{
			StopTasks();
			lock (lockObject)
			{
				pending = null;
			}
			SetWorkerState(AgentState.Init, true);
			return AgentReturn.OK;
		}

		internal void ChangePrio(AgentPrio newPrio)
		{
			prio = newPrio;
			agentMain.SetPrioSuccess(newPrio);
		}

		internal Footprint GetFootprintTable(int label)
		{
			return footprints.GetCompleteFootprint(label);
		}

		internal StateChange GetAlive(bool WithCallback)
		{
			if (WithCallback)
				agentMain.GetCallbackInstance().IsAlive();
			return agentMain.GetState();
		}

		internal ArpScanResult GetResult()
		{
			lock (lockObject)
			{
				return results == null ? null : new ArpScanResult(results, complete);
			}
		}

		internal void SetEnableCallback(CallbackFlag flag)
		{
			callbackFlag = flag;
		}

		/// <summary>
		/// Scans the range of options (its MinIp..MaxIp within the adapter's subnet) except the
		/// blocked addresses and the adapter's own.
		/// </summary>
		internal void Start(AgentPrio newPrio, SingleAdapterIPOptionsRange options, bool resolveFromArpTable)
		{
			prio = newPrio;
			HelperIPSubnet subnet = new HelperIPSubnet(options.AdapterIp, options.Subnetmask);
			if (options.MinIp != null)
				subnet.IterateSetLowestIP(options.MinIp);
			if (options.MaxIp != null)
				subnet.IterateSetHighestIP(options.MaxIp);
			List<IPAddress> addresses = new List<IPAddress>();
			subnet.ResetIterator();
			IPAddress first = subnet.IterateCurrent();
			IPAddress next = first;
			do
			{
				addresses.Add(next);
				next = subnet.IterateNext();
			} while (!next.Equals(first));
			Begin(Without(addresses, options), resolveFromArpTable);
		}

		internal void Start(AgentPrio newPrio, SingleAdapterIPOptionsIPList options)
		{
			prio = newPrio;
			Begin(Without(options.AlgoInfoListIps, options), false);
		}

		/// <summary>
		/// Probes the addresses on the calling thread, without state reports; they become the result.
		/// </summary>
		internal IPMACEntry[] ScanNow(IEnumerable<IPAddress> addresses)
		{
			List<IPMACEntry> entries = new List<IPMACEntry>();
			foreach (IPAddress address in addresses)
			{
				IPMACEntry entry = Probe(address);
				if (entry != null)
					entries.Add(entry);
			}
			lock (lockObject)
			{
				results = entries.ToArray();
				complete = true;
			}
			return results;
		}

		private static List<IPAddress> Without(IEnumerable<IPAddress> addresses, SingleAdapterIPOptions options)
		{
			List<IPAddress> list = new List<IPAddress>();
			foreach (IPAddress address in addresses)
			{
				if (address.Equals(options.AdapterIp))
					continue;
				if (options.BlockedIPs != null && Array.IndexOf(options.BlockedIPs, address) >= 0)
					continue;
				list.Add(address);
			}
			return list;
		}

		private void Begin(List<IPAddress> addresses, bool resolveFromArpTable)
		{
			StopTasks();
			lock (lockObject)
			{
				stopRequested = false;
				found = new List<IPMACEntry>();
				complete = false;
				if (resolveFromArpTable)
					addresses = TakeFromArpTable(addresses);
				pending = new List<IPAddress>(addresses);
				taskQueue = new List<ScanTask>();
				activeTasks = new List<ScanTask>();
				for (int i = 0; i < settings.ThreadCount; i++)
					taskQueue.Add(new ScanTask());
				for (int i = 0; i < addresses.Count; i++)
					taskQueue[i % settings.ThreadCount].Addresses.Add(addresses[i]);
				scanRunning = true;
			}
			SetWorkerState(AgentState.Running, true);
			Thread coordinator = new Thread(RunTasks);
			coordinator.Name = "ArpWorker " + agentId;
			coordinator.IsBackground = true;
			coordinator.Start();
		}

		private List<IPAddress> TakeFromArpTable(List<IPAddress> addresses)
		{
			List<IPAddress> rest = new List<IPAddress>(addresses);
			foreach (ArpTableRow row in IpHelperNative.GetArpTable())
			{
				if (row.arpEntryType == ArpEntryType.Invalid || row.physicalAddress == null || row.physicalAddress.IsNull())
					continue;
				if (rest.Remove(row.ipAddress))
					found.Add(new IPMACEntry(row.ipAddress, row.physicalAddress, true, 0));
			}
			return rest;
		}

		private void RunTasks()
		{
			List<ScanTask> tasks;
			lock (lockObject)
			{
				tasks = new List<ScanTask>(taskQueue);
				foreach (ScanTask task in tasks)
				{
					ScanTask t = task;
					t.Thread = new Thread(delegate() { ScanAddresses(t); });
					t.Thread.IsBackground = true;
					activeTasks.Add(t);
					t.Thread.Start();
				}
				taskQueue.Clear();
			}
			foreach (ScanTask task in tasks)
				task.Thread.Join();
			bool finished;
			lock (lockObject)
			{
				activeTasks.Clear();
				results = found.ToArray();
				finished = !stopRequested;
				complete = finished;
				if (finished)
					pending = null;
				scanRunning = false;
			}
			WaitEvent.Set();
			if (finished)
				SetWorkerState(AgentState.Init, true);
		}

		private void ScanAddresses(ScanTask task)
		{
			foreach (IPAddress address in task.Addresses)
			{
				if (stopRequested)
					return;
				IPMACEntry entry = Probe(address);
				lock (lockObject)
				{
					pending.Remove(address);
					if (entry != null)
						found.Add(entry);
				}
			}
		}

		private static IPMACEntry Probe(IPAddress address)
		{
			long start = DateTime.UtcNow.Ticks;
			MACAddress mac = HelperSendArp.SendSingleArpRequest(address);
			if (mac.IsNull())
				return null;
			return new IPMACEntry(address, mac, true, (DateTime.UtcNow.Ticks - start) / TimeSpan.TicksPerMillisecond);
		}

		private void StopTasks()
		{
			bool running;
			lock (lockObject)
			{
				running = scanRunning;
				stopRequested = true;
				WaitEvent.Reset();
			}
			if (running)
				WaitEvent.WaitOne(abortTimeout, false);
		}

		private void SetWorkerState(AgentState state, bool notify)
		{
			WorkerStatusProp = state;
			if (notify && agentMain != null)
				agentMain.SetState(state);
		}
	}
}
