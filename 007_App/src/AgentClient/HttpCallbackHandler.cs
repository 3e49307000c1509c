/*
 * Holds the outgoing HTTP agent proxy behind an internal property that closes the current proxy
 * via InProcFactory when it is set to null.
 */
using System;
using System.Net.Sockets;
using Welvetro;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Packets;
using System.Runtime.CompilerServices;
using System.ServiceModel.Channels;
using MInfraIS2Core;

namespace AgentClient
{
    sealed partial class HttpCallbackHandler : IAgentBaseCallback, IAgentHttpCallback, IDisposable
    {
        internal IAgentHttp HttpAgent
        {
            get => agentOut; set
            {
                // Only a null assignment over a held proxy closes it; any other assignment just
                // replaces the field.
                if (value != null || agentOut == null)
                {
                    agentOut = value;
                }
                else
                {
                    try
                    {
                        InProcFactory.CloseProxy(agentOut);
                        agentOut = null;
                    }
                    catch (System.ServiceModel.CommunicationObjectFaultedException e)
                    {
                        // A faulted close is logged under the IAgentOut label, along with any
                        // inner exception, and agentOut keeps its old value.
                        LogError(e, "IAgentOut");
                        if(e.InnerException != null)
                        {
                            LogError(e.InnerException, "IAgentOut");
                        }
                    }
                }
            }
        }
    }
}
