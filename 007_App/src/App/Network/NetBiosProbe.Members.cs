using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Arp;
using Welvetro.MInfraIS2.NetBios;
using Welvetro.MSystemHlp.Container;
using MInfraIS2Agents;
using MInfraIS2Core;
using System;
using System.ServiceModel;
using System.Threading;

namespace App.Network
{
    /// <summary>
    /// One host's NetBIOS probe: a NetBIOS agent of its own asks the host for its names, then a
    /// named host for its shares, and the answers go to the listener.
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
            if (l == null)
            {
                IsCompleted = true;
                return;
            }
            if (error == 0 && nameResult != null)
            {
                l.OnNameRequestResult(nbnrResult, nameResult, entry, macAddress);
                // Not from within the agent's callback: the proxy's reply would wait for it.
                ThreadPool.QueueUserWorkItem(delegate { RequestShares(); });
                return;
            }
            l.OnNameRequestFailed(error == 0 ? ErrorCode.NoAnswer : (ErrorCode)error, entry, macAddress);
            IsCompleted = true;
        }

        private void RequestShares()
        {
            try
            {
                IAgentNetBios proxy = NetBiosProxy;
                if (proxy != null && AgentReturn.OK == proxy.StartShareEnum(entry.Ip))
                    return;
            }
            catch (CommunicationException e)
            {
                DebugMessage("share request: " + e.Message);
            }
            IsCompleted = true;
        }

        public void ShareEnumFinished(int error, NetShareEnumResult result)
        {
            IScanListener l = listener;
            IsCompleted = true;
            if (l == null)
                return;
            if (error == 0 && result != null && result.shareInfos != null)
                l.OnSharesListed(result.shareInfos.Length, result.shareInfos, entry, macAddress);
            else
                l.OnShareListFailed(0, (ErrorCode)error, entry, macAddress);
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
