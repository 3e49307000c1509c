/*
 * Connects and disconnects a named WLAN profile on one adapter through the native Windows WLAN API
 * wrapper, and reports progress, online state and errors to the master callback. The IDialerEngine
 * members run on the caller's thread. WLAN connection notifications and
 * NetworkChange.NetworkAddressChanged arrive on other threads, and each of them advances the
 * shared _eLasteState field through AnalyzeEvent. AnalyzeEvent maps a state and error pair to a
 * WLanEvent, sends dial-state or online-state signals for it, and turns errors into DialError
 * codes. Once the link is up, UpdateNetworkInformation polls the adapter for an IPv4 address and a
 * gateway, using background threads and a one-second timer, until both exist and CONNECTED can be
 * declared. Start creates the helper, DelayedStart opens the API handle and attaches the handlers,
 * and Stop detaches the handlers and closes the handle.
 */
namespace MCommon.Dialer
{
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using System.Net;
    using System.Net.Sockets;
    using System.Net.NetworkInformation;
    using Welvetro.MSystemHlp.OS;
    using Welvetro.MSystemHlp.WLAN;
    using Welvetro.MSystemHlp.Container;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "old code")]
    [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", Justification = "old code")]
    internal partial class WLanDialEngine : BaseDialEngine, IDialerEngine, IWLanNotifY
    {
        /// <summary>
        /// GUID of the adapter being dialed. PreCheckDialParam and Dial set it from the dial
        /// parameter. Break, Hangup(bool) and the fallback of Hangup(DialParameter) disconnect it,
        /// and UpdateNetworkInformation uses it to find the matching NetworkInterface. It stays
        /// Guid.Empty until a parameter supplies one.
        /// </summary>
        private Guid _guid = Guid.Empty;
        #region fields

        /// <summary>
        /// This flag and the next one record which handlers DelayedStart attached, so that Stop
        /// detaches only those and leaves both flags false for the next session.
        /// </summary>
        bool isNetworkAddressChangedRegistered = false;
        bool isWlanConnectionNotificationEventRegistered = false;
        /// <summary>
        /// Created unopened by Start and set back to null by Stop after WlanClose. Most members
        /// dereference it without a null check, so they need Start to have run first.
        /// </summary>
        private WlanApiHelper _WlanApiHelper = null;
        /// <summary>
        /// True only while a dial is in progress: PreCheckDialParam and Dial set it, and Start and
        /// Hangup(DialParameter) clear it. DelayedStart attaches the notification and
        /// address-change handlers only while it is true, so a hangup or break that has to reopen
        /// the API attaches nothing.
        /// </summary>
        private bool IsDialAction = false;
        /// <summary>
        /// Counts notifications received by either handler. It is reset to 0 before each
        /// WlanConnect.
        /// </summary>
        private int WLanNotifyCount = 0;
        /// <summary>
        /// Grace counter for the handler used on Windows XP: the first three ERROR_INVALID_STATE
        /// results that come with an empty profile name are ignored. It is reset to 0 before each
        /// connect and set to 10 after a successful query, so later failures are reported at once.
        /// </summary>
        private int QueryFailCount = 0;
        /// <summary>
        /// Adapter name from DialParameter.DeviceName. It only appears in the dial progress signal.
        /// </summary>
        private string _strAdapterName = null;
        /// <summary>
        /// Last MSM Connected data seen for _guid. On systems newer than XP, its dot11MacAddr
        /// becomes the connected BSSID.
        /// </summary>
        private WlanMsmNotificationData _WlanMsmNotificationData = null;
        /// <summary>
        /// The single worker slot, guarded by ThreadGuard. While it is non-null, neither
        /// UpdateNetworkInformationEx nor the retest path starts another thread. Each worker clears
        /// the slot itself once it runs.
        /// </summary>
        Thread _thread = null;
        /// <summary>
        /// Keeps the latest retest timer referenced until it fires. Each retest replaces the
        /// previous reference.
        /// </summary>
        private Timer _retestTimer = null;

        /// <summary>
        /// Serializes UpdateNetworkInformation, so the address-change handler, the poll thread and
        /// the timer callback never poll at the same time.
        /// </summary>
        private object _networkTestGuard = new object();
        /// <summary>
        /// Number of polls that failed since the last reset. A connection complete event, an
        /// address change or a CONNECTED notification on XP resets it to 0. At 50 the dial is
        /// abandoned with NOIPADDR.
        /// </summary>
        int iNetworkTestError = 0;
        /// <summary>
        /// The adapter IPv4 address and the gateway found by the last successful poll.
        /// priv_InquireIPAddress needs both to be non-null.
        /// </summary>
        private IPAddress m_iPAddress = null;
        private IPAddress m_SerIPAddress = null;

        /// <summary>
        /// Current position in the connect sequence, for example CONNECTDEVICE, DEVICECONNECTED,
        /// ALLDEVICESCONNECTED, AUTHENTICATED, CONNECTED. Every notification handler branches on
        /// it. AnalyzeEvent and priv_CheckDialEvent write it, and Dial and Hangup(bool) also set it
        /// directly.
        /// </summary>
        private WLANCONNSTATE _eLasteState;
        /// <summary>
        /// Event and WLAN error recorded by the last AnalyzeEvent call that carried an error. Dial
        /// clears both before a new attempt.
        /// </summary>
        private WLanDialEngine.WLanEvent m_eLastWLanEventError;
        private WLANERRES m_lLastConnectionError;
        /// <summary>
        /// Native reason code from the latest connection or MSM disconnect notification.
        /// GetLastErrorExtInfo reports it, and WLANAPIERROR failures copy it into
        /// _Res.WLanDialReason.
        /// </summary>
        private WlanReasonCode m_lastWlanReasonCode;
        
        /// <summary>
        /// Lock object that guards only the _thread slot.
        /// </summary>
        object ThreadGuard = new object();
        #endregion

        /// <summary>
        /// The engine id passed to the base is "WLan" followed by DialerID, so "3" becomes "WLan3".
        /// The engine type is WLanHS.
        /// </summary>
        internal WLanDialEngine(IEngineCallback master, string DialerID)
            : base(DialerEngineType.WLanHS, master, "WLan" + DialerID)
        {
        }

        #region IDialerEngine Members

        /// <summary>
        /// Returns the type stored by the base constructor.
        /// </summary>
        DialerEngineType IDialerEngine.DialerEngineType
        {
            get { return _type; }
        }

        /// <summary>
        /// Resets the shared result and the flags and creates a fresh helper, but does not open the
        /// API handle; DelayedStart or WlanOpen does that later. It returns _Res itself, so callers
        /// hold the same object that later calls and notifications keep changing. It clears
        /// IsDialAction, so callers that are dialing must set it again.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "old code")]
        DialResult IDialerEngine.Start()
        {
            this.IsDialAction = false;
            this._WlanApiHelper = new WlanApiHelper();
            this._Res.DialError = DialError.undef_IFT;
            this._Res.WLanResult = 0;
            this._Res.error = 0;

            this.isNetworkAddressChangedRegistered = false;
            this.isWlanConnectionNotificationEventRegistered = false;
            return this._Res;
		}
		
        /// <summary>
        /// Detaches the handlers that DelayedStart attached, closes the handle and drops the
        /// helper, so the next Dial or Hangup has to run Start again. It returns a new DialResult,
        /// not _Res, so the dial outcome the master holds is left unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="old code")]
		DialResult IDialerEngine.Stop()
		{
			DialResult dial_result = new DialResult(this._type);
			if(this.isNetworkAddressChangedRegistered)
			{
				// Removal works with a newly constructed delegate because delegates compare equal
				// when they share the same target and method.
				NetworkChange.NetworkAddressChanged -= new NetworkAddressChangedEventHandler(this.NetworkChange_NetworkAddressChanged);
				this.isNetworkAddressChangedRegistered = false;
			}
			if(this._WlanApiHelper != null && this._WlanApiHelper.IsWlanOpen)
			{
                if (this.isWlanConnectionNotificationEventRegistered)
                {
                    try
                    {
                        // Detaches the same variant that DelayedStart chose for this OS: the
                        // Vista-style event on systems newer than XP, and the plain event on XP.
                        if (!OSInfo.IsOSWinXP())
                        {
                            this._WlanApiHelper.WlanConnectionNotificationVistaExEvent -= new WlanApiHelper.WlanConnectionNotificationVistaExEventHandler(this._WlanApiHelper_WlanConnectionNotificationVistaExEvent);
                        }
                        else
                        {
                            this._WlanApiHelper.WlanConnectionNotificationEvent -= new WlanApiHelper.WlanConnectionNotificationEventHandler(_WlanApiHelper_WlanConnectionNotificationEvent);
                        }
                    }
                    catch (ApplicationException)
                    {
                    }
                    // The flag is cleared even when removal threw ApplicationException, so Stop
                    // does not try to detach again.
                    this.isWlanConnectionNotificationEventRegistered = false;
                }
				// The close code travels back in WLanResult of the returned result.
				dial_result.WLanResult = this._WlanApiHelper.WlanClose();
				this._WlanApiHelper = null;
			}
			return dial_result;
		}

        /// <summary>
        /// Cancels a dial. When the dial already finished without an error there is nothing to
        /// cancel, and only WLanResult is cleared. Otherwise the dial is marked finished, the
        /// adapter is disconnected, OFFLINE is signalled with IFT_E_DIAL_BREAKREQUEST, and
        /// ERROR_CANCELLED is recorded unless an earlier error is already stored.
        /// </summary>
        DialResult IDialerEngine.Break()
        {
            if (_Res.IsDialFinished && !_Res.HasDialError)
            {
                _Res.WLanResult = 0;
            }
            else
            {
                _Res.IsDialFinished = true;

                if (this._WlanApiHelper != null)
                {
                    // Reopens the handle before disconnecting. IsDialAction is usually still true
                    // during a dial, so DelayedStart may attach the handlers again here.
                    if (!this._WlanApiHelper.IsWlanOpen)
                        this.DelayedStart();

                    _Res.WLanResult = this._WlanApiHelper.WlanDisconnect(_guid);
                }
                // The OFFLINE signal is sent even when there is no helper, so the master always
                // learns that the dial was broken off.
                this._master.SignalOnlineStateChanged(_type, OnlineState.OFFLINE, DialError.IFT_E_DIAL_BREAKREQUEST, this._Res);
                // An error that is already recorded is kept, so the original cause is not replaced
                // by the cancellation.
                if (!_Res.HasDialError)
                {
                    _Res.WLanResult = SystemErrorCodes.ERROR_CANCELLED;

                    this.SignalSetError(_Res.WLanResult);
                }
            }
            return _Res;
        }


        /// <summary>
        /// Opens the API handle if needed, asking for client version One on XP and Two otherwise,
        /// and attaches the handlers only while IsDialAction is set. On an open failure it marks
        /// the dial as failed, reports the code, and feeds SERVICESTARTED with FAIL to
        /// AnalyzeEvent. That pair maps to WLANERROR and then to IFT_E_DIAL_WLANUNSPECERR, and the
        /// master receives an OFFLINE signal. It returns the shared _Res.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "old code")]
        private DialResult DelayedStart()
        {
            if (!this._WlanApiHelper.IsWlanOpen)
            {
                this._Res.WLanResult = this._WlanApiHelper.WlanOpen(OSInfo.IsOSWinXP() ? WlanClientVersionFlags.One : WlanClientVersionFlags.Two);
            }
            else
                this._Res.WLanResult = 0;

            if (this._Res.WLanResult == 0)
            {
                if (this.IsDialAction)
                {
                    try
                    {
                        if (!OSInfo.IsOSWinXP())
                        {
                            this._WlanApiHelper.WlanConnectionNotificationVistaExEvent += new WlanApiHelper.WlanConnectionNotificationVistaExEventHandler(_WlanApiHelper_WlanConnectionNotificationVistaExEvent);
                        }
                        else
                        {
                            this._WlanApiHelper.WlanConnectionNotificationEvent += new WlanApiHelper.WlanConnectionNotificationEventHandler(_WlanApiHelper_WlanConnectionNotificationEvent);
                        }
                        // The flag is set only when the subscription did not throw. A swallowed
                        // ApplicationException leaves it false, and the next Dial calls
                        // DelayedStart again.
                        this.isWlanConnectionNotificationEventRegistered = true;
                    }
                    catch (ApplicationException)
                    {
                    }
                    // The address-change handler is attached even when the WLAN subscription
                    // failed.
                    NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
                    this.isNetworkAddressChangedRegistered = true;
                }
            }
            else
            {
                this._Res.HasDialError = true;
                this.SignalSetError(this._Res.WLanResult);
                this.AnalyzeEvent(WLANCONNSTATE.SERVICESTARTED, WLANERRES.FAIL);
            }
            return _Res;
        }

        /// <summary>
        /// Checks a dial before it starts. It needs a profile name and an adapter GUID, and the
        /// profile must exist on that adapter. If the adapter is already on that profile, the dial
        /// is reported as finished and successful, with the BSSID filled in. Otherwise it leaves
        /// IsDialFinished false so the caller goes on to Dial. The helper has to exist already,
        /// because it is dereferenced with no Start.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="old code")]
		DialResult IDialerEngine.PreCheckDialParam(DialParameter dialParamter, System.IntPtr Owner)
		{
			this.IsDialAction=true;
			if (dialParamter == null || string.IsNullOrEmpty(dialParamter.ProfileName))
			{
				this._Res.HasDialError=true;
				this._Res.DialError = DialError.IFT_E_PARAMERROR;
				this._Res.WLanResult = SystemErrorCodes.ERROR_INVALID_PARAMETER;
			}
			else if (dialParamter.WLanGuid == null)
			{
				// A profile name without an adapter GUID is rejected the same way as a missing
				// profile name.
				this._Res.HasDialError=true;
				this._Res.DialError = DialError.IFT_E_PARAMERROR;
				this._Res.WLanResult = SystemErrorCodes.ERROR_INVALID_PARAMETER;
			}
			else
			{
				this._guid = dialParamter.WLanGuid.Value;
				this._strAdapterName=dialParamter.DeviceName;
 				// Opens the handle directly rather than through DelayedStart, so no handlers are
 				// attached here.
 				if ((this._WlanApiHelper != null) && (this._WlanApiHelper.IsWlanOpen==false))
				{
					this._Res.WLanResult = this._WlanApiHelper.WlanOpen(OSInfo.IsOSWinXP() ? WlanClientVersionFlags.One : WlanClientVersionFlags.Two);
				}
				WLanProfile pProfile;
				SystemErrorCodes hr=this._WlanApiHelper.WlanGetProfile(_guid, dialParamter.ProfileName, out pProfile);
				if (hr!=0)
				{
					this._Res.HasDialError=true;
					// A missing profile is reported with a fixed numeric WLanResult and
					// IFT_E_DIAL_WLANPROFILENOTFOUND.
					this._Res.WLanResult = (SystemErrorCodes)1206;
					this._Res.DialError=DialError.IFT_E_DIAL_WLANPROFILENOTFOUND;
					this.SignalSetError(this._Res.error);
				}
				else  // die Profile existiert
				{
					string ConnectedProfileName=string.Empty;

					// Succeeds only while the interface is connected, authenticating, associating
					// or discovering, so a profile that is still being negotiated also counts as
					// already connected.
					hr=this._GetCurrentConnection4(_guid, out ConnectedProfileName);
					if ((hr==0) && (dialParamter.ProfileName.Equals(ConnectedProfileName)))
					{
                        this._Res.ConnectedWLanBssid = this.GetBSSID2ConnectedProfile(_guid, pProfile);
						this._Res.IsDialFinished=true;
						this._Res.HasDialError=false;
						this._Res.DialError=DialError.S_OK;
						this._Res.error=0;
						this._Res.WLanResult = 0;
                    }
					else
					{
						// alles hangup
                        if (Connecting.IsTalvoZoHSSessionAlive == true)
						{
                            // When the session reported by Connecting is alive, it is hung up
                            // before the WLAN dial goes on.
                            Connecting.TalvoZoHSSession.Hangup((System.IntPtr)0);
						}
						this._Res.IsDialFinished=false;
						this._Res.HasDialError=false;
						this._Res.error=0;	
					} // end of else [(hr==0) && (dialParamter.ProfileName.Equals(ConnectedProfileName))]
				} // end of else [hr!=0]
			} // end of else [(dialParamter == null) || (string.IsNullOrEmpty(dialParamter.ProfileName))]
			return this._Res;
		}
		
		/// <summary>
		/// Starts a connection to dialParamter.ProfileName on the adapter in dialParamter.WLanGuid.
		/// WlanConnect is the last synchronous step: after it succeeds, the outcome is driven by
		/// the notification handlers and by UpdateNetworkInformation, which move _eLasteState on
		/// toward CONNECTED or report a failure. If the adapter is already on the profile, it goes
		/// straight to ALLDEVICESCONNECTED and starts the address poll. It returns the shared _Res.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="old code")]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Call Dispose on objects before they go out of scope", Justification="old code")]
		DialResult IDialerEngine.Dial(DialParameter dialParamter)
		{
			this.IsDialAction=true;
			if (dialParamter == null || string.IsNullOrEmpty(dialParamter.ProfileName))
			{
                this._Res.HasDialError = true;
                this._Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
				this.SignalSetError(this._Res.error);
			}
            else
            {
                // This dereferences _WlanApiHelper, so Start is run here first when it is missing.
                if (this._WlanApiHelper == null)
                {
                    this._Res = ((IDialerEngine)this).Start();
                    // Start clears IsDialAction, so it is set again; otherwise DelayedStart would
                    // not attach the notification handlers this dial depends on.
                    this.IsDialAction = true;
                }
                // Opens the handle and attaches the handlers when either one is missing.
                if (!this._WlanApiHelper.IsWlanOpen || !this.isWlanConnectionNotificationEventRegistered)
                {
                    this.DelayedStart();
                }

                // Remembered for the BSSID lookup in the XP notification handler and in
                // UpdateNetworkInformation, which compare it with the profile the adapter reports.
                this._ProfileName = dialParamter.ProfileName;
                this._Res.HasDialError = false;
                if (dialParamter.WLanGuid != null)
                {
                    this._guid = dialParamter.WLanGuid.Value;
                }
                else
                {
                    this._Res.HasDialError = true;
                    this._Res.WLanResult = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                    this.SignalSetError(this._Res.WLanResult);
                }

                if (this._Res.HasDialError==false)
				{

					if (this._WlanApiHelper == null)
					{
						this._Res=((IDialerEngine)this).Start();
						if (this._Res.WLanResult!=0)
						{
                            this._Res.HasDialError=true;
                            this.SignalSetError(this._Res.WLanResult);
							return this._Res;
						}
					}
					// wir erzeugen ein neues
					this.m_lLastConnectionError=WLANERRES.NONE;
					this.m_eLastWLanEventError=WLanDialEngine.WLanEvent.UNDEF;
                    this._eLasteState = WLANCONNSTATE.undef;
					this.AnalyzeEvent(WLANCONNSTATE.CONNECTDEVICE, WLANERRES.NONE);

					WLanProfile pProfile;
					SystemErrorCodes lRes=this._WlanApiHelper.WlanGetProfile(_guid, dialParamter.ProfileName, out pProfile);
					if (lRes!=0)
					{
						this._Res.HasDialError=true;
						this._Res.WLanResult = (SystemErrorCodes)1206;
						this._Res.DialError=DialError.IFT_E_DIAL_WLANPROFILENOTFOUND;
						this.SignalSetError(this._Res.error);
					}
					else  // die Profile existiert
					{
						string ConnectedProfileName=string.Empty;

						lRes=this._GetCurrentConnection4(_guid, out ConnectedProfileName);
						// The adapter is already on this profile. ALLDEVICESCONNECTED maps to the
						// CONNECTED event, which signals PPP_START, and the background poll then
						// looks for the address and gateway.
						if ((lRes==0) && (dialParamter.ProfileName.Equals(ConnectedProfileName)))
						{
							this._Res.IsDialFinished=true;
							this._Res.HasDialError=false;
							this._Res.DialError=DialError.S_OK;
							this._Res.error=0;
							this._Res.WLanResult = 0;
							this.AnalyzeEvent(WLANCONNSTATE.ALLDEVICESCONNECTED, WLANERRES.NONE);
							this.UpdateNetworkInformationEx(true);
						}
                        else
                        {
                            ///////////////////////////////////////////////////////////////////
                            // wir sollen uns bei der ProfileName verbinden
                            ///////////////////////////////////////////////////////////////////
                            this.WLanNotifyCount = 0;
                            // Both counters start again for this attempt, which restores the
                            // three-notification grace on XP.
                            this.QueryFailCount = 0;

                            // The code treats success here as the start of the attempt: Dial only
                            // signals progress and returns, and the notification handlers below
                            // carry the connection forward.
                            lRes = this._WlanApiHelper.WlanConnect(this._guid, dialParamter.ProfileName);
                            if (lRes != 0)
                            {
                                // A rejected connect request maps the pair undef and WLANAPIERROR
                                // to WLANERROR and then to IFT_E_DIAL_WLANAPIERROR, and records
                                // them as the last error. AnalyzeEvent with DEVICECONNECTED and
                                // WLANAPIERROR then sets the state and sends the OFFLINE signal.
                                WLanDialEngine.WLanEvent wlanEvent = this.priv_CheckDialEvent(MCommon.Dialer.WLANCONNSTATE.undef, WLANERRES.WLANAPIERROR);
                                this.m_eLastWLanEventError = wlanEvent;
                                this.m_lLastConnectionError = WLANERRES.WLANAPIERROR;
                                this._eLasteState = MCommon.Dialer.WLANCONNSTATE.undef;
                                this._Res.DialError = this.priv_Event2GetIFTError(wlanEvent, WLANERRES.WLANAPIERROR);
                                this._Res.WLanResult = lRes;
                                this._Res.IsDialFinished = true;
                                this._Res.HasDialError = true;
                                this.SignalSetError(this._Res.WLanResult);
                                this.AnalyzeEvent(WLANCONNSTATE.DEVICECONNECTED, WLANERRES.WLANAPIERROR);
                            }
                            else
                            {
                                // bei anderen Aufrufen wird das direkte Signal benutzt.
                                this.cdialer_SignalProgressDialNumbernName(dialParamter.ProfileName, this._strAdapterName);
                                // No dialing handle exists for a WLAN connection, so the handle is
                                // zero.
                                this._Res.WLanResult = lRes;
                                this._Res.DialingHandle = IntPtr.Zero;
                            }
                        }
                    } //// end of else [profile excists yet]
                }
            } // end of else [(dialParamter == null) || (string.IsNullOrEmpty(dialParamter.ProfileName)]
            return this._Res;
        }

	    /// <summary>
	    /// Same as Hangup(true): the master receives the DISCONNECTING and OFFLINE signals.
	    /// </summary>
	    DialResult IDialerEngine.Hangup()
	    {
	        return ((IDialerEngine) this).Hangup(true);
	    }

	    /// <summary>
	    /// With a signal, it works on _Res and brackets the disconnect with DISCONNECTING and
	    /// OFFLINE signals. Without one, it works on a fresh result and sends nothing to the
	    /// master. Either way it disconnects _guid only while a helper exists.
	    /// </summary>
	    DialResult IDialerEngine.Hangup(bool withSignal)
		{
			DialResult connectRes;

			if(withSignal)
			{
				connectRes=this._Res;
				this._master.SignalOnlineStateChanged(_type, OnlineState.DISCONNECTING, DialError.S_OK, connectRes);
			}
			else
			{
				connectRes=new DialResult(this._type);
			}

            if (this._WlanApiHelper != null)
            {
                if (this._WlanApiHelper.IsWlanOpen==false)
                    this.DelayedStart();
                // Set before the disconnect so that the ERROR_INVALID_STATE notification that
                // follows is not reported as an unexpected NOTCONNECTED drop.
                this._eLasteState = WLANCONNSTATE.DISCONNECTING;
                connectRes.WLanResult = this._WlanApiHelper.WlanDisconnect(_guid);

                if (withSignal)
                    this.SignalSetError(connectRes.WLanResult);
			}
			if(withSignal)
			{
				this._master.SignalOnlineStateChanged(_type, OnlineState.OFFLINE, DialError.S_OK, connectRes);
			}
			return connectRes;
		}
		
	    /// <summary>
	    /// Hangs up a profile that the caller names, even when this engine never dialed it. If
	    /// there is no helper, it runs Start, does the hangup, and then runs Stop to leave the
	    /// engine as it found it. Clearing IsDialAction first keeps DelayedStart from attaching any
	    /// handlers.
	    /// </summary>
	    DialResult IDialerEngine.Hangup(DialParameter dialParamter)
	    {
            this.IsDialAction = false;
		    if (dialParamter == null || string.IsNullOrEmpty(dialParamter.ProfileName))
		    {
		        this._Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
				this.SignalSetError(this._Res.error);
		    }
		    else
		    {
		        DialResult dial_result = new DialResult(this._type);
		        // Tracks whether this call created the helper. In that case a stored _guid is not
		        // used when the parameter has no GUID, and Guid.Empty is passed instead.
		        bool startedHere = false;
		        if (this._WlanApiHelper == null)
		        {
		            dial_result = ((IDialerEngine) this).Start();
		            startedHere = true;
		        }
		        if (!this._WlanApiHelper.IsWlanOpen)
		        {
		            dial_result = this.DelayedStart();
		        }
		        // The GUID comes from the parameter when present. Otherwise it comes from _guid,
		        // which on the success path is used only when the helper was not created here. On
		        // the error path _guid is used in every case.
		        Guid guid;
		        if (!dial_result.HasDialError)
		        {
		            if (dialParamter.WLanGuid == null)
		            {
		                guid = Guid.Empty;
		                if (!startedHere)
		                {
		                    guid = this._guid;
		                }
		            }
		            else
		            {
		                guid = dialParamter.WLanGuid.Value;
		            }
		            // Disconnects only when some profile is active on that adapter; see
		            // explicit_Hangup.
		            this._Res.WLanResult = this.explicit_Hangup(guid, dialParamter.ProfileName);
		            if (startedHere)
		            {
		                ((IDialerEngine) this).Stop();
		            }
		        }
		        else
		        {
		            if (dialParamter.WLanGuid != null)
		            {
		                guid = dialParamter.WLanGuid.Value;
		            }
		            else
		            {
		                guid = this._guid;
		            }
		            this._Res.WLanResult = this.explicit_Hangup(guid, dialParamter.ProfileName);
		        }
		    }
		    return this._Res;
	    }

	    /// <summary>
	    /// Always reports WebExceptionStatus.Success as the extended status. The text comes from
	    /// the helper's reason-code lookup; if the lookup fails, it is "Reason Code " followed by
	    /// the enum value's text. The return value is the stored reason code. It needs a non-null
	    /// helper.
	    /// </summary>
	    long IDialerEngine.GetLastErrorExtInfo(out WebExceptionStatus plExtrror, out string pszBuffer)
		{
			plExtrror = WebExceptionStatus.Success;
			string wlanReasonString;
			SystemErrorCodes ret=this._WlanApiHelper.WlanReasonCodeToString((WlanReasonCode)this.m_lastWlanReasonCode, out wlanReasonString);
			if (ret==0)
				pszBuffer = wlanReasonString;
			else
				pszBuffer = "Reason Code " + this.m_lastWlanReasonCode;
			return (long)this.m_lastWlanReasonCode;
		}

		/// <summary>
		/// The explicit interface member forwards to the class's own GetIPaddresses.
		/// </summary>
		SystemErrorCodes IDialerEngine.GetIPaddresses(out IPAddress adapter, out IPAddress server)
		{
			return GetIPaddresses(out adapter, out server);
		}
		#endregion

		/// <summary>
		/// Logs the new state, updates the shared result, then forwards the state and _Res to the
		/// master. Any WLAN error marks the dial as failed, and WLANAPIERROR also copies the last
		/// native reason into WLanDialReason. A non-OK DialError is stored, and a nonzero
		/// WLanResult is replaced by ERROR_CAN_NOT_COMPLETE. The dial is always marked finished
		/// before the master is called.
		/// </summary>
		private void cdialer_SignalOnlineStateChanged(OnlineState eOnlineState, DialError DialError, WLANERRES lWLanError)
		{
			this.SignalAppendProtokoll("SignalOnlineStateChanged", eOnlineState.ToString() + " : " + DialError.ToString() + " : " + lWLanError.ToString());
			if (OnlineState.ONLINE == eOnlineState && DialError.S_OK == DialError)
			{
				// Both addresses must be set here. ONLINE with S_OK comes only from the ROUTEUP
				// path, after the poll has filled them in.
				this.SignalAppendProtokoll("IPv4Address", this.m_iPAddress.ToString() + " : " + this.m_SerIPAddress.ToString());
			}
			if (lWLanError == WLANERRES.WLANAPIERROR)
			{
				this._Res.WLanDialReason = this.m_lastWlanReasonCode;
				this._Res.HasDialError=true;
			}
			else if (lWLanError != WLANERRES.NONE)
			{
				this._Res.HasDialError=true;
			}
			if (DialError.S_OK != DialError)
			{
				this._Res.HasDialError=true;
				this._Res.DialError=DialError;
				if (this._Res.WLanResult != 0)
				{
					this._Res.WLanResult = SystemErrorCodes.ERROR_CAN_NOT_COMPLETE;
				}
			}
			this._Res.IsDialFinished=true;

			this._master.SignalOnlineStateChanged(this._type, eOnlineState, DialError, this._Res);
		}

		/// <summary>
		/// Returns 0 and the active profile name only when a helper exists, the query succeeds, and
		/// the interface is in one of the four states below. In every other case the name is empty
		/// and the result is the query error or the starting code. For example, a successful query
		/// on a disconnected interface still returns the starting code.
		/// </summary>
		SystemErrorCodes _GetCurrentConnection4(Guid AdapterGuid, out string ConnectedProfileNmae)
		{
			SystemErrorCodes hr = (SystemErrorCodes)1229;

			ConnectedProfileNmae=string.Empty;

			if (this._WlanApiHelper!=null)
			{
                WlanConnectionAttributes? connAttributes;
				hr = this._WlanApiHelper.WlanQueryCurrentConnection(AdapterGuid, out connAttributes);
				if (hr == 0)
				{
                    if (connAttributes != null && connAttributes.HasValue)
					{
                        // The interface has to be in one of the following states:
                        // connected, authenticating, associating or discovering.

                        if (connAttributes.Value.isState == WlanInterfaceState.Connected
                            || connAttributes.Value.isState == WlanInterfaceState.Authenticating
                            || connAttributes.Value.isState == WlanInterfaceState.Associating
                            || connAttributes.Value.isState == WlanInterfaceState.Discovering)
                        {
                            ConnectedProfileNmae = (string)connAttributes.Value.strProfileName;
                            hr = 0;
                        }
					}
				}
			}
			return hr;
		}

		/// <summary>
		/// Disconnects the adapter only when _GetCurrentConnection4 reports an active profile.
		/// Otherwise it returns a fixed nonzero code without calling the API. It returns 0 with no
		/// API call when there is no helper. The second parameter is not consulted.
		/// </summary>
		SystemErrorCodes explicit_Hangup(Guid AdapterGuid, string ConnectedSsid)
		{
			SystemErrorCodes hr=0;

			if (this._WlanApiHelper!=null)
			{
				string ConnectedProfileName=string.Empty;

				hr=this._GetCurrentConnection4(AdapterGuid,out ConnectedProfileName);
                if ((hr == 0) && (!string.IsNullOrEmpty(ConnectedProfileName)))
                {
                    hr = this._WlanApiHelper.WlanDisconnect(AdapterGuid);
                    this.SignalSetError(_Res.WLanResult);
                }
				else
				{
					hr=(SystemErrorCodes)123;
					this.SignalSetError(_Res.WLanResult);
				}
			}
			return hr;
		}
		
		/// <summary>
		/// Passes an error code to the master together with this engine's type.
		/// </summary>
		private void SignalSetError(SystemErrorCodes error)
		{
			
			this._master.SetError(this._type, error);
		}

		/// <summary>
		/// Thin wrapper over the connection query. It needs a non-null helper; the XP handler's
		/// catch block handles any exception it throws.
		/// </summary>
		private SystemErrorCodes QueryConnectionState(Guid guid, out WlanConnectionAttributes? connAttributes)
		{
			SystemErrorCodes hr=this._WlanApiHelper.WlanQueryCurrentConnection(guid, out connAttributes);
			return hr;
		}
		#region EventHandler

		/// <summary>
		/// Handler used on systems newer than XP. It counts the notification and hands the
		/// arguments and this engine, as IWLanNotifY, to WLanNotificationDecoder. The decoder's
		/// result code is not acted on.
		/// </summary>
		void _WlanApiHelper_WlanConnectionNotificationVistaExEvent(object sender, WlanConnectionNotificationVistaExEventArgs e)
		{
            this.WLanNotifyCount++;

			SystemErrorCodes hr;
            hr = WLanNotificationDecoder.DecodeEventArgs(e, this);
        }
		#endregion EventHandler

		//IWLanNotifY
        void IWLanNotifY.SignalACM_ConnectionStart(Guid InterfaceGuid, WlanConnectionNotificationData notify)
        {
            // Moves CONNECTDEVICE on to DEVICECONNECTED when the adapter starts connecting. The
            // pair maps to UNDEF, so no signal is sent. In any other state the notification is
            // ignored.
            if (this._eLasteState == WLANCONNSTATE.CONNECTDEVICE)
            {
                this.AnalyzeEvent(WLANCONNSTATE.DEVICECONNECTED, WLANERRES.NONE);
            }
        }

        /// <summary>
        /// Records the reason code, then acts only in DEVICECONNECTED. Reason 0 moves to
        /// ALLDEVICESCONNECTED, which signals PPP_START, resets the poll counter and starts the
        /// address poll. A nonzero reason maps the pair ALLDEVICESCONNECTED and WLANAPIERROR to
        /// WLANERROR and then to IFT_E_DIAL_WLANAPIERROR, and the master receives OFFLINE with the
        /// reason copied into WLanDialReason.
        /// </summary>
        void IWLanNotifY.SignalACM_ConnectionComplete(Guid InterfaceGuid, WlanConnectionNotificationData notify)
        {
            if (notify.wlanReasonCode == 0)
            {
                this.m_lastWlanReasonCode = 0;
            }
            else
            {
                this.m_lastWlanReasonCode = notify.wlanReasonCode;
            }

            if (this._eLasteState == WLANCONNSTATE.DEVICECONNECTED)
            {
                if (notify.wlanReasonCode == 0)
                {
                    this.AnalyzeEvent(WLANCONNSTATE.ALLDEVICESCONNECTED, WLANERRES.NONE);
                    this.iNetworkTestError = 0;
                    this.UpdateNetworkInformationEx(true);
                }
                else
                {
                    this.m_lastWlanReasonCode = notify.wlanReasonCode;
                    this.AnalyzeEvent(WLANCONNSTATE.ALLDEVICESCONNECTED, WLANERRES.WLANAPIERROR);
                }
            }

        }

        /// <summary>
        /// A reason of 0 keeps the reason stored earlier. In DEVICECONNECTED the failure is classed
        /// as WLANAPIERROR when any reason is stored, and as WLANAPI_CONNECTIONATTEMPTFAIL
        /// otherwise; either one maps to WLANERROR and an OFFLINE signal. AnalyzeEvent moves the
        /// state to DISCONNECTED, so the disconnect notifications that follow pass their
        /// DEVICECONNECTED check and do nothing.
        /// </summary>
        void IWLanNotifY.SignalACM_ConnectionAttemptFail(Guid InterfaceGuid, WlanConnectionNotificationData notify)
        {
            if (notify.wlanReasonCode != 0)
            {
                this.m_lastWlanReasonCode = notify.wlanReasonCode;
            }

            if (this._eLasteState == WLANCONNSTATE.DEVICECONNECTED)
            {
                WLANERRES dwDisconnectError = WLANERRES.NONE;

                dwDisconnectError = WLANERRES.WLANAPI_CONNECTIONATTEMPTFAIL;
                if (this.m_lastWlanReasonCode != 0)
                {
                    dwDisconnectError = WLANERRES.WLANAPIERROR;
                    this._Res.WLanDialReason = this.m_lastWlanReasonCode;
                }

                this.AnalyzeEvent(WLANCONNSTATE.DISCONNECTED, dwDisconnectError);
                this._Res.IsDialFinished = true;
                this._Res.HasDialError = true;
                this._Res.WLanResult = SystemErrorCodes.ERROR_ACCESS_DENIED;
                this.SignalSetError(this._Res.WLanResult);
            }
        }

        /// <summary>
        /// A drop while in DEVICECONNECTED is classed by the profile's encryption. An unencrypted
        /// profile gives TIMEOUT, which becomes IFT_E_DIAL_WLANTIMEOUT; any other result gives
        /// NOIPADDR, which becomes IFT_E_DIAL_NOIPADDR. The dial then ends with
        /// ERROR_ACCESS_DENIED.
        /// </summary>
        void IWLanNotifY.SignalACM_Disconnecting(Guid InterfaceGuid, WlanConnectionNotificationData notify)
        {
            if (this._eLasteState == WLANCONNSTATE.DEVICECONNECTED)
            {
                WLANERRES dwDisconnectError = WLANERRES.NONE;
                bool isOpen = this.IsOpenProfile(InterfaceGuid, notify.strProfileName, _WlanApiHelper);

                dwDisconnectError = (isOpen) ? WLANERRES.TIMEOUT : WLANERRES.NOIPADDR;

                this.AnalyzeEvent(WLANCONNSTATE.DISCONNECTED, dwDisconnectError);
                this._Res.IsDialFinished = true;
                this._Res.HasDialError = true;
                this._Res.WLanResult = SystemErrorCodes.ERROR_ACCESS_DENIED;
                this.SignalSetError(this._Res.WLanResult);
            }

        }

        /// <summary>
        /// Same classification as SignalACM_Disconnecting. Whichever of the two arrives first moves
        /// the state to DISCONNECTED, so the failure is reported only once.
        /// </summary>
        void IWLanNotifY.SignalACM_Disconnected(Guid InterfaceGuid, WlanConnectionNotificationData notify)
        {

            if (this._eLasteState == WLANCONNSTATE.DEVICECONNECTED)
            {
                WLANERRES dwDisconnectError = WLANERRES.NONE;
                bool isOpen = this.IsOpenProfile(InterfaceGuid, notify.strProfileName, _WlanApiHelper);

                dwDisconnectError = (isOpen) ? WLANERRES.TIMEOUT : WLANERRES.NOIPADDR;

                this.AnalyzeEvent(WLANCONNSTATE.DISCONNECTED, dwDisconnectError);
                this._Res.IsDialFinished = true;
                this._Res.HasDialError = true;
                this._Res.WLanResult = SystemErrorCodes.ERROR_ACCESS_DENIED;
                this.SignalSetError(this._Res.WLanResult);
            }
        }

        /// <summary>
        /// This member and the empty ones that follow satisfy IWLanNotifY; the dial sequence does
        /// not react to these notifications.
        /// </summary>
        void IWLanNotifY.SignalACM_BssTypeChange(Guid InterfaceGuid, WlanAcmBssTypeNotificationData notify)
        {
        }

        void IWLanNotifY.SignalACM_PowerSettingChange(Guid InterfaceGuid, WlanAcmPowerSettingNotificationData notify)
        {
        }

        void IWLanNotifY.SignalACM_ScanFail(Guid InterfaceGuid, WlanAcmScanFailNotificationData notify)
        {
        }

        void IWLanNotifY.SignalACM_ProfileNameChange(Guid InterfaceGuid, WlanAcmProfileNameNotificationData notify)
        {
        }

        void IWLanNotifY.SignalACM_AdhocNetworkStateChange(Guid InterfaceGuid, WlanAcmAdhocNetworkStateNotificationData notify)
        {
        }

        void IWLanNotifY.SignalACM_AutoconfEnabled(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_AutoconfDisabled(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_BackgroundScanEnabled(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_BackgroundScanDisabled(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_ScanComplete(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_FilterListChange(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_InterfaceArrival(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_InterfaceRemoval(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_ProfileChange(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_ProfilesExhausted(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalACM_NetworkNotAvailable(Guid InterfaceGuid)
        {
        }
        void IWLanNotifY.SignalACM_NetworkAvailable(Guid InterfaceGuid)
        {
        }

        void IWLanNotifY.SignalMSM_Start(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_Associating(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_Associated(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_Authenticating(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_Connected(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
            // Only notifications for the dialed adapter are kept, so other WLAN adapters cannot
            // supply the BSSID.
            if (interfaceGuid == this._guid)
            {
                StringBuilder strb = new StringBuilder("notifyData: ");
                strb.AppendFormat("{0} : {1}", "what", notifyData.wlanConnectionMode.ToString());
                strb.AppendFormat(" : {0} : {1}", notifyData.strProfileName.ToString(), notifyData.dot11Ssid.ToString());
                strb.AppendFormat(" : {0} : {1}", notifyData.dot11BssType.ToString(), notifyData.bSecurityEnabled.ToString());

                // Stored for UpdateNetworkInformation, which takes the BSSID from dot11MacAddr on
                // systems newer than XP.
                this._WlanMsmNotificationData = notifyData;
            }
        }

        void IWLanNotifY.SignalMSM_Roaming_start(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_Roaming_end(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_Disassociating(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_Disconnected(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
            // The reason is kept only after the link was established, for GetLastErrorExtInfo.
            // This handler sends no signal itself.
            if (this._eLasteState == WLANCONNSTATE.CONNECTED || this._eLasteState == WLANCONNSTATE.ALLDEVICESCONNECTED)
            {
                this.m_lastWlanReasonCode = notifyData.wlanReasonCode;
            }
        }

        void IWLanNotifY.SignalMSM_PeerJoin(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_PeerLeave(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_AdapterRemoval(Guid interfaceGuid, WlanMsmNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_RadioStateChange(Guid interfaceGuid, WlanPhyRadioState notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_SignalQualityChange(Guid interfaceGuid, WlanMsmSignalQualityNotificationData notifyData)
        {
        }

        void IWLanNotifY.SignalMSM_AdapterOperationModeChange(Guid interfaceGuid, WlanMsmAdapterOperationModeNotificationData notifyData)
        {
        }
		//.IWLanNotifY

        bool IsOpenProfile(Guid InterfaceGuid, string strProfileName, WlanApiHelper wlanApiHelper)
        {
            // True only when the name is non-empty, the helper is open, the profile lookup
            // succeeds and the profile's encryption is Dot11CipherAlgorithm.None. Any missing
            // input or failed lookup gives false.
            bool isOpen = false;

            if (!string.IsNullOrEmpty(strProfileName) && wlanApiHelper != null && wlanApiHelper.IsWlanOpen)
            {
                WLanProfile profile;
                SystemErrorCodes result = wlanApiHelper.WlanGetProfile(InterfaceGuid, strProfileName, out profile);
                if (result == 0)
                {
                    isOpen = Dot11CipherAlgorithm.None == profile.Encryption;
                }
            }

            return isOpen;
        }

        /// <summary>
        /// Handler used on XP. Every notification re-queries the interface instead of trusting the
        /// event type. Before the link is complete, each successful query moves the state one step,
        /// from CONNECTDEVICE to DEVICECONNECTED and then to ALLDEVICESCONNECTED. Once the link is
        /// complete, each notification starts another address poll. An ERROR_INVALID_STATE query
        /// result is reported as a disconnect, unless this engine is hanging up itself.
        /// </summary>
        void _WlanApiHelper_WlanConnectionNotificationEvent(object sender, WlanConnectionNotificationEventArgs e)
        {
            string debugString = string.Empty;
            this.WLanNotifyCount++;
            // Without a payload the default struct is used, its profile name is null, and the XP
            // grace check below treats it as empty.
            WlanConnectionNotificationData connNotifData = default(WlanConnectionNotificationData);
            if (e.connNotifyData != null)
            {
                connNotifData = (WlanConnectionNotificationData)e.connNotifyData;
                debugString += "<" + connNotifData.strProfileName + "> r: " + connNotifData.wlanReasonCode.ToString() + " m: " + connNotifData.wlanConnectionMode.ToString();
            }

            this.Debugout("WlanConnectionNotificationEvent and we have: " + debugString);

            SystemErrorCodes hr;
            WLANERRES dwDisconnectError;
            WlanConnectionAttributes? stConnAttr;
            try
            {
                // falls wir connected sind
                bool firstThread = true;
                // Once the link is complete, later notifications only refresh the network
                // information. firstThread then stays false, and the state is not moved again.
                if (this._eLasteState == WLANCONNSTATE.ALLDEVICESCONNECTED || this._eLasteState == WLANCONNSTATE.CONNECTED)
                {
                    firstThread = false;
                    this.UpdateNetworkInformationEx(true);
                    this._Res.IsDialFinished = true;
                }
                hr = this.QueryConnectionState(e.guid, out stConnAttr);

                // On XP, the first three invalid-state results that come with no profile name are
                // dropped: counts 1, 2 and 3 return here, and the fourth falls through and is
                // reported. After a successful query the counter is 10, so there is no grace.
                if (SystemErrorCodes.ERROR_INVALID_STATE == hr && OSInfo.IsOSWinXP() && string.IsNullOrEmpty(connNotifData.strProfileName))
                {
                    this.QueryFailCount++;
                    if (this.QueryFailCount < 4)
                    {
                        return;
                    }
                }

                // bei Disconnected schick ein Signal
                if (SystemErrorCodes.ERROR_INVALID_STATE == hr)
                {
                    // NOTCONNECTED has no entry of its own in ConvertWLanError2ToDialerIFTError,
                    // so this drop reaches the master as IFT_E_DIAL_WLANUNSPECERR with an OFFLINE
                    // signal. During a hangup the state stays DISCONNECTING and only the error
                    // code is set.
                    dwDisconnectError = WLANERRES.NONE;
                    if (this._eLasteState != WLANCONNSTATE.DISCONNECTING)
                    {
                        dwDisconnectError = WLANERRES.NOTCONNECTED;
                        this.AnalyzeEvent(WLANCONNSTATE.DISCONNECTED, dwDisconnectError);
                    }
                    this._Res.IsDialFinished = true;
                    this._Res.HasDialError = true;
                    this._Res.WLanResult = hr;
                    this.SignalSetError(this._Res.WLanResult);
                }
                else
                {
                    // Any other query failure maps the pair CONNECTED and WLANAPIERROR to
                    // WLANERROR and then to IFT_E_DIAL_WLANAPIERROR.
                    if (hr != 0)
                    {
                        this.AnalyzeEvent(WLANCONNSTATE.CONNECTED, WLANERRES.WLANAPIERROR);
                    }
                    else  // dwRet==0
                    {
                        if (stConnAttr != null && stConnAttr.HasValue)
                        {
                            WlanConnectionAttributes connAttr = (WlanConnectionAttributes)stConnAttr;

                            // The BSSID is filled in once, and only when the adapter is on the
                            // profile this engine dialed.
                            if (this._Res.ConnectedWLanBssid == null || this._Res.ConnectedWLanBssid.IsNull())
                            {
                                if (this._ProfileName.Equals(connAttr.strProfileName))
                                {
                                    WLanProfile pProfile;
                                    this._WlanApiHelper.WlanGetProfile(this._guid, connAttr.strProfileName, out pProfile);
                                    this._Res.ConnectedWLanBssid = this.GetBSSID2ConnectedProfile(this._guid, pProfile);
                                }
                            }

                            // Moves the state one step per notification. ALLDEVICESCONNECTED
                            // signals PPP_START; the address poll follows on a later notification
                            // or on an address change.
                            if (firstThread)
                            {
                                this.iNetworkTestError = 0;


                                if (WLANCONNSTATE.CONNECTDEVICE == this._eLasteState)
                                {
                                    this.Debugout(" ==> sending " + WLANCONNSTATE.DEVICECONNECTED.ToString());
                                    this.AnalyzeEvent(WLANCONNSTATE.DEVICECONNECTED, WLANERRES.NONE);
                                }
                                else if (WLANCONNSTATE.DEVICECONNECTED == this._eLasteState)
                                {
                                    this.Debugout(" ==> sending " + WLANCONNSTATE.ALLDEVICESCONNECTED.ToString());
                                    this.AnalyzeEvent(WLANCONNSTATE.ALLDEVICESCONNECTED, WLANERRES.NONE);
                                }

                            }
                            // Disables the XP grace for the rest of this attempt.
                            this.QueryFailCount = 10;
                        }
                        else // dwRet==0 aber stConnAttr==null hoechst unwahrscheinlich
                        {
                            this.AnalyzeEvent(WLANCONNSTATE.CONNECTED, WLANERRES.WLANAPIERROR);
                        }
                        this._Res.IsDialFinished = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the handler ends as ERROR_INVALID_DATA on the shared result;
                // the state is not changed.
                string outString = ex.GetType().ToString() + " : " + ex.Message;
                System.Diagnostics.Debug.WriteLine("OnNotification" + " : " + outString);
                this._Res.WLanResult = SystemErrorCodes.ERROR_INVALID_DATA;
                this._Res.HasDialError = true;
                this.SignalSetError(this._Res.WLanResult);
            }
        }

        /// <summary>
        /// Acts only after the link is up. In ALLDEVICESCONNECTED it first moves to AUTHENTICATED,
        /// which signals WLANAUTH_OK. It then resets the failure counter and polls at once on the
        /// event's thread. In any other state, AUTHENTICATED included, the change is only logged,
        /// and polling goes on through the retest timer.
        /// </summary>
        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            this.Debugout("** NetworkChange_NetworkAddressChanged **");

            try
            {
                if (WLANCONNSTATE.ALLDEVICESCONNECTED == this._eLasteState || this._eLasteState == WLANCONNSTATE.CONNECTED)
                {
                    if (this._eLasteState != WLANCONNSTATE.CONNECTED)
                    {
                        this.AnalyzeEvent(WLANCONNSTATE.AUTHENTICATED, WLANERRES.NONE);
                    }
                    this.iNetworkTestError = 0;
                    this.UpdateNetworkInformation();
                }
                else
                {
                    Debugout(" state is " + this._eLasteState.ToString());
                }
            }
            catch (Exception localException)
            {
                string s = localException.GetType().ToString() + " : " + localException.Message;

                Debugout(s);
            }
        }

        /// <summary>
        /// Starts the address poll on a background thread named UpdNetwInfo, but only while the
        /// worker slot is empty; otherwise the request is dropped. The firstThread parameter is not
        /// read.
        /// </summary>
        private void UpdateNetworkInformationEx(bool firstThread)
        {
            lock (this.ThreadGuard)
            {
                if (this._thread == null)
                {
                    this._thread = new Thread(() =>
                    {
                        try
                        {
                            lock (this.ThreadGuard)
                            {
                                // The slot is cleared before polling, so a failed poll can claim
                                // it again for its retest thread.
                                this._thread = null;
                            }
                            this.UpdateNetworkInformation();
                        }
                        catch (Exception)
                        {
                        }
                    });

                    this._thread.IsBackground = true;
                    this._thread.Name = "UpdNetwInfo";
                    this._thread.Start();
                }
            }
        }

        /// <summary>
        /// Looks for the adapter whose Id matches _guid. If it is up and has a usable IPv4 address
        /// and gateway, it fills in the BSSID and declares CONNECTED. Otherwise it schedules a
        /// retry in about one second, and after 50 failures it gives up with DISCONNECTED and
        /// NOIPADDR. It does nothing once the state is CONNECTED. Calls are serialized on
        /// _networkTestGuard.
        /// </summary>
        private void UpdateNetworkInformation()
        {
            lock (this._networkTestGuard)
            {
                // ein spätes Networkchanged darf keinen verbundenen Zustand wieder rückgängig machen
                if (WLANCONNSTATE.CONNECTED != this._eLasteState)
                {
                    // Counts the items still missing: it starts at 2, loses 1 for a usable address
                    // and 1 for a usable gateway, and only 0 counts as success. An address with no
                    // gateway leaves 1 and leads to a retry.
                    int not = 2;
                    NetworkInterface networkInterface = null;
                    try
                    {
                        NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

                        foreach (NetworkInterface ni in nics)
                        {
                            Guid id;
                            // NetworkInterface.Id holds the adapter GUID as text on Windows. An Id
                            // that does not parse throws, which ends the search with no match and
                            // therefore no retry.
                            id = new Guid(ni.Id);
                            if (id.CompareTo(this._guid) == 0)
                            {
                                networkInterface = ni;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex.ToString());
                    }

                    if (networkInterface != null)
                    {
                        IPInterfaceProperties props = null;

                        try
                        {
                            not = 2;
                            // An interface that is not Up keeps the count at 2 and takes the retry
                            // path.
                            if (networkInterface.OperationalStatus == OperationalStatus.Up)
                            {
                                props = networkInterface.GetIPProperties();

                                {
                                    UnicastIPAddressInformationCollection addresses = props.UnicastAddresses;

                                    foreach (UnicastIPAddressInformation address in addresses)
                                    {
                                        // The first IPv4 address that is not Any, Loopback or
                                        // None, and not in the 169.254 link-local range, is taken.
                                        // It is also written to the base class field
                                        // _adapterIPAddress.
                                        if (address.Address.AddressFamily == AddressFamily.InterNetwork && address.Address != IPAddress.Any && address.Address != IPAddress.Loopback
                                            && address.Address != IPAddress.None && address.Address.ToString().StartsWith("169.254", StringComparison.OrdinalIgnoreCase) == false)
                                        {
                                            this.m_iPAddress = address.Address;
                                            this._adapterIPAddress = address.Address;
                                            not--;
                                            break;
                                        }
                                    }
                                }

                                {
                                    // Next, check if a valid gateway address exists
                                    // on this interface. At least one should exist.
                                    GatewayIPAddressInformationCollection gws = props.GatewayAddresses;

                                    foreach (GatewayIPAddressInformation gw in gws)
                                    {
                                        // The gateway uses the same filter, and its address is
                                        // also written to _serverIPAddress.
                                        if (gw.Address.AddressFamily == AddressFamily.InterNetwork && gw.Address != IPAddress.Any && gw.Address != IPAddress.Loopback
                                            && gw.Address != IPAddress.None && gw.Address.ToString().StartsWith("169.254", StringComparison.OrdinalIgnoreCase) == false)
                                        {
                                            this.m_SerIPAddress = gw.Address;
                                            this._serverIPAddress = gw.Address;
                                            not--;
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            if (not == 0)
                            {
                                // The BSSID is filled in only if none is known yet. On systems
                                // newer than XP it comes from the stored MSM Connected data, and
                                // on XP from a profile lookup.
                                if (this._Res.ConnectedWLanBssid == null || this._Res.ConnectedWLanBssid.IsNull())
                                {
                                    if (!OSInfo.IsOSWinXP())
                                    {
                                        this._Res.ConnectedWLanBssid = new MACAddress(this._WlanMsmNotificationData.dot11MacAddr);
                                    }
                                    else
                                    {
                                        WLanProfile pProfile;
                                        _WlanApiHelper.WlanGetProfile(this._guid, this._ProfileName, out pProfile);
                                        this._Res.ConnectedWLanBssid = this.GetBSSID2ConnectedProfile(this._guid, pProfile);
                                    }
                                }

                                // CONNECTED maps to ROUTEUP, which signals IP_ADDR_AVAIL, ONLINE
                                // progress and the ONLINE state, and clears the COM error.
                                this.AnalyzeEvent(WLANCONNSTATE.CONNECTED, WLANERRES.NONE);
                            }
                            else
                            {
                                // Counts 1 through 49 lead to a retry, so there are at most 49
                                // retries about one second apart. The 50th failure gives
                                // DISCONNECTED and NOIPADDR, which becomes IFT_E_DIAL_NOIPADDR and
                                // an OFFLINE signal.
                                this.iNetworkTestError++;
                                if (this.iNetworkTestError < 50)
                                {
                                    // This thread only arms the timer and then ends. The timer
                                    // callback frees the worker slot and polls again.
                                    ThreadStart pThread = () =>
                                    {
                                        try
                                        {
                                            this.Debugout("StartTestTimer? Test[" + this.iNetworkTestError + "] : " + _eLasteState.ToString());
                                            Timer StartTestTimer;
                                            TimerCallback timerCb = new TimerCallback(this.timerCb);
                                            // The Timer is also kept in a field so it stays alive;
                                            // the one-shot due time is what decides when timerCb
                                            // fires.
                                            StartTestTimer = new Timer(timerCb);
                                            this._retestTimer = StartTestTimer;
                                            StartTestTimer.Change(1000, Timeout.Infinite);
                                        }
                                        catch (Exception ex)
                                        {
                                            this.Debugout("Exception" + " : " + ex.GetType().ToString() + " : " + ex.Message);
                                        }
                                    };

                                    // Only one pending retest can exist. While the slot is taken,
                                    // this retry is skipped.
                                    lock (this.ThreadGuard)
                                    {
                                        if (this._thread == null)
                                        {
                                            this._thread = new Thread(pThread);
                                            this._thread.IsBackground = true;
                                            this._thread.Name = "NetworkInfo TimerRestest";
                                            this._thread.Start();
                                        }
                                    }
                                }
                                else
                                {
                                    this.AnalyzeEvent(WLANCONNSTATE.DISCONNECTED, WLANERRES.NOIPADDR);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            this.Debugout("error-in-UpdateNetworkInformation" + " : " + ex.GetType().ToString() + " : " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fires once about one second after the retest thread arms it. It frees the worker slot
        /// and polls again only while the state is still ALLDEVICESCONNECTED, AUTHENTICATED or
        /// CONNECTED. A disconnect in the meantime therefore ends the polling, and in CONNECTED the
        /// poll returns at once.
        /// </summary>
        private void timerCb(object state)
        {
            try
            {
                lock (this.ThreadGuard)
                {
                    this._thread = null;
                }
                if (    this._eLasteState == WLANCONNSTATE.ALLDEVICESCONNECTED
                    ||  this._eLasteState == WLANCONNSTATE.CONNECTED
                    ||  this._eLasteState == WLANCONNSTATE.AUTHENTICATED)
                {
                    this.UpdateNetworkInformation();
                }
            }
            catch (Exception ex)
            {
                this.Debugout("timerCb: " + ex.GetType().ToString() + " : " + ex.Message);
            }
        }


        /// <summary>
        /// Central state transition. A defined state is stored and turned into an event, and
        /// priv_CheckDialEvent sends its signals. An error is recorded and converted to a
        /// DialError. An error, or the DISCONN event, then ends in an OFFLINE signal. For example,
        /// DISCONNECTED with NOIPADDR stores DISCONNECTED, maps to WLANERROR and
        /// IFT_E_DIAL_NOIPADDR, sets the COM error and signals OFFLINE. The return value is always
        /// true.
        /// </summary>
        private bool AnalyzeEvent(WLANCONNSTATE eState, WLANERRES lWLanError)
        {
            WLanDialEngine.WLanEvent eRet = WLanDialEngine.WLanEvent.UNDEF;
            DialError iftError = DialError.S_OK;

            // An undef state leaves both the state and the event unchanged, so an error then maps
            // through UNDEF to IFT_E_PARAMERROR.
            if (WLANCONNSTATE.undef != eState)
            {
                this._eLasteState = eState;

                eRet = this.priv_CheckDialEvent(eState, lWLanError);
            }
            if (WLANERRES.NONE != lWLanError)
            {
                this.m_eLastWLanEventError = eRet;
                this.m_lLastConnectionError = lWLanError;
                iftError = this.priv_Event2GetIFTError(eRet, lWLanError);
            }

            // wenn ich ein Fehler hin von einem Hardwareschaden bis zum Timout
            // gilt ein OFFLINE Signal
            if (DialError.S_OK != iftError || WLanDialEngine.WLanEvent.DISCONN == eRet)
            {
                if (DialError.S_OK != iftError)
                {
                    this.cdialer_SetDialCOMError(iftError);
                }

                this.cdialer_SignalOnlineStateChanged(OnlineState.OFFLINE, iftError, this.m_lLastConnectionError);
            }
            return true;
        }

	    /// <summary>
	    /// Maps the pair to an event, stores the state and the error, and sends the signal that
	    /// belongs to the event. Dial also calls it directly for a rejected connect request. Events
	    /// without a case here, such as UNDEF and WLANERROR, send nothing.
	    /// </summary>
	    internal WLanDialEngine.WLanEvent priv_CheckDialEvent(WLANCONNSTATE eState, WLANERRES lError)
        {
             WLanDialEngine.WLanEvent eRet = this.WLanConnState2WLANEvent(eState, lError);

            this._eLasteState = eState;
            this.m_lLastConnectionError = lError;

            switch (eRet)
            {
                case WLanDialEngine.WLanEvent.CONNECTED:
                    this.cdialer_SignalDialStateChanged(DialState.PPP_START);
                    break;
                case WLanDialEngine.WLanEvent.DISCONN:
                    this.cdialer_SignalOnlineStateChanged(OnlineState.OFFLINE, DialError.IFT_E_DIAL_OFFLINE, this.m_lLastConnectionError);
                    this.cdialer_SetDialCOMError(DialError.IFT_E_DIAL_OFFLINE);
                    break;
                case WLanDialEngine.WLanEvent.ROUTEUP:
                    // IP_ADDR_AVAIL is sent only when the poll found both addresses. The ONLINE
                    // progress, the ONLINE state and the COM error reset follow in every case.
                    if (this.priv_InquireIPAddress()) {
                        this.cdialer_SignalDialStateChanged(DialState.IP_ADDR_AVAIL);
                    }
                    this.cdialer_SendProgressMsg(DialState.ONLINE);
                    
                    this.cdialer_SignalOnlineStateChanged(OnlineState.ONLINE, DialError.S_OK, WLANERRES.NONE);
                    this.cdialer_ResetDialCOMError();

                    break;
                case WLanDialEngine.WLanEvent.AUTHFAILS:
                case WLanDialEngine.WLanEvent.AUTHSERVER_NOTFOUND:
                    if (WLanDialEngine.WLanEvent.AUTHSERVER_NOTFOUND == eRet)
                    {
                        this.cdialer_SignalDialStateChanged(DialState.WLANAUTH_NAVIGATE);
                    }
                    else
                    {
                        this.cdialer_SignalDialStateChanged(DialState.WLANAUTH_AUTHNAK);
                    }
                    break;
                case WLanDialEngine.WLanEvent.AUTHISINIT:
                    this.cdialer_SendProgressMsg(DialState.WLANAUTH_START);
                    break;

                case WLanDialEngine.WLanEvent.AUTHOK:
                    this.cdialer_SignalDialStateChanged(DialState.WLANAUTH_OK);
                    break;
            }
            
            return eRet;
        }

		/// <summary>
		/// True when both the adapter address and the gateway address have been found.
		/// </summary>
		private bool priv_InquireIPAddress()
		{
			bool retval = false;

			if ((m_iPAddress != null) && (m_SerIPAddress != null))
			{
				retval=true;
			}
			return retval;
		}

		/// <summary>
		/// With no error, ALLDEVICESCONNECTED gives CONNECTED, AUTHENTICATE gives AUTHISINIT,
		/// AUTHENTICATED gives AUTHOK, CONNECTED gives ROUTEUP and DISCONNECTED gives DISCONN; the
		/// early states give UNDEF. With an error the state does not matter, apart from
		/// UNEXP_NET_ERR: that gives AUTHSERVER_NOTFOUND during AUTHENTICATE and AUTHFAILS
		/// otherwise. Every other error gives WLANERROR.
		/// </summary>
		private WLanDialEngine.WLanEvent WLanConnState2WLANEvent(WLANCONNSTATE eConnState, WLANERRES lError)
        {
            WLanDialEngine.WLanEvent eRet = WLanDialEngine.WLanEvent.UNDEF;

            if (WLANERRES.NONE == lError)
            {
                switch (eConnState)
                {
                    case WLANCONNSTATE.STARTSERVICE:
                        break;
                    case WLANCONNSTATE.SERVICESTARTED:
                    case WLANCONNSTATE.CONNECTDEVICE:
                    case WLANCONNSTATE.DEVICECONNECTED:
                        break;
                    case WLANCONNSTATE.ALLDEVICESCONNECTED:
                        eRet = WLanDialEngine.WLanEvent.CONNECTED;
                        break;
                    case WLANCONNSTATE.AUTHENTICATE:
                        eRet = WLanDialEngine.WLanEvent.AUTHISINIT;
                        break;

                    case WLANCONNSTATE.AUTHENTICATED:
                        eRet = WLanDialEngine.WLanEvent.AUTHOK;
                        break;

                    case WLANCONNSTATE.CONNECTED:
                        eRet = WLanDialEngine.WLanEvent.ROUTEUP;
                        break;

                    case WLANCONNSTATE.DISCONNECTED:
                        eRet = WLanDialEngine.WLanEvent.DISCONN;
                        break;
                }
            }
            else
            {
                switch (lError)
                {
                    case WLANERRES.UNEXP_NET_ERR:
                        if (WLANCONNSTATE.AUTHENTICATE == eConnState)
                        {
                            eRet = WLanDialEngine.WLanEvent.AUTHSERVER_NOTFOUND;
                        }
                        else
                        {
                            eRet = WLanDialEngine.WLanEvent.AUTHFAILS;
                        }
                        break;

                    default:
                        eRet = WLanDialEngine.WLanEvent.WLANERROR;
                        break;
                }
            }

            return eRet;
        }


        /// <summary>
        /// WLANERROR takes its code from the WLAN error; other failure events have fixed codes. The
        /// success events leave undef_IFT rather than S_OK, and every remaining event, UNDEF
        /// included, gives IFT_E_PARAMERROR.
        /// </summary>
        internal DialError priv_Event2GetIFTError(WLanDialEngine.WLanEvent eRet, WLANERRES lError)
        {
            DialError retIFTVal = DialError.undef_IFT;

            switch (eRet)
            {
                case WLanDialEngine.WLanEvent.WLANERROR:
                    retIFTVal = this.ConvertWLanError2ToDialerIFTError(lError);
                    break;

                case WLanDialEngine.WLanEvent.AUTHSERVER_NOTFOUND:
                    retIFTVal = DialError.IFT_E_DIAL_WLANPROVIDERNAVIGATE;
                    break;
                case WLanDialEngine.WLanEvent.AUTHFAILS:
                    retIFTVal = DialError.IFT_E_DIAL_WLANAUTHFAILS;
                    break;
                case WLanDialEngine.WLanEvent.NOTNORMAL:
                    retIFTVal = DialError.IFT_E_DIAL_WLANNOTNORMAL;
                    break;
                case WLanDialEngine.WLanEvent.MEMERROR:
                    retIFTVal = DialError.IFT_E_DIAL_WLANMEMERROR;
                    break;
                case WLanDialEngine.WLanEvent.DEV_NOT_EXIST:
                    retIFTVal = DialError.IFT_E_DIAL_WLANDEVNOTEXIST;
                    break;

                // alle Meldungen die nich IFT_E_DIAL_UNSPECERR sind

                case WLanDialEngine.WLanEvent.CONNECTED:		// wir sind mit allen Geraeten connected
                case WLanDialEngine.WLanEvent.ROUTEUP:			// die Route in erreichbar
                case WLanDialEngine.WLanEvent.DISCONN:			// wir trennen die Gegenstelle
                case WLanDialEngine.WLanEvent.AUTHISINIT:
                case WLanDialEngine.WLanEvent.AUTHOK:
                    break;

                default:
                    retIFTVal = DialError.IFT_E_PARAMERROR;
                    break;
            }

            return retIFTVal;
        }

        /// <summary>
        /// Maps each WLAN error to the matching dialer code. An error with no case here, for
        /// example NOTCONNECTED, becomes IFT_E_DIAL_WLANUNSPECERR, and NONE becomes S_OK.
        /// </summary>
        internal DialError ConvertWLanError2ToDialerIFTError(WLANERRES wleVal)
        {
            DialError retVal = DialError.undef_IFT;

            retVal = DialError.IFT_E_DIAL_WLANUNSPECERR;

            switch (wleVal)
            {
                case WLANERRES.NONE:
                    retVal = DialError.S_OK;
                    break;
                case WLANERRES.USERBREAK:
                    retVal = DialError.IFT_E_DIAL_WLANUSERBREAK;
                    break;
                case WLANERRES.FAIL:
                    retVal = DialError.IFT_E_DIAL_WLANUNSPECERR;
                    break;
                case WLANERRES.TIMEOUT:
                    retVal = DialError.IFT_E_DIAL_WLANTIMEOUT;
                    break;
                case WLANERRES.NOMEM:
                    retVal = DialError.IFT_E_DIAL_WLANMEMERROR;
                    break;
                case WLANERRES.NOIPADDR:
                    retVal = DialError.IFT_E_DIAL_NOIPADDR;
                    break;
                case WLANERRES.WPAX_INCOMPATIBLE_SETTINGS:
                    retVal = DialError.IFT_E_DIAL_WPAX_INCOMPATIBLE_SETTINGS;
                    break;
                case WLANERRES.WPAX_AUTHTIMEOUT:
                    retVal = DialError.IFT_E_DIAL_WPAX_AUTHTIMEOUT;
                    break;
                case WLANERRES.PARSING:
                    retVal = DialError.IFT_E_DIAL_PARSING;
                    break;
                case WLANERRES.IEOFFLINESTATE:
                    retVal = DialError.IFT_E_DIAL_IEOFFLINESTATE;
                    break;
                case WLANERRES.NAVIGATE_NOTOK:
                    retVal = DialError.IFT_E_DIAL_NAVIGATE_NOTOK;
                    break;
                case WLANERRES.EXPECTEDREDIRECTIONMISSES:
                    retVal = DialError.IFT_E_DIAL_EXPECTEDREDIRECTIONMISSES;
                    break;
                case WLANERRES.PROVSESSHANDLERIDNOTSUPP:
                    retVal = DialError.IFT_E_DIAL_PROVSESSHANDLERIDNOTSUPP;
                    break;
                case WLANERRES.PROVIDERHTTPSCERTEXPINVAL:
                    retVal = DialError.IFT_E_DIAL_PROVIDERHTTPSCERTEXPINVAL;
                    break;
                case WLANERRES.WLANAPIERROR:
                    retVal = DialError.IFT_E_DIAL_WLANAPIERROR;
                    break;
                case WLANERRES.LOGINDATAMISSING:
                    retVal = DialError.IFT_E_DIAL_LOGINDATAMISSING;
                    break;
                case WLANERRES.TALVOZO_WRONGCREDENTIALS:
                    retVal = DialError.IFT_E_DIAL_TALVOZO_WRONGCREDENTIALS;
                    break;
                case WLANERRES.TALVOZO_ACCESSNOTGRANTED:
                    retVal = DialError.IFT_E_DIAL_TALVOZO_ACCESSNOTGRANTED;
                    break;
                case WLANERRES.TALVOZO_NOMOREACCOUNT:
                    retVal = DialError.IFT_E_DIAL_TALVOZO_NOMOREACCOUNT;
                    break;
                case WLANERRES.TALVOZO_SYSERROR:
                    retVal = DialError.IFT_E_DIAL_TALVOZO_SYSERROR;
                    break;
                case WLANERRES.TALVOZO_OTHER:
                    retVal = DialError.IFT_E_DIAL_TALVOZO_OTHER;
                    break;
                case WLANERRES.WLANAPI_CONNECTIONATTEMPTFAIL:
                    retVal = DialError.IFT_E_WLANAPI_CONNECTIONATTEMPTFAIL;
                    break;
            }

            return retVal;
        }

		#region Debug
		/// <summary>
		/// Calls to this method, including the building of their string arguments, are left out
		/// unless the DEBUG_OUT symbol is defined where they are made. The body is empty either
		/// way.
		/// </summary>
		[Conditional("DEBUG_OUT")]
		private void Debugout(string str)
		{
		}
		#endregion
        #region MethodContainer

        /// <summary>
        /// Events derived from a state and error pair by WLanConnState2WLANEvent. UNDEF, the
        /// default value 0, means that no event and no signal apply.
        /// </summary>
        public enum WLanEvent
        {
            UNDEF = 0,
            CONNECTED,		// wir sind mit allen Geraeten connected
            ROUTEUP,		// die Route in erreichbar
            DISCONN,		// wir trennen die Gegenstelle
            AUTHFAILS,
            AUTHISINIT,
            DEV_NOT_EXIST,
            NOTNORMAL,
            MEMERROR,
            PROVIDERNAVIGATEERROR,
            AUTHOK,
            AUTHSERVER_NOTFOUND,
            WLANERROR

        }


        #endregion
    }
}
