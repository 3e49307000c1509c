/*
 * Declares two internal interfaces: IAgentBase, a disposable contract of lifecycle, priority and
 * resource-release calls, and IAgentHost, which covers result reporting, logging, priority, reset
 * and value filtering.
 */
using System;

namespace Agent
{
	internal interface IAgentBase : IDisposable
	{
		void OnInitialized();

		void OnConnected();

		void OnDisconnected();

		void SetPriority(Welvetro.MInfraIS2.AgentPrio priority);

		void ReleaseResources();
	}

	internal interface IAgentHost
	{
		void ReportIpMacResult(Welvetro.MInfraIS2.IPMacResult result, System.String strIPMac);

		bool ShouldProcess(System.String value);

		void Log(System.String message);

		void LogError(System.String message);

		void ApplyPriority(Welvetro.MInfraIS2.AgentPrio priority);

		void Reset();

		Welvetro.MInfraIS2.PrioChange GetPrioChange();
	}
}
