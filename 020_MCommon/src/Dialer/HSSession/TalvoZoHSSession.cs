using System;
using System.Net;
using System.Threading;
using Welvetro.MSystemHlp.WLAN;

namespace MCommon.Dialer.HSSession
{
    /// <summary>
    /// The login to a hotspot portal once the WLAN is connected: a WISPr hotspot gets the WISPr
    /// provider (probe, login, keep-alive ticker, logoff), any other the provider without login.
    /// Connect runs the login on its own thread and reports each step to the callback as
    /// WLANCONNEVENT (WLANCONNSTATE, WLANERRES); Connecting creates the one session.
    /// </summary>
    public class TalvoZoHSSession : IDialerSession, WLanProvider.IProviderEvents
    {
        public enum MSG_WLANCB
        {
            WLANCONNINTERNAL,
            WLANCONNEVENT,
        }

        public delegate long TalvoZoHS_CBFUNC_T(IntPtr hConnection, MSG_WLANCB eType, long wparam, object lparam);

        // the address the hotspot intercepts first; the portal's messages name all others
        private const string StartUrl = "http://www.t-update.de";
        // seconds between two keep-alive polls of the portal
        private const int ProofOfLiveTimeout = 30;

        private readonly object _lock = new object();
        private WLanProvider _provider;
        private TalvoZoHS_CBFUNC_T _callback;
        private IntPtr _hConnection;
        private IDialerSessionCallback _observer;
        private Thread _thread;

        /// <summary>
        /// True from a completed login until the logoff or the loss of the portal session.
        /// </summary>
        public bool IsAlive { get; private set; }

        DialerEngineType IDialerSession.Type
        {
            get { return DialerEngineType.TalvoZoHS; }
        }

        void IDialerSession.Attach(IDialerSessionCallback callback)
        {
            this._observer = callback;
        }

        /// <summary>
        /// The keep-alive ticker checks the portal session itself, so the network state needs no
        /// action here.
        /// </summary>
        void IDialerSession.SignalInetAvailability(bool iNetAvail)
        {
        }

        /// <summary>
        /// Starts the login with the user's credentials; breakEvent cancels a running request.
        /// Returns at once; the steps arrive at callback.
        /// </summary>
        public WLANERRES Connect(IntPtr hConnection, TalvoZoHS_CBFUNC_T callback, ManualResetEvent breakEvent, string provider,
                                 string user, string password, WlanHotspotAuthentication hotspotAuth)
        {
            lock (this._lock)
            {
                this._hConnection = hConnection;
                this._callback = callback;
                this._provider = hotspotAuth == WlanHotspotAuthentication.Whispr
                    ? (WLanProvider)new WPTalvoZoWISPr(this, hotspotAuth, StartUrl, StartUrl, ProofOfLiveTimeout)
                    : new WPTMobManual(this, hotspotAuth);
                this._provider.SetUserBreakEvent(breakEvent);
                WLanProvider login = this._provider;
                this._thread = new Thread(() => this.Login(login, user, password));
                this._thread.Name = provider + " login";
                this._thread.IsBackground = true;
                this._thread.Start();
            }
            return WLANERRES.NONE;
        }

        private void Login(WLanProvider provider, string user, string password)
        {
            this.SignalState(WLANCONNSTATE.AUTHENTICATE, WLANERRES.NONE);
            WLANERRES result = WLANERRES.NONE;
            if (provider.WithAuthentication())
            {
                result = provider.Go2Authenticate();
                if (result == WLANERRES.NONE)
                {
                    result = provider.DoAuthenticate(user, password, user, password);
                }
                if (result == WLANERRES.NONE)
                {
                    result = provider.ProcessAuthenticateOK();
                }
                if (result == WLANERRES.NONE)
                {
                    this.SignalState(WLANCONNSTATE.AUTHENTICATED, WLANERRES.NONE);
                    result = provider.StartSessionManagement();
                }
                if (result == WLANERRES.NONE)
                {
                    result = provider.ProcessSessManagOK();
                }
            }
            if (result != WLANERRES.NONE)
            {
                this.SignalState(WLANCONNSTATE.DISCONNECTED, result);
                return;
            }
            this.IsAlive = true;
            this.SignalState(WLANCONNSTATE.CONNECTED, WLANERRES.NONE);
        }

        /// <summary>
        /// Waits for a running login, then logs off from the portal. NONE when no session is
        /// logged in.
        /// </summary>
        public WLANERRES Hangup(IntPtr hConnection)
        {
            Thread login = this._thread;
            if (login != null && login != Thread.CurrentThread)
            {
                login.Join();
            }
            WLANERRES result = WLANERRES.NONE;
            if (this.IsAlive)
            {
                this.IsAlive = false;
                result = this._provider.Logout();
                this.SignalState(WLANCONNSTATE.DISCONNECTED, WLANERRES.NONE);
                IDialerSessionCallback observer = this._observer;
                if (observer != null)
                {
                    observer.OnDialerHangup();
                }
            }
            return result;
        }

        /// <summary>
        /// The network error and the portal's reply text of the last failed step.
        /// </summary>
        public long GetLastErrorExtInfo(out WebExceptionStatus plExtrror, out string pszBuffer)
        {
            pszBuffer = string.Empty;
            plExtrror = WebExceptionStatus.Success;
            if (this._provider == null)
            {
                return 0;
            }
            plExtrror = this._provider.GetErrorFromInternet();
            return (long)this._provider.GetAuthenticateError(out pszBuffer);
        }

        /// <summary>
        /// Progress texts go to the callback; the keep-alive results end the session on an error
        /// and are told to the observer.
        /// </summary>
        void WLanProvider.IProviderEvents.OnProviderEvent(WLanProvider.ENAVEVENTS eEvent, long wParam, object lParam)
        {
            switch (eEvent)
            {
                case WLanProvider.ENAVEVENTS.ProgressText:
                    this.Signal(MSG_WLANCB.WLANCONNINTERNAL, (long)CONNINTERNAL_LEVEL.PROGRESS, lParam);
                    break;
                case WLanProvider.ENAVEVENTS.ProviderSessManagResult:
                case WLanProvider.ENAVEVENTS.ProviderTimerEvent:
                    if (!this.IsAlive)
                    {
                        break;
                    }
                    IDialerSessionCallback observer = this._observer;
                    if ((WLANERRES)wParam == WLANERRES.NONE)
                    {
                        if (observer != null)
                        {
                            observer.OnSessionAliveMessage();
                        }
                    }
                    else
                    {
                        this.IsAlive = false;
                        this.SignalState(WLANCONNSTATE.DISCONNECTED, (WLANERRES)wParam);
                        if (observer != null)
                        {
                            observer.OnSessionAliveError((int)wParam);
                        }
                    }
                    break;
            }
        }

        private void SignalState(WLANCONNSTATE state, WLANERRES error)
        {
            this.Signal(MSG_WLANCB.WLANCONNEVENT, (long)state, error);
        }

        private void Signal(MSG_WLANCB type, long wparam, object lparam)
        {
            TalvoZoHS_CBFUNC_T callback = this._callback;
            if (callback != null)
            {
                callback(this._hConnection, type, wparam, lparam);
            }
        }
    }
}
