/*
 * Sends the state machine's transition and state debug text to fa, each with its own prefix.
 */
using System.ServiceModel;
using Welvetro.MSystemHlp.Container;
using MInfraIS2Agents.INetAvailability.StateMachine;

namespace App.Net
{
	internal partial class AgentNetAvailabilityMachine : StateMachine<AgentINetAvailabilityStates>
	{
		public override void @TransitionDebugOut(string str)
		{
			// The two hooks use different prefixes, so transition lines can be told apart from
			// state lines.
			fa(g.cn(4771), str);
		}

		public override void @StateDebugOut(string str)
		{
			fa(g.cn(4782), str);
		}
	}
}
