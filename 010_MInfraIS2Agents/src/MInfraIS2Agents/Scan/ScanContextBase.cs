/*
 * Drives one background scanner thread of type T for a main agent and keeps the agent's state in
 * step with it. Each command takes _myInterfaceSync and does nothing once disposed. The
 * state-changing commands call an overridable On... hook and act only when it returns zero.
 * Starting creates three auto-reset events, for abort, force-refresh and work-finished, which the
 * scanner reads through IThreadScannerSignals. Stopping either signals abort and waits for
 * work-finished, or, for Abort, signals and arms a one-shot timer that later kills a thread that
 * has not finished. The scanner's completion comes back through OnScanFinished on another thread
 * and ends in Idle or Sidle. The define above compiles the conditional Trace calls in.
 */
#define DEBUG_OUT

using System;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using System.Threading;

namespace MInfraIS2Agents.Scan
{
    public class ScanContextBase<T, P, C> : IThreadScannerSignals, IDisposable
        where T : ThreadScannerBase, new()
        where P : ThreadScannerStartParams
        where C : IAgentBaseCallback
    {
        #region Members

        /// <summary>
        /// Dispose sets this to null, after which commands stop at the disposed check. Cleanup
        /// reads it before that check.
        /// </summary>
        private IAgentBaseMainProtected<C> myMainAgent;

        private readonly string myShortSessionID;

        private readonly string myCaller;

        /// <summary>
        /// Volatile because the scanner thread reads these event fields through
        /// IThreadScannerSignals without the lock. They are null before the first Start and again
        /// after ReleaseMessageBoxes.
        /// </summary>
        private volatile AutoResetEvent myAbort_Mutex;

        private volatile AutoResetEvent myWorkFinished_Mutex;

        private volatile AutoResetEvent myForceRefresh_Mutex;

        /// <summary>
        /// One-shot timer armed by Abort. Its handler aborts the scanner if it has not finished
        /// within the agent's abort timeout.
        /// </summary>
        private System.Timers.Timer myAbortTimeout;

        private ThreadScannerBase myInstance;

        private Thread myThread;

        private P myStartParams;

        /// <summary>
        /// Volatile because the scanner may read it through GetPrio at any time, while commands
        /// replace it under the lock.
        /// </summary>
        private volatile AgentPrio myPrio;

        private object _myInterfaceSync;

        /// <summary>
        /// Milliseconds that Join waits after Thread.Abort before the thread is given up on.
        /// </summary>
        private int _myThreadTimeout;

        /// <summary>
        /// When false, a scanner that misses its abort timeout is left running instead of being
        /// aborted, and the agent state still changes as usual.
        /// </summary>
        private bool _myAllowThreadAbortOnScanner;

        /// <summary>
        /// Set only at the end of Dispose. It is checked first inside the lock by every command,
        /// and before locking by the timer and scan-finished handlers.
        /// </summary>
        protected volatile bool _disposed;

        #endregion

        #region Constructors

        public ScanContextBase(IAgentBaseMainProtected<C> mainAgent, string caller)
        {
            myStartParams = null;
            // Starts at priority 1, which the scanner sees through GetPrio until Start or
            // ChangePrio replaces it.
            myPrio = new AgentPrio(1);
            _myInterfaceSync = new object();
            _myThreadTimeout = 100;
            _myAllowThreadAbortOnScanner = true;

            myMainAgent = mainAgent;
            // mainAgent is dereferenced here, so it cannot be null. Its short session ID is fixed
            // for all trace output of this object.
            myShortSessionID = myMainAgent.GetShortSessionID();
            myCaller = caller;
        }

        #endregion

        #region Properties

        protected AgentPrio Prio
        {
            get { return myPrio; }
        }
        protected IAgentBaseMainProtected<C> MainAgent
        {
            get { return myMainAgent; }
        }

        protected string ShortUUID
        {
            get { return myShortSessionID; }
        }

        protected bool AllowThreadAbortOnScanner
        {
            get { return _myAllowThreadAbortOnScanner; }
            set { _myAllowThreadAbortOnScanner = value; }
        }

        #endregion

        #region Implementation of IDispose

        /// <summary>
        /// Release all managed and unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Everything happens under the lock, so a command already inside it finishes before
            // the hook runs, the events are closed and the agent reference is dropped.
            lock (_myInterfaceSync)
            {
                OnDispose();
                ReleaseMessageBoxes();
                FreeExternalReferences();

                _disposed = true;
            }
        }

        /// <summary>
        /// Dereference all non-managed objects before dispose all data structures.
        /// </summary>
        public void FreeExternalReferences()
        {
            myMainAgent = null;
        }

        #endregion

        #region Implementation of IDictionaryCpm

        public void ChangePrio(AgentPrio prio)
        {
            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return;
                }

                // No hook is consulted. The scanner picks up the new value on its next GetPrio
                // call, and the agent is told of success every time.
                myPrio = prio;

                myMainAgent.SetPrioSuccess(Prio);
            }
        }

        #endregion

        #region Implementation of IDictionaryAgent

        public AgentReturn Init()
        {
            AgentReturn ret = AgentReturn.Error;

            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return ret;
                }

                ret = OnInit();
                // The enum value zero counts as success here and in Cleanup, Pause, Resume, Abort
                // and Start. Any other value is returned to the caller and leaves the agent state
                // untouched.
                if (ret == 0)
                {
                    myMainAgent.SetState(AgentState.AgtStateIdle);
                }
            }

            return ret;
        }

        public AgentReturn Cleanup()
        {
            // Runs outside the lock and before the disposed check, so the main agent may already
            // have been set to null by Dispose.
            IAgentBaseMainProtected<C> agent = myMainAgent;
            Trace("Cleanup called with current state: " + (agent != null ? agent.GetState().actState.ToString() : "none"));
            AgentReturn ret = AgentReturn.Error;

            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return ret;
                }

                Trace("Cleanup called with current state: " + myMainAgent.GetState().actState);
                ret = OnCleanup();
                if (ret == 0)
                {
                    // A scanner is stopped here only when the agent is Processing or Aborting. In
                    // both cases the events are released before the state drops to Sidle.
                    if ((AgentState.AgtStateProcessing == myMainAgent.GetState().actState) || (AgentState.AgtStateAborting == myMainAgent.GetState().actState))
                    {
                        DestroyThreadScanner();
                        Trace("Found an Thread still running AND now destroyed it.");
                        ReleaseMessageBoxes();
                    }

                    myMainAgent.SetState(AgentState.AgtStateSidle);
                }
            }

            return ret;
        }

        public AgentReturn Pause()
        {
            AgentReturn ret = AgentReturn.Error;

            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return ret;
                }

                ret = OnPause();
                if (ret == 0)
                {
                    // Pausing signals abort and gives the scanner the agent's abort timeout to
                    // finish before it may be aborted.
                    DestroyThreadScanner();
                    Trace("Scanner thread was destroyed for pausing.");
                    ReleaseMessageBoxes();
                    myMainAgent.SetState(AgentState.AgtStatePaused);
                }
            }

            return ret;
        }

        public AgentReturn Resume()
        {
            AgentReturn ret = AgentReturn.Error;

            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return ret;
                }
                // myStartParams is set only by a successful Start, so Resume needs an earlier
                // Start and rebuilds the scanner with the same parameters.
                ret = OnResume(myStartParams);
                if (ret == 0)
                {
                    // A new T instance and new events are created, so nothing from the paused
                    // scanner object carries over.
                    CreateThreadScanner(myStartParams);
                    myMainAgent.SetState(AgentState.AgtStateProcessing);
                }
            }

            return ret;
        }

        public AgentReturn Abort()
        {
            AgentReturn ret = AgentReturn.Error;

            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return ret;
                }

                ret = OnAbort();
                if (ret == 0)
                {
                    // Abort returns without waiting: abort is signalled and the state becomes
                    // Aborting. Later either OnScanFinished or the timer moves the agent to Idle.
                    CreateThreadAbortTimer(true);
                    myMainAgent.SetState(AgentState.AgtStateAborting);
                }
            }

            return ret;
        }

        public StateChange GetAlive(StateChange state)
        {
            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return state;
                }

                OnGetAlive();
                // Only the caller's state is checked. If it says Processing but there is no
                // instance, no thread, or the thread has ended, the events are released and both
                // the agent and the returned state become Sidle. Example: a scanner that returns 0
                // by itself leaves the agent in Processing, and the next GetAlive moves it to
                // Sidle.
                if (state.actState == AgentState.AgtStateProcessing)
                {
                    if ((myInstance == null) || (myThread == null) || (!myThread.IsAlive))
                    {
                        Trace("Found a dead Thread.");
                        ReleaseMessageBoxes();
                        myMainAgent.SetState(AgentState.AgtStateSidle);
                        state.actState = AgentState.AgtStateSidle;
                    }
                }
            }

            return state;
        }

        #endregion

        #region protected Members

        /// <summary>
        /// Entry point for derived classes to begin a scan. The priority and start parameters are
        /// stored only when OnStart succeeds.
        /// </summary>
        protected AgentReturn Start(AgentPrio prio, P startParams)
        {
            AgentReturn ret = AgentReturn.Error;

            lock (_myInterfaceSync)
            {
                if (_disposed)
                {
                    Trace("ScanContextBase already disposed.");
                    return ret;
                }

                ret = OnStart(startParams);
                if (ret == 0)
                {
                    myPrio = prio;
                    myStartParams = startParams;
                    CreateThreadScanner(startParams);
                    myMainAgent.SetState(AgentState.AgtStateProcessing);
                }
            }

            return ret;
        }

        protected internal bool ForceRefresh(int iTimeout)
        {
            bool ok = false;

            // Waits at most iTimeout milliseconds for the command lock instead of blocking. It
            // returns false on timeout, when disposed, when not Processing, or when the events are
            // gone.
            if (Monitor.TryEnter(_myInterfaceSync, iTimeout))
            {
                try
                {
                    if (_disposed)
                    {
                        Trace("ScanContextBase already disposed.");
                    }
                    else
                        if (MainAgent.GetState().actState == AgentState.AgtStateProcessing)
                        {
                            if (myForceRefresh_Mutex != null)
                            {
                                // The scanner receives this as ForceRefresh from WaitForMessage.
                                // Because it is an auto-reset event, several refreshes set before
                                // the scanner waits collapse into one.
                                myForceRefresh_Mutex.Set();
                                ok = true;
                            }
                            else
                            {
                                Trace("Error during SetEvent action.");
                            }
                        }
                        else
                        {
                            Trace("MainAgent is not in processing state ... so no refresh.");
                        }
                }
                finally
                {
                    Monitor.Exit(_myInterfaceSync);
                }
            }
            else
            {
                Trace("Error during waiting of _myInterfaceSync ressource, the timeout is expired.");
            }

            return ok;
        }

        #endregion

        #region protected methodes

        /// <summary>
        /// Runs first in Dispose, while the events and the main agent are still present.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        /// <summary>
        /// Default hooks succeed. A derived class returning non-zero cancels the command's thread
        /// and state changes.
        /// </summary>
        protected virtual AgentReturn OnInit()
        {
            return AgentReturn.Sucess;
        }

        protected virtual AgentReturn OnCleanup()
        {
            return AgentReturn.Sucess;
        }

        protected virtual AgentReturn OnPause()
        {
            return AgentReturn.Sucess;
        }

        protected virtual AgentReturn OnResume(P startParams)
        {
            return AgentReturn.Sucess;
        }

        protected virtual AgentReturn OnAbort()
        {
            return AgentReturn.Sucess;
        }

        protected virtual AgentReturn OnStart(P startParams)
        {
            return AgentReturn.Sucess;
        }

        /// <summary>
        /// Called at the end of every ReleaseMessageBoxes, including the one in Dispose, so it can
        /// run more than once after a single scan.
        /// </summary>
        protected virtual void OnWorkFinished()
        {
        }

        /// <summary>
        /// Runs on every GetAlive call, before the dead-thread check.
        /// </summary>
        protected virtual void OnGetAlive()
        {
        }

        #endregion

        #region Implementation of IScannerSignals (friend access for ThreadScannerBase Interface)

        /// <summary>
        /// These explicit implementations are reachable only through IThreadScannerSignals. They
        /// return the current fields without locking, so after a release the events read as null.
        /// </summary>
        int IThreadScannerSignals.GetPrio()
        {
            return myPrio.Prio;
        }

        AutoResetEvent IThreadScannerSignals.AbortMutex()
        {
            return myAbort_Mutex;
        }

        AutoResetEvent IThreadScannerSignals.ForceRefreshMutex()
        {
            return myForceRefresh_Mutex;
        }

        AutoResetEvent IThreadScannerSignals.WorkFinishedMutex()
        {
            return myWorkFinished_Mutex;
        }

        #endregion

        #region private methodes

        private void CreateThreadScanner(P startParams)
        {
            // The thread is named "Thread_" plus the label, or "Thread_NoLabel" when the label is
            // null.
            string tname = @"Thread_" + (startParams.Label != null ? startParams.Label : @"NoLabel");

            // The events start non-signalled and are created before the thread starts, so they
            // exist by the time the scanner runs.
            myInstance = new T();
            myAbort_Mutex = new AutoResetEvent(false);
            myWorkFinished_Mutex = new AutoResetEvent(false);
            myForceRefresh_Mutex = new AutoResetEvent(false);

            myInstance.ScanFinished += OnScanFinished;

            myThread = new Thread(new ParameterizedThreadStart(myInstance.RunScan));
            myThread.Name = tname;
            // A background thread, so a scanner still running does not keep the process alive.
            myThread.IsBackground = true;
            myThread.Start(startParams);
        }

        /// <summary>
        /// This method is called if the myAbortTimeout object is ellapsed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _AbortTimeout_OnlyKillThreadIsRunning(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread. Disposal is checked before locking, and the lock is
            // then taken with a blocking wait, so a command in progress finishes first.
            if (_disposed)
            {
                Trace(string.Format("ScanContextBase already disposed. Timeout fall through."));
                return;
            }

            Trace(@"Abort timeout handler was called.");

            Monitor.Enter(_myInterfaceSync);

            try
            {
                StopThreadAbortTimer();

                // Acts only if the agent is still Aborting. If the scanner already reported or a
                // command changed the state, the timer is just stopped.
                if (AgentState.AgtStateAborting == MainAgent.GetState().actState)
                {
                    if (AllowThreadAbortOnScanner)
                    {
                        Trace(@"Found an Thread still running AND now destroy it.");
                        KillThreadScanner();
                    }
                    else
                    {
                        Trace(@"Found an Thread still running AND now do not destroy it (debug, ladies and gentleman...).");
                    }

                    ReleaseMessageBoxes();
                    MainAgent.SetState(AgentState.AgtStateIdle);
                }
            }
            finally
            {
                Monitor.Exit(_myInterfaceSync);
            }

            Trace(@"Abort timeout handler was ended.");
        }

        private void DestroyThreadScanner()
        {
            bool ok = false;

            Trace(@"DestroyThreadScanner start.");

            // SignalAndWait sets abort and waits on work-finished as one step, for up to
            // GetAbortTimeout() milliseconds. If the scanner already ended, work-finished is still
            // set from RunScan and the wait returns true at once.
            if ((myAbort_Mutex != null) && (myWorkFinished_Mutex != null))
            {
                // set abort mutex and wait for the thread-mutex until timeout is ellapsed
                ok = WaitHandle.SignalAndWait(myAbort_Mutex, myWorkFinished_Mutex, MainAgent.GetAbortTimeout(), false);
            }
            else
            {
                Trace("Found NULL pointer for my Signal Mutex.");
            }
            // false means the wait timed out or the events were already released. In that case the
            // thread is aborted, if that is allowed.
            if (ok)
            {
                Trace("Abort operation without hard-timeout was successful.");
            }
            else
            {
                if (AllowThreadAbortOnScanner)
                {
                    Trace("Abort operation with hard-timeout was successful.");
                    KillThreadScanner();
                }
                else
                {
                    Trace("Abort operation with hard-timeout was successful (but debug, ladies and gentleman ... ).");
                }
            }

            Trace(@"DestroyThreadScanner end.");
        }

        private void CreateThreadAbortTimer(bool startTimer)
        {
            if (startTimer)
            {
                // System.Timers.Timer rejects an interval of zero or less, so GetAbortTimeout must
                // return a positive number of milliseconds.
                int abortTimeout = MainAgent.GetAbortTimeout();

                // create and start timer for the KillThreadScanner action.
                myAbortTimeout = new System.Timers.Timer(abortTimeout);
                myAbortTimeout.Elapsed += new System.Timers.ElapsedEventHandler(this._AbortTimeout_OnlyKillThreadIsRunning);
                // AutoReset false makes the timer fire only once.
                myAbortTimeout.AutoReset = false;
                myAbortTimeout.Enabled = true;

                if (myAbort_Mutex != null)
                {
                    // Abort is signalled after the timer is armed, so the timeout counts from
                    // before the scanner can react.
                    myAbort_Mutex.Set();
                }
                else
                {
                    Trace("Error during SetEvent action.");
                }
            }
        }

        private void KillThreadScanner()
        {
            try
            {
                if (myThread != null)
                {
                    // The ThreadAbortException is reset in RunScan, so the scanner still sets
                    // work-finished and reports result 0. Join then waits at most
                    // _myThreadTimeout, 100 ms by default.
                    myThread.Abort();
                    if (!myThread.Join(_myThreadTimeout))
                    {
                        Trace("Thread still running AND Join was not successful.");
                    }
                }
                else
                {
                    Trace("Thread object is null.");
                }
            }
            catch (ThreadStateException)
            {
                Trace("ThreadStateException: The thread has not been started yet.");
            }
            catch (System.Security.SecurityException)
            {
                Trace("Security ERROR during Thread.Abort operation.");
            }
        }

        /// <summary>
        /// Each step checks for null, so a repeated call only reruns StopThreadAbortTimer and
        /// OnWorkFinished.
        /// </summary>
        private void ReleaseMessageBoxes()
        {
            Trace("We release the message boxes.");

            if (myAbort_Mutex != null)
            {
                // A scanner still running fails its next wait on a closed event, and later reads
                // of the fields return null. ThreadScannerBase reports both cases as abort.
                myAbort_Mutex.Close();
                myAbort_Mutex = null;
            }

            if (myForceRefresh_Mutex != null)
            {
                myForceRefresh_Mutex.Close();
                myForceRefresh_Mutex = null;
            }

            if (myWorkFinished_Mutex != null)
            {
                myWorkFinished_Mutex.Close();
                myWorkFinished_Mutex = null;
            }

            if (myInstance != null)
            {
                // Unsubscribing stops later notifications from this instance, but a notification
                // the scanner has already dispatched still reaches OnScanFinished.
                myInstance.ScanFinished -= OnScanFinished;
            }

            myThread = null;
            myInstance = null;
            StopThreadAbortTimer();
            OnWorkFinished();
        }

        private void StopThreadAbortTimer()
        {
            if (myAbortTimeout != null)
            {
                // Disabled before it is unhooked and disposed. An Elapsed callback that has
                // already started still runs and relies on its own disposal and state checks.
                myAbortTimeout.Enabled = false;
                myAbortTimeout.Elapsed -= new System.Timers.ElapsedEventHandler(this._AbortTimeout_OnlyKillThreadIsRunning);
                myAbortTimeout.Dispose();
                myAbortTimeout = null;
            }
        }

        /// <summary>
        /// Invoked asynchronously from the scanner thread, so it waits for the lock while a command
        /// is stopping the thread. Result 0 moves an Aborting agent to Idle and leaves other states
        /// as the commands set them. Any other result is stored as the last error and moves the
        /// agent to Sidle, for example 1 after an exception in the scan.
        /// </summary>
        internal void OnScanFinished(ThreadScannerBase.ScanResultArgs e)
        {
            if (_disposed)
            {
                Trace(string.Format("ScanContextBase already disposed. Event arguments were {0}.", e.resultCode.ToString()));
                return;
            }

            Monitor.Enter(_myInterfaceSync);

            try
            {
                StopThreadAbortTimer();

                if (0 == e.resultCode)
                {
                    // only set the Base-Agent-State to IDLE if necessary. Otherwise
                    // the Base-Agent-State is already changed by user command.
                    if (AgentState.AgtStateAborting == MainAgent.GetState().actState)
                    {
                        Trace("No more processing. Changing to main to agent state 'AgtStateIdle'.");

                        ReleaseMessageBoxes();
                        MainAgent.SetState(AgentState.AgtStateIdle);
                    }
                }
                else
                {
                    Trace("No more processing. Changing to main to agent state 'AgtStateError' with error-code " + e.resultCode.ToString());

                    ReleaseMessageBoxes();
                    MainAgent.SetLastError(e.resultCode);
                    MainAgent.SetState(AgentState.AgtStateSidle);
                }
            }
            finally
            {
                Monitor.Exit(_myInterfaceSync);
            }
        }

        [System.Diagnostics.ConditionalAttribute("DEBUG_OUT")]
        private void Trace(string message)
        {
            // Each line names the caller and the short session ID. Calls compile only while
            // DEBUG_OUT is defined, as it is at the top of this file.
            MTraceBase.Trace(string.Format("Handling command {0} for ManagementAgent {1} : {2}", myCaller, myShortSessionID, message));
        }


        #endregion
    }
}
