/*
 * Holds one ServiceState, which the constructor creates, so the property is non-null until a
 * caller assigns null through its setter.
 */
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Web;
using MInfraIS2Agents;
using MInfraIS2Core;
using MInfraIS2Mgmt;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Mgmt.MIOBSignals;
using SrvManager.Config;

namespace AgentHosting
{
    internal sealed class AgentStateHolder
    {
        ServiceState serviceState;

        internal AgentStateHolder ()
        {
            ServiceState = new ServiceState();
        }

        internal ServiceState ServiceState
        {
            get
            {
                return serviceState;
            }
            set
            {
                serviceState = value;
            }
        }
    }
}
