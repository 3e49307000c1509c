/*
 * Turns the agent's service callbacks for state changes, priority changes and keep-alive signals
 * into .NET events that any number of listeners can subscribe to. Each callback method forwards to
 * a raise method, which starts every registered handler asynchronously with BeginInvoke and
 * returns without waiting for it. Subscriber lists reject duplicates and are guarded by one lock
 * object. Failures while raising are written to the output helper and are not thrown back to the
 * service caller.
 */
using System;
using System.Collections.Generic;

namespace Welvetro.MInfraIS2.Proxy
{
	public class AgentBaseCB2Events : IAgentBaseCallback
	{
		public delegate void PrioChangedEventHandler(object sender, PrioChange args);
		public delegate void StateChangedEventHandler(object sender, StateChange args);
		public delegate void IsAliveEventHandler(object sender);

		#region Eventhandler Management
		/// <summary>
		/// Static, so this lock is shared by every instance of this class; the system network
		/// subclass declares its own separate lock object.
		/// </summary>
		private static Object mySyncRoot = new object();
		private List<StateChangedEventHandler> _StateChangedEventList = new List<StateChangedEventHandler>();
		private List<PrioChangedEventHandler> _PrioChangedEventList = new List<PrioChangedEventHandler>();
		private List<IsAliveEventHandler> _IsAliveEventList = new List<IsAliveEventHandler>();

		#region IAgentBaseCallback Members

		void IAgentBaseCallback.StateChanged(StateChange e)
		{
			OnStateChanged(this, e);
		}

		void IAgentBaseCallback.PrioChanged(PrioChange e)
		{
			OnPrioChanged(this, e);
		}

		void IAgentBaseCallback.IsAlive()
		{
			OnIsAlive(this);

		}
		#endregion

		#region Events


		public event StateChangedEventHandler StateChanged
		{
			add
			{
				lock (mySyncRoot)
				{
					// Delegates compare equal when they point to the same method and target, so
					// subscribing the same handler twice registers it only once.
					if (!_StateChangedEventList.Contains(value))
					{
						lock (mySyncRoot)
							_StateChangedEventList.Add(value);
					}
				}
			}
			remove
			{
				if (_StateChangedEventList.Contains(value))
				{
					lock (mySyncRoot)
						_StateChangedEventList.Remove(value);
				}
			}
		}

		private void OnStateChanged(object sender, StateChange args)
		{
			try
			{
				lock (mySyncRoot)
				{
					if (_StateChangedEventList.Count > 0)
					{
						foreach (StateChangedEventHandler _StateChangedEvent in _StateChangedEventList)
						{
							try
							{
								// BeginInvoke queues the handler on the thread pool; an exception
								// thrown inside the handler does not reach this catch, which only
								// sees failures in starting the call.
								_StateChangedEvent.BeginInvoke(this, args,null, null);
							}
							catch (Exception ex)
							{
								// A string argument selects the private OnIsAlive(string)
								// overload, so this writes to the output and does not raise the
								// IsAlive event.
								OnIsAlive("Welvetro.MInfraIS2.Proxy.AgentBaseCallback.Proxy.OnStateChanged:" + ex.ToString());
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				OnIsAlive("Welvetro.MInfraIS2.Proxy.AgentBaseCallback.Proxy.OnStateChanged:" + ex.ToString());
			}
		}

		public event PrioChangedEventHandler PrioChangedEvent
		{
			add
			{
				lock (mySyncRoot)
				{
					if (!_PrioChangedEventList.Contains(value))
					{
						lock (mySyncRoot)
							_PrioChangedEventList.Add(value);
					}
				}
			}
			remove
			{
				if (_PrioChangedEventList.Contains(value))
				{
					lock (mySyncRoot)
						_PrioChangedEventList.Remove(value);
				}
			}
		}

		private void OnPrioChanged(object sender, PrioChange args)
		{
			try
			{
				lock (mySyncRoot)
				{
					if (_PrioChangedEventList.Count > 0)
					{
						foreach (PrioChangedEventHandler _PrioChangedEvent in _PrioChangedEventList)
						{
							try
							{
								// Errors in starting a priority handler are dropped without
								// logging, unlike the state handlers above.
								_PrioChangedEvent.BeginInvoke(this, args, null, null);
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				OnIsAlive("Welvetro.MInfraIS2.Proxy.AgentBaseCallback.Proxy.OnPrioChanged:" + ex.ToString());
			}
		}

		public event IsAliveEventHandler IsAliveEvent
		{
			add
			{
				lock (mySyncRoot)
				{
					if (!_IsAliveEventList.Contains(value))
					{
						lock (mySyncRoot)
							_IsAliveEventList.Add(value);
					}
				}
			}
			remove
			{
				if (_IsAliveEventList.Contains(value))
				{
					lock (mySyncRoot)
						_IsAliveEventList.Remove(value);
				}
			}
		}

		private void OnIsAlive(object sender)
		{
			try
			{
				lock (mySyncRoot)
				{
					if (_IsAliveEventList.Count > 0)
					{
						foreach (IsAliveEventHandler _IsAliveEvent in _IsAliveEventList)
						{
							try
							{
								_IsAliveEvent.BeginInvoke(this,null, null);
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// This also resolves to the string overload, so a failure here is logged once and
				// cannot recurse into this method.
				OnIsAlive("Welvetro.MInfraIS2.Proxy.AgentBaseCallback.Proxy.OnIsAlive:" + ex.ToString());
			}
		}
		#endregion

		#endregion

		#region Error output support

		/// <summary>
		/// This function writes the error message to the output.
		/// </summary>
		/// <param name="errMessage">the passed error message</param>
		private void OnIsAlive(string errMessage)
		{
			Welvetro.MSystemHlp.OutputHelper.WriteLine("Agent CallbackProxy: " + errMessage);
		}

		#endregion
	}
}
