using System.Threading;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// A task that runs on its own background thread until its work ends or Stop is asked for;
    /// the work waits on StopEvent so a stop ends its waits at once.
    /// </summary>
    public abstract class ScanTaskBase
    {
        private readonly object sync = new object();
        private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        private Thread thread;

        protected WaitHandle StopEvent
        {
            get { return stopEvent; }
        }

        public bool IsRunning
        {
            get
            {
                Thread t = thread;
                return t != null && t.IsAlive;
            }
        }

        /// <summary>
        /// Starts the work unless it runs already; false then.
        /// </summary>
        public bool Start()
        {
            lock (sync)
            {
                if (IsRunning)
                    return false;
                stopEvent.Reset();
                thread = new Thread(Run);
                thread.Name = GetType().Name;
                thread.IsBackground = true;
                thread.Start();
                return true;
            }
        }

        /// <summary>
        /// Asks the work to end and waits up to timeout milliseconds for it.
        /// </summary>
        public bool Stop(int timeout)
        {
            Thread t;
            lock (sync)
            {
                stopEvent.Set();
                t = thread;
            }
            return t == null || t == Thread.CurrentThread || t.Join(timeout);
        }

        public void Stop()
        {
            Stop(Timeout.Infinite);
        }

        protected abstract void Run();
    }
}
