/*
 * Exposes a router agent as a WCF service with one instance for each session. Each instance
 * creates its own RouterScanController. Most operations run a base Check step first and call the
 * controller only when that step returns Ok, otherwise returning the check result. Before the
 * call, some operations also register the caller's callback. Exceptions from the controller are
 * logged through DebugError and rethrown, except in GetAlive, which reports an idle state instead.
 * The define at the top keeps the conditional DebugError(string) calls compiled in.
 */
#define EXTENDED_DEBUGOUT

namespace MInfraIS2Agents
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.ServiceModel;

    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Rtr;
    
    using Welvetro.MSystemHlp;
    using Welvetro.RtrAgent;

    #endregion

    /// <summary>
    /// Because of PerSession, each client session gets its own agent and therefore its own
    /// controller and device.
    /// </summary>
    [ServiceBehavior( InstanceContextMode = InstanceContextMode.PerSession, Namespace = "MInfraIS2AgentsBH" )]
    public sealed class AgentRouterIF : AgentBase<IAgentRouter, IAgentRouterCallback>, IAgentBase, IAgentRouter
    {
        #region Fields (1) 

        Interop.RouterScanController _AgentMain;

        #endregion Fields 

        #region Constructors (2) 

        public AgentRouterIF ()
            : base( AgentType.Router, false )
        {
            // Passes itself as the parent, so the controller can take the session id and callback
            // from it and set capabilities and abort timeout on it.
            _AgentMain = new Interop.RouterScanController( this );
        }

        #endregion Constructors 

        #region Properties (1) 

        protected override ICallbackHandler<IAgentRouterCallback> CreateCallbackInstance () {
            return new AgentRouterCallbackHandler( this );
        }

        #endregion Properties 

        #region Methods (13) 

        /// <summary>
        /// Logs an error if the agent is not idle when it is closed, but disposes the controller
        /// either way.
        /// </summary>
        protected override void OnDispose () {
            AgentState curState = GetState().actState;
            if ( curState != AgentState.AgIdle ) {
                DebugError( "Router agent got closed without cleanup (Status = " + curState.ToString() );
            }

            if ( _AgentMain != null ) {
                _AgentMain.Dispose();
            }
            // With the controller cleared, GetAlive falls back to the base implementation.
            _AgentMain = null;

        }

        /// <summary>
        /// No base Check step here: the priority goes to the controller directly after the callback
        /// is registered.
        /// </summary>
        public void ChangePrio(AgentPrio prio)
        {
            AddCallback();
            try {
                _AgentMain.AgentSetPriority( prio );
            } catch ( Exception ex ) {
                DebugError( ex, "ChangePrio" );
                throw;
            }
        }

        public Footprint GetFootprintTable ( int label ) {
            AddCallback();
            try {
                return _AgentMain.GetFootprintTable( label );
            } catch ( Exception ex ) {
                DebugError( ex, "GetFootprintTable" );
                throw;
            }
        }

        /// <summary>
        /// The callback is registered only when CheckInit returns Ok; otherwise the check result is
        /// returned and the controller is not called.
        /// </summary>
        public AgentReturn Init () {
            AgentReturn ret = CheckInit();
            if ( ret == AgentReturn.Ok ) {
                AddCallback();
                try {
                    return _AgentMain.AgentInit();
                } catch ( Exception ex ) {
                    DebugError( ex, "Init" );
                    throw;
                }
            }
            return ret;
        }

        /// <summary>
        /// Cleanup, Pause, Resume and Abort follow the Init pattern but do not register a callback.
        /// </summary>
        public AgentReturn Cleanup () {
            AgentReturn ret = CheckCleanup();
            if ( ret == AgentReturn.Ok ) {
                try {
                    return _AgentMain.AgentCleanup();
                } catch ( Exception ex ) {
                    DebugError( ex, "Cleanup" );
                    throw;
                }
            }
            return ret;
        }

        public AgentReturn Pause () {
            AgentReturn ret = CheckPause();
            if ( ret == AgentReturn.Ok ) {
                try {
                    return _AgentMain.AgentPause();
                } catch ( Exception ex ) {
                    DebugError( ex, "Pause" );
                    throw;
                }
            }
            return ret;
        }

        public AgentReturn Resume () {
            AgentReturn ret = CheckResume();
            if ( ret == AgentReturn.Ok ) {
                try {
                    return _AgentMain.AgentResume();
                } catch ( Exception ex ) {
                    DebugError( ex, "Resume" );
                    throw;
                }
            }
            return ret;
        }

        public AgentReturn Abort () {
            AgentReturn ret = CheckAbort();
            if ( ret == AgentReturn.Ok ) {
                try {
                    return _AgentMain.AgentAbort();
                } catch ( Exception ex ) {
                    DebugError( ex, "Abort" );
                    throw;
                }
            }
            return ret;
        }

        /// <summary>
        /// Never throws. Without a controller it uses the base result. On an exception it returns a
        /// fresh StateChange whose state is AgIdle.
        /// </summary>
        public override StateChange GetAlive ( bool WithCallback ) {
            StateChange ret = null;
            try {
                if ( _AgentMain != null ) {
                    ret = _AgentMain.AgentGetAlive( WithCallback );
                }
                else {
                    ret = base.GetAlive( WithCallback );
                }
            } catch ( Exception ex ) {
                DebugError( ex, "GetAlive" );
                ret = new StateChange();
                ret.actState = AgentState.AgIdle;
            }
            return ret;
        }
        #region #Implementation of IAgentRouter

        /// <summary>
        /// StartRouterScanning and StartGetStatus share the CheckStartXXX precondition before
        /// handing the call to the controller.
        /// </summary>
        AgentReturn IAgentRouter.StartRouterScanning ( AgentPrio prio, string rFootPrintFile, string wFootPrintFile, Guid guid ) {
            AgentReturn ret = base.CheckStartXXX();
            if ( ret == AgentReturn.Ok ) {
                AddCallback();
                try {
                    return _AgentMain.AgentStartRouterScanning( prio, rFootPrintFile, wFootPrintFile, guid );
                } catch ( Exception e ) {
                    DebugError( e, "StartRouterScanning" );
                    throw;
                }
            }
            return ret;
        }

        AgentReturn IAgentRouter.StartGetStatus ( AgentPrio prio, string deviceFootprintFile ) {
            AgentReturn ret = base.CheckStartXXX();
            if ( ret == AgentReturn.Ok ) {
                AddCallback();
                try {
                    return _AgentMain.AgentStartGetStatus( prio, deviceFootprintFile );
                } catch ( Exception e ) {
                    DebugError( e, "StartGetStatus" );
                    throw;
                }
            }
            return ret;
        }

        //GetExtData ///////////////////////////////////////////////////////////////////////////////////
        AgentReturn IAgentRouter.GetExtData () {
            // Gated by CheckPause, not CheckStartXXX, before the controller starts the
            // extended-data request.
            AgentReturn ret = base.CheckPause();
            if ( ret == AgentReturn.Ok ) {
                AddCallback();
                try {
                    return _AgentMain.AgentStartGetExtData();
                } catch ( Exception e ) {
                    DebugError( e, "GetExtData" );
                    throw;
                }
            }
            return ret;
        }
        //GetStatus ///////////////////////////////////////////////////////////////////////////////////
        AgentReturn IAgentRouter.GetDeviceInfoData () {
            // Also gated by CheckPause; exceptions from this call are logged with the label
            // GetStatus.
            AgentReturn ret = base.CheckPause();
            if ( ret == AgentReturn.Ok ) {
                AddCallback();
                try {
                    return _AgentMain.AgentStartDeviceInfoData();
                } catch ( Exception e ) {
                    DebugError( e, "GetStatus" );
                    throw;
                }
            }
            return ret;
        }

        //Private Funktions////////////////////////////////////////////////////////////////////
        private void DebugError ( Exception ex, string SourceFunction ) {
            // Puts the operation name and the full exception text on separate lines of one
            // message.
            DebugError( "exception in " + SourceFunction + "\r\n" +
                        ex.ToString() );
        }

        /// <summary>
        /// Calls to this overload, and evaluation of their arguments, are compiled only when
        /// EXTENDED_DEBUGOUT is defined, as the define at the top of this file does.
        /// </summary>
        [Conditional( "EXTENDED_DEBUGOUT" )]
        private void DebugError ( string err ) {
            // Each line carries the short session id, so output from concurrent sessions can be
            // told apart.
            OutputHelper.WriteLine( "Error in Router.Agent [" + GetShortSessionID() + "] " + err );
        }
        #endregion

        #region IAgentBase Members

        /// <summary>
        /// Explicit IAgentBase members that forward to the base implementation.
        /// </summary>
        void IAgentBase.EnableTracing () {
            
            base.EnableTracing();
        }

        CapabilitiesFlags IAgentBase.GetCapabilities (){            
            return base.GetCapabilities();
        }

        #endregion
        #endregion Methods 
    }
}
