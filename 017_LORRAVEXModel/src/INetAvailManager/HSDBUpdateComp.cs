/*
 * Chain component that runs a hotspot database update check when its Check flag is set. Start
 * clears the flag. If automatic updates are enabled in the config, Start asks a lazily created
 * HSDBUpdate to begin an update. If that update started, Start returns false, and the
 * StartHSDBUpdateResult callback stores the outcome in the config and signals the engine. In every
 * other case the updater is stopped on a separate thread and Start returns true. Clear stops the
 * updater and discards it.
 */
namespace LORRAVEX.Model.INetAvailManager
{
    using static Welvetro.MSystemHlp.HSDB.HotspotDB;
    using Welvetro.MSystemHlp.OS;
    using System;
    using System.Threading;
    using LORRAVEX.Model.INetAvailManager.Components;

    internal class HSDBUpdateComp : ComponentBase, IComponent, IHSDBUpdateSignal, IHSDBUpdateSignalExternal
    {
        private readonly object _HSDBUpdaterLock = new object();
        private readonly IINetAvailManagerSignal _iINetAvailManagerSignal;
        private IHSDBUpdateConfig _hsdbUpdateConfig;
        private HSDBUpdate _HSDBUpdater;
        /// <summary>
        /// Cleared at Start, not at completion, so IsPending is already false while an update runs.
        /// </summary>
        private bool isHSDBUpdateCheck;

        private HSDBUpdateComp(IComponentContext context, IINetAvailManagerSignal iINetAvailManagerSignal, IHSDBUpdateConfig hsdbUpdateConfig) : base(context, "HSDBUpdate")
        {
            this._iINetAvailManagerSignal = iINetAvailManagerSignal;
            this._hsdbUpdateConfig = hsdbUpdateConfig;
        }

        bool IComponent.IsPending()
        {
            return this.Check;
        }

        /// <summary>
        /// Called back by the HSDBUpdate that received this object in Start(this); it saves the
        /// result before releasing the engine's wait.
        /// </summary>
        void IHSDBUpdateSignal.StartHSDBUpdateResult(SystemErrorCodes rc, UpdateResultEventArgs args)
        {
            base.DebugOutINETACTION(">> StartHSDBUpdateResult: " + rc);
            this.SaveHSDBUpdateResultToConfig(rc, args);
            this.isHSDBUpdateCheck = false;
            base._context.SignalFinishedAction(true, this);
        }

        internal static HSDBUpdateComp Create(IComponentContext context, IINetAvailManagerSignal iINetAvailManagerSignal, IHSDBUpdateConfig hsdbUpdateConfig)
        {
            return new HSDBUpdateComp(context, iINetAvailManagerSignal, hsdbUpdateConfig);
        }

        bool IComponent.Start()
        {
            return this.SignalOnline4HSDBUpdateCheck();
        }

        /// <summary>
        /// Accepts 1 to 365 only, because 0x16e is 366: for example 0 or 400 is ignored and the
        /// stored interval is kept.
        /// </summary>
        private bool IsValidNextLoad(uint nextLoad)
        {
            return ((nextLoad > 0) && (nextLoad < 0x16e));
        }

        private bool SignalOnline4HSDBUpdateCheck()
        {
            base.DebugOutINETACTION(">> SignalOnline4HSDBUpdateCheck pending? " + this.isHSDBUpdateCheck);
            if (this.isHSDBUpdateCheck)
            {
                // Cleared before any work, so a second Start does nothing and returns true.
                this.isHSDBUpdateCheck = false;
                if (this._hsdbUpdateConfig.HotSpotSettingsAutoUpdate)
                {
                    bool started = false;
                    lock (this._HSDBUpdaterLock)
                    {
                        // Reading HSDBUpdater creates and starts the updater on first use; the
                        // nested lock in the getter is taken by the same thread, which Monitor
                        // allows.
                        started = this.HSDBUpdater.CheckNStartHSDBUpdate(this._hsdbUpdateConfig);
                    }
                    if (!started)
                    {
                        // The update did not start, so no callback will come; true tells the
                        // engine not to wait.
                        this.CheckHSDBUpdateFinished();
                        return true;
                    }
                }
                else
                {
                    this.CheckHSDBUpdateFinished();
                    return true;
                }
                base.DebugOutINETACTION("<< SignalOnline4HSDBUpdateCheck ");
            }
            else
            {
                return true;
            }
            // False: an update is running and the engine waits for StartHSDBUpdateResult.
            return false;
        }

        /// <summary>
        /// Stop runs on its own background thread so the calling thread does not block on it.
        /// </summary>
        private void CheckHSDBUpdateFinished()
        {
            base.DebugOutINETACTION("<> CheckHSDBUpdateFinished " + this.HSDBUpdater.started);
            new Thread(delegate (object e) {
                this.HSDBUpdater.Stop();
            }) { IsBackground = true, Name = "HSDBUpdater.Stop" }.Start();
        }

        /// <summary>
        /// Going through the setter stops the updater and drops it; the next read of HSDBUpdater
        /// builds and starts a fresh one.
        /// </summary>
        void IComponent.Clear()
        {
            lock (this._HSDBUpdaterLock)
            {
                this.HSDBUpdater = null;
            }
        }

        /// <summary>
        /// NextLoad is stored whenever it is valid, whatever rc says; the last-check time moves
        /// only on ERROR_SUCCESS.
        /// </summary>
        public void SaveHSDBUpdateResultToConfig(SystemErrorCodes rc, UpdateResultEventArgs args)
        {
            base.DebugOutINETACTION(">> SaveHSDBUpdateResultToConfig: " + rc);
            if ((args != null) && this.IsValidNextLoad(args.NextLoad))
            {
                this._hsdbUpdateConfig.HSDBUpdateNextLoadInterval = args.NextLoad;
            }
            if (rc == SystemErrorCodes.ERROR_SUCCESS)
            {
                this._hsdbUpdateConfig.HotSpotSettingsLastUpdateCheck = DateTime.Now;
            }
        }

        internal bool Check
        {
            get
            {
                return this.isHSDBUpdateCheck;
            }
            set
            {
                this.isHSDBUpdateCheck = value;
            }
        }

        /// <summary>
        /// Each read sets ShutdownBlockit on the updater, creating it if needed. It returns false
        /// only while the updater runs in one of the three listed states, and true otherwise.
        /// </summary>
        internal bool UpdateFinished
        {
            get
            {
                this.HSDBUpdater.ShutdownBlockit = true;
                if (this.HSDBUpdater.running)
                {
                    base.DebugOutINETACTION(" HSDBUpdateComp.UpdateFinished " + this.HSDBUpdater.CurrentState);
                    switch (this.HSDBUpdater.CurrentState)
                    {
                        case HSDBState.InProgress_DetectLocalVersionDone:
                        case HSDBState.Done_And_LaunchHalt:
                        case HSDBState.Done_With_Error:
                            return false;
                    }
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Lazy: the getter creates and starts an updater when none exists; the setter reacts only
        /// to null, and a non-null value is ignored.
        /// </summary>
        private HSDBUpdate HSDBUpdater
        {
            get
            {
                lock (this._HSDBUpdaterLock)
                {
                    if (this._HSDBUpdater == null)
                    {
                        this._HSDBUpdater = new HSDBUpdate();
                        this._HSDBUpdater.Start(this);
                    }
                }
                return this._HSDBUpdater;
            }
            set
            {
                lock (this._HSDBUpdaterLock)
                {
                    if ((value == null) && (this._HSDBUpdater != null))
                    {
                        this._HSDBUpdater.Stop();
                        this._HSDBUpdater = null;
                    }
                }
            }
        }
    }
}
