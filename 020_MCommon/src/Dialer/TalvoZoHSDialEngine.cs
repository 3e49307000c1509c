/*
 * Dials a hotspot in two stages: an inner WLanDialEngine joins the WLAN, with its callbacks routed
 * through EngineCallbackFilter, and the online-state reports come back into
 * innerSignalOnlineStateChanged. When the WLAN reports ONLINE during the WlanDial phase, the
 * engine checks that the dialed adapter has an IPv4 address and carries the best route to the
 * portal host, moves to TalvoZoLogin and calls Connect on Connecting.TalvoZoHSSession. Events from
 * that session arrive in tmobHS_cbfunc_t, which sets _intern_CONNECTEDSignal and passes login
 * events to AnalyzeEvent, and AnalyzeEvent reports OFFLINE on errors. The phase in _DialState and
 * the flag _HangupExtern decide what Break, Hangup and the forwarding of OFFLINE reports do.
 */
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.Web;
using MCommon.Dialer.HSSession;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;

namespace MCommon.Dialer
{
    /// <summary>
    /// Two-stage engine: an inner WLanDialEngine joins the WLAN, and once it reports ONLINE this
    /// engine signs in to the hotspot portal through Connecting.TalvoZoHSSession.
    /// </summary>
    internal class TalvoZoHSDialEngine : BaseDialEngine, IDialerEngine
    {
        /// <summary>
        /// Set only by the parameterless Hangup and cleared by Dial; when true, Hangup(bool) also
        /// hangs up the inner WLAN dialer and marks the dial finished.
        /// </summary>
        private bool _HangupExtern;
        /// <summary>
        /// Phase of the two-stage dial. Dial resets it to WlanDial, a WLAN ONLINE report moves it
        /// to TalvoZoLogin, and Hangup(false) with a live session moves it to Hangup, where OFFLINE
        /// reports are no longer forwarded.
        /// </summary>
        private enum TalvoZoDialState
        {
            WlanDial = 0
            ,TalvoZoLogin = 1
            ,TalvoZoKeepAlive = 2
            ,Hangup = 3
        }
        /// <summary>
        /// Sits between the inner WLAN dialer and the real callback so that everything it reports
        /// carries the TalvoZoHS engine type.
        /// </summary>
        private class EngineCallbackFilter : IEngineCallback
        {
            /// <summary>
            /// Kept so that online-state reports come back into this engine instead of going
            /// straight to the master callback.
            /// </summary>
            private TalvoZoHSDialEngine _Caller;
            private IEngineCallback _master;
            public EngineCallbackFilter(TalvoZoHSDialEngine caller, IEngineCallback master)
            {
                this._Caller = caller;
                this._master = master;
            }
            public void AppendProtokoll(DialerEngineType Type, string Titel, string Value)
            {
                this._master.AppendProtokoll(DialerEngineType.TalvoZoHS, Titel, Value);
            }
            public void SetError(DialerEngineType Type, SystemErrorCodes error)
            {
                this._master.SetError(DialerEngineType.TalvoZoHS, error);
            }
            public void SendProgressMsg(DialerEngineType Type, DialState eState)
            {
                this._master.SendProgressMsg(DialerEngineType.TalvoZoHS, eState);
            }
            public void SendProgressText(DialerEngineType Type, string pszProgressMsg)
            {
                this._master.SendProgressText(DialerEngineType.TalvoZoHS, pszProgressMsg);
            }
            public void SignalProgressDialNumbernName(DialerEngineType Type, string pcConnectionNumber, string psRASDeviceName)
            {
                this._master.SignalProgressDialNumbernName(DialerEngineType.TalvoZoHS, pcConnectionNumber, psRASDeviceName);
            }
            public void SignalOnlineStateChanged(DialerEngineType Type, OnlineState eOnlineState, DialError DialError, DialResult lDialResult)
            {
                // The one callback not forwarded to the master: the owning engine needs WLAN
                // ONLINE in order to start the portal login.
                this._Caller.innerSignalOnlineStateChanged(DialerEngineType.TalvoZoHS, eOnlineState, DialError, lDialResult);
            }
            public void SignalDialStateChanged(DialerEngineType Type, DialState eDialState)
            {
                this._master.SignalDialStateChanged(DialerEngineType.TalvoZoHS, eDialState);
            }
            public void SignalSubentryStateChanged(DialerEngineType Type, SubEntryState eSubentryState)
            {
                // Unlike the other forwards, this one passes the incoming Type through unchanged.
                this._master.SignalSubentryStateChanged(Type, eSubentryState);
            }
            public void ResetDialCOMError(DialerEngineType Type)
            {
                this._master.ResetDialCOMError(DialerEngineType.TalvoZoHS);
            }
            public void SetDialCOMError(DialerEngineType Type, DialError error)
            {
                this._master.SetDialCOMError(DialerEngineType.TalvoZoHS, error);
            }
            public void SignalProgressText(DialerEngineType Type, string IDS_Progress_Token, string str1, string str2, string str3)
            {
                this._master.SignalProgressText(DialerEngineType.TalvoZoHS, IDS_Progress_Token, str1, str2, str3);
            }
        }
        /// <summary>
        /// Starts at WlanDial, the enum's zero value.
        /// </summary>
        private TalvoZoHSDialEngine.TalvoZoDialState _DialState;
        /// <summary>
        /// Set by the session callback during login: true only while the last connection event was
        /// CONNECTED. ONLINE reports outside WlanDial are forwarded only when it is true.
        /// </summary>
        private bool _intern_CONNECTEDSignal;
        private IDialerEngine _WLanDialer;
        /// <summary>
        /// Last result from the inner dialer; only selected fields are copied into _Res.
        /// </summary>
        private DialResult _WLanDialerRes;
        private IEngineCallback _MasterFilter;
        private Guid _guid;
        /// <summary>
        /// Handed to the session's Connect and set by Break during login. It is created on the
        /// first ONLINE and Reset on later ones, so an earlier cancel does not carry over.
        /// </summary>
        private ManualResetEvent _BreakEvent;
        private WLANCONNSTATE m_eLasteState;
        private WLanDialEngine.WLanEvent m_eLastWLanEventError;
        /// <summary>
        /// Stored by AnalyzeEvent. Later, during the OFFLINE handling of the login phase, NONE here
        /// lets _Res.DialError replace the reported error.
        /// </summary>
        private WLANERRES m_lLastConnectionError;
        /// <summary>
        /// The inner dialer is given the filter, not master, so everything it reports is retagged
        /// and ONLINE reports are intercepted.
        /// </summary>
        public TalvoZoHSDialEngine(IEngineCallback master, string DialerID)
            : base(DialerEngineType.TalvoZoHS, master, "TMob" + DialerID)
        {
            this._MasterFilter = (IEngineCallback) new TalvoZoHSDialEngine.EngineCallbackFilter(this, master);
        }
        DialerEngineType IDialerEngine.DialerEngineType
        {
            get
            {
                return this._type;
            }
        }
        /// <summary>
        /// Creates and starts a new inner dialer on every call, replacing any earlier one, and
        /// resets the result to success with no dial error yet.
        /// </summary>
        DialResult IDialerEngine.Start()
        {
            this._WLanDialer = new WLanDialEngine(this._MasterFilter, this._DialerID);
            if (this._WLanDialer != null)
            {
                this._WLanDialer.Start();
                this._Res.TalvoZoHSResult = WLANERRES.NONE;
                this._Res.error = SystemErrorCodes.ERROR_SUCCESS;
                this._Res.DialError = DialError.undef_IFT;
            }
            else
                this._Res.error = SystemErrorCodes.ERROR_NOT_ENOUGH_MEMORY;
            Connecting.TalvoZoHSSession = null;
            return this._Res;
        }
        DialResult IDialerEngine.Stop()
        {
            DialResult dialResult = new DialResult(DialerEngineType.TalvoZoHS);
            // Only the inner dialer has anything to stop; its WLAN result and error code are
            // copied into a local result, and a failed WLAN stop is marked NOTCONNECTED for the
            // hotspot.
            if (this._WLanDialer != null)
            {
                DialResult wlanResult = this._WLanDialer.Stop();
                dialResult.WLanResult = wlanResult.WLanResult;
                dialResult.error = wlanResult.error;
            }
            if (dialResult.WLanResult != SystemErrorCodes.ERROR_SUCCESS)
                dialResult.TalvoZoHSResult = WLANERRES.NOTCONNECTED;
            return this._Res;
        }
        DialResult IDialerEngine.Break()
        {
            if (this._WLanDialer != null)
            {
                // What gets cancelled depends on the phase: in WlanDial the inner dial is broken
                // off, in TalvoZoLogin the break event tells the pending Connect to stop, and in
                // the other phases nothing is interrupted.
                if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.WlanDial)
                    this._WLanDialerRes = this._WLanDialer.Break();
                else if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.TalvoZoLogin && this._BreakEvent != null)
                    this._BreakEvent.Set();
                // A dial that has already finished without error reports success. Otherwise the
                // dial is marked finished and, unless an error was recorded earlier,
                // ERROR_CANCELLED is set and signalled.
                if (this._Res.IsDialFinished && !this._Res.HasDialError)
                {
                    this._Res.WLanResult = SystemErrorCodes.ERROR_SUCCESS;
                }
                else
                {
                    this._Res.IsDialFinished = true;
                    if (!this._Res.HasDialError)
                    {
                        this._Res.WLanResult = SystemErrorCodes.ERROR_CANCELLED;
                        this.SignalSetError(this._Res.WLanResult);
                    }
                }
            }
            return this._Res;
        }
        DialResult IDialerEngine.PreCheckDialParam(DialParameter dialParamter, IntPtr Owner)
        {
            // Example: a null parameter or an empty ProfileName gives IFT_E_PARAMERROR with
            // ERROR_INVALID_PARAMETER, and _Res is not otherwise reset.
            if (dialParamter == null || string.IsNullOrEmpty(dialParamter.ProfileName))
            {
                this._Res.HasDialError = true;
                this._Res.DialError = DialError.IFT_E_PARAMERROR;
                this._Res.TalvoZoHSResult = WLANERRES.NONE;
                this._Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
            }
            else
            {
                // Clears earlier errors from _Res before checking, so a previous failed dial does
                // not leak into this check.
                this._Res.IsDialFinished = false;
                this._Res.HasDialError = false;
                this._Res.DialError = DialError.S_OK;
                this._Res.TalvoZoHSResult = WLANERRES.NONE;
                this._Res.error = SystemErrorCodes.ERROR_SUCCESS;
                // The parameters go to the inner dialer only during the WLAN phase; a missing
                // inner dialer (Start not called) is reported as ERROR_INVALID_HANDLE.
                if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.WlanDial)
                {
                    if (this._WLanDialer == null)
                    {
                        this._Res.HasDialError = true;
                        this._Res.DialError = DialError.IFT_E_PARAMERROR;
                        this._Res.error = SystemErrorCodes.ERROR_INVALID_HANDLE;
                    }
                    else
                    {
                        this._WLanDialerRes = this._WLanDialer.PreCheckDialParam(dialParamter, Owner);
                        // The inner result is copied only when it reports an error, so a success
                        // keeps the cleared values above.
                        if (this._WLanDialerRes.HasDialError)
                        {
                            this._Res.HasDialError = this._WLanDialerRes.HasDialError;
                            this._Res.DialError = this._WLanDialerRes.DialError;
                            this._Res.error = this._WLanDialerRes.error;
                        }
                    }
                }
            }
            return this._Res;
        }
        DialResult IDialerEngine.Dial(DialParameter dialParamter)
        {
            if (dialParamter == null || string.IsNullOrEmpty(dialParamter.ProfileName))
            {
                this._Res.HasDialError = true;
                this._Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                this.SignalSetError(this._Res.error);
            }
            else
            {
                // The profile, adapter GUID, credentials and hotspot authentication are stored for
                // later: _guid picks the adapter when ONLINE arrives, and the rest goes to the
                // session's Connect.
                this._ProfileName = dialParamter.ProfileName;
                this._guid = dialParamter.WLanGuid.Value;
                this._Res.HasDialError = false;
                this._EMailKennwort = dialParamter.EMailKennwort;
                this._EMailUser = dialParamter.EMailUser;
                this._StartTMobVPN = dialParamter.VPNClientafterDial;
                this._HotspotAuth = dialParamter.HotspotAuth;
                // Resetting the phase and the external-hangup flag makes each Dial a new two-stage
                // attempt.
                this._DialState = TalvoZoHSDialEngine.TalvoZoDialState.WlanDial;
                this._HangupExtern = false;
                // Dial also works without a prior Start by creating and starting the inner dialer
                // here.
                if (this._WLanDialer == null)
                {
                    this._WLanDialer = new WLanDialEngine(this._MasterFilter, this._DialerID);
                    if (this._WLanDialer != null)
                        this._WLanDialer.Start();
                    else
                    {
                        this._Res.HasDialError = true;
                        this._Res.error = SystemErrorCodes.ERROR_NOT_ENOUGH_MEMORY;
                    }
                }
                if (this._WLanDialer != null)
                {
                    this._WLanDialerRes = this._WLanDialer.Dial(dialParamter);
                    // An inner failure ends the whole dial with hotspot result NOTCONNECTED. On
                    // success the dialing handle is kept, because the later Connect call uses
                    // _Res.DialingHandle.
                    if (this._WLanDialerRes.HasDialError)
                    {
                        this._Res.WLanResult = this._WLanDialerRes.WLanResult;
                        this._Res.IsDialFinished = true;
                        this._Res.HasDialError = true;
                        this._Res.TalvoZoHSResult = WLANERRES.NOTCONNECTED;
                    }
                    else
                    {
                        this._Res.DialingHandle = this._WLanDialerRes.DialingHandle;
                        this._Res.WLanResult = this._WLanDialerRes.WLanResult;
                    }
                }
            }
            return this._Res;
        }
        /// <summary>
        /// Hangup requested from outside: the flag makes Hangup(bool) tear down the WLAN link as
        /// well as the portal session.
        /// </summary>
        DialResult IDialerEngine.Hangup()
        {
            this._HangupExtern = true;
            return ((IDialerEngine) this).Hangup(true);
        }
        DialResult IDialerEngine.Hangup(bool withSignal)
        {
            // With withSignal, the work is bracketed by a DISCONNECTING report first and an
            // OFFLINE report at the end.
            if (withSignal)
                this._master.SignalOnlineStateChanged(DialerEngineType.TalvoZoHS, OnlineState.DISCONNECTING, DialError.S_OK, this._Res);
            if (Connecting.TalvoZoHSSession != null)
            {
                // A hangup without signal moves to the Hangup phase, so the OFFLINE that follows
                // from the WLAN is not forwarded.
                if (!withSignal)
                    this._DialState = TalvoZoHSDialEngine.TalvoZoDialState.Hangup;
                this._Res.TalvoZoHSResult = Connecting.TalvoZoHSSession.Hangup(IntPtr.Zero);
                if (WLANERRES.NONE != this._Res.TalvoZoHSResult)
                {
                    // Maps the session's hangup result to a dial error; only the default case also
                    // sets the system error. Example: STILLCONNECTED gives
                    // IFT_E_DIAL_TALVOZO_SYSERROR and leaves _Res.error unchanged.
                    switch (this._Res.TalvoZoHSResult)
                    {
                        case WLANERRES.UNEXP_NET_ERR:
                            this._Res.DialError = DialError.IFT_E_DIAL_TALVOZO_OTHER;
                            break;
                        case WLANERRES.PROVIDERHTTPSCERTEXPINVAL:
                            this._Res.DialError = DialError.IFT_E_DIAL_PROVIDERHTTPSCERTEXPINVAL;
                            break;
                        case WLANERRES.NAVIGATE_NOTOK:
                            this._Res.DialError = DialError.IFT_E_DIAL_NAVIGATE_NOTOK;
                            break;
                        case WLANERRES.STILLCONNECTED:
                            this._Res.DialError = DialError.IFT_E_DIAL_TALVOZO_SYSERROR;
                            break;
                        default:
                            this._Res.DialError = DialError.IFT_E_DIAL_WLANAPIERROR;
                            this._Res.error = SystemErrorCodes.ERROR_CAN_NOT_COMPLETE;
                            break;
                    }
                    if (withSignal)
                    {
                        this._master.SetDialCOMError(this._type, this._Res.DialError);
                        this.SignalSetError(this._Res.error);
                    }
                }
            }
            if (this._WLanDialer != null)
            {
                // The inner WLAN dialer is hung up only for an external hangup; otherwise the dial
                // is left marked unfinished.
                if (this._HangupExtern)
                {
                    this._WLanDialer.Hangup(withSignal);
                    this._Res.IsDialFinished = true;
                }
                else
                    this._Res.IsDialFinished = false;
            }
            if (withSignal)
                this._master.SignalOnlineStateChanged(DialerEngineType.TalvoZoHS, OnlineState.OFFLINE, DialError.S_OK, this._Res);
            return this._Res;
        }
        DialResult IDialerEngine.Hangup(DialParameter dialParamter)
        {
            // A valid parameter leads to the full external hangup, with signals.
            if (dialParamter == null || string.IsNullOrEmpty(dialParamter.ProfileName))
            {
                this._Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                this.SignalSetError(this._Res.error);
            }
            else
                ((IDialerEngine) this).Hangup();
            return this._Res;
        }
        long IDialerEngine.GetLastErrorExtInfo(out WebExceptionStatus plExtrror, out string pszBuffer)
        {
            long num = 0;
            // The five portal-login error codes take their details from the session; every other
            // error is asked of the inner WLAN dialer.
            if (DialError.IFT_E_DIAL_TALVOZO_WRONGCREDENTIALS == this._Res.DialError || DialError.IFT_E_DIAL_TALVOZO_ACCESSNOTGRANTED == this._Res.DialError || (DialError.IFT_E_DIAL_TALVOZO_NOMOREACCOUNT == this._Res.DialError || DialError.IFT_E_DIAL_TALVOZO_SYSERROR == this._Res.DialError) || DialError.IFT_E_DIAL_TALVOZO_OTHER == this._Res.DialError)
                num = Connecting.TalvoZoHSSession.GetLastErrorExtInfo(out plExtrror, out pszBuffer);
            else
                num = this._WLanDialer.GetLastErrorExtInfo(out plExtrror, out pszBuffer);
            return num;
        }
        SystemErrorCodes IDialerEngine.GetIPaddresses(out IPAddress adapter, out IPAddress server)
        {
            return this._WLanDialer.GetIPaddresses(out adapter, out server);
        }
        /// <summary>
        /// The WLAN error code is only written to the protocol; the report itself carries _Res.
        /// </summary>
        private void cdialer_SignalOnlineStateChanged(OnlineState eOnlineState, DialError DialError, WLANERRES lWLanError)
        {
            this.SignalAppendProtokoll("SignalOnlineStateChanged", eOnlineState.ToString() + " : " + DialError + " : " + lWLanError);
            this._master.SignalOnlineStateChanged(DialerEngineType.TalvoZoHS, eOnlineState, DialError, this._Res);
        }
        /// <summary>
        /// The e-mail user and password, VPN flag and hotspot authentication are stored by Dial;
        /// the user, password and authentication are passed to Connect.
        /// </summary>
        private string _EMailUser { get; set; }

        private string _EMailKennwort { get; set; }

        private bool _StartTMobVPN { get; set; }

        private WlanHotspotAuthentication _HotspotAuth { get; set; }

        private void SignalSetError(SystemErrorCodes error)
        {
            this._master.SetError(DialerEngineType.TalvoZoHS, error);
        }

        /// <summary>
        /// Receives every online-state report of the inner WLAN dialer through the filter and
        /// decides whether to start the portal login, forward the report or drop it.
        /// </summary>
        private void innerSignalOnlineStateChanged(DialerEngineType Type, OnlineState eOnlineState, DialError DialError, DialResult lDialResult)
        {
            switch (eOnlineState)
            {
                case OnlineState.ONLINE:
                    if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.WlanDial)
                    {
                        // The ManualResetEvent stays signalled once set, so it is cleared before
                        // each new login attempt.
                        if (this._BreakEvent == null)
                            this._BreakEvent = new ManualResetEvent(false);
                        else
                            this._BreakEvent.Reset();
                        // The phase changes before the route check, so a failed check leaves the
                        // engine in TalvoZoLogin.
                        this._DialState = TalvoZoHSDialEngine.TalvoZoDialState.TalvoZoLogin;
                        IPAddress localip = null;
                        NetworkInterface networkInterface = null;
                        NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                        // Finds the adapter whose Id, read as a GUID, equals the dialed WLAN GUID;
                        // if it has several IPv4 unicast addresses, the last one is kept.
                        for (int index1 = 0; index1 < allNetworkInterfaces.Length; ++index1)
                        {
                            Guid adapterGuid = new Guid(allNetworkInterfaces[index1].Id);
                            if (adapterGuid.CompareTo(this._guid) == 0)
                            {
                                networkInterface = allNetworkInterfaces[index1];
                                for (int index2 = 0; index2 < networkInterface.GetIPProperties().UnicastAddresses.Count; ++index2)
                                {
                                    UnicastIPAddressInformation uniIP = networkInterface.GetIPProperties().UnicastAddresses[index2];
                                    if (uniIP.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                        localip = uniIP.Address;
                                }
                                break;
                            }
                        }
                        // fPingError is true only when the DNS lookup throws SocketException.
                        // bestRoute is true only when the route query succeeds and picks the
                        // dialed adapter.
                        bool fPingError = false;
                        bool bestRoute = false;
                        if (networkInterface != null && localip != null)
                        {
                            try
                            {
                                IPHostEntry hostEntry = Dns.GetHostEntry("hotspot.t-mobile.net");
                                if (hostEntry.AddressList != null)
                                {
                                    if (hostEntry.AddressList.Length > 0)
                                    {
                                        Guid pInterfaceGUID = Guid.Empty;
                                        IPAddress pNextHopIpAddr = null;
                                        // Only the first resolved address is checked, with the
                                        // unspecified source address 0.0.0.0.
                                        SystemErrorCodes errorCode = IpRoutingHelper.GetBestRouteAndInterface(hostEntry.AddressList[0], new IPAddress(0L), ref pInterfaceGUID, ref pNextHopIpAddr);
                                        if (errorCode == SystemErrorCodes.ERROR_SUCCESS && pInterfaceGUID.Equals(this._guid))
                                            bestRoute = true;
                                    }
                                }
                            }
                            catch (System.Net.Sockets.SocketException)
                            {
                                fPingError = true;
                            }
                        }
                        // Example: if the adapter or its IPv4 address is missing, or the route
                        // goes through another adapter, OFFLINE is reported with
                        // IFT_E_DIAL_TALVOZONOTBESTROUTE and WPAX_INCOMPATIBLE_SETTINGS and no
                        // login happens. A DNS SocketException still lets the login go ahead.
                        if (!fPingError && !bestRoute)
                        {
                            DialError = DialError.IFT_E_DIAL_TALVOZONOTBESTROUTE;
                            lDialResult.DialError = DialError;
                            lDialResult.TalvoZoHSResult = WLANERRES.WPAX_INCOMPATIBLE_SETTINGS;
                            this._master.SignalOnlineStateChanged(DialerEngineType.TalvoZoHS, OnlineState.OFFLINE, DialError, lDialResult);
                            break;
                        }
                        // Starts the portal login on the handle from the WLAN dial; progress comes
                        // back through tmobHS_cbfunc_t, and Break can cancel it through
                        // _BreakEvent.
                        Connecting.TalvoZoHSSession.Connect(this._Res.DialingHandle, new TalvoZoHSSession.TalvoZoHS_CBFUNC_T(this.tmobHS_cbfunc_t), this._BreakEvent, "talvozo", this._EMailUser, this._EMailKennwort, this._HotspotAuth);
                    }
                    else if (this._intern_CONNECTEDSignal)
                    {
                        this._master.SignalOnlineStateChanged(DialerEngineType.TalvoZoHS, eOnlineState, DialError, lDialResult);
                        break;
                    }
                    break;
                case OnlineState.OFFLINE:
                    // During a hangup without signal, OFFLINE is dropped here; Hangup(true)
                    // reports OFFLINE itself.
                    if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.Hangup)
                        break;
                    // During login with no connection error recorded, the engine's own dial error
                    // replaces the one from the WLAN layer.
                    if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.TalvoZoLogin && WLANERRES.NONE == this.m_lLastConnectionError)
                        DialError = this._Res.DialError;
                    this._master.SignalOnlineStateChanged(DialerEngineType.TalvoZoHS, eOnlineState, DialError, lDialResult);
                    break;
                default:
                    // Every other state is passed on, retagged as TalvoZoHS.
                    this._master.SignalOnlineStateChanged(DialerEngineType.TalvoZoHS, eOnlineState, DialError, lDialResult);
                    break;
            }
        }

        /// <summary>
        /// Callback for session events. It acts only in the TalvoZoLogin and TalvoZoKeepAlive
        /// phases and always returns 1.
        /// </summary>
        private long tmobHS_cbfunc_t(IntPtr hConnection, TalvoZoHSSession.MSG_WLANCB eType, long wparam, object lparam)
        {
            if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.TalvoZoLogin)
            {
                switch (eType)
                {
                    case TalvoZoHSSession.MSG_WLANCB.WLANCONNINTERNAL:
                        CONNINTERNAL_LEVEL conninternalLevel = (CONNINTERNAL_LEVEL) (int) wparam;
                        string str = (string) lparam;
                        string.Concat( new string[] { "sig: ", eType.ToString(), " w: ", conninternalLevel.ToString(), " : ", str.ToString() });
                        break;
                    case TalvoZoHSSession.MSG_WLANCB.WLANCONNEVENT:
                        WLANCONNSTATE wlanconnstate = (WLANCONNSTATE) (int) wparam;
                        WLANERRES ioError = (WLANERRES) lparam;
                        string.Concat( new string[] { "sig: ", eType.ToString(), " eState: ", wlanconnstate.ToString(), " ret: ", lparam.ToString() });
                        // Cleared on every connection event, so the flag reflects only the latest
                        // state.
                        this._intern_CONNECTEDSignal = false;
                        if (wlanconnstate == WLANCONNSTATE.CONNECTED)
                            this._intern_CONNECTEDSignal = true;
                        this.AnalyzeEvent(this._DialState, wlanconnstate, ioError);
                        break;
                    default:
                        string.Concat( new string[] { "sig: ", eType.ToString(), " w: ", wparam.ToString(), " l: ", lparam.ToString() });
                        break;
                }
            }
            else if (this._DialState == TalvoZoHSDialEngine.TalvoZoDialState.TalvoZoKeepAlive)
            {
                switch (eType)
                {
                    case TalvoZoHSSession.MSG_WLANCB.WLANCONNINTERNAL:
                        CONNINTERNAL_LEVEL conninternalLevel = (CONNINTERNAL_LEVEL) (int) wparam;
                        string str = (string) lparam;
                        string.Concat( new string[] { "sig: ", eType.ToString(), " w: ", conninternalLevel.ToString(), " : ", str.ToString() });
                        break;
                    case TalvoZoHSSession.MSG_WLANCB.WLANCONNEVENT:
                        WLANCONNSTATE wlanconnstate = (WLANCONNSTATE) (int) wparam;
                        string.Concat( new string[] { "sig: ", eType.ToString(), " eState: ", wlanconnstate.ToString(), " ret: ", lparam.ToString() });
                        if (wlanconnstate == WLANCONNSTATE.CONNECTED)
                            break;
                        // In keep-alive, a session disconnect counts as a normal end: the dial is
                        // marked finished without error, the hotspot result becomes NOTCONNECTED,
                        // and the WLAN link is hung up.
                        if (wlanconnstate == WLANCONNSTATE.DISCONNECTED)
                        {
                            this._Res.IsDialFinished = true;
                            this._Res.HasDialError = false;
                            this._Res.TalvoZoHSResult = WLANERRES.NOTCONNECTED;
                            this._WLanDialer.Hangup();
                            break;
                        }
                        if (WLANERRES.NONE == (WLANERRES) lparam)
                            break;
                        break;
                    default:
                        string.Concat( new string[] { "sig: ", eType.ToString(), " w: ", wparam.ToString(), " l: ", lparam.ToString() });
                        break;
                }
            }
            return 1;
        }

        /// <summary>
        /// Only the TalvoZoLogin phase does any work here, and the method returns true in every
        /// case.
        /// </summary>
        private bool AnalyzeEvent(TalvoZoHSDialEngine.TalvoZoDialState dialState, WLANCONNSTATE eState, WLANERRES lWLanError)
        {
            switch (dialState)
            {
                case TalvoZoHSDialEngine.TalvoZoDialState.WlanDial:
                    break;
                case TalvoZoHSDialEngine.TalvoZoDialState.TalvoZoLogin:
                    WLanDialEngine.WLanEvent wlanEvent = WLanDialEngine.WLanEvent.UNDEF;
                    DialError dialError = DialError.S_OK;
                    // An undef state skips classification, so the event stays UNDEF and only the
                    // error code can trigger a report.
                    if (WLANCONNSTATE.undef != eState)
                    {
                        this.m_eLasteState = eState;
                        // The cast holds because both Start and Dial create the inner dialer as a
                        // WLanDialEngine.
                        wlanEvent = ((WLanDialEngine) this._WLanDialer).priv_CheckDialEvent(eState, lWLanError);
                    }
                    // A non-NONE error is recorded as the last connection error and the hotspot
                    // result, and is turned into a dial error by the inner dialer.
                    if (WLANERRES.NONE != lWLanError)
                    {
                        this.m_eLastWLanEventError = wlanEvent;
                        this.m_lLastConnectionError = lWLanError;
                        this._Res.TalvoZoHSResult = lWLanError;
                        dialError = ((WLanDialEngine) this._WLanDialer).priv_Event2GetIFTError(wlanEvent, lWLanError);
                    }
                    // Example: a DISCONN event with error NONE reports OFFLINE with S_OK; any
                    // mapped error is first set as the dial error and then reported with OFFLINE.
                    if (DialError.S_OK != dialError || wlanEvent == WLanDialEngine.WLanEvent.DISCONN)
                    {
                        if (DialError.S_OK != dialError)
                            this.cdialer_SetDialCOMError(dialError);
                        this.cdialer_SignalOnlineStateChanged(OnlineState.OFFLINE, dialError, this.m_lLastConnectionError);
                        break;
                    }
                    break;
                case TalvoZoHSDialEngine.TalvoZoDialState.TalvoZoKeepAlive:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Calls are kept only where DEBUG_OUT is defined, and the body is empty.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
        }
    }
}
