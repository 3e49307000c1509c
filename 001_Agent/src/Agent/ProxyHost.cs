/*
 * Carries the adapter agent's work for one calling agent. It takes the session ID from the caller
 * and keeps one handler each for router, HomePlug, WLan and IpMac, plus a router client. Database
 * access goes through a background CMIOB worker. Pending adapter operations wait in a queue with
 * its own lock. Separate locks cover actions and scan execution, and two events mark scan success
 * and busy state. Dispose tears down each handler that exists and then drops every other
 * reference.
 */
using System;
using System.Threading;
using System.Collections.Generic;
///////////////
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using MInfraIS2Core;
using MInfraIS2Agents;
using Info = Welvetro.MInfraIS2.Info;
using SystemNetwork = Welvetro.MSystemHlp.SystemNetwork;

namespace Agent
{
    sealed partial class ProxyHost : IAgentHost, IDisposable
    {
        private const int TS_ERROR = 1;
        private int m_ScanCollisions;
        /// <summary>
        /// Pending adapter operations, kept in arrival order (FIFO).
        /// </summary>
        Queue<PendingOperation> m_WorkItems = new Queue<PendingOperation>();
        /// <summary>
        /// One queued request: the current adapter snapshot and the previous one, the change set,
        /// the IP address changes, an action code, and whether the request is a removal.
        /// </summary>
        private sealed class PendingOperation
        {
            public bool isRemoval;
            public Info.CMIOB_Adapter adapter;
            public Info.CMIOB_Adapter lastAdapter;
            public SystemNetwork.AdapterInfoChanges adapterInfoChanges;
            public IPAddressesChange ipAddressesChange;
            public int actionCode;
        }
        private Thread m_tAction;
        private object m_cWorkItemsLock = new object();
        private object m_cActionLock = new object();
        private object m_cScanExecLock = new object();
        private int m_TimeoutMax;
        private IAgentBaseMainProtected<IAgentAdapterCallback> m_caller;
        private AgentRouterClient m_AgentAdapterRouterI2;
        private HomePlugAgentHandler m_AgentAdapterHomePlug;
        private IpMacAgentHandler m_AgentAdapterIPMac;
        private int m_iActionState;
        private int m_iActionStateMask = 254;
        private WLanAgentHandler m_AgentAdapterWLan = null;
        private RouterAgentHandler m_AgentAdapterRouter = null;
        private ManualResetEvent m_evtScanSuccessful;
        private ManualResetEvent m_evtScanBusy;
        private string m_sSessionID;
        private string m_Ownername = string.Empty;
        private string m_LogPrefix;
        private Welvetro.MInfraIS2.IManagMIOBDatabase m_DbCMIOB;
        List<string> ma_DB_Testenv_AdapterList = new List<string>();
        volatile bool bIsDisposed = false;
        DBCMIOBWorker m_BgWorkerDB = new DBCMIOBWorker();

        /// <summary>
        /// Static, so all ProxyHost instances share this one value.
        /// </summary>
        private static DBCMIOBWorker.RefCMIOBChanged<Info.CMIOB_Adapter> s_RefCMIOBChanged;      
        
        string m_ClientDataRootPath = string.Empty;
        internal ProxyHost(IAgentBaseMainProtected<IAgentAdapterCallback> callingAgent)
        {
            m_caller = callingAgent;
            m_sSessionID = m_caller.GetShortSessionID();
            m_ClientDataRootPath = string.Empty;
            m_Ownername = string.Empty;
            //====================
            m_DbCMIOB = m_BgWorkerDB;
       }

        public void Dispose()
        {
            // The flag is volatile, so other threads that read it see the disposed state without
            // taking a lock.
            bIsDisposed = true;
            // Each handler is disposed only if present and is then set to null, so a second
            // Dispose call finds nothing left to release.
            if (m_AgentAdapterRouterI2 != null)
            {
                m_AgentAdapterRouterI2.Dispose();
            }
            m_AgentAdapterRouterI2 = null;

            if (m_AgentAdapterHomePlug != null)
            {
                m_AgentAdapterHomePlug.Dispose();
            }
            m_AgentAdapterHomePlug = null;

            if (m_AgentAdapterWLan != null)
            {
                m_AgentAdapterWLan.Dispose();
            }
            m_AgentAdapterWLan = null;
            

            if (m_AgentAdapterRouter != null)
            {
                m_AgentAdapterRouter.Dispose();
            }
            m_AgentAdapterRouter = null;


            if (m_AgentAdapterIPMac != null)
            {
                m_AgentAdapterIPMac.Dispose();
            }
            m_AgentAdapterIPMac = null;
            //-----------------------
            m_Ownername = null;
            m_sSessionID = null;
            m_ClientDataRootPath = null;
            m_caller = null;
            m_DbCMIOB = null;
            m_BgWorkerDB = null;
        }

    }
}
