/*
 * Implements the IP/MAC agent as a per-session service: each session gets its own instance, which
 * creates an IpMacScanner bound to itself and an AgentIPMacCallbackHandler for callbacks. Each
 * lifecycle call (Init, StartScan, Pause, Resume, Abort, Cleanup) first runs the base class check
 * for that transition. It forwards to the matching Program_ method on the scanner only when the
 * check returns AR_OK; otherwise it returns the check's result unchanged. Exceptions from the
 * scanner are logged and rethrown to the caller. OnDispose cleans up and disposes the scanner,
 * then clears it, so later calls reach no scanner.
 */
#define DEBUGOUT
using App.Network;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using System;
using System.Diagnostics;
using System.ServiceModel;

namespace MInfraIS2Agents
{
    /// <summary>
    /// PerSession gives each client session its own agent and therefore its own scanner.
    /// </summary>
    [ServiceBehavior(Namespace= "MInfraIS2AgentsBH", InstanceContextMode = InstanceContextMode.PerSession)]
    public sealed class AgentIPMacIF : AgentBase<IAgentIPMac, IAgentIPMacCallback>, IAgentIPMac
    {
        // Fields
        private IpMacScanner _program;

        public AgentIPMacIF()
            : base(AgentType.AT_IPMAC, false)
        {
            // Passing this gives the scanner the agent as IAgentBaseMainProtected, and the
            // scanner's constructor reads the short session ID from it straight away.
            this._program = new IpMacScanner(this);
        }

        protected override ICallbackHandler<IAgentIPMacCallback> CreateCallbackInstance()
        {
            return new AgentIPMacCallbackHandler(this);
        }

        protected override void OnDispose()
        {
            // A state other than halted is only logged; cleanup proceeds in either case.
            AgentState actState = base.GetState().actState;
            if (actState != AgentState.AS_HALTED)
            {
                this.DebugMessage("IPMac: OnDispose: GetState(): " + actState.ToString());
            }
            if (this._program != null)
            {
                // The cleanup result is ignored. Dispose runs whatever cleanup returns, but if
                // cleanup throws, both Dispose and the clearing of the field are skipped.
                AgentReturn result = this._program.Program_cleanup();
                this._program.Dispose();
            }
            this._program = null;
        }

        
        public void ChangePrio(AgentPrio prio)
        {
            // No state check is made here, and AddCallback runs even when no scanner exists.
            base.AddCallback();
            if (this._program != null)
            {
                try
                {
                    this._program.Program_set_priority (prio);
                }
                catch (Exception exception)
                {
                    this.DebugMessage(exception, "AgentIPMacIF ChangePrio");
                    throw;
                }
            }
        }

        public Footprint GetFootprintTable(int label)
        {
            base.AddCallback();
            // Stays null when the scanner has already been cleared.
            Footprint footprintTable = null;
            if (this._program != null)
            {
                try
                {
                    footprintTable = this._program.Program_send_footprint_table(label);
                }
                catch (Exception exception)
                {
                    this.DebugMessage(exception,"GetFootprintTable");
                    throw;
                }
            }
            return footprintTable;
        }

        public AgentReturn Init()
        {
            AgentReturn result = base.CheckInit();
            if (result == AgentReturn.AR_OK)
            {
                if (this._program != null)
                {
                    // AddCallback runs only after the state check passes and a scanner exists,
                    // unlike in ChangePrio.
                    base.AddCallback();
                    try
                    {
                        result = this._program.Program_init();
                    }
                    catch (Exception exception)
                    {
                        this.DebugMessage(exception,"AgentIPMac Init");
                        throw;
                    }
                }
            }
            return result;
        }

        public AgentReturn Cleanup()
        {
            // Unlike Init and StartScan, Cleanup does not call AddCallback.
            AgentReturn result = base.CheckCleanup();
            if (result == AgentReturn.AR_OK)
            {
                if (this._program != null)
                {
                    try
                    {
                        result = this._program.Program_cleanup();
                    }
                    catch (Exception exception)
                    {
                        this.DebugMessage(exception, "AgentIPMac Cleanup");
                        throw;
                    }
                }
            }
            return result;
        }

        public AgentReturn Pause()
        {
            AgentReturn result = base.CheckPause();
            // Both conditions are tested together; with no scanner, the check's AR_OK is returned.
            if ((result == AgentReturn.AR_OK) && (this._program != null))
            {
                try
                {
                    result = this._program.Program_pause();
                }
                catch (Exception exception)
                {
                    this.DebugMessage(exception, "AgentIPMac Pause");
                    throw;
                }
            }
            return result;
        }

        public AgentReturn Resume()
        {
            AgentReturn result = base.CheckResume();
            if ((result == AgentReturn.AR_OK) && (this._program != null))
            {
                try
                {
                    result = this._program.Program_resume();
                }
                catch (Exception exception)
                {
                    this.DebugMessage(exception, "AgentIPMac Resume");
                    throw;
                }
            }
            return result;
        }

        public AgentReturn Abort()
        {
            AgentReturn result = base.CheckAbort();
            if (result == AgentReturn.AR_OK)
            {
                if (this._program != null)
                {
                    try
                    {
                        result = this._program.Program_abort();
                    }
                    catch (Exception exception)
                    {
                        this.DebugMessage(exception, "AgentIPMac Abort");
                        throw;
                    }
                }
            }
            return result;
        }

        public AgentReturn StartScan (string AdapterDeviceID, int TimerIntervall, string clientDataRootPath)
        {
            AgentReturn result = base.CheckStartXXX();
            if (result == AgentReturn.AR_OK)
            {
                if (this._program != null )
                {
                    base.AddCallback();
                    try
                    {
                        // The adapter ID, timer interval and data root path are passed to the
                        // scanner unchanged.
                        result = this._program.Program_start(AdapterDeviceID, TimerIntervall, clientDataRootPath);
                    }
                    catch (Exception exception)
                    {
                        this.DebugMessage(exception, "AgentIPMac StartScan");
                        throw;
                    }
                }
            }
            return result;
        }

        [Conditional ("DEBUGOUT")]
        private void DebugMessage(Exception e, string str)
        {
            // The message is built from two StringTable entries placed around the caption,
            // followed by a newline and the full exception text.
            this.DebugMessage(StringTable.Get(912) + str.ToString() + StringTable.Get(939) + Environment.NewLine + e.ToString());
        }

        [Conditional ("DEBUGOUT")]
        private void DebugMessage(string str)
        {
            // Each line is prefixed with the agent's short session ID.
            OutputHelper.WriteLine("ID: " + base.GetShortSessionID() + ": " + str);
        }

        /// <summary>
        /// These two explicit interface members only forward to the base class.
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
