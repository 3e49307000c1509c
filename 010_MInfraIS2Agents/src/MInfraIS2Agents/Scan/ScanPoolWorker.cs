using System;
using System.Collections.Generic;
using System.Threading;
using Welvetro.MSystemHlp;

namespace MInfraIS2Agents.Scan
{
    /// <summary>
    /// One worker of a scan pool: owns the thread of a scanner T, its abort, command and finished
    /// events and its command queue, and reports the scanner's stop code through WorkerEvent.
    /// </summary>
    internal sealed class ScanPoolWorker<T, P> : IExtendedPoolWorker, IThreadSyncHandles, IDisposable
        where T : PoolScannerBase, new()
        where P : PoolScannerStartParams
    {
        private readonly string workerId;
        private readonly bool isMasterWorker;
        private readonly P startParams;
        private readonly string caller;
        private readonly object sync = new object();
        private readonly List<object> commands = new List<object>();
        private AutoResetEvent abortEvent;
        private AutoResetEvent commandEvent;
        private AutoResetEvent finishedEvent;
        private T scanner;
        private Thread thread;
        private volatile bool running;

        internal ScanPoolWorker(string workerId, bool isMasterWorker, P startParams, string caller)
        {
            this.workerId = workerId;
            this.isMasterWorker = isMasterWorker;
            this.startParams = startParams;
            this.caller = caller;
        }

        public event GenericEventHandler<WorkerEventArgs> WorkerEvent;

        public string WorkerId
        {
            get { return workerId; }
        }

        public bool IsMasterWorker
        {
            get { return isMasterWorker; }
        }

        public bool IsRunning
        {
            get { return running; }
        }

        /// <summary>
        /// Starts a new scanner thread with fresh events and an empty command queue.
        /// </summary>
        public bool PrepareWorker()
        {
            lock (sync)
            {
                if (running)
                    return true;
                try
                {
                    ReleaseEvents();
                    abortEvent = new AutoResetEvent(false);
                    commandEvent = new AutoResetEvent(false);
                    finishedEvent = new AutoResetEvent(false);
                    commands.Clear();

                    scanner = new T();
                    scanner.MessageReceived += OnScannerStopped;
                    startParams.WorkerId = workerId;
                    startParams.ScannerSignalsInternal = this;

                    thread = new Thread(new ParameterizedThreadStart(scanner.RunScan));
                    thread.Name = caller + "_" + workerId;
                    thread.IsBackground = true;
                    running = true;
                    thread.Start(startParams);
                    return true;
                }
                catch (Exception e)
                {
                    running = false;
                    MTraceBase.Trace(caller + " worker " + workerId + " not started: " + e.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Asks the scanner to stop; the returned event is set when its thread has finished.
        /// </summary>
        public AutoResetEvent WorkerSignal()
        {
            lock (sync)
            {
                if (abortEvent != null)
                    abortEvent.Set();
                return finishedEvent;
            }
        }

        public bool TryProcess(object command)
        {
            lock (sync)
            {
                if (!running || commandEvent == null)
                    return false;
                commands.Add(command);
                commandEvent.Set();
                return true;
            }
        }

        /// <summary>
        /// Stops the scanner thread the hard way.
        /// </summary>
        public void Execute()
        {
            Thread t = thread;
            if (t == null)
                return;
            try
            {
                t.Abort();
            }
            catch (ThreadStateException)
            {
            }
        }

        public bool WaitForExit(int iTimeout)
        {
            Thread t = thread;
            return t == null || t.Join(iTimeout);
        }

        AutoResetEvent IThreadSyncHandles.AbortMutex()
        {
            return abortEvent;
        }

        AutoResetEvent IThreadSyncHandles.ForceRefreshMutex()
        {
            return commandEvent;
        }

        AutoResetEvent IThreadSyncHandles.WorkFinishedMutex()
        {
            return finishedEvent;
        }

        List<object> IThreadSyncHandles.PendingItems()
        {
            lock (sync)
            {
                List<object> pending = new List<object>(commands);
                commands.Clear();
                return pending;
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                if (scanner != null)
                    scanner.MessageReceived -= OnScannerStopped;
                scanner = null;
                thread = null;
                running = false;
                ReleaseEvents();
            }
        }

        private void OnScannerStopped(PoolScannerBase.MessageEventArgs e)
        {
            running = false;
            GenericEventHandler<WorkerEventArgs> handler = WorkerEvent;
            if (handler != null)
                handler(new WorkerEventArgs(this, e.MessageId));
        }

        private void ReleaseEvents()
        {
            if (abortEvent != null)
                abortEvent.Close();
            if (commandEvent != null)
                commandEvent.Close();
            if (finishedEvent != null)
                finishedEvent.Close();
            abortEvent = commandEvent = finishedEvent = null;
        }
    }
}
