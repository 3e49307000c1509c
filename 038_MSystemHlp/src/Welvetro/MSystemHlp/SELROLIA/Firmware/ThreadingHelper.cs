using System;
using System.Threading;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Runs a job on a thread of its own, so the caller returns at once.
    /// </summary>
    public static class ThreadingHelper
    {
        public static Thread DoAsyncInOwnThread(Action job)
        {
            Thread thread = new Thread(() => job());
            thread.IsBackground = true;
            thread.Name = "DoAsyncInOwnThread";
            thread.Start();
            return thread;
        }
    }
}
