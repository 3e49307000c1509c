/*
 * Tears down an adapter session and supplies a system-network agent that is created lazily and
 * replaced when broken. Dispose marks the instance disposed, aborts and cleans up, then disposes
 * the monitor, scan controller, info cache and polling worker in that order. It sets the stop
 * event before closing it, and finally drops the callback and database references. The
 * SystemNetworkAgent getter creates the agent on first read, and recreates it when its WCF
 * communication state is closed, closing or faulted, or when reading that state throws. Assigning
 * null through the setter makes the next read build a new agent.
 */
using System;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Net.NetworkInformation;

using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SystemNetwork;


namespace AdapterSupport
{
    internal sealed partial class AdapterSession : IAdapterHost, IAgentBaseCallback, IAgentSystemNetworkCallback, IDisposable
    {
        // Summary:
        //     Disposes the instance and releases resources.
        public void Dispose()
        {
            this.disposed = true;
            this.WriteTrace("Disposing");
            // Abort and Cleanup run while the monitor, controller, cache and worker below are
            // still live.
            this.Abort();
            this.Cleanup();

            if (this.adapterMonitor != null)
                this.adapterMonitor.Dispose();
            this.adapterMonitor = null;

            if (this.scanController != null)
                this.scanController.Dispose();
            this.scanController = null;

            if (this.infoCache != null)
                this.infoCache.Dispose();
            this.infoCache = null;

            if (this.pollingWorker != null)
                this.pollingWorker.Dispose();
            this.pollingWorker = null;

            // Set comes before Close so any thread blocked on the stop event is released, not left
            // waiting on a closed handle.
            if (this.stopEvent != null)
                this.stopEvent.Set();

            if (this.stopEvent != null)
                this.stopEvent.Close();
            this.stopEvent = null;

            if (this.exitedEvent != null)
                this.exitedEvent.Close();
            this.exitedEvent = null;

            this.managerCallback = null;
            this.databaseWorker = null;
             WriteTrace("Disposed");
        }
                
        private IAgentSystemNetwork SystemNetworkAgent
        {
            get
            {
                // Reached on the first read or after the setter stored null.
                if (this.systemNetwork == null)
                {
                    this.systemNetwork = CreateSystemNetwork();
                }
                else     //Normal execution via WCF
                {
                    try
                    {
                        // The cast assumes the agent is a WCF communication object; if it is not,
                        // the InvalidCastException goes to the catch below, which replaces the
                        // agent.
                        ICommunicationObject objec = (ICommunicationObject)this.systemNetwork;
                        {
                            // Only these three states trigger replacement; Created, Opening and
                            // Opened keep the current agent.
                            if (objec.State == CommunicationState.Closed ||
                                objec.State == CommunicationState.Closing ||
                                objec.State == CommunicationState.Faulted)
                            {
                                WriteTrace("Changing Callback object! Old State: " + objec.State.ToString());

                                this.systemNetwork = CreateSystemNetwork();

                                ICommunicationObject obje = (ICommunicationObject)this.systemNetwork;
                                WriteTrace("Changing Callback object! New State: " + obje.State.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception here, including a failed cast or a failed State read, also
                        // leads to a fresh agent.
                        WriteTrace("Changing Callback object cause of Exception: " + ex.Message);
                        this.systemNetwork = CreateSystemNetwork();
                    }
                }

                return this.systemNetwork;
            }

            set
            {
                // Null is only traced, then stored like any other value, so the next get creates a
                // new agent.
                if (value == null)
                {
                    this.WriteTrace("Resetting Callback object!");
                }

                this.systemNetwork = value;
            }
        }
    }
}
