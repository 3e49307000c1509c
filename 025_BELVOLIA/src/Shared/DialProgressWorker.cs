/*
 * Runs one connection attempt for a RAS, WLAN or hotspot (TALVOZOHS) dialer on a BackgroundWorker
 * thread and turns the dialer's callbacks into one blocking DialResult. A PreCheckDialParams
 * overload must run first: it copies the wanted fields into the reused DialParameter, takes a
 * dialer from the static Connecting slots, starts it and stores its pre-check result. Dial then
 * calls the dialer with this object as IDialerCallback and polls an AutoResetEvent that
 * OnOnlineStateChanged sets, checking the worker for cancellation between polls. On failure it
 * caches a readable error for VerboseDialError, hangs up and stops the dialer; _worker is shared
 * with the callbacks under workerLock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;

using System.Xml;
using System.Runtime.CompilerServices;

using MCommon.Dialer;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.OS;

namespace BELVOLIA.Shared
{
    class DialProgressWorker : IDialerCallback
    {
        /// <summary>
        /// Guards _worker, which Dial sets and clears while dialer callbacks on other threads read
        /// it to report progress or check for cancellation.
        /// </summary>
        private Object workerLock = new Object();

        private readonly DialParameter      _DialParams;

        private IDialer                     _iDialer    = null;
        /// <summary>
        /// Current attempt's result: created by each pre-check, replaced by the dialer's pre-check
        /// result and by OnDialResult, and filled in by the callbacks and Dial.
        /// </summary>
        private DialResult                  _Result = null;

        private BackgroundWorker            _worker     = null;
        /// <summary>
        /// _TextDesc through _eErrActionBitFlags cache the readable error of the last failed Dial;
        /// ProcessPreCheckDialParams clears them before each new attempt.
        /// </summary>
        public string _TextDesc          = string.Empty;
        public string _TextHint          = string.Empty;
        public long _RxxNumber           = 0;
        public ErrorType _eErrType       = ErrorType.eEmpty;
        public ErrorActionFlags _eErrActionBitFlags = ErrorActionFlags.eNone;

        /// <summary>
        /// Created anew by each Dial; OnOnlineStateChanged sets it on a started or unknown online
        /// state, which ends WaitForDialerEvents early.
        /// </summary>
        private AutoResetEvent m_mtxDialerResult = null;

        private int iCount = 0;

        //-------------------------------------------------------------------------------------------------
        internal DialProgressWorker()
        {
         	// Builds an in-memory protocol document with a Protocol root element and a UTF-8 XML
         	// declaration inserted before that root.
         	this._DialParams = new DialParameter();

            this._DialParams.Document = new XmlDocument();

            XmlDeclaration xmldecl = this._DialParams.Document.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.BodyName, null);
            XmlNode root = this._DialParams.Document.AppendChild(this._DialParams.Document.CreateElement("Protocol"));
            XmlNode insertedNode = this._DialParams.Document.InsertBefore(xmldecl, this._DialParams.Document.DocumentElement);
        }

        //-------------------------------------------------------------------------------------------------
        internal DialProgressWorker( String DialProtocolFileName )
        {
            // Only the protocol file name is stored; no protocol document is built here.
            this._DialParams = new DialParameter();
            this._DialParams.DialProtocolFileName = DialProtocolFileName;
        }

        //-------------------------------------------------------------------------------------------------
        internal DialProgressWorker(XmlDocument document)
        {
            this._DialParams = new DialParameter();
            this._DialParams.Document = document;
            // Adds a Protocol root to the caller's document; XmlDocument allows a single root
            // element, so the document must not already have one or this throws.
            this._DialParams.Document.AppendChild(this._DialParams.Document.CreateElement("Protocol"));
        }

        /// <summary>
        /// Forwards to the current dialer; returns false and records nothing when no pre-check has
        /// set a dialer or Stop has cleared it.
        /// </summary>
        public bool CreateProtocolElement(String Titel, String Value)
        {
            bool bRet = false;
            if (this._iDialer != null)
            {
                this._iDialer.CreateProtocolElement(Titel, Value);
                bRet = true;
            }
            return bRet;
        }

        public DialParameter DialParameter
        {
            get { return this._DialParams; }
        }

        /// <summary>
        /// returns a clear text for a dial error,
        /// either the one already determined or the one provided by the dialer
        /// </summary>
        public bool VerboseDialError(DialError DialError, DialParameter param, DialResult dialres, out String TextDesc, out String TextHint, out long RxxNumber)
        {
            bool bRet = false;

            TextDesc = string.Empty;
            TextHint = string.Empty;
            RxxNumber = 0;

            // The cache is used only when a failed Dial stored both a description and a nonzero
            // number; otherwise the dialer is asked, and with no dialer the method returns false
            // with empty texts and zero.
            if (string.IsNullOrEmpty(this._TextDesc) || 0 == this._RxxNumber)
            {
                if (this._iDialer != null)
                {
                    bRet = this._iDialer.VerboseDialError(DialError, param, dialres ,out TextDesc, out TextHint, out RxxNumber);
                }
            }
            else
            {
                TextDesc = this._TextDesc;
                TextHint = this._TextHint;
                RxxNumber = this._RxxNumber;
                bRet = true;
            }
            return bRet;
        }

        // Habe diese Funktion hinzugefuegt, weil die erste Fkt nicht mehr ueberladen werden kann.
        // Die erste Methode muss vorhanden bleiben, falls bereits andere nutzen davon gemacht haben
        public bool VerboseDialErrorEx(DialError DialError, DialParameter param, DialResult dialres, out String TextDesc, out String TextHint, out long RxxNumber, out ErrorType eErrType, out ErrorActionFlags eErrActionBitFlags)
        {
            bool bRet = false;

            TextDesc = string.Empty;
            TextHint = string.Empty;
            RxxNumber = 0;
            eErrType = ErrorType.eEmpty;
            eErrActionBitFlags = ErrorActionFlags.eNone;

            // Same choice as VerboseDialError; e.g. with a cached description but number 0, the
            // dialer is asked again and the cached type and flags are not returned.
            if (string.IsNullOrEmpty(this._TextDesc) || 0 == this._RxxNumber)
            {
                if (this._iDialer != null)
                {
                    bRet = this._iDialer.VerboseDialErrorEx(DialError, param, dialres, out TextDesc, out TextHint, out RxxNumber, out eErrType, out eErrActionBitFlags);
                }
            }
            else
            {
                TextDesc = this._TextDesc;
                TextHint = this._TextHint;
                RxxNumber = this._RxxNumber;
                eErrType = this._eErrType;
                eErrActionBitFlags = this._eErrActionBitFlags;
                bRet = true;
            }

            return bRet;
        }

        // Zugriff auf den Resultcode des letzten Kommandos
        public DialResult GetLastResult()
        {
            // Null until a pre-check has run; after OnDialResult it is the object the dialer
            // handed over.
            return this._Result;
        }

        //-------------------------------------------------------------------------------------------------

        public bool Stop()
        {
            // Besides stopping the dialer, the slot cleared in Connecting follows _Result.Type, so
            // the next pre-check reads that slot afresh; true is returned even when no dialer was
            // set.
            if (this._iDialer != null)
            {
                this._iDialer.Stop();
                this._iDialer = null;

                // Loeschen von _iDialer.
                // Beim naechsten Api-Aufruf wuerde der WORKER wiederverwendet werden
                // und alle HANDLES waeren zerstoert.
                // Vermutlich werden auch weiterere Szenarien eintreten,
                // die einen Zugriff auf geloeschte Objekte verursachen.

                // Beim Dialing wird bei jedem Aufruf
                // die statische Klasse ConnectionBase aufgerufen exemplarisch IList RasDeviceEntries = Connecting.RasHelper.GetDeviceEntries();
                // dabei wird die InitConsructorOnFirstUse Methode aufgerufen ...

                switch (this._Result.Type)
                {
                    case DialerEngineType.WLAN:
                        Connecting.WLanDialer = null;
                        break;
                    case DialerEngineType.RAS:
                        Connecting.RasDialer = null;
                        break;
                    case DialerEngineType.TALVOZOHS:
                        Connecting.TalvoZoDialer = null;
                        break;
                }
            }
            return true;
        }

        // Checkt alle Parameter zum Starten der GSM - WLAN - RAS Verbindung ...
        public bool PreCheckDialParams(DialerEngineType type, DialParameter dialParams, UInt32 dialRequestReferer, IntPtr owner)
        {
            // The DialParameter is reused across attempts, so fields not copied for the given type
            // keep their earlier values; e.g. RAS copies only the profile name and referer.
            this._DialParams.ProfileName = dialParams.ProfileName;
            this._DialParams.DialRequestReferer = dialRequestReferer;

            switch (type)
            {
                // An unlisted type clears the identity fields, including the profile name just
                // copied, and ProcessPreCheckDialParams then finds no dialer and returns false.
                default:
                    this._DialParams.ProfileName = string.Empty;
                    this._DialParams.WLanGuid = null;
                    this._DialParams.DeviceName = string.Empty;
                    this._DialParams.EMailUser = string.Empty;
                    this._DialParams.EMailKennwort = string.Empty;
                    break;
                case DialerEngineType.WLAN:
                    this._DialParams.WLanGuid = dialParams.WLanGuid;
                    this._DialParams.DeviceName = dialParams.DeviceName;
                    break;
                case DialerEngineType.TALVOZOHS:
                    this._DialParams.WLanGuid = dialParams.WLanGuid;
                    this._DialParams.DeviceName = dialParams.DeviceName;
                    this._DialParams.EMailUser = dialParams.EMailUser;
                    this._DialParams.EMailKennwort = dialParams.EMailKennwort;
                    this._DialParams.VPNClientafterDial = dialParams.VPNClientafterDial;
                    this._DialParams.HotspotAuth = dialParams.HotspotAuth;
                    break;
                case DialerEngineType.RAS:
                    break;
            }

            return this.ProcessPreCheckDialParams(type, owner);
        } 

        /// <summary>
        /// RAS variant; the owner handle is passed on to the dialer's pre-check.
        /// </summary>
        public bool PreCheckDialParams(string profileName, UInt32 dialRequestReferer, IntPtr owner )
        {
            this._DialParams.ProfileName = profileName;
            this._DialParams.DialRequestReferer = dialRequestReferer;

            bool bRet = this.ProcessPreCheckDialParams(DialerEngineType.RAS, owner);

             return bRet;
        }

        // Methode zum WLAN aenderen
        public bool PreCheckDialParams(string profileName, Nullable<Guid> wLANguid, UInt32 dialRequestReferer)
        {
            // WLAN variant with no owner handle; device name, mail credentials, the VPN flag and
            // HotspotAuth keep earlier values.
            this._DialParams.ProfileName = profileName;
            this._DialParams.WLanGuid = wLANguid;
            this._DialParams.DialRequestReferer = dialRequestReferer;

            bool bRet = this.ProcessPreCheckDialParams(DialerEngineType.WLAN, IntPtr.Zero);

            return bRet;
        }

        // Methode zum GSM aenderen
        public bool PreCheckDialParams(string profileName, Nullable<Guid> wLANguid, UInt32 dialRequestReferer, string eMailUser, string eMailKennwort, bool vPNClientafterDial)
        {
            // Hotspot variant with no owner handle; device name and HotspotAuth are not set here
            // and keep earlier values.
            this._DialParams.ProfileName = profileName;
            this._DialParams.WLanGuid = wLANguid;
            this._DialParams.DialRequestReferer = dialRequestReferer;

            this._DialParams.EMailUser = eMailUser;
            this._DialParams.EMailKennwort = eMailKennwort;
            this._DialParams.VPNClientafterDial = vPNClientafterDial;

            bool bRet = this.ProcessPreCheckDialParams(DialerEngineType.TALVOZOHS, IntPtr.Zero);

            return bRet;
        }

        public DialResult Dial(BackgroundWorker worker)
        {
            // Needs a successful pre-check, since _iDialer and _Result are used directly, and a
            // non-null worker; blocks the worker's thread until the dialer signals, the wait times
            // out or the worker is canceled.
            lock (workerLock)
            {
                this._worker = worker;
            }

            bool bReset = false;
            bool bWaitOne = false;

            // A new unsignaled event per attempt; the 30 ms wait gives a short pause before the
            // first cancellation check.
            this.m_mtxDialerResult = new AutoResetEvent(false);
            bReset = this.m_mtxDialerResult.Reset();
            bWaitOne = this.m_mtxDialerResult.WaitOne(30, false);

            bool workerCanceled = false;

            lock (workerLock)
            {
                workerCanceled = this._worker.CancellationPending;
            }

            // Canceled before dialing: the pre-check result is marked as a user cancel and
            // returned without calling the dialer.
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

            // The dialer reports back through this object's IDialerCallback methods; this call
            // returns the start result and the outcome is awaited below.
            DialResult result = this._iDialer.Dial(this._DialParams, this);

            if (!result.HasDialError)
            {
                // Both branches wait the same 2 minutes for OnOnlineStateChanged to signal the
                // event or for a cancel.
                if (this._Result.Type == DialerEngineType.TALVOZOHS)
                {
                    // Bei Spontaner verbindung bei Hispot Wartezeit bereits beim Hochfahren betreten
                    this.WaitForDialerEvents(2 * 60 * 1000);
                }
                else
                {
                    this.WaitForDialerEvents(2 * 60 * 1000);
                }

                lock (workerLock)
                {
                    workerCanceled = this._worker.CancellationPending;
                }

                // A cancel during the wait overrides whatever state the callbacks set.
                if (workerCanceled)
                {
                    this._Result.HasDialError = true;
                    this._Result.DialError = MCommon.Dialer.DialError.eUserCanceled;
                    this._Result.WLanResult = SystemErrorCodes.ERROR_CANCELLED;
                }
            }
            else
            {
                // The start failed: its error codes are copied into the current _Result rather
                // than replacing it.
                this._Result.HasDialError = true;
                this._Result.DialError = result.DialError;
                this._Result.WLanResult = result.WLanResult;
                this._Result.RasResult = result.RasResult;
                this._Result.TalvoZoHSResult = result.TalvoZoHSResult;
                this._Result.error = result.error;
            }

            // On any failure, including a cancel, the readable error is fetched into the public
            // cache fields so VerboseDialError can return it later, then the line is hung up and
            // the dialer stopped.
            if (this._Result.HasDialError)
            {
                // verbose den HasDialErrors ...
                bool bRet = this._iDialer.VerboseDialErrorEx(this._Result.DialError, this._DialParams, this._Result, out this._TextDesc, out this._TextHint, out this._RxxNumber, out this._eErrType, out this._eErrActionBitFlags);

                this.SetHistoryString(this._TextDesc);
                this.SetHistoryString(this._TextHint);

                // im folgenden wird alles zurueckgesetzt und dann aufgelegt ...
                this.m_mtxDialerResult.Reset();
                // The event was reset just before this hangup, so a signal left from the failed
                // attempt does not end the wait below at once.
                DialResult hangupRet = this._iDialer.Hangup(false);

                lock (workerLock)
                {
                    workerCanceled = this._worker.CancellationPending;
                }

                if (!workerCanceled)
                {
                    // The hangup counts as done for a RAS result of 668 or OFFLINE, or a WLAN
                    // result of NO_ERROR; any other outcome, including every hotspot result, gets
                    // up to 5 s (10 polls) for a callback before the dialer is stopped.
                    bool hangupDone = (hangupRet.Type == DialerEngineType.RAS && ((int)hangupRet.RasResult == 668 || hangupRet.RasResult == RasError.OFFLINE))
                                   || (hangupRet.Type == DialerEngineType.WLAN && hangupRet.WLanResult == SystemErrorCodes.NO_ERROR);

                    if (!hangupDone)
                    {
                        this.WaitForDialerEvents(5 * 1000);
                    }
                }

                this._iDialer.Stop();
            }
            else
            {
                if (!this._worker.CancellationPending)
                {
                    // The wait can end by timeout with no error; without a finished flag the
                    // attempt is then reported as an unknown connection state that could not be
                    // completed, and the dialer is hung up and stopped.
                    if(this._Result.IsDialFinished == false)
                    {
                        this._Result.DialError = DialError.eConnectionUnknown;
                        this._Result.WLanResult = SystemErrorCodes.ERROR_CAN_NOT_COMPLETE;
                        this._Result.HasDialError = true;

                        this._iDialer.Hangup(false);
                        this._iDialer.Stop();
                    }
                }
            }

            // Cleared on both return paths so later callbacks no longer report progress to a
            // finished worker.
            lock (workerLock)
            {
                this._worker = null;
            }

            return this._Result;
        }

        /// <summary>
        /// Hangs up and stops without waiting for callbacks; unlike Stop it keeps the dialer
        /// reference and the Connecting slot, and returns the last result unchanged.
        /// </summary>
        public DialResult Hangup()
        {
            if (this._iDialer != null)
            {
                this._iDialer.Hangup();
                this._iDialer.Stop();
            }
            return this._Result;
        }

        // Private Implementation ...

        // Checkt alle Parameter zum Starten der GSM - WLAN - RAS Verbindung ...
        private bool ProcessPreCheckDialParams(DialerEngineType dialertype, IntPtr owner )
        {
            bool bRet = false;

            // Clears the cached error of any earlier attempt so VerboseDialError cannot return its
            // text, then starts a fresh result of the requested type.
            this._TextDesc = string.Empty;
            this._TextHint = string.Empty;
            this._RxxNumber = 0;

            this._eErrType = ErrorType.eEmpty;
            this._eErrActionBitFlags = ErrorActionFlags.eNone;

            this._Result = new DialResult(dialertype);

            // Each case empties its static Connecting slot before reading it back; a null read,
            // like an unlisted type, leaves no dialer and the method returns false with the fresh
            // result.
            switch (dialertype)
            {
                default:
                    break;

                case DialerEngineType.RAS:
                    Connecting.RasDialer = null;
                    this._iDialer = Connecting.RasDialer;
                    break;

                case DialerEngineType.TALVOZOHS:
                    Connecting.TalvoZoDialer = null;
                    this._iDialer = Connecting.TalvoZoDialer;
                    break;

                case DialerEngineType.WLAN:
                    Connecting.WLanDialer = null;
                    this._iDialer = Connecting.WLanDialer;
                    break;
            }

            if (this._iDialer != null)
            {
                // Erst mal ein Dial Objekt initialisieren ( Connect ) ...
                DialResult initResult = this._iDialer.Start();

                // Nun die Parameter Checken und die Objecte festlegen ...

                this._Result = this._iDialer.PreCheckDialParam(this._DialParams, owner);

                // The dialer's pre-check result has replaced _Result, and the method returns true
                // only when that result has no dial error.
                if (!this._Result.HasDialError)
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// The parameter is in milliseconds; 120000 gives 240 waits of 500 ms.
        /// </summary>
        private void WaitForDialerEvents(int MaxwaitMs)
        {
            // Polls in 500 ms steps so a cancel is noticed within half a second; integer division
            // means a limit below 500 ms makes no wait at all, and 5000 gives 10 polls. The caller
            // cannot tell an event from a cancel or a timeout.
            int mSecondsOnWaiting = 500;
            int rest = MaxwaitMs / mSecondsOnWaiting;

            while (rest > 0)
            {
                bool bOneEvent = this.m_mtxDialerResult.WaitOne(mSecondsOnWaiting, false);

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

            // Progress goes to the worker with int.MinValue as the percentage and the dialer's
            // text as user state; with no worker attached the text is dropped.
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

        void IDialerCallback.OnOnlineStateChanged(OnlineState eOnlineState, MCommon.Dialer.DialError lDialError, DialResult DialResult)
        {
            string text = string.Empty;

            // Copies the engine-specific result code from the dialer's result, plus the connected
            // BSSID for WLAN and hotspot, into the current _Result.
            switch (this._Result.Type)
            {
                case DialerEngineType.RAS:
                    this._Result.RasResult = DialResult.RasResult;
                    String rasmessage = this._Result.RasResult.ToString();
                    break;

                case DialerEngineType.WLAN:
                    this._Result.WLanResult = DialResult.WLanResult;
                    String wlanmessage = this._Result.WLanResult.ToString();
                    this._Result.ConnectedWLanBssid  = DialResult.ConnectedWLanBssid;
                    break;

                case DialerEngineType.TALVOZOHS:
                    this._Result.TalvoZoHSResult = DialResult.TalvoZoHSResult;
                    String talvozomessage = this._Result.TalvoZoHSResult.ToString();
                    this._Result.ConnectedWLanBssid = DialResult.ConnectedWLanBssid;
                    break;
            }

            String message = "OnOnlineStateChanged / " + eOnlineState.ToString() + " dialerror=" + lDialError.ToString();
            this.SetHistoryString(message);

            // Only a started or unknown state ends the wait in Dial, marking the result failed on
            // an error and finished otherwise; e.g. eStarted with eNoError sets IsDialFinished, so
            // Dial returns without an error.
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

                this.m_mtxDialerResult.Set();
            }
        }

        void IDialerCallback.OnSubentryStateChanged(SubEntryState eSubentryState)
        {
            this.SetHistoryString("SubentryState / " + eSubentryState.ToString());
        }

        void IDialerCallback.OnProgressMsg(String bStatusMsg, String bProgressMsg)
        {
            // Any exception from reporting progress, such as from a worker that does not report
            // progress, is swallowed so it never propagates back into the dialer.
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
            // Replaces the whole result with the dialer's object, so Dial's later changes and its
            // return value apply to that object.
            this._Result = dialResult;
        }

        #endregion

        /// <summary>
        /// Calls compile in only when the DEBUG_OUT symbol is defined; each line is tagged with the
        /// request referer.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
            OutputHelper.WriteLine("DRQ: " + this._DialParams.DialRequestReferer.ToString() + " - " + str);
        }
    }
}
