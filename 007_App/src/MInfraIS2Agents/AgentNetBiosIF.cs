using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.NetBios;
using Welvetro.MSystemHlp.Container;

namespace MInfraIS2Agents
{
    /// <summary>
    /// WCF end of the NetBIOS agent that the IP/MAC scanner's NetBiosProbe opens: a name request
    /// (NetBIOS node status, UDP port 137) to one host on its own thread, answered with
    /// NameRequestFinished: the host's names, its computer name and workgroup and the MAC address
    /// it reports as unit id; a share request (NetShareEnum), answered with ShareEnumFinished.
    /// </summary>
    [ServiceBehavior(Namespace = "MInfraIS2AgentsBH", InstanceContextMode = InstanceContextMode.PerSession)]
    public sealed class AgentNetBiosIF : AgentBase<IAgentNetBios, IAgentNetBiosCallback>, IAgentNetBios
    {
        private const int NetBiosPort = 137;
        private const int AnswerTimeout = 2000;
        private const int NameOffset = 57;
        private const int NameEntrySize = 18;
        private const int MaxPreferredLength = -1;
        private const int ErrorNotSupported = 50;
        private readonly FootprintMethodes footprints = new FootprintMethodes();

        public AgentNetBiosIF()
            : base(AgentType.NetBios, false)
        {
        }

        protected override ICallbackHandler<IAgentNetBiosCallback> CreateCallbackInstance()
        {
            return new AgentNetBiosCallbackHandler(this);
        }

        public AgentReturn Init()
        {
            AgentReturn ret = CheckInit();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            SetState(AgentState.Init);
            return AgentReturn.OK;
        }

        public AgentReturn Cleanup()
        {
            AgentReturn ret = CheckCleanup();
            if (ret == AgentReturn.OK)
                SetState(AgentState.Stopped);
            return ret;
        }

        public AgentReturn Pause()
        {
            return CheckPause();
        }

        public AgentReturn Resume()
        {
            return CheckResume();
        }

        public AgentReturn Abort()
        {
            AgentReturn ret = CheckAbort();
            if (ret == AgentReturn.OK)
                SetState(AgentState.Init);
            return ret;
        }

        public void ChangePrio(AgentPrio prio)
        {
            SetPrioSuccess(prio);
        }

        public Footprint GetFootprintTable(int label)
        {
            return footprints.GetCompleteFootprint(label);
        }

        public AgentReturn StartNameRequest(IPAddress address)
        {
            AgentReturn ret = CheckStartXXX();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            SetState(AgentState.Running);
            Thread thread = new Thread(delegate() { NameRequest(address); });
            thread.Name = "NetBios " + address;
            thread.IsBackground = true;
            thread.Start();
            return AgentReturn.OK;
        }

        private void NameRequest(IPAddress address)
        {
            int error = 0;
            NBNRResult nbnr = null;
            NameRequestResult result = null;
            try
            {
                byte[] answer = Query(address);
                int count = answer.Length > NameOffset - 1 ? answer[NameOffset - 1] : 0;
                if (answer.Length < NameOffset + count * NameEntrySize + 6)
                    throw new SocketException((int)SocketError.NoData);
                List<NBNRPair> pairs = new List<NBNRPair>();
                string computer = null, group = null;
                for (int i = 0; i < count; i++)
                {
                    int at = NameOffset + i * NameEntrySize;
                    NBNRPair pair = new NBNRPair();
                    pair.Name = Encoding.ASCII.GetString(answer, at, 15).TrimEnd(' ', '\0');
                    pair.NameType = answer[at + 15];
                    pairs.Add(pair);
                    bool isGroup = (answer[at + 16] & 0x80) != 0;
                    if (pair.NameType == 0x00 && isGroup && group == null)
                        group = pair.Name;
                    else if (pair.NameType == 0x00 && !isGroup && computer == null)
                        computer = pair.Name;
                }
                byte[] unit = new byte[6];
                Array.Copy(answer, NameOffset + count * NameEntrySize, unit, 0, 6);
                MACAddress unitID = new MACAddress(unit);
                nbnr = new NBNRResult(pairs.ToArray(), address, unitID);
                result = new NameRequestResult(computer, group, ComputerType.Unknown, unitID);
            }
            catch (SocketException e)
            {
                error = e.ErrorCode;
            }
            SetState(AgentState.Init);
            GetCallbackInstance().NameRequestFinished(error, nbnr, result);
        }

        public AgentReturn StartShareEnum(IPAddress address)
        {
            AgentReturn ret = CheckStartXXX();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            SetState(AgentState.Running);
            Thread thread = new Thread(delegate() { ShareEnum(address); });
            thread.Name = "NetBios shares " + address;
            thread.IsBackground = true;
            thread.Start();
            return AgentReturn.OK;
        }

        /// <summary>
        /// The host's shares at level 1 (name, type, remark); without the Windows network API
        /// the request fails with ERROR_NOT_SUPPORTED.
        /// </summary>
        private void ShareEnum(IPAddress address)
        {
            string unc = @"\\" + address;
            NetShareEnumResult result = null;
            int error;
            try
            {
                IntPtr buffer;
                int read, total, resume = 0;
                error = NetShareEnum(unc, 1, out buffer, MaxPreferredLength, out read, out total, ref resume);
                if (error == 0)
                {
                    List<ShareInfo> shares = new List<ShareInfo>();
                    int size = Marshal.SizeOf(typeof(SHARE_INFO_1));
                    for (int i = 0; i < read; i++)
                    {
                        SHARE_INFO_1 info = (SHARE_INFO_1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SHARE_INFO_1));
                        shares.Add(new ShareInfo((NetShareEnumShareType)info.shi1_type, info.shi1_netname, info.shi1_remark));
                    }
                    NetApiBufferFree(buffer);
                    result = new NetShareEnumResult(shares.ToArray(), address, unc, NetShareEnumLevel.Level1);
                }
            }
            catch (DllNotFoundException)
            {
                error = ErrorNotSupported;
            }
            SetState(AgentState.Init);
            GetCallbackInstance().ShareEnumFinished(error, result);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHARE_INFO_1
        {
            public string shi1_netname;
            public int shi1_type;
            public string shi1_remark;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string serverName, int level, out IntPtr buffer, int preferredMaxLength, out int entriesRead, out int totalEntries, ref int resumeHandle);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>
        /// One node status request ("*" as name, type NBSTAT) and its answer.
        /// </summary>
        private static byte[] Query(IPAddress address)
        {
            byte[] request = new byte[50];
            request[0] = 0x4E;
            request[1] = 0x42;
            request[5] = 1;
            request[12] = 0x20;
            string name = "*".PadRight(16, '\0');
            for (int i = 0; i < 16; i++)
            {
                request[13 + 2 * i] = (byte)('A' + (name[i] >> 4));
                request[14 + 2 * i] = (byte)('A' + (name[i] & 0x0F));
            }
            request[47] = 0x21;
            request[49] = 0x01;
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                udp.Client.ReceiveTimeout = AnswerTimeout;
                udp.Send(request, request.Length, new IPEndPoint(address, NetBiosPort));
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                return udp.Receive(ref from);
            }
        }
    }

    /// <summary>
    /// Sends the NetBIOS agent's answers and state changes to its clients.
    /// </summary>
    public sealed class AgentNetBiosCallbackHandler : AgentBaseCallbackHandler<IAgentNetBiosCallback>, IAgentNetBiosCallback
    {
        public AgentNetBiosCallbackHandler(IAgentBaseMainProtected<IAgentNetBiosCallback> callingAgent)
            : base(callingAgent)
        {
        }

        public override void SignalDebugOut(string str)
        {
            MTraceBase.Trace("[NetBios] " + str);
        }

        public void NameRequestFinished(int error, NBNRResult nbnrResult, NameRequestResult nameResult)
        {
            foreach (IAgentNetBiosCallback cb in MyCallbacks)
                cb.NameRequestFinished(error, nbnrResult, nameResult);
        }

        public void ShareEnumFinished(int error, NetShareEnumResult result)
        {
            foreach (IAgentNetBiosCallback cb in MyCallbacks)
                cb.ShareEnumFinished(error, result);
        }

        void IAgentBaseCallback.StateChanged(StateChange stateChange)
        {
            base.StateChanged(stateChange);
        }

        void IAgentBaseCallback.PrioChanged(PrioChange prioChange)
        {
            base.PrioChanged(prioChange);
        }

        void IAgentBaseCallback.IsAlive()
        {
            base.IsAlive();
        }
    }
}
