/*
 * Routes debug-output signals arriving through the ARP callback into this handler's own debug
 * output.
 */
#define DEBUGOUT

using MInfraIS2Agents;
using Welvetro.MInfraIS2;

namespace AgentArpHandlers
{
    // ###############################################################################
    // #############################################################################

    internal sealed class DebugOutCallbackHandler : AgentBaseCallbackHandler<IAgentArpCallback>
    {
        public override void SignalDebugOut(string str)
        {
            // Passes the string through unchanged, with no filtering or formatting.
            DbgOut(str);
        }



    } // class

} // namespace
