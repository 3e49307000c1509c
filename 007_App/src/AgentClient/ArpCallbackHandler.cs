/*
 * Holds the ARP agent proxy for this callback handler. Its property setter closes the current
 * proxy through InProcFactory when the property is cleared to null, and logs the outcome.
 */
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Packets;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using Welvetro;
using MInfraIS2Core;

namespace AgentClient
{
    sealed partial class ArpCallbackHandler : CallbackHandlerBase, IAgentArpCallback, IAgentBaseCallback
    {
        IAgentArp AgentArp
        {
            get => agentArp; set
            {
                // Storing a non-null value, or null when nothing is held, needs no cleanup; only
                // clearing a live proxy takes the close path.
                if (value != null || agentArp == null)
                {
                    agentArp = value;
                }
                else
                {
                    try
                    {
                        InProcFactory.CloseProxy(agentArp);
                        WriteLog("Closed IAgentArp Proxy for " + typeof(IAgentArp).ToString());
                        // The field is cleared only after CloseProxy returns; if a faulted-channel
                        // exception is thrown, the reference is left as it was.
                        agentArp = null;
                    }
                    catch (System.ServiceModel.CommunicationObjectFaultedException e)
                    {
                        WriteLog("IAgentArp fault!" + e.Message);
                        if(e.InnerException != null)
                        {
                            WriteLog("IAgentArp inner exception: " + e.InnerException.ToString());
                        }
                    }
                }
            }
        }
    }
}
