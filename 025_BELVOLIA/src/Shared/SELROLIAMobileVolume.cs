/*
 * Tracks the mobile data volume of the default connection and turns it into events for the UI: a
 * general volume-change event, a one-time reduced-speed notification and a one-time 80%
 * notification. Init opens a per-user table of notification states loaded from a binary file,
 * subscribes to connection-change callbacks and starts a daily purge timer; Cleanup undoes these
 * steps in reverse and writes the table back to the file. Each connection change starts a worker
 * thread that runs CheckForStateChange. That method reads the current volume data, raises events
 * and stores per-key flags so a notification is raised once per connection and volume period. All
 * shared static state is guarded by one lock, m_state_lock.
 */
#define EXT_DEBUG_OUT
#define DEBUG_OUT

using System;
using System.Windows;
using System.IO;
using System.Threading;
using System.Data;
using MVShared.Model;
using MCommon;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp;

namespace BELVOLIA.Shared
{
    /// <summary>
    /// Payload of OnVolumeChange; the values are fixed by CheckForStateChange before the event is
    /// raised.
    /// </summary>
    public class VolumeEventArgs
    {
        public VolumeEventArgs(bool isMobileConn, int usedPerc, bool reducedSpeed)
        {
            IsMobileConn = isMobileConn;
            UsedPerc = usedPerc;
            ReducedSpeed = reducedSpeed;
        }

        #region property

        /// <summary>
        /// False when the app model reports no default connection; true whenever a default
        /// connection exists, even without volume data.
        /// </summary>
        public bool IsMobileConn
        {
            get;
            internal set;
        }

        /// <summary>
        /// Never negative: an unknown percentage (-1) is raised as 0.
        /// </summary>
        public int UsedPerc
        {
            get;
            internal set;
        }

        public bool ReducedSpeed
        {
            get;
            internal set;
        }

        #endregion
    }

    /// <summary>
    /// Payload of OnVolumeLimitNotification, raised once per key when the used percentage first
    /// reaches 80 or more.
    /// </summary>
    public class VolumeLimitNotificationEventArgs
    {
        public VolumeLimitNotificationEventArgs(int usedPerc)
        {
            UsedPerc = usedPerc;
        }

        #region property

        /// <summary>
        /// Always 80 or more, because the raise is guarded by that threshold.
        /// </summary>
        public int UsedPerc
        {
            get;
            internal set;
        }

        #endregion
    }
    
    /// <summary>
    /// Lookup key for one stored state row: the default connection's identifier plus the end of its
    /// volume period. A new period yields a new ExpDate, so it starts with fresh flags in its own
    /// row.
    /// </summary>
    internal class MobileVolumeKey
    {
        public MobileVolumeKey()
        {
            //nothing more to do
        }

        #region property

        internal string ConnectionKey
        {
            get;
            set;
        }

        /// <summary>
        /// Comes from GetExpDate and is DateTime.MaxValue when the period end cannot be derived, so
        /// all such states for one connection share a row.
        /// </summary>
        internal DateTime ExpDate
        {
            get;
            set;
        }

        #endregion

        public override string ToString()
        {
            // Used only in debug output.
            return "Connection: " + ConnectionKey + " ExpDate: " + ExpDate;
        }
    }

    /// <summary>
    /// In-memory form of one table row apart from the key columns: what has been shown for a key
    /// and the last usage seen.
    /// </summary>
    internal class MobileVolumeUserStates
    {
        internal MobileVolumeUserStates()
        {
            Perc80Shown = false;
            SpeedReducedShown = false;
            UsedVolume = 0;
            UsedPerc = 0;
        }

        #region property

        /// <summary>
        /// Also set when the reduced-speed notification is raised, so an 80% notification is not
        /// shown after it.
        /// </summary>
        internal bool Perc80Shown
        {
            get;
            set;
        }

        internal bool SpeedReducedShown
        {
            get;
            set;
        }

        /// <summary>
        /// Last known usage, kept to detect a re-registration: a later reading lower than this
        /// resets both flags.
        /// </summary>
        internal long UsedVolume
        {
            get;
            set;
        }

        internal int UsedPerc
        {
            get;
            set;
        }

        #endregion

        public override string ToString()
        {
            var strValues = string.Format("Perc80Shown: {0} SpeedReducedShown: {1} UsedVolume: {2} UsedPerc: {3}", Perc80Shown, SpeedReducedShown, UsedVolume, UsedPerc);
            return strValues;
        }
    }


    public static class SELROLIAMobileVolume
    {
        /// <summary>
        /// Prefix and suffix of the per-user state file; for user "abc" the file is
        /// "MobileVolume_abc.bin" inside GetBaseDir().
        /// </summary>
        private const string m_strBinStates = "MobileVolume_";
        private const string m_strBinStatesAppendix = ".bin";
        /// <summary>
        /// Relative to the common application data folder; joined there by GetBaseDir.
        /// </summary>
        private static string m_strBaseFolder = "SELROLIA\\LORRAVEX";

        /// <summary>
        /// Name given to a newly created table and shown in debug messages.
        /// </summary>
        private const string m_strTblNameMobileVolume = "volume"; 
        
        /// <summary>
        /// Resolved once when the type is first used; null when the current WPF Application does
        /// not implement ITAHMAppModelMain, in which case Init returns ERROR_INVALID_STATE.
        /// </summary>
        private static ITAHMAppModelMain m_lorravexAppModel = Application.Current as ITAHMAppModelMain;
        private static MInfraISClientInfoCBImpl m_clientInfoCallback = null;        
        /// <summary>
        /// Taken by Init, Cleanup, the timer callback and every CheckForStateChange thread, so DB
        /// access and event raising never overlap.
        /// </summary>
        private static Object m_state_lock = new Object(); 
        /// <summary>
        /// Daily purge timer created by Init and disposed by Cleanup.
        /// </summary>
        private static Timer m_dbCleanupTimer = null;

        public delegate void VolumeChangeHandler(VolumeEventArgs e);
        public static event VolumeChangeHandler OnVolumeChange;

        private static void RaiseMobileVolumeChange(bool isMobileConn, int usedPerc, bool reducedSpeed)
        {
            // Handlers run synchronously on the thread that raises the event, which for all three
            // events is a worker thread still holding m_state_lock.
            if (OnVolumeChange != null)
                OnVolumeChange(new VolumeEventArgs(isMobileConn, usedPerc, reducedSpeed));
        }

        public delegate void VolumeReducedSpeedNotificationHandler();
        public static event VolumeReducedSpeedNotificationHandler OnVolumeReducedSpeedNotification;

        private static void RaiseVolumeReducedSpeedNotification()
        {
            if (OnVolumeReducedSpeedNotification != null)
                OnVolumeReducedSpeedNotification();
        }

        public delegate void VolumeLimitNotificationHandler(VolumeLimitNotificationEventArgs e);
        public static event VolumeLimitNotificationHandler OnVolumeLimitNotification;

        private static void RaiseVolumeLimitNotification(int usedPerc)
        {
            if (OnVolumeLimitNotification != null)
                OnVolumeLimitNotification(new VolumeLimitNotificationEventArgs(usedPerc));
        }

        /// <summary>
        /// Requires a non-empty user and an available app model, then opens the DB before
        /// subscribing, so a callback never finds it closed. Returns the first error met; on error,
        /// later steps are skipped.
        /// </summary>
        public static SystemErrorCodes Init(string strUser)
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;
            lock (m_state_lock)
            {
                if (String.IsNullOrEmpty(strUser))
                {
                    eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_PARAMETER;
                }
                else
                {
                    if (m_lorravexAppModel == null)
                    {
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
                        Debugout("No access on ITAHMAppModelMain");
                    }
                    else
                    {
                        //DB File
                        try
                        {
                            eRetVal = DBOpen(strUser);
                            if (eRetVal != (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                            {
                                SELROLIAMobileVolume.Debugout("DBOpen returns error code " + eRetVal);
                            }
                            else
                            {
                                //ClientInfo
                                m_clientInfoCallback = m_lorravexAppModel.GetMInfraISClientInfoCBImpl();
                                if (m_clientInfoCallback == null)
                                {
                                    Debugout(string.Format("No MInfraISClientInfoCBImpl object is available!"));
                                    eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
                                }
                                else //m_clientInfoCallback
                                {
                                    // From here on every connection change starts a
                                    // CheckForStateChange thread.
                                    m_clientInfoCallback.InfoCMIOB_Connection_Changed += OnCMIOBConnectionChange;

                                    //cleanup old entries
                                    TimerCallback tcb = new TimerCallback(OnTimer_RemoveOldRecords);
                                    // First purge runs one second after Init, then every 24 hours.
                                    m_dbCleanupTimer = new Timer(tcb, null, new TimeSpan(0, 0, 1), new TimeSpan(24, 0, 0));
                                }
                            }//db file
                        }
                        catch (Exception ex)
                        {
                            // Any exception is reported through Win32Error.GetLastError instead of
                            // a code specific to the exception.
                            eRetVal = Win32Error.GetLastError();
                            SELROLIAMobileVolume.Debugout("Exception: " + ex.Message.ToString());
                        }
                    }
                }
            }//lock

            return eRetVal;
        }

        /// <summary>
        /// Stops the timer, unsubscribes and saves the table. When no client-info callback was
        /// obtained, it returns ERROR_INVALID_STATE without calling DBClose, so the table is not
        /// written to the file.
        /// </summary>
        public static SystemErrorCodes Cleanup()
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;
            lock (m_state_lock)
            {
                try
                {
                    //cleanup timer
                    if (m_dbCleanupTimer != null)
                    {
                        m_dbCleanupTimer.Dispose();
                    }

                    //ClientInfo
                    if (m_clientInfoCallback == null)
                    {
                        Debugout(string.Format("No MInfraISClientInfoCBImpl object is available!"));
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
                    }
                    else
                    {
                        // Unsubscribing first stops new threads; a thread already waiting on the
                        // lock finds the DB closed afterwards, and its DB helpers return
                        // ERROR_INVALID_STATE.
                        m_clientInfoCallback.InfoCMIOB_Connection_Changed -= OnCMIOBConnectionChange;

                        //DB File
                        eRetVal = DBClose();
                        // DBClose writes the table to the user's file even if it returns an error,
                        // and marks the DB closed either way.
                        if (eRetVal != (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                        {
                            SELROLIAMobileVolume.Debugout("DBClose returns error code: " + eRetVal);
                        }
                    }//m_clientInfoCallback == null
                }
                catch (Exception ex)
                {
                    eRetVal = Win32Error.GetLastError();
                    SELROLIAMobileVolume.Debugout("Exception: " + ex.Message.ToString());
                }
            }//lock
            return eRetVal;
        }

        //helper functions    
        private static void OnTimer_RemoveOldRecords(object stateInfo)
        {
            // Runs on a thread-pool thread from m_dbCleanupTimer; the lock keeps it from deleting
            // rows while a state check is reading or writing them.
            ExtDebugout("OnTimer_RemoveOldRecords starts ...");

            lock (m_state_lock)
            {
                // Rows whose period ended more than 60 days ago are purged; rows with ExpDate
                // DateTime.MaxValue never fall below this limit.
                DateTime dtLimitDate = DateTime.Now - new TimeSpan(60, 0, 0, 0);
                SystemErrorCodes eRetVal = RemoveExpiredVolEntries(dtLimitDate);
                if (eRetVal != (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                {
                    Debugout("RemoveExpiredVolEntries returns error code: " + eRetVal);
                }
            }//lock
        }

        private static void OnCMIOBConnectionChange(object sender, MISCBCustomEventArgs<CMIOB_Connection> e)
        {
            // A new thread per callback lets the callback return at once; the lock serialises
            // these threads, but they may run in any order. The event data is ignored because the
            // current state is read again from the app model.
            Thread t = new Thread(new ParameterizedThreadStart((start) =>
            {
                CheckForStateChange();
            }));
            t.Start();
        }

        /// <summary>
        /// Raises OnVolumeChange on every call, then loads the stored state for the current key,
        /// clears its flags on re-registration, raises the one-time notifications, and writes the
        /// updated state back to the in-memory table.
        /// </summary>
        private static void CheckForStateChange()
        {
            lock (m_state_lock)
            {
                try
                {
                    if (m_lorravexAppModel == null)
                    {
                        Debugout("m_lorravexAppModel is null!");
                    }
                    else
                    {
                        //get MCMIOB_Connection
                        var defConn = m_lorravexAppModel.GetalvoZoDefaultConnection();
                        // Without a default connection no mobile state exists, so the UI gets "not
                        // mobile, 0%, full speed" and nothing is stored.
                        if (defConn == null)
                        {
                            ExtDebugout("CheckForStateChange, defConn == null");
                            //Assert: Mobile-Conn nicht default, daher in jedem Fall: Mobile-Conn nicht VPNable und Meldung abschalten
                            RaiseMobileVolumeChange(false, 0, false);
                        }
                        else
                        {
                            //get MobileVolumeData
                            MobileVolumeData volData = defConn.MobileVolData;
                            // A default connection without volume data is reported as mobile with
                            // 0% and full speed; no state is stored.
                            if (volData == null)
                            {
                                ExtDebugout("CheckForStateChange, volData == null");
                                //Assert: VPNable && noMobileVolumeData und Meldung abschalten
                                RaiseMobileVolumeChange(true, 0, false);
                            }
                            else
                            {
                                //Assert: VPNable && MobileVolumeData

                                //send OnVolumeChange
                                int usedPerc = GetUsedPercentage(volData);
                                // usedPerc may be -1 here; it is clamped to 0 only for the event,
                                // and the raw value drives the checks below.
                                bool bReducedSpeed = IsReducedSpeed(volData);
                                RaiseMobileVolumeChange(true, Math.Max(0, usedPerc), bReducedSpeed);

                                //evaluate new state
                                MobileVolumeKey key = new MobileVolumeKey()
                                {
                                    ConnectionKey = defConn.GetIdentifier4eConnectionType(),
                                    ExpDate = GetExpDate(volData)
                                };
                                MobileVolumeUserStates userState;
                                // The return code is not examined; userState stays null on no
                                // match, on duplicate rows and on a closed DB, and any of these
                                // starts from a fresh state.
                                SystemErrorCodes eRetVal = FindMobileVolEntry(key, out userState);
                                if (userState == null)
                                {
                                    ExtDebugout("FindMobileVolEntry state == null");
                                    userState = new MobileVolumeUserStates();
                                }
                                else
                                {
                                    ExtDebugout("FindMobileVolEntry " + key.ToString() + ": " + userState.ToString());
                                }

                                //reset state on re-registration, increased used volume && new remaining timeframe
                                if (((-1 != usedPerc) && (usedPerc < userState.UsedPerc)) || //usedPerc available and re-registration
                                    ((-1 != volData.UsedVolume) && (volData.UsedVolume < userState.UsedVolume)) //usedVolume available and re-registration
                                    )
                                {
                                    // Reached when the known percentage or volume dropped below
                                    // the stored value, which is taken as a new booking; e.g.
                                    // stored UsedPerc 95 and current 10 clears both flags so the
                                    // notifications can be raised again. A value of -1 skips its
                                    // comparison.
                                    ExtDebugout("Reset state on re-registration. usedPerc: " + usedPerc + " usedVolume: " + userState.UsedVolume);
                                    //reset user state to init to show speed and use notification
                                    userState.SpeedReducedShown = false;
                                    userState.Perc80Shown = false;
                                }

                                //show reduced speed notification
                                if (bReducedSpeed && !userState.SpeedReducedShown)
                                {
                                    // Raised once per key; Perc80Shown is also set so the 80%
                                    // notification is not raised after it.
                                    RaiseVolumeReducedSpeedNotification();
                                    userState.SpeedReducedShown = true;
                                    userState.Perc80Shown = true;
                                }

                                //show 80% notification
                                if ((usedPerc >= 80) && !userState.Perc80Shown)
                                {
                                    // An unknown percentage (-1) never reaches this branch.
                                    RaiseVolumeLimitNotification(usedPerc);
                                    userState.Perc80Shown = true;
                                }

                                // Unknown values (-1) keep the previous reading, so the next
                                // re-registration check compares against the last real value.
                                if (-1 != usedPerc) userState.UsedPerc = usedPerc;
                                if (-1 != volData.UsedVolume) userState.UsedVolume = volData.UsedVolume;

                                //save state
                                SystemErrorCodes eRetValSave = SaveMobileVolumeEntry(key, userState);
                                // Only the in-memory table is updated here; the file is written
                                // when DBClose runs.
                                if (eRetValSave != (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                                {
                                    Debugout("SaveMobileVolumeEntry returns error code: " + eRetValSave);
                                }
                            }//MobileVolumeData
                        }//MCMIOB_Connection
                    }//m_lorravexAppModel
                }
                catch (Exception ex)
                {
                    Debugout("Exception: " + ex.Message.ToString());
                }
            }//lock
        }

        /// <summary>
        /// Prefers the server's percentage; otherwise derives it from used and initial volume, e.g.
        /// 750 of 1000 gives 100*750/1000 = 75. Integer division truncates, the result is clamped
        /// to 0..100, and -1 is returned when neither source is available.
        /// </summary>
        private static int GetUsedPercentage(MobileVolumeData volData)
        {
            int usedPerc = -1;
            if (-1 != volData.UsedPercentage)
            {
                usedPerc = volData.UsedPercentage;
            }
            else //-1 == volData.UsedPercentage
            {
                //recalculate from volData.UsedVolume
                if (((-1 == volData.UsedVolume)) || ((-1 == volData.InitialVolume)))
                {
                    // Reached when neither a percentage nor both volume values are present; -1 is
                    // returned.
                    Debugout("Old AppServer");
                }
                else
                {
                    usedPerc = (int)(100 * volData.UsedVolume / volData.InitialVolume);
                    usedPerc = Math.Min(100, usedPerc);
                    usedPerc = Math.Max(0, usedPerc);
                }
            }
            return usedPerc;
        }

        private static bool IsReducedSpeed(MobileVolumeData volData)
        {
            // True only for the REDUCED_SPEED pass stage.
            return PassStage.REDUCED_SPEED == volData.PassStage;
        }

        /// <summary>
        /// Derives a period end that stays the same on repeated calls so it can serve as part of
        /// the key. A daily period ends at the next local midnight, and a monthly one at midnight
        /// on the first of the next month. Otherwise UsedAt plus RemainingSeconds is rounded to the
        /// nearest midnight. DateTime.MaxValue is returned when UsedAt is missing or none of the
        /// cases applies.
        /// </summary>
        private static DateTime GetExpDate(MobileVolumeData volData)
        {
            DateTime dtRetVal = DateTime.MaxValue;
            try
            {
                if (DateTime.MinValue == volData.UsedAt)
                {
                    SELROLIAMobileVolume.Debugout("No MobileVolumeData.UsedAt!");
                }
                else
                {
                    // Converted to local time so day and month boundaries follow the user's clock.
                    DateTime dtUsedAt = volData.UsedAt.ToLocalTime();

                    //Day: limit to 1 day
                    if (ValidityPeriod.DAY == volData.ValidityPeriod)
                    {
                        // Any time during a day maps to midnight at the start of the following
                        // day.
                        dtRetVal = new DateTime(dtUsedAt.Year, dtUsedAt.Month, dtUsedAt.Day).AddDays(1);
                    }
                    else if (ValidityPeriod.MONTH == volData.ValidityPeriod)
                    {
                        // Any day of a month maps to midnight on the first day of the next month.
                        dtRetVal = new DateTime(dtUsedAt.Year, dtUsedAt.Month, 1).AddMonths(1);
                    }
                    else if (-1 != volData.RemainingSeconds)
                    {
                        // Adding 12 hours and taking the date rounds to the nearest midnight: an
                        // end at 11:00 becomes that day's midnight, while 13:00 becomes the next
                        // day's midnight. This absorbs small drift between readings of UsedAt and
                        // RemainingSeconds.
                        dtRetVal = dtUsedAt.AddSeconds(volData.RemainingSeconds);

                        //fix to %12h
                        dtRetVal = dtRetVal.AddHours(12).Date;
                    }
                }//available volData.UsedAt
            }
            catch (Exception ex)
            {
                // On an exception the value held at that point is returned: MaxValue, or the
                // unrounded sum if only the rounding step threw.
                SELROLIAMobileVolume.Debugout("Exception: " + ex.Message.ToString());
            }
            return dtRetVal;
        }

        //DataBase
        private static Boolean m_isDBOpen = false;
        /// <summary>
        /// In-memory copy of the state table; m_isDBOpen (set only by a fully successful DBOpen)
        /// gates every DB helper.
        /// </summary>
        private static DataSet m_cacheDataSet = null;
        private static DataTable m_cacheTblMobileVolume = null;
        /// <summary>
        /// Sorted view used for key lookups and inserts; its sort columns must match the two-value
        /// key arrays passed to FindRows.
        /// </summary>
        private static DataView m_queryView = null;
        /// <summary>
        /// User whose file is loaded; DBClose reuses it to build the same file name.
        /// </summary>
        private static string m_strUser = null;

        /// <summary>
        /// Loads the user's state file; if loading fails, for example when no file exists yet, it
        /// creates an empty table instead. A second call while open returns ERROR_INVALID_STATE
        /// without touching the current cache.
        /// </summary>
        private static SystemErrorCodes DBOpen(string strUser)
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;
            if (m_isDBOpen)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
            }
            else
            {
                //check strUser
                if (string.IsNullOrEmpty(strUser))
                {
                    eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_PARAMETER;
                    Debugout("Invalid user!"); 
                }
                else
                {
                    try
                    {
                        m_strUser = strUser;

                        m_cacheDataSet = new DataSet();
                        m_cacheTblMobileVolume = null;

                        string strFile = m_strBinStates + m_strUser + m_strBinStatesAppendix;
                        // The table is passed by ref and may come back null even on success; the
                        // null check below catches that case.
                        eRetVal = AdoDBHelper.LoadBinIntoDataTable(GetBaseDir(), strFile, ref m_cacheTblMobileVolume);
                        if (eRetVal != (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                        {
                            Debugout(string.Format("LoadBinIntoDataTable. eTableName: '{0}' error: '{1}'", m_strTblNameMobileVolume, eRetVal));

                            // An empty table replaces an unreadable or missing file, so a load
                            // error alone does not make DBOpen fail.
                            eRetVal = CreateTableMobileVolume(out m_cacheTblMobileVolume);
                            if (eRetVal != (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                            {
                                Debugout(string.Format("CreateTableMobileVolume. eTableName: '{0}' error: '{1}'", m_strTblNameMobileVolume, eRetVal));
                            }
                        }

                        if (eRetVal == (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                        {
                            if (m_cacheTblMobileVolume == null)
                            {
                                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_DATA;
                            }
                            else
                            {
                                //finalize
                                m_cacheDataSet.Tables.Add(m_cacheTblMobileVolume);

                                //Set up the view
                                m_queryView = new DataView(m_cacheTblMobileVolume);
                                // FindRows searches on these sort columns in this order, so the
                                // view must be sorted this way before any lookup.
                                m_queryView.Sort = "ConnectionKey, ExpDate";
                            }
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_FUNCTION;
                        Debugout("Exception: " + ex.Message.ToString());
                    }
                    catch (DuplicateNameException ex)
                    {
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_FUNCTION;
                        Debugout("Exception: " + ex.Message.ToString());
                    }
                    catch (InvalidConstraintException ex)
                    {
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_FUNCTION;
                        Debugout("Exception: " + ex.Message.ToString());
                    }
                    catch (Exception ex)
                    {
                        eRetVal = Win32Error.GetLastError();
                        Debugout("Exception: " + ex.Message.ToString());
                    }
                }//strUser

                // Also reset to false after a failed open, so later helper calls return
                // ERROR_INVALID_STATE.
                m_isDBOpen = ((SystemErrorCodes)SysCall.ERROR_SUCCESS == eRetVal);
            }
            return eRetVal;
        }


        private static SystemErrorCodes DBClose()
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;

            if (!m_isDBOpen)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
            }
            else
            {
                string strFile = m_strBinStates + m_strUser + m_strBinStatesAppendix;
                // Persists the table to the same per-user file that DBOpen read.
                eRetVal = AdoDBHelper.SaveDataTableToBin(GetBaseDir(), strFile, m_cacheTblMobileVolume);
                if (eRetVal != (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                {
                    Debugout(string.Format("SaveDataTableToBin. strFile: '{0}' error: '{1}'", m_cacheTblMobileVolume, eRetVal));
                }

                //cleanup the filter
                m_queryView = null;

                //release datatable
                m_cacheTblMobileVolume = null;

                //release dataset
                m_cacheDataSet = null;

                // References are released even when saving failed, so unsaved changes are dropped.
                m_isDBOpen = false;
            }
            return eRetVal;
        }

        /// <summary>
        /// Builds an empty table whose columns are the two key fields plus the four
        /// MobileVolumeUserStates fields, each defaulting to DBNull.
        /// </summary>
        private  static SystemErrorCodes CreateTableMobileVolume(out  DataTable tbl)
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;

            tbl = null;
            try
            {
                tbl = new DataTable(m_strTblNameMobileVolume);
                // Locale of a new table; a table loaded from file keeps whatever locale it was
                // stored with.
                tbl.Locale = System.Globalization.CultureInfo.CurrentCulture;

                //construct columns
                tbl.Columns.Add(AdoDBHelper.CreateColumn("ConnectionKey", typeof(System.String), DBNull.Value));
                tbl.Columns.Add(AdoDBHelper.CreateColumn("ExpDate", typeof(System.DateTime), DBNull.Value));
                tbl.Columns.Add(AdoDBHelper.CreateColumn("Perc80Shown", typeof(System.Boolean), DBNull.Value));
                tbl.Columns.Add(AdoDBHelper.CreateColumn("SpeedReducedShown", typeof(System.Boolean), DBNull.Value));
                tbl.Columns.Add(AdoDBHelper.CreateColumn("UsedVolume", typeof(System.Int64), DBNull.Value));
                tbl.Columns.Add(AdoDBHelper.CreateColumn("UsedPerc", typeof(System.Int32), DBNull.Value));
            }
            catch (DuplicateNameException ex)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_ALREADY_EXISTS;
                Debugout("Exception: " + ex.Message.ToString());
            }
            catch (InvalidExpressionException ex)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_FUNCTION;
                Debugout("Exception: " + ex.Message.ToString());
            }
            catch (ArgumentException ex)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_PARAMETER;
                Debugout("Exception: " + ex.Message.ToString());
            }
            catch (Exception ex)
            {
                eRetVal = Win32Error.GetLastError();
                Debugout("Exception: " + ex.Message.ToString());
            }
            return eRetVal;
        }

        /// <summary>
        /// Looks up the row for both key values. It returns ERROR_NO_MATCH when no row matches and
        /// ERROR_INVALID_DATA when several do. userState stays null in both cases.
        /// </summary>
        private static SystemErrorCodes FindMobileVolEntry(MobileVolumeKey key, out MobileVolumeUserStates  userState)
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;
            userState = null;
            if (!m_isDBOpen)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
            }
            else
            {
                try
                {
                    DataRowView foundRow = null;
                    // An exact match on ConnectionKey and ExpDate, relying on the view's sort
                    // order and an empty RowFilter.
                    DataRowView[] foundRows = m_queryView.FindRows(new Object[] { key.ConnectionKey, key.ExpDate });
                    if ((foundRows == null) || (foundRows.Length == 0))
                    {
                        ExtDebugout("No entry '" + key.ToString() + "' found!");
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_NO_MATCH;
                    }
                    else if (1 < foundRows.Length)
                    {
                        Debugout(string.Format("Too many entries '{0}' found!", key.ToString()));
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_DATA;
                    }
                    else //foundRows.Length == 1
                    {
                        foundRow = foundRows[0];
                        if (foundRow == null)
                        {
                            eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_DATA;
                            Debugout(string.Format("No 'ExtraInfo found for entry:'{0}'", key.ToString()));
                        }
                        else
                        {
                            userState = new MobileVolumeUserStates();
                            userState.Perc80Shown = (bool)foundRow["Perc80Shown"];
                            userState.SpeedReducedShown = (bool)foundRow["SpeedReducedShown"];
                            // These casts expect non-null values; a DBNull column throws and is
                            // reported as an error by the catch below.
                            userState.UsedVolume = (long)foundRow["UsedVolume"];
                            userState.UsedPerc = (int)foundRow["UsedPerc"];
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debugout("Exception: " + ex.Message.ToString());
                    eRetVal = Win32Error.GetLastError();
                }
            }
            return eRetVal;
        }

        /// <summary>
        /// Updates the row for the key, or inserts one when none exists, writing all six columns.
        /// Several matching rows are left unchanged and ERROR_INVALID_DATA is returned.
        /// </summary>
        private static SystemErrorCodes SaveMobileVolumeEntry(MobileVolumeKey key, MobileVolumeUserStates userState)
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;
            if (!m_isDBOpen)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
            }
            else
            {
                try
                {
                    DataRowView foundRow = null;
                    DataRowView[] foundRows = m_queryView.FindRows(new Object[] { key.ConnectionKey, key.ExpDate });

                    if ((foundRows == null) || (foundRows.Length == 0))
                    {
                        // AddNew creates a row that joins the table only when EndEdit below
                        // commits it.
                        foundRow = m_queryView.AddNew();
                    }
                    else if (1 < foundRows.Length)
                    {
                        Debugout(string.Format("Too many entries '{0}' found!", key.ToString()));
                        eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_DATA;
                    }
                    else //foundRows.Length == 1
                    {
                        foundRow = foundRows[0];
                    }

                    // Skips writing when duplicate rows were found.
                    if (eRetVal == (SystemErrorCodes)SysCall.ERROR_SUCCESS)
                    {
                        if (foundRow == null)
                        {
                            eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_DATA;
                            Debugout(string.Format("No 'ExtraInfo found for entry:'{0}'", key.ToString()));
                        }
                        else
                        {
                            // The key columns are written as well, so a freshly added row receives
                            // its key.
                            foundRow.BeginEdit();
                            foundRow["ConnectionKey"] = key.ConnectionKey;
                            foundRow["ExpDate"] = key.ExpDate;
                            foundRow["Perc80Shown"] = userState.Perc80Shown;
                            foundRow["SpeedReducedShown"] = userState.SpeedReducedShown;
                            foundRow["UsedVolume"] = userState.UsedVolume;
                            foundRow["UsedPerc"] = userState.UsedPerc;
                            foundRow.EndEdit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debugout("Exception: " + ex.Message.ToString());
                    eRetVal = Win32Error.GetLastError();
                }
            }

            return eRetVal;
        }


        /// <summary>
        /// Deletes rows whose ExpDate is earlier than dt and whose ConnectionKey is not empty,
        /// using a temporary RowFilter on the shared view.
        /// </summary>
        private static SystemErrorCodes RemoveExpiredVolEntries(DateTime dt)
        {
            SystemErrorCodes eRetVal = (SystemErrorCodes)SysCall.ERROR_SUCCESS;
            if (!m_isDBOpen)
            {
                eRetVal = (SystemErrorCodes)SysCall.ERROR_INVALID_STATE;
            }
            else
            {
                try
                {
                    // The date literal is formatted with the invariant culture because DataView
                    // filter expressions parse #...# dates that way, whatever the user's locale.
                    m_queryView.RowFilter = "Connectionkey <> '' and ExpDate < #" + dt.ToString(System.Globalization.CultureInfo.InvariantCulture) + "#";
                    foreach (DataRowView foundRow in m_queryView)
                    {
                        if (foundRow == null)
                        {
                            Debugout("No more entries for deletion");
                            continue;
                        }
                        foundRow.Delete();
                    }
                    // Clearing the filter again is required: FindRows only searches rows the
                    // filter lets through, so leaving it set would hide rows from later lookups.
                    m_queryView.RowFilter = string.Empty;
                }
                catch (Exception ex)
                {
                    Debugout("Exception: " + ex.Message.ToString());
                    eRetVal = Win32Error.GetLastError();
                }
            }
            return eRetVal;
        }

        internal static string GetBaseDir()
        {
            string path = null;

            try
            {
                // Combines the machine-wide common application data folder with the fixed
                // subfolder; the path is not created here.
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), m_strBaseFolder);
            }
            catch (ArgumentException ex)
            {
                SELROLIAMobileVolume.Debugout("GetBaseDir Exception: " + ex.Message.ToString());
            }

            // Null when Path.Combine threw an ArgumentException.
            return path;
        }

        //General purpose
        [System.Diagnostics.Conditional("DEBUG_OUT")]
        private static void Debugout(string str)
        {
            // Calls to this method are kept only when DEBUG_OUT is defined, as the #define at the
            // top of the file does.
            OutputHelper.WriteLine("[SELROLIAMobileVolume] " + str);
        }
        /// <summary>
        /// Extra tracing, kept only when EXT_DEBUG_OUT is defined.
        /// </summary>
        [System.Diagnostics.Conditional("EXT_DEBUG_OUT")]
        private static void ExtDebugout(string str)
        {
            OutputHelper.WriteLine("[SELROLIAMobileVolume] " + str);
        }
    }
}
