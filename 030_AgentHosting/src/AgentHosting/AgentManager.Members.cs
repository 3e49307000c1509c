using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using MInfraIS2Agents;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Web;

namespace AgentHosting
{
    /// <summary>
    /// Hosts the service's own agents in-process (CompExtended, Ras, UPnP, INetAvailability) and
    /// starts, stops and steers them for SrvManag. An agent that fails is logged and left out; the
    /// others and the service go on.
    /// </summary>
    internal sealed partial class AgentManager
    {
        private const string RasUserKey = "RasUser";
        private const string RasPhonebookKey = "RasPhonebook";
        private MngState reportedState = MngState.NotInit;
        private string onlineCheckURI;
        private int onlineCheckInterval;

        internal void Init(bool trace)
        {
            traceEnabled = trace;
            settingsMap = new Dictionary<string, string>();
            agentCompExtended = new AgentHost<AgentCompExtendedIF, IAgentCompExtended, IAgentCompExtendedCallback>();
            agentRas = new AgentHost<AgentRasIF, IAgentRas, IAgentRasCallback>();
            agentUPnP = new AgentHost<AgentUPnPIF, IAgentUPnP, IAgentUPnPCallback>();
            agentINetAvailability = new AgentHost<AgentINetAvailabilityIF, IAgentINetAvailability, IAgentINetAvailabilityCallback>();
            internetMonitor = new InternetProxyMonitor(this);
            stopEvent = new ManualResetEvent(false);
            scanInterval = 60000;
            state = MngState.Init;
            NotifyStateChanged();
        }

        /// <summary>
        /// Starts the agents with the priority; while they run only the priority changes.
        /// </summary>
        internal void Start(int prio)
        {
            if (isStarted)
            {
                SetPriority(prio);
                return;
            }
            stopRequested = false;
            stopEvent.Reset();
            StartAgent(agentCompExtended, agent => agent.StartWatching(scanInterval));
            StartAgent(agentRas, agent =>
            {
                string user, phonebook;
                if (settingsMap.TryGetValue(RasUserKey, out user) && settingsMap.TryGetValue(RasPhonebookKey, out phonebook))
                    agent.SetUserRasPhonebook(user, phonebook);
                return AgentReturn.OK;
            });
            StartAgent(agentUPnP, agent => agent.StartUPnPScan(new AgentPrio(prio)));
            StartAgent(agentINetAvailability, agent =>
            {
                agent.SetUserProxy(internetMonitor.ProxySettings);
                agent.SetOnlineCheckParams(onlineCheckURI, onlineCheckInterval);
                return agent.StartINetAvailability(new AgentPrio(prio));
            });
            SetPriority(prio);
            scanCount++;
            isStarted = true;
            state = MngState.Started;
            NotifyStateChanged();
            settings.SetEnabled(true);
        }

        private void StartAgent<T0, T1, T2>(AgentHost<T0, T1, T2> host, Func<T1, AgentReturn> start)
            where T0 : class, T1
            where T1 : class, IAgentBase
            where T2 : class, IAgentBaseCallback
        {
            try
            {
                host.Start((T2)(object)internetMonitor);
                T1 agent = host.GetProxy();
                if (agent != null)
                    Log(typeof(T1).Name + " started: " + start(agent).ToString());
            }
            catch (Exception ex)
            {
                retryCount++;
                Log(typeof(T1).Name + " not started: " + ex.Message);
            }
        }

        internal void Stop()
        {
            if (!isStarted)
                return;
            stopRequested = true;
            stopEvent.Set();
            state = MngState.Stopping;
            NotifyStateChanged();
            Shutdown(agentCompExtended);
            Shutdown(agentRas);
            Shutdown(agentUPnP);
            Shutdown(agentINetAvailability);
            isStarted = false;
            state = MngState.Stopped;
            NotifyStateChanged();
            settings.SetEnabled(false);
        }

        private void Shutdown<T0, T1, T2>(AgentHost<T0, T1, T2> host)
            where T0 : class, T1
            where T1 : class, IAgentBase
            where T2 : class, IAgentBaseCallback
        {
            try
            {
                host.ShutdownAgent();
            }
            catch (Exception ex)
            {
                Log(typeof(T1).Name + " not shut down: " + ex.Message);
                AgentHost<T0, T1, T2>.Proxy = null;
            }
        }

        internal void SetPriority(int prio)
        {
            Call(agentCompExtended, agent => agent.ChangePrio(new AgentPrio(prio)));
            Call(agentRas, agent => agent.ChangePrio(new AgentPrio(prio)));
            Call(agentUPnP, agent => agent.ChangePrio(new AgentPrio(prio)));
            Call(agentINetAvailability, agent => agent.ChangePrio(new AgentPrio(prio)));
        }

        /// <summary>
        /// The refresh commands of the objects these agents keep; others are not theirs.
        /// </summary>
        internal void Command(ServiceCmd cmd, string param1, string param2)
        {
            switch (cmd)
            {
                case ServiceCmd.ForceRasRefresh:
                    Call(agentRas, agent => agent.ForceRasRefresh(param1));
                    break;
                case ServiceCmd.ForceComputerExtendedShareListRefresh:
                    Call(agentCompExtended, agent => agent.ForceShareListRefresh());
                    break;
                case ServiceCmd.ForceComputerExtendedDrivesListRefresh:
                    Call(agentCompExtended, agent => agent.ForceDrivesListRefresh());
                    break;
                case ServiceCmd.ForceUPnPRefresh:
                    Call(agentUPnP, agent => agent.ForceRefresh());
                    break;
            }
        }

        /// <summary>
        /// Kept for the next start of the Ras agent and handed to a running one.
        /// </summary>
        internal void SetUserRasPhonebook(string user, string phonebookPath)
        {
            settingsMap[RasUserKey] = user ?? string.Empty;
            settingsMap[RasPhonebookKey] = phonebookPath ?? string.Empty;
            Call(agentRas, agent => agent.SetUserRasPhonebook(user, phonebookPath));
        }

        internal void SetUserProxy(InternetProxySettings proxySettings)
        {
            internetMonitor.SetProxy(proxySettings);
            Call(agentINetAvailability, agent => agent.SetUserProxy(proxySettings));
        }

        /// <summary>
        /// Kept for the next start of the INetAvailability agent and handed to a running one.
        /// </summary>
        internal void SetOnlineCheckParams(string uri, int interval)
        {
            onlineCheckURI = uri;
            onlineCheckInterval = interval;
            Call(agentINetAvailability, agent => agent.SetOnlineCheckParams(uri, interval));
        }

        /// <summary>
        /// The state each agent reports, "-" for one that is not running.
        /// </summary>
        internal string CheckAlive()
        {
            return "Agents alive: " + Alive(agentCompExtended) + ", " + Alive(agentRas) + ", " + Alive(agentUPnP) + ", " + Alive(agentINetAvailability);
        }

        private string Alive<T0, T1, T2>(AgentHost<T0, T1, T2> host)
            where T0 : class, T1
            where T1 : class, IAgentBase
            where T2 : class, IAgentBaseCallback
        {
            StateChange change = host.CheckAlive(false);
            return typeof(T1).Name + " " + (change != null ? change.actState.ToString() : "-");
        }

        private void Call<T0, T1, T2>(AgentHost<T0, T1, T2> host, Action<T1> call)
            where T0 : class, T1
            where T1 : class, IAgentBase
            where T2 : class, IAgentBaseCallback
        {
            T1 agent = host.GetProxy();
            if (agent == null)
                return;
            try
            {
                call(agent);
            }
            catch (Exception ex)
            {
                Log(typeof(T1).Name + ": " + ex.Message);
            }
        }

        public void OnScanStateChange(StateChange change)
        {
            statusText = change.agentType.ToString() + " " + change.lastState.ToString() + " -> " + change.actState.ToString();
            Log(statusText);
        }

        private void NotifyStateChanged()
        {
            MngState oldState = reportedState;
            reportedState = state;
            if (oldState != state)
                settings.OnStateChanged(oldState, state);
        }

        private void Log(string text)
        {
            if (traceEnabled)
                OutputHelper.WriteLine("AgentManager: " + text);
        }
    }
}
