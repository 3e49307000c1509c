using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Arp;
using Welvetro.MInfraIS2.NetBios;
using Welvetro.MSystemHlp.Container;
using MInfraIS2Agents;
using MInfraIS2Core;
using System;
using System.ServiceModel;

namespace App.Network
{
    /// <summary>
    /// One host's NetBIOS probe: a NetBIOS agent of its own asks the host for its names and the
    /// answer goes to the listener.
    /// </summary>
    internal sealed partial class NetBiosProbe
    {
        private IAgentNetBios mpNetBiosAgentProxy;
        private IScanListener listener;
        private IPMACEntry entry;
        private MACAddress macAddress;

        internal NetBiosProbe(IScanListener listener, IPMACEntry entry)
        {
            this.listener = listener;
            this.entry = entry;
            this.macAddress = entry.Mac;
        }

        internal bool IsCompleted { get; private set; }

        internal void Start()
        {
            try
            {
                NetBiosProxy = InProcFactory.GenerateHostWithProxy<AgentNetBiosIF, IAgentNetBios>(this);
                NetBiosProxy.Init();
                NetBiosProxy.StartNameRequest(entry.Ip);
            }
            catch (CommunicationException e)
            {
                DebugMessage("NetBiosProbe start: " + e.Message);
                IsCompleted = true;
            }
        }

        public void NameRequestFinished(int error, NBNRResult nbnrResult, NameRequestResult nameResult)
        {
            IScanListener l = listener;
            IsCompleted = true;
            if (l == null)
                return;
            if (error == 0 && nameResult != null)
                l.OnNameRequestResult(nbnrResult, nameResult, entry, macAddress);
            else
                l.OnNameRequestFailed(error == 0 ? ErrorCode.NoAnswer : (ErrorCode)error, entry, macAddress);
        }

        public void StateChanged(StateChange e)
        {
        }

        public void PrioChanged(PrioChange e)
        {
        }

        public void IsAlive()
        {
        }

        public void Dispose()
        {
            NetBiosProxy = null;
            listener = null;
        }

        private void DebugMessage(string message)
        {
            MTraceBase.Trace("NetBiosProbe " + (entry != null ? entry.Ip.ToString() : "") + " " + message);
        }
    }
}
