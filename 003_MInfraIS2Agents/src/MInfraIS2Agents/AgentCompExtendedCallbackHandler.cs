/*
 * Forwards the agent's IsAlive and Finished notifications to every client callback listed in
 * MyCallbacks. Each client call is wrapped so that communication, disposed-object and timeout
 * exceptions are traced rather than raised. The same file also declares static state for
 * LocalShareMonitor. That state includes a subscriber event updated without locks, a retry limit
 * with wait times, and a WMI query for Win32_Share on the local machine. Because of this #define,
 * calls to the Conditional("DEBUGOUT") trace method in this file are compiled in.
 */
#define DEBUGOUT
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Diagnostics;
using System.Management;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;

namespace MInfraIS2Agents {
  public sealed class AgentCompExtendedCallbackHandler :
           AgentBaseCallbackHandler<IAgentCompExtendedCallback>,
           ICallbackHandler<IAgentCompExtendedCallback>,
           ICallbackMgmt<IAgentCompExtendedCallback>,
           IAgentBaseCallback,
           IAgentCompExtendedCallback {
    /// <summary>
    /// The calling agent goes to the base handler, which manages the callback list used by IsAlive
    /// and Finished.
    /// </summary>
    public AgentCompExtendedCallbackHandler(IAgentBaseMainProtected<IAgentCompExtendedCallback> callingAgent)
    : base(callingAgent) { }


    #region VCA Callback Impl
    /// <summary>
    /// The message reaches the trace only while DEBUGOUT is defined in this file; otherwise the
    /// call is removed at compile time.
    /// </summary>
    public override void SignalDebugOut(string str) {
      CallbackDebugout(str);
    }

    /// <summary>
    /// send empty message to client
    /// </summary>
    public void IsAlive() {
      Action<IAgentCompExtendedCallback> proc = p => SafeIsAlive(p);
      // MyCallbacks is read once, so the loop and the count check below use the same list.
      List<IAgentCompExtendedCallback> callbacks = MyCallbacks;
      callbacks.ForEach(proc);
      // A count other than one, for example 0 with no client or 2 with two clients, is traced as
      // unusual.
      if (callbacks.Count != 1) CallbackDebugout("IsAlive Count : " + callbacks.Count.ToString());
    }

    /// <summary>
    /// signals the agent that a thread wants to exit
    /// </summary>
    public void Finished() {
      Action<IAgentCompExtendedCallback> proc = p => SafeFinished(p);
      List<IAgentCompExtendedCallback> callbacks = MyCallbacks;
      callbacks.ForEach(proc);
      if(callbacks.Count != 1) CallbackDebugout("Finished Count : " + callbacks.Count.ToString());
    }
    #endregion

    #region Debugout
    [Conditional("DEBUGOUT")]
    private void CallbackDebugout(string writeString) {
      MTraceBase.Trace("AgentCompExt " + writeString);
    }

    #endregion

    /// <summary>
    /// These explicit interface implementations forward to the base class, so state and priority
    /// changes are handled there.
    /// </summary>
    void IAgentBaseCallback.StateChanged(StateChange State) {
      base.StateChanged(State);
    }
    void IAgentBaseCallback.PrioChanged(PrioChange PChange) {
      base.PrioChanged(PChange);
    }

    #region SafeXXX_callback
    /// <summary>
    /// safe caller wrapper for callback routine
    /// </summary>
    private void SafeIsAlive(IAgentCompExtendedCallback p) {
      // Only these three exception types are caught. Any other exception leaves ForEach and skips
      // the clients that remain in the list.
      try {
        p.IsAlive();
      } catch (CommunicationException com) {
        CallbackDebugout("SafeIsAlive : " + com.ToString());
      } catch (System.ObjectDisposedException od) {
        CallbackDebugout("SafeIsAlive : " + od.ToString());
      } catch (System.TimeoutException to) {
        CallbackDebugout("SafeIsAlive : " + to.ToString());
      } 
    }
    /// <summary>
    /// safe caller wrapper for callback routine
    /// </summary>
    private void SafeFinished(IAgentCompExtendedCallback p) {
      try {
        p.Finished();
      } catch (CommunicationException com) {
        CallbackDebugout("SafeFinished : " + com.ToString());
      } catch (System.ObjectDisposedException od) {
        CallbackDebugout("SafeFinished : " + od.ToString());
      } catch (System.TimeoutException to) {
        CallbackDebugout("SafeFinished : " + to.ToString());
      } 
    }

    #endregion

  }

}

namespace Agents.Internal {
  internal static partial class LocalShareMonitor {
    /// <summary>
    /// Delegate field behind the SharesChanged event. It is changed only through the add and remove
    /// accessors below.
    /// </summary>
    private static GenericEventHandler<LocalSharesEventArgs> ShareChangedData;
    static bool watcherActive;
    static Thread processorThread = null;
    static AgentDatabaseBridge databaseBridge = null;
    static int watcherThreadSignal = 0;
    static AutoResetEvent[] eventCheckList = null;
    static AutoResetEvent onDemandEvent = null;
    static AutoResetEvent watcherThreadDone = null;


    static Int32 maxTries = 5;
    /// <summary>
    /// Values are in milliseconds, so 1000*15 is 15 000 ms. The six entries cover indices 0 to 5,
    /// and the highest index equals maxTries.
    /// </summary>
    static Int32[] waitIntervalls = new
      Int32[] { 0, //nutzen der ersten Intervalls sinnlos 
                     1000*10, //10sec
                     1000*15, //15sec
                     1000*20, //20sec
                     1000*33, //33sec
                     1000*45  //45sec++
        };
    static ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_Share");
    /// <summary>
    /// The "." in the path means the local computer, so the query lists shares on this machine
    /// only.
    /// </summary>
    static ManagementScope scope = new ManagementScope(@"\\.\root\CIMV2");



    #region Watcher management calls all static for easy access everywhere.
    /// <summary>
    /// Each accessor reads the current delegate and builds the combined list. CompareExchange then
    /// publishes it only if the field still holds the value that was read; otherwise the loop
    /// repeats. This keeps a concurrent add or remove from being lost without taking a lock.
    /// </summary>
    internal static event GenericEventHandler<LocalSharesEventArgs> SharesChanged {
      add {
        GenericEventHandler<LocalSharesEventArgs> prevHandler;
        GenericEventHandler<LocalSharesEventArgs> newHandler;
        do {
          prevHandler = LocalShareMonitor.ShareChangedData;
          newHandler = (GenericEventHandler<LocalSharesEventArgs>)Delegate.Combine(prevHandler, value);
        } while (Interlocked.CompareExchange<GenericEventHandler<LocalSharesEventArgs>>(ref LocalShareMonitor.ShareChangedData,
                                 newHandler, prevHandler) != prevHandler);
      }
      remove {
        GenericEventHandler<LocalSharesEventArgs> prevHandler;
        GenericEventHandler<LocalSharesEventArgs> newHandler;
        do {
          prevHandler = LocalShareMonitor.ShareChangedData;
          newHandler = (GenericEventHandler<LocalSharesEventArgs>)Delegate.Remove(prevHandler, value);
        } while (Interlocked.CompareExchange<GenericEventHandler<LocalSharesEventArgs>>(ref LocalShareMonitor.ShareChangedData,
                                 newHandler, prevHandler) != prevHandler);
      }
    }


    internal sealed class LocalSharesEventArgs : EventArgs {
      internal List<Local_Share> shares;
      /// <summary>
      /// The list is stored as passed, so the receiver and the sender share the same list object.
      /// </summary>
      internal LocalSharesEventArgs(List<Local_Share> SharesParam) {
        shares = SharesParam;
      }
    }
    #endregion

  }

}
