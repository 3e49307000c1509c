/*
 * Runs the IP/MAC scan for one agent session, and also serves as the scan listener and the ARP
 * agent callback. The constructor takes the calling agent, caches its short session ID and uses a
 * DBCMIOBWorker as its database. Adapter, address range, timer, stop event, scan thread and scan
 * context are kept as fields, guarded by several separate lock objects. Dispose sets the disposed
 * flag, releases the timer, ARP proxy and stop event, and drops references to the adapter,
 * context, registry and agent.
 */
namespace App.Network
{
    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Info;
    using MInfraIS2Agents;
    using MInfraIS2Core;
    using System;
    using System.Diagnostics;
    using System.Net;
    using System.ServiceModel;
    using System.Threading;

    internal sealed partial class IpMacScanner : IScanListener, IAgentArpCallback, IAgentBaseCallback, IDisposable
    {
        // Fields
        private const long networkFilterA = 0x102a8c0L;
        /// <summary>
        /// Masks that keep the low three, two and one bytes of a 32-bit value.
        /// </summary>
        private const long mask24 = 0xffffffL;
        private const long mask16 = 0xffffL;
        private const long mask8 = 0xffL;
        private const long mask7High = 0xfe02a8c0L;
        private const string defaultGateway = "192.168.2.254";
        private const int scanTimeoutMs = 0x3a980;
        private const int retryCount = 1;
        private string[] endpointNames = new string[] { StringTable.Get(5537), StringTable.Get(5558), "" };
        private readonly DBCMIOBWorker dbWorker = new DBCMIOBWorker();
        private IManagMIOBDatabase database;
        private bool isRunning;
        private object pauseLock = new object();
        private IAgentArp arpProxy;
        private object resultLock = new object();
        private Timer scanTimer;
        private DateTime lastScanTime;
        private object callbackLock = new object();
        private CallbackRegistry callbackRegistry;
        private IAgentBaseMainProtected<IAgentIPMacCallback> mainAgent;
        private CMIOB_Adapter adapterInfo;
        private IPAddress firstAddress;
        private IPAddress lastAddress;
        private IPAddress networkAddress;
        private string adapterName;
        private string shortSessionId;
        private ManualResetEvent stopEvent;
        private Thread scanThread;
        private object stateLock;
        /// <summary>
        /// The field is volatile, so a thread that reads it without a lock sees a write made by
        /// Dispose on another thread.
        /// </summary>
        private volatile bool disposed;
        private ScanContext scanContext;
        private string statusText;

        // Methods
        internal IpMacScanner(IAgentBaseMainProtected<IAgentIPMacCallback> pComAgent)
        {
            this.mainAgent = pComAgent;
            // GetShortSessionID is called immediately, so a null agent makes the constructor throw
            // a NullReferenceException.
            this.shortSessionId = this.mainAgent.GetShortSessionID();
            // The database interface and the worker field refer to the same object.
            this.database = this.dbWorker;
        }

        /// <summary>
        /// This does not stop or join scanThread. It only marks the scanner disposed, disposes the
        /// timer, closes the ARP proxy and drops its references.
        /// </summary>
        public void Dispose()
        {
            this.disposed = true;
            if (this.scanTimer != null)
            {
                this.scanTimer.Dispose();
                this.scanTimer = null;
            }
            // Assigning null goes through the ArpProxy setter, which closes any existing proxy.
            this.ArpProxy = null;
            if (this.stopEvent != null)
            {
                this.stopEvent.Close();
                this.stopEvent = null;
            }
            this.adapterInfo = null;
            this.scanContext = null;
            this.callbackRegistry = null;
            this.mainAgent = null;
        }

        private IAgentArp ArpProxy
        {
            [DebuggerNonUserCode]
            get
            {
                return this.arpProxy;
            }
            [DebuggerNonUserCode]
            set
            {
                // A null assignment closes an existing proxy. If the channel is faulted, the
                // exception and its inner exception are logged with StringTable prefixes, and the
                // field keeps the faulted reference because the return skips the final assignment.
                // A non-null assignment replaces the field without closing the previous proxy.
                if (value == null)
                {
                    if (this.arpProxy != null)
                    {
                        try
                        {
                            InProcFactory.CloseProxy<IAgentArp>(this.arpProxy);
                            // This log line is written only after CloseProxy returns without
                            // throwing.
                            this.DebugMessage(StringTable.Get(4395) + typeof(IAgentArp).ToString());
                            this.arpProxy = null;
                        }
                        catch (CommunicationObjectFaultedException exception)
                        {
                            this.DebugMessage(StringTable.Get(4456) + exception.ToString());
                            if (exception.InnerException != null)
                            {
                                this.DebugMessage(StringTable.Get(4513) + exception.InnerException.ToString());
                            }
                        }
                        return;
                    }
                }
                this.arpProxy = value;
            }
        }
    }
}
