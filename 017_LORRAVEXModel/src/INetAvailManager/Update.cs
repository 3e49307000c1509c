/*
 * Wraps the InstallAware online update check and the decision of when a check is due. Start stores
 * the callback and subscribes to InstallAware.UpdateCheckResult; Stop unsubscribes. VersionCheck
 * starts the check on a background thread, and results arrive through the event and are passed to
 * the callback. A failure to start the check is passed straight to the callback with null
 * arguments. CheckUpdateInterval compares the stored last-check time plus an interval in days
 * against now. DoUpdate launches the update client and maps its registry result to an error code.
 */
namespace LORRAVEX.Model.INetAvailManager
{
    using Welvetro.MSystemHlp;
    using Welvetro.MSystemHlp.NMUpdate;
    using Welvetro.MSystemHlp.OS;
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows;

    internal class Update
    {
        /// <summary>
        /// Set by Start; receives both start failures and results from the event handler.
        /// </summary>
        private IUpdateSignal _cb;

        /// <summary>
        /// Does nothing unless Start has run; the return value only reflects that state, not the
        /// check's outcome.
        /// </summary>
        public bool VersionCheck(string currentVersion, bool withdelay)
        {
            ParameterizedThreadStart start = null;
            this.DebugOut(">> Check( " + currentVersion.ToString() + " ) in started:" + this.started.ToString());
            if (this.started)
            {
                if (start == null)
                {
                    start = delegate (object e)
                    {
                        if (withdelay)
                        {
                            // Optional delay of 3000 ms before the check begins.
                            Thread.Sleep(0xbb8);
                        }
                        SystemErrorCodes errCode = InstallAware.StartUpdateCheck(currentVersion);
                        // Only a failure to start is reported here; a successful start reports
                        // later through InstallAware_UpdateCheckResult.
                        if (errCode != SystemErrorCodes.ERROR_SUCCESS)
                        {
                            this.DebugOut("<< Check, error:" + errCode.ToString());
                            if (this._cb != null)
                            {
                                this._cb.CheckUpdateResult(errCode, null);
                            }
                        }
                    };
                }
                new Thread(start) { IsBackground = true, Name = "INetUpdateCheck" }.Start();
            }
            this.DebugOut("<< Check( " + currentVersion.ToString() + " ) in started:" + this.started.ToString());
            return this.started;
        }

        /// <summary>
        /// Writes to config as a side effect. A never-set time (MinValue) is set to now and returns
        /// false, so the first check waits a full interval. A time in the future is also reset to
        /// now. Example: last check on day 1 with interval 7 makes the check due from day 8 on.
        /// </summary>
        public bool CheckUpdateInterval(IUpdateConfig config, string currentVersion)
        {
            bool due = false;
            this.DebugOut(">>check ProgramUpdate");
            DateTime lastOnlineUpdateCheck = config.LastOnlineUpdateCheck;
            if (lastOnlineUpdateCheck.CompareTo(DateTime.MinValue) == 0)
            {
                config.LastOnlineUpdateCheck = DateTime.Now;
                this.DebugOut("<< initially prohibited ProgramUpdate");
                return false;
            }
            if (0 < lastOnlineUpdateCheck.CompareTo(DateTime.Now))
            {
                config.LastOnlineUpdateCheck = DateTime.Now;
                this.DebugOut("<< time shift prohibited ProgramUpdate");
                return false;
            }
            uint updateNextLoadInterval = config.UpdateNextLoadInterval;
            lastOnlineUpdateCheck = lastOnlineUpdateCheck.AddDays(updateNextLoadInterval);
            if (lastOnlineUpdateCheck.CompareTo(DateTime.Now) <= 0)
            {
                due = true;
            }
            else
            {
                this.DebugOut("  SignalOnline4UpdateCheck no NextLoad -> so no UpdateCheck");
                due = false;
            }
            return due;
        }

        /// <summary>
        /// Removed from builds unless LOCAL_DEBUG is defined.
        /// </summary>
        [Conditional("LOCAL_DEBUG")]
        private void DebugOut(string str)
        {
            OutputHelper.WriteLine("upd: " + str);
        }

        private void InstallAware_UpdateCheckResult(object sender, InstallAware.UpdateCheckResultEventArgs e)
        {
            this.DebugOut(">> InstallAware_UpdateCheckResult");
            if ((e != null) && (e.IniContainer != null))
            {
                this.DebugOut(string.Concat(new object[] { " (", e.ErrorCode, ", ", e.IniContainer.UpdateAvailable, ", ", e.IniContainer.NetzmanagerUpdateVersion, ", ", e.IniContainer.NextLoad, " )" }));
            }
            if (this._cb != null)
            {
                // A null event argument is reported as ERROR_INVALID_FUNCTION.
                this._cb.CheckUpdateResult((e != null) ? e.ErrorCode : SystemErrorCodes.ERROR_INVALID_FUNCTION, e);
            }
            this.DebugOut("<< InstallAware_UpdateCheckResult :");
        }

        public SystemErrorCodes DoUpdate()
        {
            // Any registry result other than the two handled cases leaves this default.
            SystemErrorCodes errorValue = SystemErrorCodes.ERROR_FILE_NOT_FOUND;
            this.DebugOut(">> DoUpdate :");
            switch (InstallAware.StartUpdateClient(InstallAware.InstallAwareTask.eInstallAwareTask_Update, false))
            {
                case RegistryError.REGERR_OK:
                    errorValue = SystemErrorCodes.ERROR_SUCCESS;
                    break;

                case RegistryError.REGERR_NOFIND:
                    this.DebugOut(">> DoUpdate : error InstallAware registry entries missing");
                    errorValue = SystemErrorCodes.ERROR_NOT_FOUND;
                    break;
            }
            this.DebugOut("<< DoUpdate :");
            return errorValue;
        }

        public bool Start(IUpdateSignal caller)
        {
            this.DebugOut(">> Start, ");
            this.started = true;
            this._cb = caller;
            // Each Start adds one subscription and each Stop removes one.
            InstallAware.UpdateCheckResult += new InstallAware.UpdateCheckResultEventHandler(this.InstallAware_UpdateCheckResult);
            this.DebugOut("<< Start, ");
            return this.started;
        }

        public bool Stop()
        {
            this.DebugOut(">> Stop, ");
            // A newly built delegate removes the earlier one, because delegate equality compares
            // target and method.
            InstallAware.UpdateCheckResult -= new InstallAware.UpdateCheckResultEventHandler(this.InstallAware_UpdateCheckResult);
            this.started = false;
            this.DebugOut("<< Stop, ");
            return this.started;
        }

        public Window DlgParent { get; set; }

        public bool started { get; private set; }
    }
}
