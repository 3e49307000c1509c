using System;
using System.Collections.Generic;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using MInfraIS2Agents.INetAvailability;
using NETWORKLIST;
using INetSMRouterSignal = MInfraIS2Agents.INetAvailability.StateMachine.INetSMRouterSignal;

namespace App.Net
{
    /// <summary>
    /// Stand-ins for the availability agent's hidden string tables (the maker's obfuscated
    /// strings): they do not decode them and answer each id with the placeholder "#" + id.
    /// </summary>
    internal static class g
    {
        internal static string cn(int id)
        {
            return "#" + id.ToString();
        }
    }

    internal static class LocalizedText
    {
        internal static string cn(int id)
        {
            return g.cn(id);
        }
    }

    /// <summary>
    /// A state handler made by IAgentStateHandler.CreateHandler.
    /// </summary>
    internal abstract class StateHandler
    {
    }

    /// <summary>
    /// Base of the probes of the availability check.
    /// </summary>
    internal abstract class NetworkProbe
    {
    }

    /// <summary>
    /// What a router monitor hands on: the routers whose records changed, under the monitor's name.
    /// </summary>
    internal sealed class ServiceContext
    {
        internal event GenericEventHandler<RouterListEntry> RouterChanged;

        internal void OnRouterChanged(RouterListEntry entry)
        {
            GenericEventHandler<RouterListEntry> handler = RouterChanged;
            if (handler != null)
                handler(entry);
        }
    }

    /// <summary>
    /// A router record as a change signal brought it, and whether it was handed on yet. To the
    /// availability agent it is a router (gone when deleted or no longer detected, else online
    /// while its WAN link is up) and the remote address read (its WAN address).
    /// </summary>
    internal abstract class RouterListEntry : INetSMRouter, INetSMRemoteIpResult
    {
        internal SignalTyp SignalTyp;
        internal CMIOB_TR64Router CMIOB_TR64Router;
        internal bool wasSignalled;

        public string Serialnumber
        {
            get { return CMIOB_TR64Router.Serialnumber; }
        }

        public string WANIpAddr
        {
            get { return CMIOB_TR64Router.WANIpAddr; }
        }

        public INetSMRouterSignal Signal
        {
            get
            {
                if (SignalTyp == SignalTyp.Delete || CMIOB_TR64Router.Visibility != Visibility.Detected)
                    return INetSMRouterSignal.RtrNotFound;
                return CMIOB_TR64Router.IsWANConnected ? INetSMRouterSignal.RtrOnline : INetSMRouterSignal.RtrOffline;
            }
        }
    }

    internal sealed partial class NetworkListEventSource
    {
        /// <summary>
        /// The machine's connectivity from the Network List Manager, created on first use (COM:
        /// throws where there is none).
        /// </summary>
        internal NLM_CONNECTIVITY GetConnectivity()
        {
            lock (syncRoot)
            {
                if (networkListManager == null)
                    networkListManager = new NetworkListManagerClass();
                return networkListManager.GetConnectivity();
            }
        }
    }

    /// <summary>
    /// Collects the router records the service signals (IClientInfoCallback) by serial number;
    /// its timer hands each new or changed one on to the context once, every period.
    /// </summary>
    internal sealed partial class RouterMonitor
    {
        private const int SecondsPerTick = 1000;

        /// <summary>
        /// Timer callback; a state that is a number sets the period to that many seconds.
        /// </summary>
        private void OnTimer(object state)
        {
            if (disposed)
                return;
            if (state is int)
                timer.Change((int)state * SecondsPerTick, (int)state * SecondsPerTick);
            List<RouterEntry> pending = new List<RouterEntry>();
            lock (routersLock)
            {
                foreach (RouterEntry entry in routers.Values)
                {
                    if (entry.wasSignalled)
                        continue;
                    entry.wasSignalled = true;
                    pending.Add(entry);
                }
                foreach (RouterEntry entry in pending)
                    if (SignalTyp.Delete == entry.SignalTyp)
                        routers.Remove(entry.CMIOB_TR64Router.Serialnumber);
            }
            Interlocked.Increment(ref counter);
            foreach (RouterEntry entry in pending)
                context.OnRouterChanged(entry);
        }

        public void Dispose()
        {
            disposed = true;
            lock (syncRoot)
            {
                timer.Dispose();
            }
        }

        public void InfoCMIOB_TR64Router(SignalTyp Typ, CMIOB_TR64Router CMIOB_TR64Router)
        {
            if (disposed || CMIOB_TR64Router == null || CMIOB_TR64Router.Serialnumber == null)
                return;
            lock (routersLock)
            {
                routers[CMIOB_TR64Router.Serialnumber] = new RouterEntry(Typ, CMIOB_TR64Router);
            }
        }

        public void InfoCMIOB_Adapter(SignalTyp Typ, CMIOB_Adapter InfoCMIOB_Adapter) { }
        public void InfoCMIOB_IPMac(SignalTyp Typ, CMIOB_IPMac InfoCMIOB_IPMac) { }
        public void InfoCMIOB_ComputerExtended(SignalTyp Typ, CMIOB_ComputerExtended CMIOB_ComputerExtended) { }
        public void InfoCMIOB_Connection(SignalTyp Typ, CMIOB_Connection InfoCMIOB_Connection) { }
        public void InfoCMIOB_RASEntry(SignalTyp Typ, CMIOB_RASEntry InfoCMIOB_RASEntry) { }
        public void InfoCMIOB_WLanBssid(SignalTyp Typ, CMIOB_WLanBssid CMIOB_WLanBssid) { }
        public void InfoCMIOB_WLanProfile(SignalTyp Typ, CMIOB_WLanProfile InfoCMIOB_WLanProfile) { }
        public void InfoCMIOB_UPnPDevice(SignalTyp Typ, CMIOB_UPnPDevice InfoCMIOB_UPnPDevice) { }
        public void InfoCMIOB_MedienCenter(SignalTyp Typ, CMIOB_MedienCenter InfoCMIOB_MedienCenter) { }
        public void RequestAlive(ServiceState ServiceState) { }
        public void InfoServiceState(SignalTyp Typ, ServiceState ServiceState) { }
        public void ClientCommand(Guid guid, Welvetro.MInfraIS2.ClientCommand cmd, string Param1, string Param2) { }
        public void LEASpeedportFWUpgrade(HomeplugUpgradeProgress progress, SystemErrorCodes ec, LEAUpgradeResult res, MACAddress mac) { }
    }
}
