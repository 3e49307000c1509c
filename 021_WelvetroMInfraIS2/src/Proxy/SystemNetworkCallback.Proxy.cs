/*
 * Receives the agent's network adapter callbacks and republishes them as events: one per adapter
 * during a sync query, one when the query ends carrying how many adapters were reported, and one
 * for each adapter change with the previous and current info. Unlike the base class, these
 * handlers run synchronously and in order, over a snapshot of the subscriber list taken under a
 * lock, so a raise returns only after all have finished. A failing handler is logged and the
 * remaining ones still run. The keep-alive, state and priority events come from the base class.
 */
using System;
using System.Collections.Generic;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.SystemNetwork;

namespace Welvetro.MInfraIS2.Proxy
{
	public sealed class AgentSystemNetworkCB2Events : AgentBaseCB2Events, IAgentSystemNetworkCallback
	{
		#region Custom Event Classes

		#region SyncEventEvent
		public sealed class SyncEventEventArgs : EventArgs
		{
			public readonly AdapterInfo Adaptinfo;
			public SyncEventEventArgs(AdapterInfo padaInfo)
			{
				Adaptinfo = padaInfo;
			}
		}
		/// <summary>
		/// event will be fired after a sync-query.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void SyncEventEventHandler(object sender, SyncEventEventArgs e);
		#endregion

		#region AllSyncEventsFiredEvent
		public sealed class AllSyncEventsFiredEventArgs : EventArgs
		{
			public readonly int Count;
			public AllSyncEventsFiredEventArgs(int Count)
			{
				this.Count = Count;
			}
		}
		/// <summary>
		/// event to the end of sync-query.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void AllSyncEventsFiredEventHandler(object sender, AllSyncEventsFiredEventArgs e);
		#endregion

		#region ChangeEventsFiredEvent
		public sealed class ChangeEventEventArgs : EventArgs
		{
			public readonly AdapterInfo AdaInfoLast;
			public readonly AdapterInfo AdaInfoAct;
			public readonly AdapterInfoChanges AdaptInfoChanges;

			public ChangeEventEventArgs(AdapterInfo AdapterLast,AdapterInfo AdapterAct,AdapterInfoChanges AdaptChange)
			{
				AdaInfoLast = AdapterLast;
				AdaInfoAct = AdapterAct;
				AdaptInfoChanges = AdaptChange;
			}
		}
		/// <summary>
		/// event will be fired after a event was recived.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void ChangeEventEventHandler(object sender, ChangeEventEventArgs e);
		#endregion

		#endregion Custom Event Classes
		
		#region MemberVars
		/// <summary>
		/// Counts SyncEvent calls since the last AllSyncEventsFired, where the value is reported
		/// and then reset.
		/// </summary>
		int _SyncEventsFired = 0;
		#endregion MemberVars

		#region Eventhandler Management
		/// <summary>
		/// A static lock separate from the base class's own lock, shared by all instances of this
		/// class.
		/// </summary>
		private static Object mySyncRoot = new Object();
		private List<SyncEventEventHandler> _SyncEventList = new List<SyncEventEventHandler>();
		private List<AllSyncEventsFiredEventHandler> _AllSyncEventsFiredEventList = new List<AllSyncEventsFiredEventHandler>();
		private List<ChangeEventEventHandler> _ChangeEventsFiredEventList = new List<ChangeEventEventHandler>();

		#region IAgentSystemNetworkCallback Methods
		public void SyncEvent(AdapterInfo pAdaInfo)
		{
			// Counted before the handlers run, so every call is included even when a handler
			// throws.
			_SyncEventsFired++;
			OnSyncEventEvent(this, pAdaInfo);
		}

		public void AllSyncEventsFired()
		{
			// The count is reported first and reset afterwards: after three SyncEvent calls,
			// handlers see Count 3 and the next query starts from 0; without any SyncEvent call
			// they see 0.
			OnAllSyncEventsFiredEvent(this, _SyncEventsFired);
			_SyncEventsFired = 0;
		}

		public void ChangeEvent(AdapterInfo pLastAdaInfo, AdapterInfo pActAdaInfo, AdapterInfoChanges pAdapterChanges)
		{
			OnChangeEventsFiredEvent(this, pLastAdaInfo, pActAdaInfo, pAdapterChanges);
		}
		#endregion

		#region
		public event SyncEventEventHandler SyncEventEvent
		{
			add
			{
				lock (mySyncRoot)
				{
					// Handlers with the same method and target are ignored, so each subscriber is
					// called at most once per raise.
					if (! _SyncEventList.Contains(value))
					{ 
						lock (mySyncRoot)
							_SyncEventList.Add(value);
					}
				}
			}
			remove
			{
				if (_SyncEventList.Contains(value))
				{
					lock (mySyncRoot)
						_SyncEventList.Remove(value);
				}
			}
		}

		private void OnSyncEventEvent(object sender, AdapterInfo padaInfo)
		{
			try
			{
				lock (mySyncRoot)
				{
					if (_SyncEventList.Count > 0)
					{
						// The lock is re-entrant, so a handler on this thread that subscribes or
						// unsubscribes would change the list; iterating the ToArray copy keeps the
						// loop valid in that case, and each handler gets its own new args object.
						foreach (SyncEventEventHandler _SyncEvent in _SyncEventList.ToArray())
						{
							try
							{
								_SyncEvent(this, new SyncEventEventArgs(padaInfo));
							}
							catch (Exception ex)
							{
								// This per-handler catch logs one failing handler and lets the
								// loop go on calling the rest.
								OutputHelper.WriteLine("Welvetro.MInfraIS2.Proxy.AgentSystemNetworkCB2Events.OnSyncEventEvent:" + ex.ToString());
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The outer catch logs anything failing outside the individual handler calls, so
				// no exception reaches the service caller.
				OutputHelper.WriteLine("Welvetro.MInfraIS2.Proxy.AgentSystemNetworkCB2Events.OnSyncEventEvent:" + ex.ToString());
			}
		}
		#endregion

		#region AllSyncEventsFiredEvent
		public event AllSyncEventsFiredEventHandler AllSyncEventsFiredEvent
		{
			add
			{
				lock (mySyncRoot)
				{
					if (!_AllSyncEventsFiredEventList.Contains(value))
					{
						lock (mySyncRoot)
							_AllSyncEventsFiredEventList.Add(value);
					}
				}
			}
			remove
			{
				if (_AllSyncEventsFiredEventList.Contains(value))
				{
					lock (mySyncRoot)
						_AllSyncEventsFiredEventList.Remove(value);
				}
			}
		}

		private void OnAllSyncEventsFiredEvent(object sender, int Count)
		{
			try
			{
				lock (mySyncRoot)
				{
					if (_AllSyncEventsFiredEventList.Count > 0)
					{
						foreach (AllSyncEventsFiredEventHandler _AllSyncEventsFiredEvent in _AllSyncEventsFiredEventList.ToArray())
						{
							try
							{
								// Every handler receives the same count value, each in a fresh
								// args object.
								_AllSyncEventsFiredEvent(this, new AllSyncEventsFiredEventArgs(Count));
							}
							catch (Exception ex)
							{
								OutputHelper.WriteLine("Welvetro.MInfraIS2.Proxy.AgentSystemNetworkCB2Events.OnAllSyncEventsFiredEvent:" + ex.ToString());
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				OutputHelper.WriteLine("Welvetro.MInfraIS2.Proxy.AgentSystemNetworkCB2Events.OnAllSyncEventsFiredEvent:" + ex.ToString());
			}
		}
		#endregion

		#region ChangeEventsFiredEvent
		public event ChangeEventEventHandler ChangeEventsFiredEvent
		{
			add
			{
				lock (mySyncRoot)
				{
					if (!_ChangeEventsFiredEventList.Contains(value))
					{
						lock (mySyncRoot)
							_ChangeEventsFiredEventList.Add(value);
					}
				}
			}
			remove
			{
				if (_ChangeEventsFiredEventList.Contains(value))
				{
					lock (mySyncRoot)
						_ChangeEventsFiredEventList.Remove(value);
				}
			}
		}

		private void OnChangeEventsFiredEvent(object sender, AdapterInfo pLastAdaInfo, AdapterInfo pActAdaInfo, AdapterInfoChanges pAdapterChanges)
		{
			try
			{
				lock (mySyncRoot)
				{
					if (_ChangeEventsFiredEventList.Count > 0)
					{
						foreach (ChangeEventEventHandler _ChangeEventsFiredEvent in _ChangeEventsFiredEventList.ToArray())
						{
							try
							{
								// The previous info, current info and changes are passed on as
								// received from the callback, wrapped anew for each handler.
								_ChangeEventsFiredEvent(this, new ChangeEventEventArgs(pLastAdaInfo,pActAdaInfo,pAdapterChanges));
							}
							catch (Exception ex)
							{
								OutputHelper.WriteLine("Welvetro.MInfraIS2.Proxy.AgentSystemNetworkCB2Events.OnChangeEventsFiredEvent:" + ex.ToString());
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				OutputHelper.WriteLine("Welvetro.MInfraIS2.Proxy.AgentSystemNetworkCB2Events.OnChangeEventsFiredEvent:" + ex.ToString());
			}
		}
		#endregion
		#endregion Eventhandler Management
	}
}
