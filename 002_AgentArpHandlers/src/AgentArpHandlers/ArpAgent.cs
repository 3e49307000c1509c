/*
 * Hands out the ARP agent's callback instance by delegating to the shared agent base, but logs an
 * error and returns null while the agent is disabled.
 */
#define DEBUGOUT

using System.ServiceModel;
using MInfraIS2Agents;
using Welvetro.MInfraIS2;

namespace AgentArpHandlers
{
	// #######################################################################
	// #######################################################################

    internal sealed partial class ArpAgent : IAgentBaseMainProtected<IAgentArpCallback>,
		IAgentArp
    {   
        // -----------------------------------------------------------------------
        public IAgentArpCallback GetCallbackInstance()
        {
			// The disabled check runs before delegation, so callers must handle null here.
			if (mDisabled) {
				DbgErr (string.Format (ageStr.Z_GENERIC_UNEXP_FUNC));
				return null;
			}

			return mAgentBase.GetCallbackInstance ();
        }

   } // class

} // namespace
