/*
 * Runs a named background thread that is started by the constructor, with three auto-reset events
 * to trigger work, wake the thread and report its exit. If creating or starting the thread fails,
 * the exception is logged, workerThread is left null and the constructor does not rethrow. Dispose
 * sets the disposed flag, calls StopThread, sets wakeEvent so a waiting thread can return, then
 * closes and nulls all three events.
 */
using System;
using System.Threading;
using Welvetro.MInfraIS2;

namespace AdapterSupport
{
    internal sealed partial class PollingWorker : IDisposable
    {
        private const string PibExtension = ".pib";

        private const string NvmExtension = ".nvm";

        private Thread workerThread;

        private AutoResetEvent triggerEvent = new AutoResetEvent(false);

        private AutoResetEvent wakeEvent = new AutoResetEvent(false);

        private AutoResetEvent exitedEvent = new AutoResetEvent(false);

        /// <summary>
        /// Volatile so the worker thread sees a stop request made on another thread.
        /// </summary>
        private volatile bool stopRequested;

        private object syncRoot = new object();

        private bool exitSignaled;

        private volatile bool disposed;

        // Summary:
        //     Initializes a new instance and starts the worker thread.
        internal PollingWorker()
        {
            // Creation and start happen under syncRoot, so they do not interleave with other code
            // locking the same object.
            lock (this.syncRoot)
            {
                try
                {
                    this.workerThread = new Thread(this.ThreadProc);

                    this.workerThread.Name = "c_Thread";
                    // A background thread does not keep the process alive at shutdown.
                    this.workerThread.IsBackground = true;
                    this.workerThread.Start();

                }
                catch (Exception ex)
                {
                    this.LogException(ex, "Start()");
                    // A null thread marks a failed start.
                    this.workerThread = null;
                }
            }
        }

        // Summary:
        //     Disposes the instance and releases resources.
        public void Dispose()
        {
            this.disposed = true;
            this.StopThread();

            // Wakes the thread after the stop request, before the handle is closed.
            if (this.wakeEvent != null)
                this.wakeEvent.Set();

            if (this.wakeEvent != null)
                this.wakeEvent.Close();
            this.wakeEvent = null;

            if (this.exitedEvent != null)
                this.exitedEvent.Close();
            this.exitedEvent = null;

            if (this.triggerEvent != null)
                this.triggerEvent.Close();
            this.triggerEvent = null;

        }
    }
}
