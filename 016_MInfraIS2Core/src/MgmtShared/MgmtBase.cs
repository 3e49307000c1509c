using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace MgmtShared
{
    /// <summary>
    /// Base of the service's WCF managers. AddCallback records the callback channel of the current
    /// call, one per session; all instances of one contract share the recorded channels, so a single-instance
    /// manager reaches every client that has called it. WCF calls Dispose when the instance
    /// context closes, which runs OnDispose.
    /// </summary>
    public abstract class MgmtBase<TContract, TCallback> : IDisposable
        where TCallback : class
    {
        private static readonly List<TCallback> callbacks = new List<TCallback>();
        private readonly string shortSessionID;
        private bool disposed;

        protected MgmtBase()
        {
            OperationContext context = OperationContext.Current;
            string session = (context != null && context.SessionId != null) ? context.SessionId : Guid.NewGuid().ToString();
            // The tail of the session id is enough to tell sessions apart in the traces.
            shortSessionID = session.Length > 8 ? session.Substring(session.Length - 8) : session;
        }

        /// <summary>
        /// The open callback channels; closed or faulted ones are dropped.
        /// </summary>
        public static TCallback[] Callbacks
        {
            get
            {
                lock (callbacks)
                {
                    callbacks.RemoveAll(c => c is ICommunicationObject && ((ICommunicationObject)c).State != CommunicationState.Opened);
                    return callbacks.ToArray();
                }
            }
        }

        /// <summary>
        /// Drops a callback channel that can no longer be reached.
        /// </summary>
        public static void RemoveCallback(TCallback callback)
        {
            lock (callbacks)
            {
                callbacks.Remove(callback);
            }
        }

        public string GetShortSessionID()
        {
            return shortSessionID;
        }

        protected void AddCallback()
        {
            OperationContext context = OperationContext.Current;
            if (context == null)
                return;
            TCallback callback = context.GetCallbackChannel<TCallback>();
            if (callback == null)
                return;
            lock (callbacks)
            {
                // Mono hands out a new callback proxy on every call of a session: keep the newest.
                callbacks.RemoveAll(c => ReferenceEquals(c, callback) || (context.SessionId != null && c is IContextChannel && ((IContextChannel)c).SessionId == context.SessionId));
                callbacks.Add(callback);
            }
        }

        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            OnDispose();
        }
    }
}
