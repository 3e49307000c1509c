/*
 * Holds the state of a manager that implements IStateChangeListener and IDisposable: one AgentHost
 * per agent contract, a settings map, an internet proxy monitor, a worker thread with a stop event
 * and a stop flag, scan counters, and an MngState that starts at NotInit. The constructor only
 * stores the sink it receives.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Security.Permissions;
using Welvetro.MInfraIS2;
using MInfraIS2Agents;
using MInfraIS2Core;
using MInfraIS2Mgmt;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Mgmt.MIOBSignals;
using Welvetro.MSystemHlp.Web;
using SrvManager.Config;

namespace AgentHosting
{
    internal sealed partial class AgentManager : IStateChangeListener, IDisposable
    {
        private const int DefaultPriority = 1;
        HostRecord hostRecord;  //Hostservice
        AgentHost<AgentCompExtendedIF, IAgentCompExtended, IAgentCompExtendedCallback> agentCompExtended;
        AgentHost<AgentRasIF, IAgentRas, IAgentRasCallback> agentRas;
        AgentHost<AgentUPnPIF, IAgentUPnP, IAgentUPnPCallback> agentUPnP;
        AgentHost<AgentINetAvailabilityIF, IAgentINetAvailability, IAgentINetAvailabilityCallback> agentINetAvailability;
        Dictionary<string, string> settingsMap;
        MngState state = MngState.NotInit;
        int retryCount;
        bool traceEnabled;
        bool isStarted;
        InternetProxyMonitor internetMonitor;      //AgentINetAvailability callback class
        /// <summary>
        /// The default name is the first of these two entries.
        /// </summary>
        string[] agentNames = new string[]{
      "SelectMIOBDevByUPnP", "SelectMIOBDevByAPI"
    };
        string defaultAgentName = "SelectMIOBDevByUPnP";
        string statusText;
        /// <summary>
        /// Volatile, so a value written on one thread is read fresh on another without a lock.
        /// </summary>
        volatile bool stopRequested;
        readonly IManagerStateSink settings;
        ManualResetEvent stopEvent;
        Thread workerThread;
        int scanInterval;
        int scanCount;

        public AgentManager (IManagerStateSink sink)
        {
            settings = sink;
        }

        /// <summary>
        /// Values run from 0 for NotInit to 4 for Stopped.
        /// </summary>
        internal enum MngState : int
        {
            NotInit = 0,
            Init = 1,
            Started = 2,
            Stopping = 3,
            Stopped = 4
        }
    }
}
