/*
 * A state machine over agent net-availability states whose two debug hooks send each transition or
 * state message to DebugOutMethodStarted, each under its own localized prefix.
 */
using NETWORKLIST;
using Welvetro.MSystemHlp.Container;
using System.Net.NetworkInformation;

namespace Networking {
	internal class AgentAvailabilityStateMachine : Welvetro.MSystemHlp.Container.StateMachine<MInfraIS2Agents.INetAvailability.StateMachine.AgentINetAvailabilityStates> {
		#region State Transitions

		public override void TransitionDebugOut(string str) {
			DebugOutMethodStarted(Messages.GetString(4991), str);
		}

        public override void StateDebugOut(string str) {
            DebugOutMethodStarted(Messages.GetString(5002), str);
        }
		#endregion
    }
}
