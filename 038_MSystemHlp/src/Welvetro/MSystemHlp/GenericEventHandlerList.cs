using System;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// An event that its owner raises either on the calling thread or, one call per handler, on
    /// the thread pool. A failing handler is logged and does not stop the others.
    /// </summary>
    public class GenericEventHandlerList<T>
    {
        public event GenericEventHandler<T> GenericEvent;

        public void SyncRaiseGenericEvent(object sender, T e)
        {
            GenericEventHandler<T> handlers = GenericEvent;
            if (handlers == null)
                return;
            foreach (GenericEventHandler<T> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(e);
                }
                catch (Exception ex)
                {
                    OutputHelper.WriteLine("GenericEventHandlerList: handler of " + sender + " failed: " + ex.Message);
                }
            }
        }

        public void RaiseGenericEvent(object sender, T e)
        {
            GenericEventHandler<T> handlers = GenericEvent;
            if (handlers == null)
                return;
            foreach (GenericEventHandler<T> handler in handlers.GetInvocationList())
            {
                GenericEventHandler<T> h = handler;
                System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        h(e);
                    }
                    catch (Exception ex)
                    {
                        OutputHelper.WriteLine("GenericEventHandlerList: handler of " + sender + " failed: " + ex.Message);
                    }
                });
            }
        }
    }
}
