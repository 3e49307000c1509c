/*
 * Exposes the adapter agent as a per-session WCF service and relays each request to a ProxyHost
 * created with the instance. The lifecycle calls Init, Cleanup, Pause, Resume, Abort and StartScan
 * first ask the base class whether the current state allows them. They call into ProxyHost only
 * when that check returns success. The other methods forward without a state check. ChangePrio,
 * GetFootprintTable, Init and StartScan also register the client's callback through AddCallback.
 * Every forwarded call traces any exception and rethrows it, so the client sees the original
 * failure.
 */
#define DEBUGOUT
using System;
using System.ServiceModel;
using System.Diagnostics;

using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using MInfraIS2Core;
using MInfraIS2Agents;
using Info = Welvetro.MInfraIS2.Info;
using SystemNetwork = Welvetro.MSystemHlp.SystemNetwork;

namespace MInfraIS2Agents
{
    /// <summary>
    /// PerSession makes WCF keep one instance, and so one ProxyHost, for each client session.
    /// </summary>
    [ServiceBehavior(Namespace = "MInfraIS2AgentsBH", InstanceContextMode = InstanceContextMode.PerSession)]
    public sealed class AgentAdapterIF : AgentBase<IAgentAdapter, IAgentAdapterCallback>, IAgentAdapter, IAgentBaseMainProtected<IAgentAdapterCallback>
    {
        string m_LogPrefix = string.Empty;
        private Agent.ProxyHost m_Main;
#region IAgentAdapter-methods

        /// <summary>
        /// The base is given the agent type. The ProxyHost gets this instance as its caller and
        /// reads the short session ID from it in its constructor.
        /// </summary>
        public AgentAdapterIF()
            : base(AgentType.Adapter, false)
        {
            m_Main = new Agent.ProxyHost(this);
            m_LogPrefix = string.Empty;
        }
        /// <summary>
        /// Overrides the protected factory that the base class uses to build the callback handler,
        /// which fans notifications out to clients.
        /// </summary>
        protected override ICallbackHandler<IAgentAdapterCallback> CreateCallbackInstance()
        {
            return new AgentAdapterCallbackHandler(this);
        }
        /// <summary>
        /// Disposal hook: an agent that is not yet inactive only gets a warning trace, and teardown
        /// goes on anyway.
        /// </summary>
        protected override void OnDispose()
        {
            AgentState curState = base.GetState().actState;
            if (curState != AgentState.AS_INACTIVE)
            {
                TraceOut(SR.GetString(SR2.X1168_Warning_DisposeWhereA) + curState.ToString());
            }

            if (m_Main != null)
            {
                // CleanUp runs while the handlers still exist, since ProxyHost.Dispose disposes
                // them and sets them to null; m_Main is then nulled so a repeat call skips this
                // block.
                m_Main.CleanUp();
                m_Main.Dispose();
            }
            m_Main = null;
        }
		//-----------------------------------------------------------------

        public void ChangePrio(AgentPrio prio)
        {
            TraceOut(SR.GetString(SR2.X1169_IF_ChangePrio) + prio.Prio.ToString());
            base.AddCallback();
            //--------------------------------
            try
            {
                m_Main.ChangePrio(prio);
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1170_Exception_ChangePrio));
                throw;
            }
        }
        //---------------------------------------------------------------
        public Footprint GetFootprintTable(int label)
        {
            TraceOut(SR.GetString(SR2.X1171_IF_GetFootprintTable));
            base.AddCallback();
            //--------------------------------
            try
            {
                return m_Main.GetFootprintTable(label);
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1172_Exception_GetFootprintTab));
                throw;
            }
        }
        //--------------------------------
        public AgentReturn Init()
        {
            // Starts as error but is overwritten by CheckInit at once, so a rejected state returns
            // CheckInit's own result without touching ProxyHost.
            AgentReturn retVal = AgentReturn.AGENT_RETURN_ERROR;
            TraceOut(SR.GetString(SR2.X1173_IF_Init));
            retVal = base.CheckInit();
            if (retVal == AgentReturn.AGENT_RETURN_SUCCESS)
            {
                // The callback is registered only after the state check passes.
                base.AddCallback();
                //--------------------------------
                try
                {
                    retVal = m_Main.Init();
                }
                catch (Exception e)
                {
                    TraceOut(e, SR.GetString(SR2.X1173_IF_Init));
                    throw;
                }
            }
            return retVal;
        }
        //------------
        public AgentReturn Cleanup()
        {
            // Unlike Init, Cleanup does not call AddCallback; the result, success or not, is
            // traced before it is returned.
            AgentReturn retVal = AgentReturn.AGENT_RETURN_ERROR;
            TraceOut(SR.GetString(SR2.X1174_IF_Cleanup));
            retVal = base.CheckCleanup();

            if (retVal == AgentReturn.AGENT_RETURN_SUCCESS)
            {
                try
                {
                    retVal = m_Main.CleanUp();
                }
                catch (Exception e)
                {
                    TraceOut(e, SR.GetString(SR2.X1175_Exception_Cleanup));
                    throw;
                }
            }
            TraceOut(SR.GetString(SR2.X1176_IF_Cleanup_RET) + retVal.ToString());
            return retVal;
        }
        //------------
        public AgentReturn Pause()
        {
            // Uses the same gate as Init: ProxyHost.Pause runs only when CheckPause returns
            // success, and otherwise that code is returned as is.
            AgentReturn retVal = AgentReturn.AGENT_RETURN_ERROR;
            TraceOut(SR.GetString(SR2.X1177_IF_StartScan));
            retVal = base.CheckPause();

          if (retVal == AgentReturn.AGENT_RETURN_SUCCESS)
            {
                try
                {
                    retVal = m_Main.Pause();
                }
                catch (Exception e)
                {
                    TraceOut(e, SR.GetString(SR2.X1177_IF_StartScan));
                    throw;
                }
            }
            return retVal;
        }
        //------------
        public AgentReturn Resume()
        {
            // Gated by CheckResume in the same way as Pause.
            AgentReturn retVal = AgentReturn.AGENT_RETURN_ERROR;
            TraceOut(SR.GetString(SR2.X1178_IF_ResumeScan));
            retVal = base.CheckResume();

            if (retVal == AgentReturn.AGENT_RETURN_SUCCESS)
            {
                try
                {
                    retVal = m_Main.Resume();
                }
                catch (Exception e)
                {
                    TraceOut(e, SR.GetString(SR2.X1178_IF_ResumeScan));
                    throw;
                }
            }
            return retVal;
        }
        //------------
        public AgentReturn Abort()
        {
            // Gated by CheckAbort; the result is traced on both paths.
            AgentReturn retVal = AgentReturn.AGENT_RETURN_ERROR;
            TraceOut(SR.GetString(SR2.X1179_IF_Abort));
            retVal = base.CheckAbort();

            if (retVal == AgentReturn.AGENT_RETURN_SUCCESS)
            {
                try
                {
                    retVal = m_Main.Abort();
                }
                catch (Exception e)
                {
                    TraceOut(e, SR.GetString(SR2.X1180_Exception_Abort));
                    throw;
                }
            }
            TraceOut(SR.GetString(SR2.X1181_IF_Abort_RET) + retVal.ToString());
            return retVal;
        }
        //------------
        public AgentReturn StartScan(Info.CMIOB_Adapter CMIOB_Adapter
                                     , Info.CMIOB_Adapter CMIOB_AdapterLast
                                     , SystemNetwork.AdapterInfoChanges AdaptInfoChanges
                                     , string ClientDataRootPath)
        {
            // The adapter is traced before the state check, so a null adapter throws here whatever
            // the state.
            TraceOut(SR.GetString(SR2.X1182_IF_StartScan) + CMIOB_Adapter.ToString());
            AgentReturn retVal = base.CheckStartXXX();
            int lSub;
            if (retVal == AgentReturn.AGENT_RETURN_SUCCESS)
            {
                // The log prefix is the first five characters of the device ID, or the whole ID if
                // shorter; for example, "ABCDEFG" becomes "ABCDE". It also becomes the agent ID,
                // and traces from here on carry it.
                lSub = Math.Min(CMIOB_Adapter.DeviceID.Length, 5);
                m_LogPrefix = CMIOB_Adapter.DeviceID.Substring(0, lSub);
                base.SetAgentID(m_LogPrefix);
                //--------------------------------
                base.AddCallback();
                //--------------------------------
                try
                {
                    retVal = m_Main.StartScan(CMIOB_Adapter, CMIOB_AdapterLast, AdaptInfoChanges, 10, ClientDataRootPath);
                }
                catch (Exception e)
                {
                    TraceOut(e, SR.GetString(SR2.X1183_Exception_StartScan));
                    throw;
                }
            }

            return retVal;
        }
        //------------
        public AgentReturn ChangeEvent(Info.CMIOB_Adapter CMIOB_AdapterAct
                                     , Info.CMIOB_Adapter CMIOB_AdapterLast
                                     , SystemNetwork.AdapterInfoChanges AdaptInfoChanges
                                     , IPAddressesChange iPAddressesChange)
        {
            // No state check and no AddCallback: every change is forwarded, and success is
            // reported whenever ProxyHost returns without throwing.
            TraceOut(SR.GetString(SR2.X1184_IF_ChangeEvents) + CMIOB_AdapterAct.ToString());

            //-----------------------
            try
            {
                m_Main.ChangeEvent(CMIOB_AdapterAct, CMIOB_AdapterLast, AdaptInfoChanges, iPAddressesChange);
                 return AgentReturn.AGENT_RETURN_SUCCESS;
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1185_Exception_ChangeEvents));
                throw;
            }
        }
        public void ForceWLanRefresh(string ProfileName)
        {
            //-------------
            try
            {
                // The profile name is passed to ProxyHost unchanged.
                m_Main.ForceWLanRefresh(ProfileName);
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1186_Exception_ForceWLanRefr));
                throw;
            }
        }

        //--------------------------
        public void ForceAdapterActionMode(AdapterActionModeParamsEx ActionModeParamsEx)
        {         
            //-------------
            try
            {
                m_Main.ForceAdapterActionMode(ActionModeParamsEx);
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1186_Exception_ForceWLanRefr));
                throw;
            }
        }

        public void ForceRouterAcquireExtData()
        {
            //-------------
            try
            {
                m_Main.ForceRouterAcquireExtData();
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1186_Exception_ForceWLanRefr));
                throw;
            }
        }

        public void ForceRouterAcquireDeviceInfoData()
        {
            //-------------
            try
            {
                m_Main.ForceRouterAcquireDeviceInfoData();
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1186_Exception_ForceWLanRefr));
                throw;
            }
        }

        public void SetClientDataRootPath(string ClientDataRootPath)
        {
            //-------------
            try
            {
                // Sets the root path on ProxyHost directly, apart from the path that StartScan
                // also passes in.
                m_Main.SetClientDataRootPath(ClientDataRootPath);
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1186_Exception_ForceWLanRefr));
                throw;
            }
        }

        /// <summary>
        /// Both arguments are ActionMode, so they could be swapped without a compile error.
        /// </summary>
        public void VolatileOverrideActionMode(ActionMode add2volActionState, ActionMode remove4volActionState)
        {
            //-------------
            try
            {
                m_Main.VolatileOverrideActionMode(add2volActionState, remove4volActionState);
            }
            catch (Exception e)
            {
                TraceOut(e, SR.GetString(SR2.X1186_Exception_ForceWLanRefr));
                throw;
            }
           
           
        }
#endregion IAgentAdapter-methods

        /// <summary>
        /// Builds one message from a resource label, the context text and the full exception text
        /// on a new line. This overload is not marked Conditional, so the message is built even
        /// when DEBUGOUT is undefined; only the final write is dropped.
        /// </summary>
        void TraceOut(Exception E, string s)
        {
            TraceOut(SR.GetString(SR2.X1188_Exception_In) + s.ToString() + "Exception: " +
                                 Environment.NewLine + E.ToString() );
        }

        //************************************************************
        [Conditional("DEBUGOUT")]
        private void TraceOut(string s)
        {
            MTraceBase.Trace(
                string.Format("{0}:{1}: {2}", base.GetShortSessionID(), m_LogPrefix, s));
            
        }

        /// <summary>
        /// These explicit interface members forward to the base class versions.
        /// </summary>
        void IAgentBase.EnableTracing()
        {
            base.EnableTracing();
        }

        CapabilitiesFlags IAgentBase.GetCapabilities()
        {
            return base.GetCapabilities();
        }
    }
}
