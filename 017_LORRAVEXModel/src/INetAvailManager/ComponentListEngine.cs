/*
 * Runs a chain of registered components one after another on a background worker thread while
 * internet availability is reported as on. SignalInetAvailState(true) starts the worker if some
 * component is pending and no worker is running. The worker takes the first pending component and
 * calls Start. If Start returns false, the worker waits until that component calls
 * SignalFinishedAction, then picks the next pending one. Going offline, or a component signalling
 * with continuation refused, sets the stop event and ends the worker. __componentsLock guards the
 * list, and StatChang_Lock guards worker start-up and the whole worker run.
 */
namespace LORRAVEX.Model.INetAvailManager
{
    using Welvetro.MSystemHlp;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Threading;
    using LORRAVEX.Model.INetAvailManager.Components;

    internal class ComponentListEngine : IComponentContext
    {
        /// <summary>
        /// Every read or write of _components in this class takes this lock.
        /// </summary>
        private object __componentsLock = new object();
        /// <summary>
        /// Insertion order is chain order, because GetNextPendingComponent returns the first
        /// pending entry.
        /// </summary>
        private List<IComponent> _components = new List<IComponent>();
        /// <summary>
        /// Non-null while a worker exists; the worker sets it back to null on exit, which lets a
        /// later SignalInetAvailState(true) start a new one.
        /// </summary>
        private Thread _AliveThread;
        /// <summary>
        /// Each Set releases one wait and then resets itself; a Set with no waiter stays signalled,
        /// which is why both events are reset before a new worker starts.
        /// </summary>
        private AutoResetEvent _threadAsyncComponentFinishedSignal = new AutoResetEvent(false);
        private AutoResetEvent _threadStopSignal = new AutoResetEvent(false);
        private volatile bool _state;
        private object StatChang_Lock = new object();
        /// <summary>
        /// The component the worker is waiting on; null after a Start that returned true, so a
        /// finish signal from that component is ignored.
        /// </summary>
        private volatile IComponent _currentComponent;

        private ComponentListEngine()
        {
        }

        /// <summary>
        /// Empty, so messages components send through the context are discarded.
        /// </summary>
        void IComponentContext.DebugOut(string str)
        {
        }

        internal void AddComponent(IComponent item)
        {
            lock (this.__componentsLock)
            {
                this._components.Add(item);
            }
        }

        /// <summary>
        /// Calls to this method, including their string building, are removed unless DEBUG is
        /// defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugOut(string str)
        {
            OutputHelper.WriteLine("iacl: " + str);
        }

        [Conditional("INETACTION_DEBUG")]
        private void DebugOutINETACTION(string str)
        {
        }

        /// <summary>
        /// Returns the first pending component or null; the lock is held only while scanning, so
        /// pending state can change right after the return.
        /// </summary>
        internal IComponent GetNextPendingComponent()
        {
            IComponent component = null;
            lock (this.__componentsLock)
            {
                foreach (IComponent component2 in this._components)
                {
                    if (component2.IsPending())
                    {
                        return component2;
                    }
                }
            }
            return component;
        }

        internal static ComponentListEngine Create()
        {
            return new ComponentListEngine();
        }

        internal bool IsOneComponentPending
        {
            get
            {
                return (null != this.GetNextPendingComponent());
            }
        }

        /// <summary>
        /// Only the current component is heard; true wakes the worker to move on, and false sets
        /// the stop event, which ends the worker.
        /// </summary>
        void IComponentContext.SignalFinishedAction(bool allowINetAvailChainContinue, IComponent iSignaller)
        {
            if (iSignaller == this._currentComponent)
            {
                if (allowINetAvailChainContinue)
                {
                    this._threadAsyncComponentFinishedSignal.Set();
                }
                else
                {
                    this._threadStopSignal.Set();
                }
            }
        }

        internal void SignalInetAvailState(bool state)
        {
            this._state = state;
            // A worker is started only when going online, with none running and at least one
            // component pending.
            if (state && (this._AliveThread == null))
            {
                if (!this.IsOneComponentPending)
                {
                    return;
                }
                // TryEnter with no timeout: if another thread holds StatChang_Lock (another
                // starting call or a running worker), nothing is started. The new worker blocks on
                // this same lock until the finally block releases it.
                if (Monitor.TryEnter(this.StatChang_Lock))
                {
                    try
                    {
                        this._threadStopSignal.Reset();
                        this._threadAsyncComponentFinishedSignal.Reset();
                        this._AliveThread = new Thread(new ThreadStart(this.UpdateChainWorkerThread)) {
                            IsBackground = true,
                            Name = "INetUpdateChainWorker"
                        };
                        this._AliveThread.Start();
                    }
                    finally
                    {
                        Monitor.Exit(this.StatChang_Lock);
                    }
                }
            }
            // Going offline while a worker exists sets stop; the worker returns at its next wait
            // and leaves the current component unfinished.
            if (!(state || (this._AliveThread == null)))
            {
                this._threadStopSignal.Set();
            }
        }

        /// <summary>
        /// With pending components A and B this returns ", A, B", with a leading separator; with
        /// none it returns an empty string.
        /// </summary>
        internal string PendingComponents()
        {
            StringBuilder builder = new StringBuilder();
            lock (this.__componentsLock)
            {
                foreach (IComponent component in this._components)
                {
                    if (component.IsPending())
                    {
                        builder.Append(string.Format(", {0}", component.Name));
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Each component's Clear runs inside the lock before the list is emptied.
        /// </summary>
        internal void RemoveAllComponents()
        {
            lock (this.__componentsLock)
            {
                foreach (IComponent component in this._components)
                {
                    component.Clear();
                }
                this._components.Clear();
            }
        }

        private void UpdateChainWorkerThread()
        {
            // Waits up to 12000 ms for StatChang_Lock, which the starting call holds until
            // Thread.Start has returned.
            if (Monitor.TryEnter(this.StatChang_Lock, 0x2ee0))
            {
                try
                {
                    try
                    {
                        UpdateChainThreadSignal signal;
                        this._currentComponent = this.GetNextPendingComponent();
                        while (this._currentComponent != null)
                        {
                            // True means the component finished without asynchronous work, so
                            // there is nothing to wait on.
                            if (this._currentComponent.Start())
                            {
                                this._currentComponent = null;
                            }
                            // With _currentComponent set, timeouts loop back, and only a finish or
                            // stop signal ends the wait. With it null, the first 10000 ms timeout
                            // exits. So each synchronous component is followed by up to 10 s of
                            // waiting, during which stop still ends the worker.
                            do
                            {
                                signal = this.WaitForThreadSignal();
                                if (UpdateChainThreadSignal.Stop == signal)
                                {
                                    return;
                                }
                                if (UpdateChainThreadSignal.AsyncOperationFinished == signal)
                                {
                                    this._currentComponent = null;
                                    break;
                                }
                            }
                            while ((UpdateChainThreadSignal.WaitTimeout != signal) || (this._currentComponent != null));
                            // Pending state is scanned again on each round, so components flagged
                            // meanwhile join the chain; the loop ends when none is pending.
                            this._currentComponent = this.GetNextPendingComponent();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    // Cleared before the lock is released, on normal end, stop or swallowed
                    // exception alike, so the next online signal can start a fresh worker.
                    this._AliveThread = null;
                    Monitor.Exit(this.StatChang_Lock);
                }
            }
        }

        /// <summary>
        /// Any exception while waiting is reported as Stop, which ends the worker.
        /// </summary>
        private UpdateChainThreadSignal WaitForThreadSignal()
        {
            UpdateChainThreadSignal signal = UpdateChainThreadSignal.Stop;
            try
            {
                AutoResetEvent[] waitHandles = new AutoResetEvent[] { this._threadAsyncComponentFinishedSignal, this._threadStopSignal };
                if (((this._threadAsyncComponentFinishedSignal != null) && (this._threadStopSignal != null)) && (waitHandles != null))
                {
                    // Results other than WaitTimeout are the array index, which matches the enum
                    // values 0 and 1.
                    int result = WaitHandle.WaitAny(waitHandles, 0x2710, false);
                    if (WaitHandle.WaitTimeout == result)
                    {
                        return UpdateChainThreadSignal.WaitTimeout;
                    }
                    return (UpdateChainThreadSignal) result;
                }
                return UpdateChainThreadSignal.Stop;
            }
            catch (Exception)
            {
            }
            return signal;
        }

        /// <summary>
        /// WaitTimeout here is -1, not WaitHandle.WaitTimeout (258), so a timeout is mapped
        /// explicitly instead of cast.
        /// </summary>
        private enum UpdateChainThreadSignal
        {
            WaitTimeout = -1,
            AsyncOperationFinished = 0,
            Stop = 1
        }
    }
}
