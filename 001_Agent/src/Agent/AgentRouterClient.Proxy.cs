/*
 * Tears down the client and manages its router proxy. Dispose sets the disposed flag, traces,
 * releases resources, then clears router and host. Assigning a non-null value to RouterProxy
 * stores it. Assigning null closes an existing proxy and clears the field, but if closing throws a
 * faulted-channel exception, the exception is only traced.
 */
#region Using
using System;
//
using System.Diagnostics;
using System.ServiceModel;
using Welvetro.MInfraIS2;
//
#endregion
//
namespace Agent {
    sealed partial class AgentRouterClient : IAgentBase,
        Welvetro.MInfraIS2.IAgentBaseCallback,
    Welvetro.MInfraIS2.IAgentRouterI2Callback,          // secondary interface
        IDisposable
    {
        #region IDisposable Members Override
        public void Dispose() {
            // this flag keeps reconnecting away
            isDisposed = true;
            StatusTrace($"{StringTable.bx(68)}");                                  // someone called me externally
            ((IAgentBase)this).ReleaseResources();
            router = null;
            host = null;
        }
        #endregion
        #region Ccroes-refernce (Secundary) objects
        // Sec Obj prop
        private IAgentRouterI2 RouterProxy {
            [DebuggerNonUserCode]
            get { return router; }
            [DebuggerNonUserCode]
            set {
                if (value != null) {
                    router = value;
                }
                else {
                    // check if we already have proxy -if yes remove it no mater how what happened at communication objetc
                    if (router != null) {
                        try {
                            MInfraIS2Core.InProcFactory.CloseProxy(router);
                            this.StatusTrace(StringTable.bx(6550) + typeof(IAgentRouterI2).ToString());
                            // Reached only when CloseProxy returns normally; a faulted close skips
                            // this line, so router keeps the old proxy.
                            router = null;
                        }
                        catch (CommunicationObjectFaultedException csException) {
                            this.StatusTrace(StringTable.bx(6619)
                                + csException.Message);
                            // Traces the inner exception only when there is one.
                            if (csException.InnerException != null) {
                                this.StatusTrace(StringTable.bx(6686) + csException.InnerException.ToString());
                            }
                        }
                    }
                    else {
                        // router is already null here, so it stays null.
                        router = value;
                    }
                }
            }
        }

        #endregion
    }
}
