/*
 * Defines the shared types of the availability state machine: its numbered states, HTTP request
 * reasons, router signals, signal kinds, and the callback through which timers, online state and
 * the remote IP are pushed out.
 */
using System;

namespace MInfraIS2Agents.INetAvailability.StateMachine
{
	/// <summary>
	/// The values run from 0 to 10 and are set explicitly, so reordering the members would not
	/// change their numbers.
	/// </summary>
	internal enum AgentINetAvailabilityStates
	{
		start = 0,
		SyncLocal = 1,
		GetNetwork = 2,
		ReadRemoteIp = 3,
		RouterConnecting = 4,
		RouterOffline = 5,
		RouterOnline = 6,
		RouterOfflineCheck = 7,
		RouterOnlineCheck = 8,
		FetchInpix = 9,
		stop = 10,
	}

	[Serializable]
	public enum HttpRequestReason
	{
		undef = 0,
		End = 1,
		WebExcep = 2,
		Timeout = 3,
		NoNetwork = 4,
		Excep = 5,
	}

	[Serializable]
	public enum INetSMRouterSignal
	{
		RtrNotFound = 0,
		RtrChange = 1,
		RtrOnline = 2,
		RtrOffline = 3,
	}

	public interface InetStateMachineCallback
	{
		void ChangeInpixTimer(int interval);

		void UpdateOnlineStateConnection(INetSMInpixResult res);

		/// <summary>
		/// Each WAN address is handed over as a string, and the implementer returns a bool for it.
		/// </summary>
		bool UpdateRemoteIp(string WANIpAddr);

		void ChangeRemoteIPTimer(int interval);

		void UpdateOnlineStateConnectionRtrInfo(string rtrSerialNumber);

		void RouteLostInpixWaiting();
	}

	[Serializable]
	public enum SignalTyp
	{
		New = 0,
		Update = 1,
		Remove = 2,
	}
}
