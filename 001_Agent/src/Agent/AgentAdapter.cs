/*
 * Agent client classes close their in-process service proxies and leave the rest of their teardown
 * to AgentBase.DisposeBase. Each proxy property treats an assignment of null as a request to close
 * the current proxy through InProcFactory.CloseProxy and log the result. A non-null assignment
 * just stores the value. Two nested generic helpers of DisposalCoordinator each tear down an
 * AgentBase-derived object held in a field, write any exception to a debug log, and then drop the
 * reference.
 */
using System;
using Welvetro.MInfraIS2;
using MInfraIS2Core;

namespace Agent
{
    internal sealed partial class IpMacAgentClient : AgentBase, IDisposable, IAgentBaseCallback, IAgentIPMacCallback
    {
        public void Dispose()
        {
            this.Trace("AgentWlanAdapter disposed");
            AgentProxy = null;
            //Common dispose procedure in AgentBase
            base.DisposeBase();
        }

        private IAgentIPMac AgentIPMac
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.m_agentipmac;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                // There are three cases: a non-null value replaces the field without closing the
                // old proxy; null with a live proxy closes that proxy; null with no proxy leaves
                // the field null.
                if (value != null)
                {
                    this.m_agentipmac = value;
                }
                else if (this.m_agentipmac != null)
                {
                    try
                    {
                        InProcFactory.CloseProxy<IAgentIPMac>(this.m_agentipmac);
                        this.Trace("Disposed " + typeof(IAgentIPMac).ToString());
                        // The field is cleared only after CloseProxy returns. If closing throws,
                        // the field keeps the old proxy, and a later null assignment tries the
                        // close again.
                        this.m_agentipmac = null;
                    }
                    catch (System.Exception exception)
                    {
                        // Every exception type is swallowed here, and only its message and any
                        // inner exception are traced.
                        this.Trace("Error in dispose " + exception.Message);
                        if (exception.InnerException != null)
                        {
                            this.Trace("Error inner " + exception.InnerException.ToString());
                        }
                    }
                }
                else
                {
                    this.m_agentipmac = value;
                }
            }
        }
    }

    internal sealed partial class RouterAgentClient : AgentBase, IDisposable, IAgentBaseCallback, IAgentRouterCallback
    {
        public void Dispose()
        {
            this.log("AgentRouterAdapter disposed");
            //Common dispose procedure in AgentBase
            base.DisposeBase();
        }

        private IAgentRouter AgentRouter
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.m_agentRouter;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                // A single condition selects the close path here, so the else branch covers both a
                // non-null value and null over an already-empty field.
                if (value == null && this.m_agentRouter != null)
                {
                    try
                    {
                        InProcFactory.CloseProxy<IAgentRouter>(this.m_agentRouter);
                        this.log("Disposed " + typeof(IAgentRouter).ToString());
                        this.m_agentRouter = null;
                    }
                    catch (System.ServiceModel.CommunicationObjectFaultedException ex)
                    {
                        // Only a faulted-channel exception is caught. Any other exception from
                        // CloseProxy leaves the setter with the field unchanged.
                        this.log("Error in dispose " + ex.Message);

                        if (ex.InnerException != null)
                        {
                            this.log("Error inner " + ex.InnerException.ToString());
                        }
                    }
                }
                else
                {
                    this.m_agentRouter = value;
                }
            }
        }
    }

    internal sealed partial class HomePlugAgentClient : AgentBase, IDisposable, IAgentBaseCallback, IAgentHomePlugCallback
    {
        public void Dispose()
        {
            this.Trace("AgentHomeplugAdapter disposed");
            //Common dispose procedure in AgentBase
            base.DisposeBase();
        }

        private IAgentHomePlug AgentHomeplug
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.m_AgentHomeplug;
            }
            [System.Diagnostics.DebuggerNonUserCode]
            set
            {
                // The branches match the IP/MAC setter: store a non-null value, close a live proxy
                // on null, or keep null.
                if (value != null)
                {
                    this.m_AgentHomeplug = value;
                }
                else if (this.m_AgentHomeplug != null)
                {
                    try
                    {
                        InProcFactory.CloseProxy<IAgentHomePlug>(this.m_AgentHomeplug);
                        this.Trace("Disposed " + typeof(IAgentHomePlug).ToString());
                        this.m_AgentHomeplug = null;
                    }
                    catch (System.ServiceModel.CommunicationObjectFaultedException ex)
                    {
                        // As in the router setter, only CommunicationObjectFaultedException is
                        // handled here, and other failures reach the caller.
                        this.Trace("Error in dispose " + ex.Message);
                        if (ex.InnerException != null)
                        {
                            this.Trace("Error in dispose " + ex.InnerException.ToString());
                        }
                    }
                }
                else
                {
                    this.m_AgentHomeplug = value;
                }
            }
        }
    }

    internal sealed partial class DisposalCoordinator : SessionBase
    {
        private sealed partial class ComponentReleaser<T0> where T0 : AgentBase
        {
            /// <summary>
            /// Stop runs before the base teardown. If Stop throws, DisposeBase is skipped and the
            /// error is logged through _this.
            /// </summary>
            public void ReleaseComponent()
            {
                try
                {
                    this.disposable.Stop();
                    this.disposable.DisposeBase();
                }
                catch (System.Exception exception)
                {
                    _this.DebugOut("Error disposing: " + this.disposable.GetType()
                        .ToString() + " " + exception.ToString());
                }
                // This line still runs after a caught exception, so a failed release drops the
                // reference too.
                this.disposable = null;
            }
        }

        private sealed partial class HandleReleaser<T0> where T0 : AgentBase
        {
            /// <summary>
            /// DisposeBase runs before the object's own Dispose. If DisposeBase throws, Dispose is
            /// skipped and the error is logged through the owner's Coordinator, prefixed with the
            /// owner's Prefix.
            /// </summary>
            public void ReleaseHandle()
            {
                try
                {
                    this.disposable.DisposeBase();
                    this.disposable.Dispose();
                }
                catch (System.Exception exception)
                {
                    this.owner.Coordinator.DebugOut(this.owner.Prefix + this.disposable.GetType()
                        .ToString() + " " + exception.ToString());
                }
                this.disposable = null;
            }
        }
    }
}
