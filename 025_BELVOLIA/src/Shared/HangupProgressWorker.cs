/*
 * Ends a WLAN or hotspot connection on a BackgroundWorker thread and reports the outcome as one
 * DialResult, using dialer callbacks and an AutoResetEvent. SetHangupParams must run first: it
 * copies the identity fields into the reused DialParameter and takes the hotspot dialer from
 * Connecting. Hangup then calls the hotspot dialer and the WLAN dialer in turn, waiting after each
 * for OnOnlineStateChanged to set the event while polling for cancellation. _worker is shared with
 * the callbacks under workerLock, and Stop releases the dialer afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using MCommon.Dialer;

namespace BELVOLIA.Shared
{
    class HangupProgressWorker : IDialerCallback
    {
        /// <summary>
        /// Guards _worker between Hangup and the dialer callbacks that report progress or read
        /// cancellation.
        /// </summary>
        private Object                      workerLock      = new Object();

        private readonly DialParameter      _HangupParams;

        private IDialer                     _iHanguper      = null;
        /// <summary>
        /// Created as a hotspot result by SetHangupParams; OnDialResult may replace it with the
        /// dialer's own object.
        /// </summary>
        private DialResult                  _Result         = null;

        private BackgroundWorker            _worker         = null;
        /// <summary>
        /// Created anew by each Hangup and set by OnOnlineStateChanged on a started or unknown
        /// state.
        /// </summary>
        private AutoResetEvent              m_mtxHanguperResult = null;

        private int iCount                                  = 0;

        internal HangupProgressWorker(String DialProtocolFileName )
        {
            // Only the protocol file name is stored; the other parameters come from
            // SetHangupParams.
            this._HangupParams = new DialParameter();
            this._HangupParams.DialProtocolFileName = DialProtocolFileName;
        }

        public bool Stop()
        {
            // With the hotspot result SetHangupParams creates, only the hotspot slot in Connecting
            // is cleared; true is returned even when nothing was set.
            if (this._iHanguper != null)
            {
                this._iHanguper.Stop();
                this._iHanguper = null;

                // Loeschen von _iHanguper.
                // Beim naechsten Api-Aufruf wuerde der WORKER wiederverwendet werden
                // und alle HANDLES waeren zerstoert.
                // Vermutlich werden auch weiterere Szenarien eintreten,
                // die einen Zugriff auf geloeschte Objekte verursachen.

                // Beim Dialing wird bei jedem Aufruf
                // die statische Klasse ConnectionBase aufgerufen exemplarisch IList RasDeviceEntries = Connecting.RasHelper.GetDeviceEntries();
                // dabei wird die InitConsructorOnFirstUse Methode aufgerufen ...

                switch (this._Result.Type)
                {
                    case DialerEngineType.TALVOZOHS:
                        Connecting.TalvoZoDialer = null;
                        break;
                    // WLAN und RAS muessen nicht gesetzt werden, weil sie bereits im dialer weggeworfen werden.
                    default:
                        break;
                }
            }
            return true;
        }

        // Setzt die Parameter zum Beenden der GSM - WLAN Verbindung ...
        public bool SetHangupParams(DialerEngineType type, DialParameter dialParams, UInt32 dialRequestReferer)
        {
            bool bRet = false;
            // Profile name and referer are copied before the type is checked; other types then
            // clear the identity fields again, including that profile name.
            this._HangupParams.ProfileName = dialParams.ProfileName;
            this._HangupParams.DialRequestReferer = dialRequestReferer;

            switch (type)
            {
                // Both WLAN and hotspot use the hotspot dialer and a TALVOZOHS result; every other
                // type returns false and leaves no hanguper.
                case DialerEngineType.TALVOZOHS:
                case DialerEngineType.WLAN:
                    this._HangupParams.WLanGuid = dialParams.WLanGuid;
                    this._HangupParams.DeviceName = dialParams.DeviceName;

                    bRet = true; // nur diese Typen beenden ...

                    // neu _Result Instance anlegen
                    this._Result = new DialResult(MCommon.Dialer.DialerEngineType.TALVOZOHS);

                    // The static hotspot slot is emptied before it is read back, so the hanguper
                    // is whatever Connecting supplies after that reset.
                    Connecting.TalvoZoDialer = null;
                    this._iHanguper = Connecting.TalvoZoDialer;
                    break;
                default:
                    this._HangupParams.ProfileName = string.Empty;
                    this._HangupParams.WLanGuid = null;
                    this._HangupParams.DeviceName = string.Empty;
                    this._HangupParams.EMailUser = string.Empty;
                    this._HangupParams.EMailKennwort = string.Empty;
                    break;
            }

            return bRet;
        }

        // Gibt den Status zurueck
        public DialResult Hangup(BackgroundWorker worker)
        {
            // Requires SetHangupParams to have returned true, since _iHanguper and _Result are
            // used directly, and a non-null worker; blocks the worker's thread for up to about 62
            // s of waiting.
            lock (workerLock)
            {
                this._worker = worker;
            }

            bool bRet = false;
            bool bWaitOne = false;

            // A new unsignaled event per call; the 30 ms wait gives a short pause before the first
            // cancellation check.
            this.m_mtxHanguperResult = new AutoResetEvent(false);
            bRet = this.m_mtxHanguperResult.Reset();
            bWaitOne = this.m_mtxHanguperResult.WaitOne(30, false);

            bool workerCanceled = false;

            lock (workerLock)
            {
                workerCanceled = this._worker.CancellationPending;
            }

            // Canceled before starting: the result is marked as a user cancel and returned without
            // calling any dialer.
            if (workerCanceled)
            {
                this._Result.DialError = MCommon.Dialer.DialError.eUserCanceled;
                this._Result.WLanResult = Welvetro.MSystemHlp.OS.SystemErrorCodes.ERROR_CANCELLED;
                this._Result.HasDialError = true;

                lock (workerLock)
                {
                    this._worker = null;
                }

                return this._Result;
            }

            // The hotspot dialer reports back through this object's callbacks; its return value is
            // checked here for a start error.
            DialResult result = this._iHanguper.Hangup(this._HangupParams, this);

            if (!result.HasDialError)
            {
                // Waits up to 60 s (120 polls), then resets the event so a signal from the hotspot
                // stage cannot end the next wait, hangs up through the WLAN dialer with the same
                // parameters and gives it up to 2 s (4 polls).
                this.WaitForHanguperEvents(60 * 1000);

                this.m_mtxHanguperResult.Reset();
                DialResult innerResult = Connecting.WLanDialer.Hangup(this._HangupParams, this);
                this.WaitForHanguperEvents(2 * 1000);

                lock (workerLock)
                {
                    workerCanceled = this._worker.CancellationPending;
                }

                // A cancel during either wait overrides whatever the callbacks set.
                if (workerCanceled)
                {
                    this._Result.HasDialError = true;
                    this._Result.DialError = MCommon.Dialer.DialError.eUserCanceled;
                    this._Result.WLanResult = Welvetro.MSystemHlp.OS.SystemErrorCodes.ERROR_CANCELLED;
                }
            }
            else
            {
                // The hotspot hangup failed to start; its error codes are copied into the current
                // _Result.
                this._Result.HasDialError = true;
                this._Result.DialError = result.DialError;
                this._Result.WLanResult = result.WLanResult;
                this._Result.RasResult = result.RasResult;
                this._Result.TalvoZoHSResult = result.TalvoZoHSResult;
                this._Result.error = result.error;
            }

            // Applies after both branches: unless canceled, a result no callback marked finished
            // becomes eConnectionUnknown; e.g. a start error with no later callback ends as
            // eConnectionUnknown, not its own DialError.
            if (!this._worker.CancellationPending)
            {
                if (this._Result.IsDialFinished == false)
                {
                    this._Result.DialError = DialError.eConnectionUnknown;
                    this._Result.WLanResult = Welvetro.MSystemHlp.OS.SystemErrorCodes.ERROR_CAN_NOT_COMPLETE;
                    this._Result.HasDialError = true;
                }
            }

            // Cleared on both return paths so later callbacks stop reporting to a finished worker.
            lock (workerLock)
            {
                this._worker = null;
            }

            return this._Result;
        }

        private void WaitForHanguperEvents(int MaxwaitMs)
        {
            // Polls in 500 ms steps with a cancellation check between them; 60000 gives 120 polls,
            // 2000 gives 4, and anything under 500 gives none.
            int mSecondsOnWaiting = 500;
            int rest = MaxwaitMs / mSecondsOnWaiting;

            while (rest > 0)
            {
                bool bOneEvent = this.m_mtxHanguperResult.WaitOne(mSecondsOnWaiting, false);

                if(bOneEvent == true)
                {
                    // we received an event 
                    return;
                }
                else
                {
                    lock (workerLock)
                    {
                        if (this._worker != null)
                        {
                            if (this._worker.CancellationPending)
                            {
                                return;
                            }
                        }
                    }
                }

                rest--;
            }
        }

        private void SetProgress(String str)
        {
            iCount++;

            // Reported with int.MinValue as the percentage; dropped when no worker is attached.
            lock (workerLock)
            {
                if (this._worker != null)
                {
                    this._worker.ReportProgress(int.MinValue, str);
                }
            }
        }

        private void SetHistoryString(String str)
        {
        }

        #region IDialerCallback Members

        void IDialerCallback.OnDialStateChanged(DialState eDialState)
        {
            SetHistoryString("DialState changed / " + eDialState.ToString());
        }

        void IDialerCallback.OnOnlineStateChanged(OnlineState eOnlineState, DialError lDialError, DialResult DialResult)
        {
            string text = string.Empty;

            // Only a hotspot result takes over the result code and BSSID; another type appears
            // only if OnDialResult replaced the result, and then nothing is copied.
            switch (this._Result.Type)
            {
                case DialerEngineType.TALVOZOHS:
                    this._Result.TalvoZoHSResult = DialResult.TalvoZoHSResult;
                    String talvozomessage = this._Result.TalvoZoHSResult.ToString();
                    this._Result.ConnectedWLanBssid = DialResult.ConnectedWLanBssid;
                    break;
                    // WLAN und RAS muessen nicht gesetzt werden, weil sie bereits im dailer weggeworfen werden.
                default:
                    break;
            }

            String message = "OnOnlineStateChanged / " + eOnlineState.ToString() + " dialerror=" + lDialError.ToString();
            this.SetHistoryString(message);

            // A started or unknown state ends the current wait in Hangup, marking the result
            // failed on an error and finished otherwise.
            if (eOnlineState == OnlineState.eStarted || eOnlineState == OnlineState.eUnknown)
            {
                if (lDialError != DialError.eNoError)
                {
                    this._Result.HasDialError = true;
                    this._Result.DialError = lDialError;
                }
                else
                {
                    this._Result.IsDialFinished = true;
                }

                this.m_mtxHanguperResult.Set();
            }
        }

        void IDialerCallback.OnSubentryStateChanged(SubEntryState eSubentryState)
        {
            this.SetHistoryString("SubentryState / " + eSubentryState.ToString());
        }

        void IDialerCallback.OnProgressMsg(String bStatusMsg, String bProgressMsg)
        {
            // Exceptions from progress reporting are swallowed so none reaches the dialer.
            try
            {
                this.SetProgress(bProgressMsg);
            }
            catch (Exception)
            {
            }
        }

        void IDialerCallback.OnMessage(String message)
        {
            this.SetHistoryString(message);
        }

        void IDialerCallback.OnDialResult(DialResult dialResult)
        {
            this.SetHistoryString(dialResult.ToString());
            // The dialer's object replaces _Result entirely, so Hangup's later changes and its
            // return value apply to it.
            this._Result = dialResult;
        }

        #endregion

        /// <summary>
        /// Compiled in only when DEBUG_OUT is defined; lines are tagged HURQ with the request
        /// referer.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
            Welvetro.MSystemHlp.OutputHelper.WriteLine("HURQ: " + this._HangupParams.DialRequestReferer.ToString() + " - " + str);
        }
    }
}
