/*
 * Declares the contracts the availability code is wired through: a sink for state machine events,
 * callbacks for network list changes, and the enter/exit handler shapes for agent states and inpix
 * queries.
 */
using System;
using MInfraIS2Agents.INetAvailability.StateMachine;
using MInfraIS2Agents.INetAvailability;
using NETWORKLIST;

namespace App.Net
{
	internal interface INetSmEventSink
	{
		void OnStarted();

		void OnStopped();

		void OnRouterChanged(INetSMRouter router);

		void OnInpixTimeout();

		void OnRouterLost();

		void HandleError(object error);

		void OnInpixResult(INetSMInpixResult result);

		/// <summary>
		/// This property is write-only, so implementers receive the interval but cannot give it
		/// back.
		/// </summary>
		int InpixTimerInterval
		{
			set;
		}

		void OnRemoteIpUpdate(object state);

		void OnRemoteIpResult(INetSMRemoteIpResult result);
	}

	internal interface INetworkListEvents
	{
		/// <summary>
		/// Only the connect callback carries a connection id as well as the network id.
		/// </summary>
		void OnNetworkConnected(global::System.Guid networkId, global::System.Guid connectionId, string networkName, NLM_NETWORK_CATEGORY category, string description);

		void OnNetworkUpdated(global::System.Guid networkId, string networkName, NLM_NETWORK_CATEGORY category, string description);

		void OnNetworkNameChanged(global::System.Guid networkId, string networkName, string description);

		void OnCategoryChanged(NLM_NETWORK_CATEGORY category);
	}

	internal interface IAgentStateHandler
	{
		void OnEnter();

		void OnExit();

		StateHandler CreateHandler();

		int RetryLimit
		{
			get;
		}
	}

	internal interface IInpixStateHandler
	{
		void OnEnter();

		void OnExit();

		void OnFailure();

		/// <summary>
		/// The attempt number is passed in, so an implementation can shape each query by which try
		/// it is.
		/// </summary>
		INetSMInpix QueryInpix(int attempt);

		int Attempts
		{
			get;
		}
	}
}
