/*
 * Exposes IManagAdapter as a WCF service by forwarding each operation to one AdapterSession. With
 * InstanceContextMode.Single, one service object serves every call, so the session and its
 * callback handler are shared by all clients. Each operation calls AddCallback before delegating;
 * an exception from either call is traced and rethrown unchanged, so the caller still sees the
 * fault. OnDispose disposes the session, then drops the handler.
 */
using Welvetro.MInfraIS2;
using MInfraIS2Agents;
using MgmtShared;
using System;
using System.Diagnostics;
using System.ServiceModel;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MInfraIS2.Info;
using AdapterSupport;

namespace MInfraIS2Mgmt
{
    /// <summary>
    /// Single means WCF builds one instance for all calls, so the constructor and its session
    /// creation run only once.
    /// </summary>
    [ServiceBehavior(Namespace = "MInfraIS2AgentsUH", InstanceContextMode=InstanceContextMode.Single)]
    public sealed class ManagAdapterIF : MgmtBase<IManagAdapter, IManagAdapterCallback>, IManagAdapter
    {
        private AdapterSession adapterSession;
        private ManagAdapterCallbackHandler callbackHandler;

        public ManagAdapterIF()
        {
            this.callbackHandler = new ManagAdapterCallbackHandler();
            // The session gets the handler at construction, before any Init call reaches it.
            this.adapterSession = new AdapterSession(callbackHandler);
        }

        protected override void OnDispose()
        {
            this.WriteTrace("MInfraIS2Mgmt OnDispose() called");

            // Disposing the session also disposes its monitor, controller, cache and worker.
            if (this.adapterSession != null)
                this.adapterSession.Dispose();
            this.adapterSession = null;

            this.callbackHandler = null;
        }

        bool IManagAdapter.Init(string workingDir, ServiceScanModeParams serviceScanModeParameters)
        {
            bool ret = false;
            try
            {
                AddCallback();
                // Init passes the working directory and scan parameters through unchanged and
                // returns the session's result.
                ret = this.adapterSession.Init(workingDir, serviceScanModeParameters);
            }
            catch (Exception ex)
            {
                this.WriteTrace(ex, "");
                // A bare throw keeps the original stack trace, unlike throw ex.
                throw;
            }

            // Reached only on success, so the value returned always comes from the session.
            return ret;
        }

        bool IManagAdapter.Resume()
        {
            bool ret = false;
            try
            {
                AddCallback();
                ret = this.adapterSession.Resume();
            }
            catch (Exception ex)
            {
                this.WriteTrace(ex, "");
                throw;
            }

            return ret;
        }

        void IManagAdapter.Start()
        {
            {
                try
                {
                    AddCallback();
                    this.adapterSession.Start();
                }
                catch (Exception ex)
                {
                    this.WriteTrace(ex, "");
                    throw;
                }
            }
        }

        void IManagAdapter.Stop()
        {
            {
                try
                {
                    AddCallback();
                    this.adapterSession.Stop();
                }
                catch (Exception ex)
                {
                    this.WriteTrace(ex, "");
                    throw;
                }
            }
        }

        void IManagAdapter.Abort()
        {
            try
            {
                AddCallback();
                this.adapterSession.Abort();
            }
            catch (Exception ex)
            {
                this.WriteTrace(ex, "");
                throw;
            }
        }

        void IManagAdapter.Cleanup()
        {
            try
            {
                AddCallback();
                this.adapterSession.Cleanup();
            }
            catch (Exception ex)
            {
                this.WriteTrace(ex, "");
                throw;
            }
        }

        /// <summary>
        /// The priority value is passed through without any range check here.
        /// </summary>
        void IManagAdapter.ChangePrio(int prio)
        {
            try
            {
                AddCallback();
                this.adapterSession.ChangePrio(prio);
            }
            catch (Exception ex)
            {
                this.WriteTrace(ex, "");
                throw;
            }
        }

        ManagerState IManagAdapter.GetAlive(bool returnData)
        {
            ManagerState mgrState;
            try
            {
                AddCallback();
                // returnData is forwarded as given; the state returned is the session's.
                mgrState = this.adapterSession.GetAlive(returnData);
            }
            catch (Exception ex)
            {
                mgrState = ManagerState.Dead;
                this.WriteTrace(ex, "");
                throw;
            }

            return mgrState;
        }

        void IManagAdapter.Command(ServiceCmd cmd, string param1, string param2)
        {
            try
            {
                AddCallback();
                // The command and both string parameters are forwarded unchanged.
                this.adapterSession.Command(cmd, param1, param2);
            }
            catch (Exception ex)
            {
                this.WriteTrace(ex, "");
                throw;
            }
        }

        void IManagAdapter.StartLEASpeedportFWUpgrade(MACAddress speedportDeviceNameMac, MACAddress leaMac, string speedportFWImageFN)
        {
            try
            {
                AddCallback();
                // The two MAC addresses and the image file name are forwarded unchanged.
                this.adapterSession.StartLEASpeedportFWUpgrade(speedportDeviceNameMac, leaMac, speedportFWImageFN);
            }
            catch (Exception ex)
            {
                this.WriteTrace(ex, "");
                throw;
            }
         }
        
        
        /// <summary>
        /// Conditional means calls are compiled away, with their arguments, unless DEBUGOUT is
        /// defined where the call is compiled; the catch blocks then only rethrow.
        /// </summary>
        [Conditional("DEBUGOUT")]
        private void WriteTrace(string text)
        {
            OutputHelper.WriteLine("MInfraIS2Mgmt " + text);
        }

        [Conditional("DEBUGOUT")]
        private void WriteTrace(Exception ex, string description)
        {
            // ToString on the exception adds its type, message and stack trace after the
            // description line.
            this.WriteTrace("Exception in " + description.ToString() + Environment.NewLine + ex.ToString());
        }
    }
}
