/*
 * Wraps an in-process volume service proxy for one named session. The constructor only stores the
 * session name, so the proxy stays null until something assigns VolumeProxy. Assigning null to
 * VolumeProxy closes any proxy it holds. Dispose flags the object, disconnects, and then drops the
 * proxy reference.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using MInfraIS2Agents.INetAvailability.StateMachine;
namespace App.Net
{
	internal interface INetAvailabilityAgent
	{
		int RetryCount
		{
			get;
		}

		void Start();

		void Stop();

		void Reset();

		void Pause();

		AgentINetAvailabilityStates Transition(AgentINetAvailabilityStates state);

		void LogMessage(string message);

		AgentINetAvailabilityStates CurrentState
		{
			get;
		}

		int Interval
		{
			get;
			set;
		}

		bool IsActive
		{
			get;
			set;
		}
	}

	internal interface IConnectionSession : global::System.IDisposable
	{
		void Connect(CMIOB_Connection connection);

		void Disconnect();

		void Refresh();

		StateChange ReadState();
	}

	internal sealed partial class MobileVolumeClient : IConnectionSession, Welvetro.MInfraIS2.IAgentBaseCallback, Welvetro.MInfraIS2.IAgentalvoZoVolumeCallback, global::System.IDisposable
	{
		/// <summary>
		/// Stores the session name without creating a proxy.
		/// </summary>
		internal MobileVolumeClient(string sessionName)
		{
			string[] message = new string[] {
				g.cn(4756)
			};
			Trace(string.Concat(message));
			this.sessionName = sessionName;
		}

		public void @Dispose()
		{
			string[] message = new string[] {
				g.cn(3767)
			};
			Trace(string.Concat(message));
			// The flag is set before Disconnect runs, and because it is volatile other threads see
			// the change at once.
			isDisposed = true;
			((IConnectionSession)this).Disconnect();
			// Dispose clears the field directly rather than through VolumeProxy, so this step does
			// not call CloseProxy.
			volumeProxy = null;
		}

		private Welvetro.MInfraIS2.IAgentalvoZoVolume VolumeProxy
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return volumeProxy;
			}
			[global::System.Diagnostics.DebuggerNonUserCode]
			set
			{
				if (value != null)
				{
					volumeProxy = value;
				}
				else
				{
					// Assigning null when no proxy is held does nothing.
					if (volumeProxy != null)
					{
						try
						{
							global::MInfraIS2Core.InProcFactory.CloseProxy<IAgentalvoZoVolume>(volumeProxy);
							Trace(g.cn(4480) + typeof(IAgentalvoZoVolume));
							// The field is cleared only after a successful close. If CloseProxy
							// throws a faulted exception, the old proxy stays in the field and
							// only the messages are logged.
							volumeProxy = null;
						}
						catch (global::System.ServiceModel.CommunicationObjectFaultedException e)
						{
							TraceError(g.cn(4557) + (e.@Message));
							if (e.@InnerException != null)
							{
								TraceError(g.cn(4632) + (e.@InnerException));
							}
						}
					}
				}
			}
		}

		volatile bool isDisposed = false;

		Welvetro.MInfraIS2.IAgentalvoZoVolume volumeProxy = null;

		string sessionName = null;
	}
}
