#define EXT_DEBUGOUT
#define DEBUG_OUT

using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using Welvetro.MInfraIS2;
using AgentInternals;

namespace MInfraIS2Agents.Scan
{
    // defines worker pool scanning agents base class
    public partial class ScanPoolBase<C> : IPoolScannerSignals, IDisposable where C : IAgentBaseCallback
    {
        #region member variables
        // main agent instance
        private IAgentBaseMainProtected<C> mainAgent;

        // caller short uuid string (do not change later - required for multithreading)
        private readonly string shortUUID;

        // caller class name (required for multithreading)
        private readonly string caller;

        // worker scanning timer
        private System.Timers.Timer ScannerTimer;

        // agent priority
        private volatile AgentPrio m_Prio;

        // lock object for operation calls only
        private object m_locker;

        // worker scanning timeout
        private int ScannerTimeout;

        // should we try to abort all scanners on timeout (kill thread)
        private bool bAllowThreadAbortOnScanner;

        // scanner workers list
        private Dictionary<string, IExtendedPoolWorker> workerList;

        #endregion

        #region public and protected properties

        protected volatile bool _disposed;

        protected AgentPrio Prio
        {
            get { return m_Prio; }
        }

        protected IAgentBaseMainProtected<C> MainAgent
        {
            get { return this.mainAgent; }
        }

        protected string ShortUUID
        {
            get { return this.shortUUID; }
        }

        protected bool AllowThreadAbortOnScanner
        {
            get { return bAllowThreadAbortOnScanner; }
            set { bAllowThreadAbortOnScanner = value; }
        }

        // returns a copy of current worker list to check worker results !!!
        protected Dictionary<string, IScanPoolWorker> Workers
        {
            get
            {
                Dictionary<string, IScanPoolWorker> ret = new Dictionary<string, IScanPoolWorker>();

                // The list is copied under the lock so that callers can enumerate the result while
                // workers are added or released.
                Monitor.Enter(this.m_locker);
                try
                {
                    if (workerList != null)
                    {
                        foreach (KeyValuePair<string, IExtendedPoolWorker> entry in workerList)
                        {
                            // The cast assumes every extended worker also implements
                            // IScanPoolWorker; otherwise it throws while the lock is held, and the
                            // finally releases the lock.
                            ret.Add(entry.Key, (IScanPoolWorker)entry.Value);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this.m_locker);
                }

                return ret;
            }
        }

        #endregion

        #region public and protected methods

        // scanner pool agent initialization
        public ScanPoolBase(IAgentBaseMainProtected<C> mainAgent, string caller)
        {
            // Default priority, used until ChangePrio() or Start() sets another.
            this.m_Prio = new AgentPrio(1);
            this.m_locker = new object();
            // Total time in milliseconds that ScanAbortChk waits for all aborted workers together,
            // not per worker.
            this.ScannerTimeout = 100;
            this.bAllowThreadAbortOnScanner = true;

            ExtTrace("scan agent: ctor");

            this.mainAgent = mainAgent;
            // Requires a non-null main agent; the session id is read once because trace output
            // from worker threads uses it after mainAgent is cleared.
            this.shortUUID = mainAgent.GetShortSessionID();
            this.caller = caller;
        }

        // dispose=dtor() of scanner pool agent
        public void Dispose()
        {
            ExtTrace("scan agent: dtor");

            // The lock keeps Dispose() from running at the same time as a worker event or timer
            // callback that still uses mainAgent.
            Monitor.Enter(this.m_locker);
            try
            {
                // call derived class before main object disposed
                OnDispose();

                // stop timer and release all workers
                ScannerStop(true);

                // cleanup scanner (if not already cleaned up)
                ScannerCleanup();

                // set dispose flag after OnDispose() call
                _disposed = true;
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }
        }

        // cleanup agent object - base class part
        private void ScannerCleanup()
        {
            // free main agent instance
            this.mainAgent = null; // no .Dispose() here
        }

        // change agent priority (will be used in next start operation only !!!)
        public void ChangePrio(AgentPrio prio)
        {
            ExtTrace("scan agent: change prio");

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: change prio (disposed)");
                    return;
                }

                this.m_Prio = prio;

                // The new priority is reported to the host right away, but running workers get it
                // only through GetPrio().
                this.mainAgent.SetPrioSuccess(Prio);
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }
        }

        // agent initialization operating call - base class implementation
        public AgentReturn Init()
        {
            // This trace reads mainAgent before the disposed check, so it throws after Dispose()
            // when EXT_DEBUGOUT is defined; the other operations except Cleanup do the same.
            ExtTrace("scan agent: init base class, state=" + this.mainAgent.GetState().actState);

            AgentReturn ret = AgentReturn.AGT_ERROR;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: init base class (disposed)");
                    return ret;
                }

                // call derived class
                ret = OnInit();

                if (ret == AgentReturn.AGT_OK)
                {
                    // create worker list
                    workerList = new Dictionary<string, IExtendedPoolWorker>();

                    // we are initialized
                    this.mainAgent.SetState(AgentState.AGT_INITIALIZED);
                }
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // agent cleanup operating call - base class implementation
        public AgentReturn Cleanup()
        {
            // Dispose may already have set mainAgent to null.
            IAgentBaseMainProtected<C> agent = this.mainAgent;
            ExtTrace("scan agent: cleanup base class, state=" + (agent != null ? agent.GetState().actState.ToString() : "none"));

            AgentReturn ret = AgentReturn.AGT_ERROR;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: cleanup base class (disposed)");
                    return ret;
                }

                // call derived class
                ret = OnCleanup();

                if (ret == AgentReturn.AGT_OK)
                {
                    // Workers are waited on only if they may still be active; otherwise all of
                    // them are released right away.
                    if ((AgentState.AGT_RUNNING == mainAgent.GetState().actState) || 
                        (AgentState.AGT_ABORTED == mainAgent.GetState().actState))
                    {
                        ScannerWaitStopped();
                    }

                    ExtTrace("scan agent: cleanup base class, set state");

                    // stop end of working scanner phase
                    ScannerStop(true);

                    // we are uninitialized now
                    this.mainAgent.SetState(AgentState.AGT_IDLE);
                }
            } 
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // pause agent operation - base class implementation
        public AgentReturn Pause()
        {
            ExtTrace("scan agent: pause base class, state=" + this.mainAgent.GetState().actState);

            AgentReturn ret = AgentReturn.AGT_ERROR;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: pause base class (disposed)");
                    return ret;
                }

                // call derived class
                ret = OnPause();

                if (ret == AgentReturn.AGT_OK)
                {
                    // Pause waits for the workers to stop but keeps them registered
                    // (ScannerStop(false)), so Resume() can start them again.
                    ScannerWaitStopped();

                    ExtTrace("scan agent: pause base class, stop scanner phase");

                    // stop end of working scanner phase
                    ScannerStop(false);

                    this.mainAgent.SetState(AgentState.AGT_PAUSED);
                }
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // resume a paused agent operation - base class implementation
        public AgentReturn Resume()
        {
            ExtTrace("scan agent: base class resume, state=" + this.mainAgent.GetState().actState);

            AgentReturn ret = AgentReturn.AGT_ERROR;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: base class resume (disposed)");
                    return ret;
                }

                // call derived class
                ret = OnResume();

                if (ret == AgentReturn.AGT_OK)
                {
                    // A failed start signals the workers already started to stop but keeps them
                    // registered, and the state stays as it was.
                    if (!ScanStart())
                    {
                        ret = AgentReturn.AGT_ERROR;

                        DoTrace("scan agent: base class resume could not start scanning tasks");

                        // signal all running workers to stop
                        ScannerSignalStop();

                        // stop end of working scanner phase
                        ScannerStop(false);
                    }
                    else
                    {
                        // we are running now
                        this.mainAgent.SetState(AgentState.AGT_RUNNING);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // abort agent operation - base class implementation
        public AgentReturn Abort()
        {
            ExtTrace("scan agent: base class abort, state=" + this.mainAgent.GetState().actState);

            AgentReturn ret = AgentReturn.AGT_ERROR;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: base class abort (disposed)");
                    return ret;
                }

                // call derived class
                ret = OnAbort();

                if (ret == AgentReturn.AGT_OK)
                {
                    // signal all running workers to stop
                    ScannerSignalStop();

                    this.mainAgent.SetState(AgentState.AGT_ABORTED);
                }
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // this returns agents current alive state - base class implementation
        public StateChange GetAlive(StateChange state)
        {
            ExtTrace("scan agent: get alive base class, state=" + this.mainAgent.GetState().actState);

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: get alive base class (disposed)");
                    return state;
                }

                OnGetAlive();

                // Only a running agent is checked; when no worker runs any longer, all workers are
                // released and the agent goes idle.
                if (AgentState.AGT_RUNNING == state.actState)
                {
                    // check if all workers are still running - otherwise set main agent to idle
                    if (!ScanCheck())
                    {
                        DoTrace("scan agent: get alive base class, scanner stop");

                        // stop end of working scanner phase
                        ScannerStop(true);

                        // we are uninitialized now
                        this.mainAgent.SetState(AgentState.AGT_IDLE);

                        // we overwrite agent state immediately
                        state.actState = AgentState.AGT_IDLE;
                    }
                }
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return state;
        }

        // advanced methods for pool agent handling of workers

        // registers scanner worker, returns true if succeeded, worker will be started when parent agent is already
        // running, a master worker will stop and free parent agent when it stops working in its scanner class
        protected bool RegisterWorker<T, P>(string workerId, bool isMasterWorker, P startParams)
            where T : PoolScannerBase, new()
            where P : PoolScannerStartParams
        {
            ExtTrace(string.Format("scan agent: worker register {0}, state={1}", workerId, this.mainAgent.GetState().actState));

            bool ret = false;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: worker register base class (disposed)");
                    return ret;
                }

                // Registration needs an initialized, running, paused or aborted agent; when idle
                // there is no worker list to add to.
                if (this.mainAgent.GetState().actState == AgentState.AGT_IDLE)
                {
                    DoTrace("scan agent: worker register base class (agent idle)");
                    return ret;
                }

                if (string.IsNullOrEmpty(workerId))
                {
                    DoTrace("scan agent: worker register base class (id is null)");
                    return ret;
                }

                if (workerList == null)
                {
                    DoTrace("scan agent: worker register base class (workers empty)");
                    return ret;
                }

                // Worker ids are unique keys; registering a second time fails instead of replacing
                // the first worker.
                if (workerList.ContainsKey(workerId))
                {
                    DoTrace("scan agent: worker register base class (worker already registered)");
                    return ret;
                }

                // create and fill scan worker
                IExtendedPoolWorker worker = new ScanPoolWorker<T, P>(workerId, isMasterWorker, startParams, caller);

                // The event is attached before the worker can start, so a worker that finishes at
                // once is still reported.
                worker.WorkerEvent += new Welvetro.MSystemHlp.GenericEventHandler<WorkerEventArgs>(this.ScannerEvent);

                // append to hashtable
                workerList.Add(worker.WorkerId, worker);

                // check if we need to immediately run
                if (AgentState.AGT_RUNNING == this.mainAgent.GetState().actState)
                {
                    // call derived class first
                    OnWorkerStart(worker);

                    if (!worker.PrepareWorker())
                    {
                        // main worker could not be started, wrapup !!!
                        if (worker.IsMasterWorker)
                        {
                            DoTrace("scan agent: worker register base class set to error");

                            // signal all running workers to stop
                            ScannerSignalStop();

                            // stop end of working scanner phase
                            ScannerStop(true);

                            // we are uninitialized now
                            this.mainAgent.SetState(AgentState.AGT_IDLE);
                        }
                    }
                }

                // success
                ret = true;
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // removes a previously registered worker, fails if it is still running
        protected bool UnregisterWorker(string workerId)
        {
            ExtTrace(string.Format("scan agent: worker unregister {0}, state={1}", workerId, this.mainAgent.GetState().actState));

            bool ret = false;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: worker unregister base class (disposed)");
                    return ret;
                }

                if (this.mainAgent.GetState().actState == AgentState.AGT_IDLE)
                {
                    DoTrace("scan agent: worker unregister base class (agent idle)");
                    return ret;
                }

                if (string.IsNullOrEmpty(workerId))
                {
                    DoTrace("scan agent: worker unregister base class (id is null)");
                    return ret;
                }

                if (workerList == null)
                {
                    DoTrace("scan agent: worker unregister base class (workers empty)");
                    return ret;
                }

                if (!workerList.ContainsKey(workerId))
                {
                    DoTrace("scan agent: worker unregister base class (worker not registered)");
                    // Removing an id that is not registered counts as success, which makes
                    // unregistering idempotent.
                    ret = true;
                    return ret;
                }

                // find worker instance in hashtable
                IExtendedPoolWorker worker = workerList[workerId];

                // Running workers are never removed; they must first be stopped and have finished.
                if (worker.IsRunning)
                {
                    DoTrace("scan agent: worker unregister base class (worker still running)");
                    return ret;
                }

                worker.WorkerEvent -= new Welvetro.MSystemHlp.GenericEventHandler<WorkerEventArgs>(this.ScannerEvent);
                ((IDisposable)worker).Dispose();

                // remove worker from worker list
                ret = workerList.Remove(workerId);
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // starts registered worker, returns true when already is running or started immediately
        // or false when not running and not started immediately
        protected bool StartWorker(string workerId)
        {
            ExtTrace(string.Format("scan agent: worker start {0}, state={1}", workerId, this.mainAgent.GetState().actState));

            bool ret = false;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: worker start base class (disposed)");
                    return ret;
                }

                if (AgentState.AGT_RUNNING != this.mainAgent.GetState().actState)
                {
                    DoTrace("scan agent: worker start base class (agent not running)");
                    return ret;
                }

                if (string.IsNullOrEmpty(workerId))
                {
                    DoTrace("scan agent: worker start base class (id null)");
                    return ret;
                }

                if (workerList == null)
                {
                    DoTrace("scan agent: worker start base class (worker empty)");
                    return ret;
                }

                if (!workerList.ContainsKey(workerId))
                {
                    DoTrace("scan agent: worker start base class (worker not registered)");
                    return ret;
                }

                // find worker instance in hashtable
                IExtendedPoolWorker worker = workerList[workerId];

                if (worker.IsRunning)
                {
                    DoTrace("scan agent: worker start base class (already running)");
                    ret = true;
                    return ret;
                }

                // Masters are started only with the whole pool, never one by one.
                if (worker.IsMasterWorker)
                {
                    DoTrace("scan agent: worker start base class (master may not start)");
                    return ret;
                }

                // call derived class first
                OnWorkerStart(worker);

                ret = worker.PrepareWorker();
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // signals registered worker to stop, returns true when not registered or stop was signalled,
        // or false when worker is not running
        protected bool StopWorker(string workerId)
        {
            ExtTrace(string.Format("scan agent: worker stop {0}, state={1}", workerId, this.mainAgent.GetState().actState));

            bool ret = false;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: worker stop base class (disposed)");
                    return ret;
                }

                if (AgentState.AGT_RUNNING != this.mainAgent.GetState().actState)
                {
                    DoTrace("scan agent: worker stop base class (agent not running)");
                    return ret;
                }

                if (string.IsNullOrEmpty(workerId))
                {
                    DoTrace("scan agent: worker start base class (id null)");
                    return ret;
                }

                if (workerList == null)
                {
                    DoTrace("scan agent: worker stop base class (worker empty)");
                    return ret;
                }

                if (!workerList.ContainsKey(workerId))
                {
                    DoTrace("scan agent: worker stop base class (worker not registered)");
                    // An id that is not registered counts as already stopped.
                    ret = true;
                    return ret;
                }

                // find worker instance in hashtable
                IExtendedPoolWorker worker = workerList[workerId];

                // A master cannot be stopped alone, because its end would stop the whole agent.
                if (worker.IsMasterWorker)
                {
                    DoTrace("scan agent: worker stop base class (master may not stop)");
                    return ret;
                }

                if (!worker.IsRunning)
                {
                    DoTrace("scan agent: worker stop base class (already not running)");
                    return ret;
                }

                // The stop is only signalled; the worker ends later and reports through
                // ScannerEvent.
                System.Threading.AutoResetEvent stopEvent = worker.WorkerSignal();

                ret = true;
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        #endregion

        #region actual derived class interface methods

        // recalls Init() on a paused or stopped agent
        // this should be the main agent class operational part, might fail if derived class fails
        protected AgentReturn Start(AgentPrio prio)
        {
            ExtTrace("scan agent: base class start, state=" + this.mainAgent.GetState().actState);

            AgentReturn ret = AgentReturn.AGT_ERROR;

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace("scan agent: base class start (disposed)");
                    return ret;
                }

                // call derived class first
                ret = OnStart();

                if (ret == AgentReturn.AGT_OK)
                {
                    // change prio
                    this.m_Prio = prio;

                    if (!ScanStart())
                    {
                        ret = AgentReturn.AGT_ERROR;

                        DoTrace("scan agent: base class start - set error");

                        // signal all running workers to stop
                        ScannerSignalStop();

                        // stop end of working scanner phase
                        ScannerStop(false);
                    }
                    else
                    {
                        // we are running now
                        this.mainAgent.SetState(AgentState.AGT_RUNNING);
                    }
                }
            } 
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            return ret;
        }

        // sends command to running scanner worker threads
        protected bool SendCommand(object command, int iTimeout)
        {
            this.ExtTrace("scan agent: send command, state=" + this.mainAgent.GetState().actState);

            bool success = false;

            // Waits at most iTimeout ms for the lock and reports failure instead of blocking when
            // an operation holds it.
            if (System.Threading.Monitor.TryEnter(this.m_locker, iTimeout))
            {
                try
                {
                    if (_disposed)
                    {
                        DoTrace("scan agent: send command (disposed)");
                        return success;
                    }

                    if (AgentState.AGT_RUNNING != this.MainAgent.GetState().actState)
                    {
                        DoTrace("scan agent: send command (not running)");
                        return success;
                    }

                    this.ScanCmd(
                        delegate(IExtendedPoolWorker worker)
                        {
                            return worker.IsRunning;
                        },
                        delegate(IExtendedPoolWorker worker)
                        {
                            // The result of each worker is ignored; success only means the command
                            // went to all running workers.
                            worker.TryProcess(command);
                            return true;
                        });

                    success = true;
                }
                finally
                {
                    System.Threading.Monitor.Exit(this.m_locker);
                }
            }
            else
            {
                DoTrace("scan agent: send command (could not enter lock, timeout)");
            }

            return success;
        }

        #endregion

        #region overridable methods / derived classes

        // called by agent object on Dispose()
        protected virtual void OnDispose() { }

        // called by agent object if Initialize() called
        protected virtual AgentReturn OnInit() { return AgentReturn.AGT_OK; }

        // called by agent object if Cleanup() called
        protected virtual AgentReturn OnCleanup() { return AgentReturn.AGT_OK; }

        // called by agent object on Pause()
        protected virtual AgentReturn OnPause() { return AgentReturn.AGT_OK; }

        // called by agent object on Resume()
        protected virtual AgentReturn OnResume() { return AgentReturn.AGT_OK; }

        // called by agent object on Abort()
        protected virtual AgentReturn OnAbort() { return AgentReturn.AGT_OK; }

        // called by agent object on Start()
        protected virtual AgentReturn OnStart() { return AgentReturn.AGT_OK; }

        // called by agent object if thread scanning ended
        protected virtual void OnWorkFinished() { }

        // called by agent object if agent-state > idle and GetAlive() was called
        protected virtual void OnGetAlive() { }

        // called by agent object before a worker is started
        protected virtual void OnWorkerStart(IScanPoolWorker worker) { }

        // called by agent object after a worker was finished
        protected virtual void OnWorkerFinished(IScanPoolWorker worker, int error) { }

        #endregion

        #region IPoolScannerSignals interface methods

        // query parent agent priority at a running worker thread
        int IPoolScannerSignals.GetPrio()
        {
            // Called from worker threads without the lock; m_Prio is volatile so that a changed
            // priority is seen.
            return m_Prio.Prio;
        }

        #endregion

        #region common internal methods

        // starts all not running workers, running within lock !!!
        private bool ScanStart()
        {
            // The runner carries the result out of ScanCmd; its RunWorker decides per worker
            // whether the loop goes on.
            WorkerRunner runner = new WorkerRunner();
            runner.pool = this;
            runner.bScanStart = true;

            // A null or empty list counts as a failed start, so Start() and Resume() report an
            // error when no worker is registered.
            if (workerList == null)
            {
                DoTrace("scan agent: scanner start (empty list)");
                runner.bScanStart = false;
            }
            else if (workerList.Count <= 0)
            {
                DoTrace("scan agent: scanner start (no work)");
                runner.bScanStart = false;
            }
            else
            {
                ScanCmd(
                    delegate(IExtendedPoolWorker worker)
                    {
                        // Only workers that are not running are started, so workers already
                        // running are left alone on resume.
                        return !worker.IsRunning;
                    },
                    runner.RunWorker);
            }

            return runner.bScanStart;
        }


        // worker event handler
        internal void ScannerEvent(WorkerEventArgs e)
        {
            // This trace reads e.Worker before the null check below, so a null argument fails here
            // when EXT_DEBUGOUT is defined.
            ExtTrace("scan agent: event " + e.Worker.WorkerId + ", state=" + e.Index);

            Monitor.Enter(this.m_locker);
            try
            {
                if (_disposed)
                {
                    DoTrace(string.Format("scan agent: event {0} (dispose)", e.Index.ToString()));
                    return;
                }

                IExtendedPoolWorker worker = null;

                // test if we are still running
                if ((e != null) && (e.Worker != null))
                {
                    worker = e.Worker;
                }
                else
                {
                    DoTrace("scan agent: event (error parameter)");
                    return;
                }

                // call derived class first
                OnWorkerFinished(worker, e.Index);

                AgentState lastState = this.mainAgent.GetState().actState;
                // A finish event in idle, initialized or paused state needs no state change,
                // because stopping has already been handled elsewhere.
                if ((lastState == AgentState.AGT_IDLE) ||
                    (AgentState.AGT_INITIALIZED == lastState) ||
                    (AgentState.AGT_PAUSED == lastState))
                {
                    ExtTrace(string.Format("scan agent: event (ignore, agent state={0})", lastState));
                }
                else if (AgentState.AGT_ABORTED == lastState)
                {
                    // ignore event while aborting, here we may only stop but not unregister
                    ExtTrace(string.Format("scan agent: event {0} (ignore, agent abort)", lastState));

                    // check if all workers are still running - otherwise set main agent to initialized
                    if (!ScanCheck())
                    {
                        ExtTrace("scan agent: event (end of work)");

                        // stop end of working scanner phase
                        ScannerStop(false);

                        this.MainAgent.SetState(AgentState.AGT_INITIALIZED);
                    }
                }
                else if ((worker != null) && worker.IsMasterWorker)
                {
                    // signal all running workers to stop
                    ScannerSignalStop();

                    // Index 0 means the master ended without error: the workers stay registered
                    // and the agent goes back to initialized so it can be started again.
                    if (e.Index == 0)
                    {
                        DoTrace(string.Format("scan agent: event master {0} end (not finished)", worker.WorkerId));

                        // stop end of working scanner phase
                        ScannerStop(false);

                        // set only state, main worker Resume() thread will resume operation, as interruption stops all other workers
                        this.MainAgent.SetState(AgentState.AGT_INITIALIZED);
                    }
                    else
                    {
                        DoTrace(string.Format("scan agent: event master - set error {0}", e.Index.ToString()));

                        // stop end of working scanner phase
                        ScannerStop(true);

                        this.MainAgent.SetLastError(e.Index);

                        this.MainAgent.SetState(AgentState.AGT_IDLE);
                    }
                }
                else if (!ScanCheck())
                {
                    ExtTrace("scan agent: event (end of work)");

                    // stop end of working scanner phase
                    ScannerStop(false);

                    this.MainAgent.SetState(AgentState.AGT_INITIALIZED);
                }
            }
            finally
            {
                Monitor.Exit(this.m_locker);
            }

            ExtTrace("scan agent: event end");
        }


        // starts or restarts scanner timer
        private void SleepStart(int iSleepTimeout)
        {
            // stop old timer
            SleepStop();

            // create new timer
            ScannerTimer = new System.Timers.Timer((double)iSleepTimeout);
            ScannerTimer.Elapsed += new ElapsedEventHandler(ScannerTrigger);
            ScannerTimer.AutoReset = false;
            ScannerTimer.Enabled = true;
        }


        // stops scanner timer
        private void SleepStop()
        {
            if (this.ScannerTimer != null)
            {
                ScannerTimer.Enabled = false;
                ScannerTimer.Elapsed -= new ElapsedEventHandler(ScannerTrigger);
                ScannerTimer.Dispose();
                ScannerTimer = null;
            }
        }


        // executes a command on all workers matching the filter
        private void ScanCmd(Predicate<IExtendedPoolWorker> CmdFilter, Func<IExtendedPoolWorker, bool> CmdPredicate)
        {
            if (workerList != null)
            {
                foreach (IExtendedPoolWorker worker in workerList.Values)
                {
                    // Null entries are skipped and traced, so one bad entry does not stop a
                    // command for the other workers.
                    if (worker != null)
                    {
                        if (CmdFilter(worker))
                        {
                            // A command returning false ends the loop early; ScanCheck and the
                            // timeout wait in ScanAbortChk depend on this.
                            if (!CmdPredicate(worker))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        DoTrace("scan agent: scanner cmd (bad entry)");
                    }
                }
            }
            else
            {
                DoTrace("scan agent: scanner cmd (empty list)");
            }
        }


        // starts abort timer and signals all running workers to stop
        private void ScannerSignalStop()
        {
            ExtTrace("scan agent: scanner stop");

            // The same abort timeout decides when the ScannerTrigger callback checks the workers
            // again after the stop signal.
            int iAbortTimeout = mainAgent.GetAbortTimeout();

            // start timer to check on workers after abort timeout
            SleepStart(iAbortTimeout);

            // trigger all running workers to stop
            ScanCmd(
                delegate(IExtendedPoolWorker worker)
                {
                    return worker.IsRunning;
                },
                delegate(IExtendedPoolWorker worker)
                {
                    worker.WorkerSignal();
                    return true;
                }
            );

            ExtTrace("scan agent: scanner stop end");
        }


        // stops scanner timer, optionally releases all workers and signals end of work
        private void ScannerStop(bool bReleaseWorkers)
        {
            // stop timer if started
            SleepStop();

            // Releasing disposes every worker and sets the list to null; after that RegisterWorker
            // fails until Init() creates a new list.
            if (bReleaseWorkers)
            {
                ScannerReleaseWorkers();
            }

            // done, set working finished flag
            OnWorkFinished();
        }


        // unregisters and disposes all workers
        private void ScannerReleaseWorkers()
        {
            if (workerList != null)
            {
                ScanCmd(
                    delegate(IExtendedPoolWorker worker)
                    {
                        return true;
                    },
                    ReleaseWorker
                );

                // The list is dropped as a whole after disposal instead of removing entries during
                // the enumeration.
                workerList = null;
            }
        }


        // unregisters and disposes a single worker
        private bool ReleaseWorker(IExtendedPoolWorker worker)
        {
            // The handler is detached before disposal so that a finishing worker cannot call back
            // into this pool.
            worker.WorkerEvent -= new Welvetro.MSystemHlp.GenericEventHandler<WorkerEventArgs>(this.ScannerEvent);
            ((IDisposable)worker).Dispose();
            return true;
        }


        // signals running workers to stop and waits for them within abort timeout
        private void ScannerWaitStopped()
        {
            bool ret = true;

            ExtTrace("scan agent: wait stopped worker events");

            // get all thread objects
            List<System.Threading.WaitHandle> waitList = new List<System.Threading.WaitHandle>();

            ScanCmd(
                delegate(IExtendedPoolWorker worker)
                {
                    return worker.IsRunning;
                },
                delegate(IExtendedPoolWorker worker)
                {
                    System.Threading.AutoResetEvent stopEvent = worker.WorkerSignal();
                    if (stopEvent != null)
                    {
                        waitList.Add(stopEvent);
                    }
                    return true;
                }
            );

            // check if all completed operation
            if (waitList.Count > 0)
            {
                // Waits for every signalled worker's event within the host's abort timeout;
                // workers that returned no event are not waited on. With an empty list ret stays
                // true and no hard abort is tried.
                ret = System.Threading.WaitHandle.WaitAll(waitList.ToArray(), mainAgent.GetAbortTimeout());
            }

            if (!ret)
            {
                // abort not succeeded within time (is > abort timeout)

                // should we stop all hard way ???
                if (bAllowThreadAbortOnScanner)
                {
                    DoTrace("scan agent: wait stopped worker events (trigger thread abort)");
                    // Runs only when the wait timed out and hard aborting is allowed; otherwise
                    // the workers are left running and only traced.
                    ScanAbortChk();
                }
                else
                {
                    DoTrace("scan agent: wait stopped worker events (threads still running)");
                }
            }

            ExtTrace("scan agent: wait stopped workers end");
        }


        // aborts running workers and waits for them within scanner timeout
        private void ScanAbortChk()
        {
            ExtTrace("scan agent: scanner abort chk");

            // abort all running workers
            ScanCmd(
                delegate(IExtendedPoolWorker worker)
                {
                    return worker.IsRunning;
                },
                delegate(IExtendedPoolWorker worker)
                {
                    // Called on every running worker before any wait starts, so all of them get
                    // the request at once.
                    worker.Execute();
                    return true;
                }
            );

            bool bAllStopped = true;
            DateTime dtStartTime = DateTime.UtcNow;

            // wait for all workers within remaining scanner timeout
            ScanCmd(
                delegate(IExtendedPoolWorker worker)
                {
                    // Every worker is waited on, not only running ones, because IsRunning was read
                    // before Execute() was called on them.
                    return true;
                },
                delegate(IExtendedPoolWorker worker)
                {
                    TimeSpan elapsed = DateTime.UtcNow - dtStartTime;
                    // All workers share one ScannerTimeout budget measured from dtStartTime, not
                    // one timeout each. With the default of 100 ms, if 70 ms have passed, the next
                    // worker gets 30 ms.
                    int iRemaining = ScannerTimeout - (int)elapsed.TotalMilliseconds;
                    // Once the budget is used up the loop stops, so the remaining workers are not
                    // waited on and the result is reported as not all stopped.
                    if (iRemaining <= 0)
                    {
                        bAllStopped = false;
                        return false;
                    }

                    // One worker that does not exit in its slice makes bAllStopped false, and
                    // returning it ends the loop for the rest.
                    bAllStopped &= worker.WaitForExit(iRemaining);
                    return bAllStopped;
                }
            );

            if (!bAllStopped)
            {
                DoTrace("scan agent: scanner abort chk (workers still running)");
            }

            ExtTrace("scan agent: scanner abort end");
        }


        // checks if any worker is still running
        private bool ScanCheck()
        {
            bool ret = false;

            // Null or empty lists count as not running, which lets callers move the agent out of
            // running.
            if ((workerList != null) && (workerList.Count > 0))
            {
                ScanCmd(
                    delegate(IExtendedPoolWorker worker)
                    {
                        // look for alive workers
                        return worker.IsRunning;
                    },
                    delegate(IExtendedPoolWorker worker)
                    {
                        // One running worker is enough, so the loop stops at the first match.
                        ret = true;

                        // return false to stop loop
                        return false;
                    }
                );
            }

            return ret;
        }

        #endregion

        #region scanner timer trigger function - starts thread lists ...

        // worker timer
        private void ScannerTrigger(object sender, ElapsedEventArgs e)
        {
            // The do/while(false) runs once; the early return on a disposed object still passes
            // through the finally that releases the lock.
            do
            {
                ExtTrace("scan agent: trigger lock attempt");

                // use Monitor functions instead Lock(this) to do deterministic release in a finally block !!!
                Monitor.Enter(this.m_locker);
                try
                {
                    // Timer callbacks run on a pool thread and can arrive after Dispose() has
                    // already nulled mainAgent, so this check must come before any use of it.
                    if (_disposed)
                    {
                        DoTrace(string.Format("scan agent: time elapsed (disposed)"));
                        return;
                    }

                    // The timer fires only once (AutoReset is false), so it is released here under
                    // the lock before the state is checked.
                    SleepStop();

                    // Only an agent still in aborted state is finished here; in any other state
                    // the elapsed timer only gets released.
                    if (AgentState.AGT_ABORTED == this.mainAgent.GetState().actState)
                    {
                        // abort workers that did not finish in time
                        if (bAllowThreadAbortOnScanner)
                        {
                            DoTrace("scan agent: abort on time elapsed");

                            ScanAbortChk();
                        }
                        else
                        {
                            DoTrace("scan agent: no abort on time elapsed (with running threads)");
                        }

                        // stop end of working scanner phase
                        ScannerStop(false);

                        // back to initialized state
                        this.mainAgent.SetState(AgentState.AGT_INITIALIZED);
                    }
                } 
                finally
                {
                    Monitor.Exit(this.m_locker);
                }
            } while (false);

            ExtTrace("scan agent: trigger unlock");
        }
        #endregion

        #region debugging

        // normal debug output
        [System.Diagnostics.Conditional("DEBUG_OUT")]
        private void DoTrace(string zeile)
        {
            MTraceBase.Trace(string.Format("{0} {1}: {2}", caller, shortUUID, zeile));
        }

        // extended debug output
        [System.Diagnostics.Conditional("EXT_DEBUGOUT")]
        private void ExtTrace(string zeile)
        {
            MTraceBase.Trace(string.Format("{0} {1}: {2}", caller, shortUUID, zeile));
        }

        #endregion

        // starts not running workers on scan start
        private sealed partial class WorkerRunner
        {
            public bool bScanStart;
            public ScanPoolBase<C> pool;
        }
    }
}
