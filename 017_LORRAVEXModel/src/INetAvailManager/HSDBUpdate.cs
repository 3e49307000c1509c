/*
 * Starts and tracks a hotspot database update through the static HotspotDB API. Start subscribes
 * to HotspotDB.UpdateResult and stores the caller that gets the result. CheckNStartHSDBUpdate uses
 * the config's last-check timestamp and day interval to decide whether to close the database and
 * start an update. When the update finishes, HotspotDB_UpdateResult clears running and forwards
 * the result to that caller, and Stop removes the subscription. running is true only while
 * CheckNStartHSDBUpdate is deciding, or after it has started an update that has not reported back
 * yet.
 */
#define LOCAL_DEBUG

using System;
using System.Diagnostics;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.HSDB;

namespace LORRAVEX.Model.INetAvailManager
{
    class HSDBUpdate
    {
        /// <summary>
        /// Caller passed to Start; it receives every update result while subscribed, and Stop does
        /// not clear it.
        /// </summary>
        IHSDBUpdateSignal _cb;

        // This function starts hotspotdb update
        public bool Start(
            IHSDBUpdateSignal caller)
        {
            DebugOut(
                ">> Start, "
                );
            // Calling Start again without Stop adds a second subscription to the static event, and
            // the handler then runs twice per result.
            started = true;
            running = false;
            _cb = caller;
            HotspotDB.UpdateResult += new HotspotDB.UpdateResultEventHandler(HotspotDB_UpdateResult);
            DebugOut(
                "<< Start, "
                );
            return started;
        }

        // This function stops hotspotdb update
        public bool Stop()
        {
            DebugOut(
                ">> Stop, "
                );

            // A new delegate instance still removes the earlier one, because delegates compare
            // equal by target and method.
            HotspotDB.UpdateResult -= new HotspotDB.UpdateResultEventHandler(HotspotDB_UpdateResult);
            //Stop it;
            started = false;

            DebugOut(
                "<< Stop, "
                );
            // Always false here, since started was just cleared.
            return started;
        }

        // This function returns whether database update is started
        public bool started
        {
            get;
            private set;
        }
        public bool running
        {
            get;
            private set;
        }

        public bool ShutdownBlockit { get; set; }

        public HotspotDB.HSDBState CurrentState
        {
            get
            {
                return HotspotDB.CurrentState;
            }
        }

        public bool CheckNStartHSDBUpdate(
            IHSDBUpdateConfig config)
        {
            bool bRC = false;
            // running is raised first and reset on each path that does not start an update, so it
            // stays true only after StartUpdate succeeds, until HotspotDB_UpdateResult clears it.
            running = true;
            DebugOut(">> CheckNStartHSDBUpdate :");

            // ShutdownBlockit vetoes the update before the config is read or changed.
            if (ShutdownBlockit)
            {
                DebugOut("<< initially prohibited HSDBUpdate from ShutdownBlockit");
                running = false;
                return false;
            }

            DateTime nextLoad = config.HotSpotSettingsLastUpdateCheck;

            // ever checked or saved last timestamp? Not ever checked -> skip HotSpot update
            if (nextLoad.CompareTo(DateTime.MinValue) == 0)
            {
                // A timestamp that was never set is only stamped with the current time, and no
                // update starts on this call.
                config.HotSpotSettingsLastUpdateCheck = DateTime.Now;
                DebugOut("<< initially prohibited HSDBUpdate");
                running = false;
                bRC = false;
            }
            // time shift? -> find it with offset to Now
            else if (nextLoad.CompareTo(DateTime.Now) > 0)
            {
                // correct next check time
                config.HotSpotSettingsLastUpdateCheck = DateTime.Now;
                // A timestamp later than now, after the clock was set back, would hold off the
                // update until the clock passed it plus the interval, so it is pulled back to now
                // instead.
                DebugOut("<< time shift prohibited HSDBUpdate");
                running = false;
                bRC = false;
            }
            else
            {
                // is hotspot db update intervall over?
                uint intervall = config.HSDBUpdateNextLoadInterval;
                // Example: last check on the 1st with an interval of 7 gives a due time on the
                // 8th; at any time on or after the 8th compareTo is <= 0 and the update starts,
                // and an interval of 0 makes it due at once.
                nextLoad = nextLoad.AddDays((double)intervall);
                int compareTo = nextLoad.CompareTo(DateTime.Now);
                if (compareTo <= 0)
                {
                    // An open database is closed before the update starts; if Close fails,
                    // StartUpdate is skipped and the Close error is logged and returned as false.
                    SystemErrorCodes hr = SystemErrorCodes.NoError;
                    if (HotspotDB.IsOpen)
                    {
                        hr = HotspotDB.Close();
                    }
                    if (hr == SystemErrorCodes.NoError)
                    {
                        hr = HotspotDB.StartUpdate();
                    }
                    if (hr != SystemErrorCodes.NoError)
                    {
                        DebugOut("  SignalOnline4HSDBUpdateCheck StartUpdate ret " + hr.ToString());
                        running = false;
                        bRC = false;
                    }
                    else
                    {
                        bRC = true;
                    }
                }
                else
                {
                    DebugOut("  SignalOnline4HSDBUpdateCheck no NextLoad -> so no HSDBUpdateCheck");
                    running = false;
                    bRC = false;
                }
            }

            DebugOut("<< CheckNStartHSDBUpdate :");

            return bRC;
        }

        // Event fires when database (hotspot) update is finished.
        void HotspotDB_UpdateResult(object sender, HotspotDB.UpdateResultEventArgs e)
        {
            DebugOut(">> HotspotDB_UpdateResult (" + e.ErrorCode.ToString() + ", " + e.UpdateAvailable + ", " + e.SignalVersion + " )");
            // Clears running whatever e.ErrorCode reports, then hands the code and the full args
            // to the caller given to Start.
            running = false;
            if (_cb != null)
            {
                _cb.StartHSDBUpdateResult(e.ErrorCode, e);
            }
            DebugOut("<< HotspotDB_UpdateResult :");
        }
        #region ##### local debugging #####

        /// <summary>
        /// Calls are removed at compile time unless LOCAL_DEBUG is defined, as it is at the top of
        /// this file.
        /// </summary>
        [Conditional("LOCAL_DEBUG")]
        static void DebugOut(
            string str)
        {
            OutputHelper.WriteLine(
                    "hsupd: " + str);
        }

        #endregion
    }
}
