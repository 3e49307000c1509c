/*
 * Dials, tracks and ends a Windows RAS (dial-up networking) connection for a named phonebook entry
 * and reports every step to an IEngineCallback master. PreCheckDialParam and Dial first look for
 * an existing connection with the same entry name. Otherwise Dial starts RasDial with
 * RasHelper_OnDialNotify as notification delegate. Each notification runs AnalyzeEvent, which has
 * priv_CheckRasDialEvent turn the state/error pair into a DunEvent through RasEvent2Dunvent and
 * emit progress and online signals; on an error or disconnect it maps the event with
 * priv_Event2GetError and hangs up. All methods read and overwrite the same _Res result, the
 * _hConnection handle and the last-state/last-error fields, so each call sees what the previous
 * one left behind.
 */
using System;
using System.Net;
using System.Diagnostics;
using System.Runtime;
using System.ServiceModel;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Ras;


namespace MCommon.Dialer
{
    /////////////////////////////////////////////////////////////////////////////
    // class RasDialEngine - RASDIAL
    /////////////////////////////////////////////////////////////////////////////
    internal class RasDialEngine : BaseDialEngine, IDialerEngine 
    {
        /// <summary>
        /// Internal classification of RAS connection states and RAS error codes. RasEvent2Dunvent
        /// produces it and priv_Event2GetError turns it into a DialError. The numbers in the member
        /// comments are the RAS error codes collected into each member. Members annotated with
        /// RASCS_ state names come from error-free state notifications instead.
        /// </summary>
        private enum DunEvent
        {
            /// <summary>
            /// Result for error-free states that need no reaction and for any error code
            /// RasEvent2Dunvent does not list. priv_Event2GetError has no case for it, so as an
            /// error it becomes IFT_E_PARAMERROR and leads to tear-down in AnalyzeEvent.
            /// </summary>
            UNDEF,               // nicht definiertes Event
            ACCTERROR,           // 647,648,649,708 - Konto abgelehnt von RAS-Server(fehlerhaftes Konto/Kennwort)
            /// <summary>
            /// Also produced for ERROR_ACCESS_DENIED (5), but only when that error arrives in the
            /// RASCS_AuthNotify state; 691 gives it in any state.
            /// </summary>
            AUTHFAILS,           // 691, Anmeldeinformationen nicht akzeptiert, PPP-Hand-Shake Fehler
            DEVSCRIPTERR,        // 700
            NOTNORMAL,           // 1,13,600,601,603,606,607,610,613,614,616,618,619,626,632,635,637,638,682-690,694-697,699,704-706,711,730,753,757, allg, unbestimmten RAS-Fehlercode
            PBKINCONSIST,        // 604,605,608,609,615
            NWCONFWRONG,         // 611,612,620,639
            PBKERROR,            // 621,622,623,624,625
            CONFFILEINVALID,     // 627,653-663,667,669-675,681,693,698,702
            USERBREAK,           // 631,830
            CONFIGINVAL,         // 634,640,703,707,709,712,720,723-727,735,739-752,769,807-811,816,825
            HWCONFINCONSIST,     // 636,754,755,764,768,772,814
            PORTINUSE,           // 602,633,665
            ALREADDISCONN,       // 617
            PORTDISCONN,         // 628
            CONNDROPPED,         // 668
            MODEMBPSERROR,       // 701
            SERIALOVERRUN,       // 710
            TOOMANYLINEERR,      // 715
            MDMBUSY,             // 676
            MDMVOCANSW,          // 677
            MDMNOANSWER,         // 678
            MDMNOCARRIER,        // 679
            MDMNODIALTONE,       // 680
            DEVICEERROR,         // 651,652
            ISDNNOLINEACTIV,     // 713
            ISDNNOLINEFREE,      // 714
            REMOTEDISCONN,       // 629,770,775,776
            HWERROR,             // 630,666,692,797
            TCPCONFERROR,        // 716,728
            TCPINSTALL,          // 729
            PPPNOIPADDR,         // 717
            PPPTIMEOUT,          // 718,815,831,832,833,834
            PPPREMTERM,          // 719
            PPPNORESP,           // 721
            PPPINVALPAK,         // 722
            PPPPROTNOCONF,       // 731
            PPPNOCONVERG,        // 732
            PPPREMERROR,         // 733,734,736,738,771,777,778
            PPPLOOPBACK,         // 737
            REMSYSERROR,         // 641,642,643,644,646,650
            MEMERROR,            // 8,664
            MISSINGPARAM,        // 55
            /// <summary>
            /// Comes both from a success state and from error 813. In the error case
            /// priv_Event2GetError still yields S_OK, so AnalyzeEvent does not hang up, although
            /// RasHelper_OnDialNotify still marks the dial as failed because the error code is
            /// non-zero.
            /// </summary>
            CONNECTED,           // 813 und Ras-Welt:RASCS_AllDevicesConnected
            PPPISINIT,           // Ras-Welt:RASCS_Authenticate
            /// <summary>
            /// The only event that signals ONLINE from the notification path. It also reads the
            /// adapter and server IPv4 addresses of the new connection.
            /// </summary>
            PPPROUTEUP,          // Ras-Welt:RASCS_Connected       - ppproute ist aufgebaut Erreichbarkeitsstartpunkt, PPPPORT ist offen
            /// <summary>
            /// Only produced without an error code. It signals OFFLINE in priv_CheckRasDialEvent
            /// and makes AnalyzeEvent hang up a known handle even though no error occurred.
            /// </summary>
            DISCONN,             // Ras-Welt:RASCS_Disconnected - getrennt
            SUBENTRYCONNECTED,   // Ras-Welt:RASCS_SubEntryConnected
            SUBENTRYDISCONNECTED, // Ras-Welt:RASCS_SubEntryDisconnected
            ALREADYDIALING,      // 756, Ein Paralleler Verbindungsaufbau ist vorhanden
            SHARING_ERROR,       // 758-763,765,767,773,779,780,782,783,799
            SECURITY_ERROR,      // 766,781,786-796,798,800-805,812,817-824,826-829,835,836
            LOGON_ERROR,         // 784,785
        }

        /// <summary>
        /// Holds the notification delegate handed to RasDial, so this object keeps a reference to
        /// it after Dial returns. Each Dial call replaces it with a new instance.
        /// </summary>
        private RasHelper.RasDialFunc2 _rasDialNotifyDelegate;
        /// <summary>
        /// Handle of the connection being dialed or adopted; zero means none is known. Dial sets
        /// it, every notification overwrites it with the handle it carries, and AnalyzeEvent clears
        /// it after an error or disconnect. The IPv4 address reads in this class go through it.
        /// </summary>
        private IntPtr _hConnection;
        /// <summary>
        /// Adapter and server IPv4 addresses written by RasGetIPv4Address in the PPPROUTEUP branch
        /// of priv_CheckRasDialEvent. They are separate from _adapterIPAddress and
        /// _serverIPAddress, which cdialer_SignalOnlineStateChanged fills.
        /// </summary>
        private IPAddress m_iPAddress;
        private IPAddress m_SerIPAddress;
        /// <summary>
        /// Last DunEvent that arrived together with a non-zero RAS error. Dial resets it to UNDEF
        /// before each new RasDial.
        /// </summary>
        private DunEvent m_eLastMDUNEventError;
        /// <summary>
        /// Most recent RAS connection state. AnalyzeEvent and priv_CheckRasDialEvent update it, and
        /// Dial seeds it with RASCS_OpenPort before dialing.
        /// </summary>
        private RasConnState m_eLasteState;
        /// <summary>
        /// Most recent RAS error code. priv_CheckRasDialEvent overwrites it on every event,
        /// including with ERROR_SUCCESS, so after a clean state change it no longer holds an
        /// earlier error. AnalyzeEvent passes it to SignalSetError and to the OFFLINE signal.
        /// </summary>
        private RasError m_lLastConnectionError;

        /////////////////////////////////////////////////////////////////////////
        //
        // Implementation
        //

        DialerEngineType IDialerEngine.DialerEngineType
        {
            get { return _type; }
        }
        //------------------------------------------------------------------- StartMDUN
        DialResult IDialerEngine.Start() 
        {
            // Start does not dial. It only resets the three error fields of _Res, with undef_IFT
            // marking that no dial outcome exists yet. IsDialFinished, HasDialError and the
            // dialing handle keep their previous values.
            _Res.DialError = DialError.undef_IFT;
            _Res.RasResult = RasError.ERROR_SUCCESS;
            _Res.error = SystemErrorCodes.NO_ERROR;

            Debugout("<>Start: " + _Res.ToString());

            return _Res;
        }


        //------------------------------------------------------------------- Stop MDUN
        DialResult IDialerEngine.Stop()
        {
            // Stop neither changes _Res nor touches the connection; an active connection stays up
            // until Hangup or Break ends it.
            Debugout("<>Stop: " + _Res.ToString());

            return _Res;
        }



        //------------------------------------------------------------------- Break MDUN
        DialResult IDialerEngine.Break()
        {
            Debugout(">>Break");

            // A dial that already finished without error is left connected: Break only reports
            // S_OK. Every other case hangs up and signals OFFLINE to the master, whether the dial
            // is still running or ended with an error.
            if (_Res.IsDialFinished && !_Res.HasDialError)
            {
                _Res.DialError = DialError.S_OK;
                _Res.RasResult = RasError.ERROR_SUCCESS;
            }
            else
            {
                _Res.IsDialFinished = true;

                // Hangs up whatever handle Dial, the callback or an adopted connection last stored
                // in DialingHandle. The return code of the hang-up is not kept in _Res.
                RasHelper.RasHangUp(_Res.DialingHandle);

                _Res.DialError = DialError.IFT_E_DIAL_BREAKREQUEST;

                // An earlier RAS error already in RasResult is kept. Only a break without a
                // previous error gets ERROR_CANCELLED (1223), so a caller can still see the
                // failure that preceded a break.
                if (_Res.HasDialError == false)
                {
                    _Res.RasResult = RasError.ERROR_CANCELLED; // 1223
                }

                // The master is called directly with _Res rather than through
                // cdialer_SignalOnlineStateChanged. No protocol line is written, and HasDialError
                // and RasResult are not rewritten from the signal arguments.
                _master.SignalOnlineStateChanged(_type,
                                                 OnlineState.OFFLINE, 
                                                 DialError.IFT_E_DIAL_BREAKREQUEST, _Res);
            }

            Debugout("<<Break: " + _Res.ToString());

            return _Res;
        }

        //------------------------------------------------------------------- Precheck MUDN
        DialResult IDialerEngine.PreCheckDialParam(DialParameter dialParamter, IntPtr Owner) 
        {
            // A null parameter or an empty entry name returns at once with ERROR_NOT_FOUND (1168)
            // and ERROR_INVALID_PARAMETER. In this path IsDialFinished keeps its previous value.
            if ((dialParamter == null) || string.IsNullOrEmpty(dialParamter.ProfileName))
            {
                Debugout(">>PreCheckDialParam( ??)");

                _Res.HasDialError = true;
                _Res.DialError = DialError.IFT_E_PARAMERROR;
                _Res.RasResult = RasError.ERROR_NOT_FOUND; // 1168
                _Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;

                Debugout("<<PreCheckDialParam: " + _Res.ToString());

                return _Res;
            }

            Debugout(">>PreCheckDialParam(" + dialParamter.ProfileName);

            // All result fields are reset before the check, so the outcome of an earlier dial
            // cannot leak into this precheck.
            _Res.IsDialFinished = false;
            _Res.HasDialError = false;
            _Res.DialError = DialError.S_OK;
            _Res.error = SystemErrorCodes.NO_ERROR;
            _Res.RasResult = RasError.ERROR_SUCCESS;

            IntPtr hRasConnection;
            // An existing connection with the same entry name counts as a finished, successful
            // dial. Unlike Dial, the handle found here is neither stored nor signalled.
            RasError lRes = _GetCurrentConnection4(dialParamter.ProfileName,
                                                   out hRasConnection);
            // bereits verbunden ?
            if (lRes == RasError.ERROR_SUCCESS)
            {
                _Res.IsDialFinished = true;
                _Res.HasDialError = false;
                _Res.DialError = DialError.S_OK;
                _Res.RasResult = RasError.ERROR_SUCCESS;
            }
            else
            {
                RasDialParams dialParams = new RasDialParams();
                bool bPasswordSaved = false;

                lRes = RasHelper.RasGetEntryDialParams(null,
                                                       dialParamter.ProfileName,
                                                       ref dialParams,
                                                       ref bPasswordSaved);
                if (lRes == RasError.ERROR_SUCCESS)
                {
                    // Credentials count as usable only when the password-saved flag is set and a
                    // user name is present. A saved password with an empty user name is treated
                    // like no credentials at all, as is a failed RasGetEntryDialParams call.
                    if ((!bPasswordSaved || string.IsNullOrEmpty(dialParams.szUserName) ))
                    {
                        bPasswordSaved = false;
                    }
                }
                else
                {
                    bPasswordSaved = false;
                }

                // Without usable credentials the precheck reports finished with IFT_E_PARAMERROR
                // and ERROR_BAD_ARGUMENTS (160). Even when the dialog opened below connects
                // successfully, _Res still reports this parameter error.
                if (!bPasswordSaved)
                {
                    _Res.IsDialFinished = true;
                    _Res.HasDialError = true;
                    _Res.DialError = DialError.IFT_E_PARAMERROR;
                    _Res.RasResult = RasError.ERROR_BAD_ARGUMENTS; // 160

                    // The protocol entry says the entry holds no or incomplete credentials and
                    // that the standard procedure takes over. It is written before the dialog
                    // opens.
                    SignalAppendProtokoll("Zugangsdaten", "Im Ras-Eintrag sind keine oder unvollständige Zugangsdaten gespeichert, der Verbindungsaufbau wird vom Standardverfahren gesteuert." );
       
                    // RasDialDlg gets only the entry name and Owner. A non-success result is
                    // written to the protocol with its code; a success result is discarded.
                    lRes = RasHelper.RasDialDlg(null, dialParamter.ProfileName, null, Owner);

                    if (lRes != RasError.ERROR_SUCCESS)
                    {
                        SignalAppendProtokoll("StandardVerbindungsherstellung", "Fehler beim aufbau: " + lRes.ToString() );
                    }
                }
            }


            Debugout("<<PreCheckDialParam: " + _Res.ToString());

            return _Res;
        }
            


        //------------------------------------------------------------------- Connect MDUN
        DialResult IDialerEngine.Dial(DialParameter                       dialParamter)
        {
            RasError lRes;

            // Same early return as in PreCheckDialParam: ERROR_NOT_FOUND with IFT_E_PARAMERROR,
            // and IsDialFinished left as it was.
            if ((dialParamter == null) || string.IsNullOrEmpty(dialParamter.ProfileName))
            {
                Debugout(">>Dial( ??)");

                _Res.HasDialError = true;
                _Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                _Res.DialError = DialError.IFT_E_PARAMERROR;
                _Res.RasResult = RasError.ERROR_NOT_FOUND; // 1168

                Debugout("<<Dial: " + _Res.ToString());

                return _Res;
            }

            Debugout(">>Dial(" + dialParamter.ProfileName);

            // A new delegate is created for every dial and stored in the field before RasDial
            // receives it.
            _rasDialNotifyDelegate = new RasHelper.RasDialFunc2(RasHelper_OnDialNotify);
            _ProfileName = dialParamter.ProfileName;

            _Res.HasDialError = false;

            RasEntry rasEntry = new RasEntry();
            string[] astrDevices = null;
         
            // Reading the entry properties also checks that the entry exists. On failure the RAS
            // error is passed on unchanged in RasResult, together with IFT_E_PARAMERROR and
            // ERROR_INVALID_PARAMETER, and no dial is attempted.
            lRes = RasHelper.RasGetEntryProperties(null,
                                                   dialParamter.ProfileName,
                                                   ref rasEntry,
                                                   ref astrDevices);

            // keine gültigen Daten
            if (lRes != RasError.ERROR_SUCCESS)
            {
                _Res.HasDialError = true;
                _Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                _Res.DialError = DialError.IFT_E_PARAMERROR;
                _Res.RasResult = lRes;

                Debugout("<<Dial: " + _Res.ToString());

                return _Res;
            }

            // Device type and name go into _Res for the caller and the progress texts. The device
            // type later decides whether the phone number is shown; the WLAN name has no source
            // for RAS and is set empty.
            _Res.DeviceID = rasEntry.szDeviceType;
            _Res.DeviceName = rasEntry.szDeviceName;
            _Res.WLanName = string.Empty;  // noch unbekannt
            string strPhonenumber = rasEntry.szLocalPhoneNumber;
            IntPtr hRasConnection;

            // Verbindung bereits vorhanden ?
            lRes = _GetCurrentConnection4(dialParamter.ProfileName,
                                          out hRasConnection);
            // When the entry is already connected, Dial takes over that connection without calling
            // RasDial. It stores the handle for later hang-up and signals ONLINE with S_OK.
            if (lRes == RasError.ERROR_SUCCESS)    
            {
                _Res.IsDialFinished = true;
                _Res.HasDialError = false;
                _Res.RasResult = RasError.ERROR_SUCCESS;

                _hConnection = hRasConnection;
                _Res.DialingHandle = hRasConnection;

                // _hConnection must already hold the adopted handle here, because
                // cdialer_SignalOnlineStateChanged reads the IPv4 addresses through it before it
                // informs the master.
                cdialer_SignalOnlineStateChanged(OnlineState.ONLINE,
                                                 DialError.S_OK, RasError.ERROR_SUCCESS);

                Debugout("<<Dial: " + _Res.ToString());

                return _Res;
            }

            // Verbindungsaufbau läuft, noch kein Ergebnis
            m_eLastMDUNEventError = DunEvent.UNDEF;
            m_lLastConnectionError = RasError.ERROR_SUCCESS;
            m_eLasteState = RasConnState.RASCS_OpenPort;

            cdialer_SignalProgressText("IDS_PRGS_DEVICE", _Res.DeviceName, string.Empty, string.Empty);

            // The handle is passed by ref to receive the new connection, so any handle from an
            // earlier connection is dropped first.
            _hConnection = IntPtr.Zero;

            // DialRequestReferer is passed through, and progress arrives at RasHelper_OnDialNotify
            // through _rasDialNotifyDelegate. On success Dial does not set IsDialFinished; the
            // callback sets it when RASCS_Connected or an error arrives.
            lRes = RasHelper.RasDial(null,
                                      dialParamter.ProfileName,
                                      dialParamter.DialRequestReferer,
                                      _rasDialNotifyDelegate,
                                      ref _hConnection);
            if (lRes != RasError.ERROR_SUCCESS)
            {
                // The immediate error is classified as though it were reported in RASCS_OpenPort,
                // through the same mapping the callback uses. Example: error 678 gives MDMNOANSWER
                // and then IFT_E_DIAL_MSDUNMDMNOANSWER.
                DunEvent eDunEvent = priv_CheckRasDialEvent(RasConnState.RASCS_OpenPort, lRes);

                m_eLastMDUNEventError = eDunEvent;
                m_lLastConnectionError = lRes;
                m_eLasteState = RasConnState.RASCS_OpenPort;

                _Res.DialError = priv_Event2GetError(eDunEvent);
                _Res.RasResult = lRes;
                _Res.IsDialFinished = true;
                _Res.HasDialError = true;

                // The master receives the RAS error before the hang-up. No online-state signal is
                // sent on this path unless the classification itself produced one.
                SignalSetError(_Res.RasResult);

                // Whatever handle RasDial wrote into _hConnection is hung up; if none was written,
                // the value is still the zero set above.
                RasHelper.RasHangUp(_hConnection);
            }
            else
            {
                // Storing the handle now lets Hangup and Break end the dial before it has
                // connected.
                _Res.DialingHandle = _hConnection;
                _Res.RasResult = lRes;

                // bei PPPoE keine Telefonnummer möglich
                if (RasHelper.RasIsPppoeType(_Res.DeviceID) == false)
                {
                    // The number shown is the entry's local phone number as read by
                    // RasGetEntryProperties, together with the device name.
                    cdialer_SignalProgressDialNumbernName(strPhonenumber, rasEntry.szDeviceName);
                }
            }

            Debugout("<<Dial: " + _Res.ToString());

            return _Res;
        }


        //------------------------------------------------------------------- Hangup MDUN
        DialResult IDialerEngine.Hangup()
        {
            // Runs the bool overload through the explicit interface with signalling enabled.
            return (this as IDialerEngine).Hangup(true);
        }

        //------------------------------------------------------------------- Hangup MDUN
        DialResult IDialerEngine.Hangup(bool withSignal)
        {
            Debugout(">>Hangup");

            // When withSignal is false, only the hang-up runs and RasResult is updated. The master
            // hears neither the state change nor the error.
            if (withSignal)
            {
                _master.SignalOnlineStateChanged(_type, OnlineState.DISCONNECTING, 
                                                 DialError.S_OK, _Res);
            }

            // Uses the handle stored in DialingHandle. _hConnection is not cleared here, so it
            // keeps its last value until the next dial or notification.
            _Res.RasResult = RasHelper.RasHangUp(_Res.DialingHandle);

            if (withSignal)
            {
                // The hang-up result is passed to the master even when it is ERROR_SUCCESS.
                // OFFLINE is signalled whether or not the hang-up succeeded.
                SignalSetError(_Res.RasResult);

                if (_Res.RasResult != RasError.ERROR_SUCCESS)
                {
                    // A failed hang-up also appears as progress text with the RAS code appended.
                    cdialer_SignalProgressText("Hangup has Error: " + _Res.RasResult);
                }

                _master.SignalOnlineStateChanged(_type, OnlineState.OFFLINE, DialError.S_OK, _Res);
            }

            Debugout("<<Hangup: " + _Res.ToString());

            return _Res;
        }


        //------------------------------------------------------------------- Hangup MDUN
        DialResult IDialerEngine.Hangup(DialParameter dialParamter)
        {
            // Hangs up by entry name instead of by stored handle, so it also ends a connection
            // with that name that this engine did not dial. Unlike the other Hangup overloads, it
            // never signals an online-state change.
            if ((dialParamter == null) ||
                string.IsNullOrEmpty(dialParamter.ProfileName))
            {
                Debugout(">>Hangup( ??)");

                // The invalid parameter is reported through the SystemErrorCodes overload of
                // SignalSetError; RasResult keeps its previous value.
                _Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                SignalSetError(_Res.error);
            }
            else
            {
                Debugout(">>Hangup(" + dialParamter.ProfileName);

                RasError lRes;
                IntPtr hRasConnection;

                // noch verbunden ?
                lRes = _GetCurrentConnection4(dialParamter.ProfileName,
                                              out hRasConnection);
                // If no connection with that name exists, lRes holds ERROR_INVALID_PARAMETER or
                // the enumeration error. No error is signalled, and that code is still copied into
                // RasResult below.
                if (lRes == RasError.ERROR_SUCCESS)
                {
                    lRes = RasHelper.RasHangUp(hRasConnection);
                    _Res.RasResult = lRes;

                    SignalSetError(_Res.RasResult);
                }

                _Res.RasResult = lRes;   // ok, oder nicht existent
            }

            Debugout("<<Hangup2: " + _Res.ToString());

            return _Res;
        }


        //------------------------------------------------------------------- GetLastErrorExtInfo
        long IDialerEngine.GetLastErrorExtInfo(out WebExceptionStatus plExtrror, out string pszBuffer)
        {
            // RAS dialing has no extended error information here: the outputs are always Success
            // and an empty string, and 0 is returned.
            plExtrror = WebExceptionStatus.Success;
            pszBuffer = string.Empty;

            return 0;
        }

        //------------------------------------------------------------------- GetIPaddresses
        SystemErrorCodes IDialerEngine.GetIPaddresses(out IPAddress adapter, out IPAddress server)
        {
            // Forwards to the class's GetIPaddresses method with the same out parameters.
            return GetIPaddresses(out adapter, out server);
        }


        /// <summary>
        /// ermittelt, ob schon eine Verbindung besteht
        /// </summary>
        /// <param name="ProfileName"></param>
        /// <param name="RasConHandle"></param>
        /// <returns></returns>
        private RasError _GetCurrentConnection4(string ProfileName,
                                                 out IntPtr RasConHandle)
        {
            // Returns ERROR_SUCCESS with the handle only when an active connection's entry name
            // equals ProfileName. string.Equals compares ordinally and case-sensitively, so
            // "Office" does not match "office". The handle stays zero in every other case.
            RasConHandle = IntPtr.Zero;
            RasError lRes;

            RasConn[] aRasConn;
            // Callers only compare the result with ERROR_SUCCESS, so a failed enumeration is
            // handled exactly like "not connected".
            lRes = RasHelper.RasEnumConnections(out aRasConn);

            if (lRes == RasError.ERROR_SUCCESS)
            {
                // Preset so that an empty connection list, or one without a matching name, returns
                // ERROR_INVALID_PARAMETER.
                lRes = RasError.ERROR_INVALID_PARAMETER;

                foreach (RasConn rasConn in aRasConn)
                {
                    // The first matching connection wins; any further connection with the same
                    // name is never looked at.
                    if (rasConn.szEntryname.Equals(ProfileName))
                    {
                        RasConHandle = rasConn.hrasconn;
                        lRes = RasError.ERROR_SUCCESS;
                        break;
                    }
                }
            }

            return lRes;
        }

        /////////////////////////////////////////////////////////////////////////////
        // signals (status messages which are sent to the main dialer)
        private void cdialer_SignalOnlineStateChanged(OnlineState eOnlineState,
                                                     DialError DialError,
                                                     RasError lRasError)
        {
            // Every online-state change is first written to the protocol with state, dial error
            // and RAS error. Then _Res is updated and the master informed.
            SignalAppendProtokoll("SignalOnlineStateChanged", eOnlineState.ToString() + " : " + DialError.ToString() + " : " + lRasError.ToString());

            // Only a successful ONLINE change reads the IPv4 addresses. If the read fails, the
            // previous values stay in _adapterIPAddress and _serverIPAddress and no protocol line
            // is written.
            if ((OnlineState.ONLINE == eOnlineState)
               && (DialError.S_OK == DialError))
            {
                IPAddress ipAdapterAddress;
                IPAddress ipServerAddress;

                // The addresses come from _hConnection, so every caller that signals ONLINE must
                // set it first. Dial does this for an adopted connection; the notification
                // callback does it for a dialed one.
                RasError l2 = RasHelper.RasGetIPv4Address(_hConnection, 
                                                          out ipAdapterAddress, out ipServerAddress);
                if (l2 == RasError.ERROR_SUCCESS)
                {
                    _adapterIPAddress = ipAdapterAddress;
                    _serverIPAddress = ipServerAddress;

                    SignalAppendProtokoll("IPv4Address", ipAdapterAddress.ToString() + " : " + ipServerAddress.ToString());
                }
            }

            // HasDialError is only ever set here, never cleared, so a later successful signal does
            // not undo an earlier error. RasResult and DialError, however, are always overwritten
            // with this call's values.
            if ((lRasError != RasError.ERROR_SUCCESS)
                || (DialError != DialError.S_OK)
                )
            {
                _Res.HasDialError = true;
            }

            _Res.RasResult = lRasError;

            _Res.DialError = DialError;

            // The master receives _Res after the updates above, so its RasResult and DialError
            // match the signalled state.
            _master.SignalOnlineStateChanged(_type, 
                                             eOnlineState, DialError, _Res);

            Debugout("<<SignalOnlineStateChanged: " + eOnlineState.ToString() + " : " + DialError.ToString() + " : " + lRasError.ToString());
        }

        //////////////////////////////////////////////////////////////////////////////////
        private void cdialer_SignalSubentryStateChanged(SubEntryState eSubentryState)
        {
            // Multilink subentry changes go straight to the master without touching _Res or the
            // protocol.
            _master.SignalSubentryStateChanged(_type, eSubentryState);
        }

        //////////////////////////////////////////////////////////////////////////////////
        // private members
        // Implementation

        /////////////////////////////////////////////////////////////////////
        internal RasDialEngine(IEngineCallback master, string DialerID)
            : base(DialerEngineType.Ras, master, "Ras" + DialerID)
        {
        }



        /////////////////////////////////////////////////////////////////////
        private void SignalSetError(RasError error)
        {
            // The RAS code is cast to SystemErrorCodes, so the master receives the same number
            // under the system error type; error 678 arrives as 678.
            _master.SetError(_type, (SystemErrorCodes)error);
            Debugout("<<SignalSetError: " + error.ToString());
        }

        /////////////////////////////////////////////////////////////////////
        private void SignalSetError(SystemErrorCodes error)
        {
            // Used for errors that are not RAS codes, such as the ERROR_INVALID_PARAMETER raised
            // by Hangup with a bad parameter.
            _master.SetError(_type, error);
            Debugout("<<SignalSetError: " + error.ToString());
        }



        //------------------------------------------------------------------- CallBack
        public uint RasHelper_OnDialNotify
                    (
                     uint                                dwCallbackId,
                     uint                                dwSubEntry,
                     IntPtr                              hrasconn,
                     uint                                unMsg,
                     RasConnState                        rascs,
                     Welvetro.MSystemHlp.Ras.RasError     dwError,
                     uint                                dwExtendedError
                    )
        {
            // Starts at 1 so plain progress states keep notifications coming. It becomes 0 only
            // after an error or after RASCS_Connected.
            uint ulRes = 1;
            String strState = String.Format("{0}, {1}, {2}, RasConn:{3}, CbId:{4}, SubE:{5}"
                                            , rascs, dwError, dwExtendedError, hrasconn, dwCallbackId, dwSubEntry );
            Debugout(">>> OnDialNotify " + strState );

            try
            {
                // Every notification overwrites _hConnection before AnalyzeEvent runs, because the
                // hang-up and the IPv4 address reads inside it use this field.
                _hConnection = hrasconn;

                // AnalyzeEvent does all signalling and any hang-up; the code below only records
                // completion in _Res. Example: RASCS_Connected without error makes AnalyzeEvent
                // signal ONLINE through the PPPROUTEUP branch, then the branch below marks the
                // dial finished and stores the handle.
                AnalyzeEvent(rascs, dwError, hrasconn);

                // error ?
                if (dwError != RasError.ERROR_SUCCESS)
                {
                    // Any error ends the dial. The raw RAS code stays in RasResult, so codes that
                    // share one DunEvent can still be told apart.
                    _Res.IsDialFinished = true;
                    _Res.HasDialError = true;
                    _Res.RasResult = dwError;

                    ulRes = 0u; // break
                }
                else
                {
                    // connected ?
                    if (rascs == RasConnState.RASCS_Connected
                        )
                    {
                        _Res.IsDialFinished = true;

                        //Abspeichern für späteres auflegen
                        _Res.DialingHandle = hrasconn;

                        ulRes = 0; // break
                    }
                }

                Debugout("<< RasHelper_OnDialNotify");
            }
            catch (Exception Exep)
            {
                TraceUnexpectedException(Exep, "RasHelper_OnDialNotify");
            }

            strState = String.Format("{0}, {1}, {2}, RasConn:{3}, CbId:{4}, SubE:{5}"
                                            , rascs, dwError, dwExtendedError, hrasconn, dwCallbackId, dwSubEntry);
            Debugout("<<< OnDialNotify " + strState);


            return ulRes;  // continue message loop, 0 would be break
        }

        /////////////////////////////////////////////////////////////////////
        private bool AnalyzeEvent( RasConnState                     eState,
                                   Welvetro.MSystemHlp.Ras.RasError  lRasError,
                                   IntPtr                           hrasconn)
        {
            Debugout(string.Format("AnalyzeEvent: new eState: {0} error:{1}", eState.ToString(), lRasError.ToString()));
            // The state is recorded before classification; priv_CheckRasDialEvent writes the same
            // value again.
            m_eLasteState = eState;

            // immer mit check starten
            DunEvent eDunEvent = priv_CheckRasDialEvent(eState, lRasError);

            DialError eRet = DialError.S_OK;

            // Only events with a RAS error update the last-error fields and get a DialError; for
            // success states eRet stays S_OK.
            if (lRasError != RasError.ERROR_SUCCESS)
            {
                Debugout(string.Format("AnalyzeEvent: error St:{0}, Er:{1} , Ev:{2}", eState.ToString()
                                        , lRasError.ToString(), eDunEvent.ToString()));

                m_eLastMDUNEventError = eDunEvent;
                m_lLastConnectionError = lRasError;

                eRet = priv_Event2GetError(eDunEvent);
            }

            // Two cases lead to tear-down: an error whose event maps to a non-S_OK DialError, or a
            // clean disconnect. Example: error 691 in any state gives AUTHFAILS and
            // IFT_E_DIAL_MSDUNAUTHFAILS, and thus a hang-up. Error 813 gives CONNECTED and S_OK,
            // and no hang-up.
            if (DialError.S_OK != eRet
                || (eDunEvent == DunEvent.DISCONN)
               )
            {
                string[] strInfos = new string[1];
                strInfos[0] = "msdun_Timer: DunEvent.DISCONN";
                Debugout(string.Concat(strInfos));

                // Hang-up and error signals only happen when a handle is known. With a zero handle
                // the event is only traced and the handle reset.
                if (IntPtr.Zero != _hConnection) // we are connected...
                {
                    strInfos = new string[1];
                    strInfos[0] = "AnalyzeEvent: if ( hRasConn != 0 ) DrdunCfgHangup()";
                    Debugout(string.Concat(strInfos));

                    // The hang-up result is not checked; the error reported afterwards is the one
                    // that caused the tear-down.
                    RasHelper.RasHangUp(_hConnection);

                    if (eRet != DialError.S_OK)
                    {
                        // The mapped DialError is stored first, before the master receives the RAS
                        // error and the OFFLINE state.
                        cdialer_SetDialCOMError(eRet);
                    }

                    // For a clean disconnect m_lLastConnectionError is ERROR_SUCCESS at this
                    // point, so a success code is reported to the master.
                    SignalSetError(m_lLastConnectionError);

                    if (eRet != DialError.S_OK)
                    {
                        // OFFLINE is signalled here only for errors. A clean disconnect was
                        // already signalled OFFLINE inside priv_CheckRasDialEvent, so it is not
                        // sent twice.
                        cdialer_SignalOnlineStateChanged(OnlineState.OFFLINE, eRet, m_lLastConnectionError);
                    }
                }

                // Cleared in both tear-down cases, even when it was already zero.
                // _Res.DialingHandle keeps its value, so Hangup and Break still use the old
                // handle.
                _hConnection = IntPtr.Zero;
            }


            string[] strExitInfos = new string[1];
            strExitInfos[0] = "<<AnalyzeEvent: ";
            Debugout(string.Concat(strExitInfos));

            // Always returns true; RasHelper_OnDialNotify does not use the result.
            return true;
        }

        /////////////////////////////////////////////////////////////////////
        private DunEvent priv_CheckRasDialEvent(RasConnState                        eState,
                                                Welvetro.MSystemHlp.Ras.RasError     lError)
        {
            Debugout(">>priv_CheckRasDialEvent: " + eState.ToString());

            // The mapping itself has no side effects; every signal below follows from the event it
            // returns.
            DunEvent eRet = RasEvent2Dunvent(eState, lError);

            Debugout(string.Format("CheckRasDialEvent: RasEvent2Dunvent: {0},,{1}, {2}"
                           , eState.ToString(), lError.ToString(), eRet.ToString()));



            // Overwritten on every call, so after an error-free event the last error is
            // ERROR_SUCCESS again.
            m_eLasteState = eState;
            m_lLastConnectionError = lError;

            Debugout(">> RasEvent2Dunvent: " + eRet.ToString());

            RasError res;

            // Besides the progress events handled here, only AUTHFAILS, ACCTERROR and CONNECTED
            // from error 813 produce a signal. Every other error event passes through silently and
            // is handled by the caller.
            switch (eRet)
            {
                case DunEvent.CONNECTED:
                    // Signalled at RASCS_AllDevicesConnected, which comes before authentication
                    // starts with RASCS_Authenticate.
                    cdialer_SignalDialStateChanged(DialState.PPP_START);
                    break;

                // RasEvent2Dunvent yields DISCONN only without an error, so the RAS error passed
                // here is ERROR_SUCCESS. Because IFT_E_DIAL_OFFLINE is not S_OK,
                // cdialer_SignalOnlineStateChanged still sets HasDialError.
                case DunEvent.DISCONN:
                    cdialer_SignalOnlineStateChanged(OnlineState.OFFLINE, DialError.IFT_E_DIAL_OFFLINE, m_lLastConnectionError);
                    cdialer_SetDialCOMError(DialError.IFT_E_DIAL_OFFLINE);
                    break;

                case DunEvent.PPPROUTEUP:   // msdun-pppport ist offen
                    Debugout("priv_CheckRasDialEvent: DunEvent.PPPROUTEUP " );
                    // Order of signals on the way online: PPP_OK, then IP_ADDR_AVAIL if the
                    // address read succeeds, then the ONLINE progress message, the ONLINE state,
                    // and last the reset of the stored dial error.
                    cdialer_SignalDialStateChanged(DialState.PPP_OK);

                    // The addresses go into this engine's own fields.
                    // cdialer_SignalOnlineStateChanged below reads them again from the same handle
                    // into _adapterIPAddress and _serverIPAddress. ONLINE follows even when this
                    // read fails.
                    res = RasHelper.RasGetIPv4Address(_hConnection, out m_iPAddress, out m_SerIPAddress);
                    if (res == RasError.ERROR_SUCCESS)
                    {
                        cdialer_SignalDialStateChanged(DialState.IP_ADDR_AVAIL);
                    }

                    cdialer_SendProgressMsg(DialState.ONLINE);

                    cdialer_SignalOnlineStateChanged(OnlineState.ONLINE, DialError.S_OK, RasError.ERROR_SUCCESS);
                    cdialer_ResetDialCOMError();
                    break;

                // Account and authentication failures are both shown as PPP_AUTHNAK; the tear-down
                // is left to the caller.
                case DunEvent.AUTHFAILS:
                case DunEvent.ACCTERROR:
                    cdialer_SignalDialStateChanged(DialState.PPP_AUTHNAK);
                    Debugout("Entry_DoDialOut: " + eRet.ToString());
                    break;

                case DunEvent.SUBENTRYCONNECTED:
                    // Multilink subentry changes only notify the master; _Res and the connection
                    // handle stay untouched.
                    cdialer_SignalSubentryStateChanged(SubEntryState.ADDED);
                    break;

                case DunEvent.SUBENTRYDISCONNECTED:
                    cdialer_SignalSubentryStateChanged(SubEntryState.REMOVED);
                    break;

                // UNDEF and PPPISINIT need no signal here; any other event without a case also
                // falls through silently.
                case DunEvent.UNDEF:
                    break;

                case DunEvent.PPPISINIT:
                    break;
            }

            Debugout("priv_CheckRasDialEvent " + eState.ToString() + " : " + lError.ToString() + " : " + eRet.ToString());
            return eRet;
        }

        /////////////////////////////////////////////////////////////////////
        private DunEvent RasEvent2Dunvent(RasConnState                      eConnState,
                                         Welvetro.MSystemHlp.Ras.RasError    lError)
        {
            // Without an error the state decides the event; with an error only the error code
            // decides, except for ERROR_ACCESS_DENIED, which also needs the AuthNotify state.
            // Anything not listed stays UNDEF. Example: (RASCS_ConnectDevice, 680) gives
            // MDMNODIALTONE, and (RASCS_ConnectDevice, success) gives UNDEF.
            DunEvent eRet = DunEvent.UNDEF;

            // ohne Fehlercode zeigt der Zustand den nächsten Verbindungsabschnitt an
            // dies ist ein Normalverlauf
            if (lError == RasError.ERROR_SUCCESS)
            {
                switch (eConnState)
                {
                    // Aufbau in Kanal
                    case RasConnState.RASCS_OpenPort:               // 0
                    // Port and device setup are normal progress; they stay UNDEF and cause neither
                    // signals nor tear-down.
                    case RasConnState.RASCS_PortOpened:             // 1
                    case RasConnState.RASCS_ConnectDevice:          // 2
                    case RasConnState.RASCS_DeviceConnected:        // 3
                        break;

                    case RasConnState.RASCS_AllDevicesConnected:    // 4
                        // Together with error 813 below, this is one of two sources of CONNECTED.
                        eRet = DunEvent.CONNECTED;
                        break;

                    case RasConnState.RASCS_Authenticate:           // 5
                        // The start of authentication becomes PPPISINIT, which gets no signal and
                        // maps to S_OK.
                        eRet = DunEvent.PPPISINIT;
                        break;

                    // Authentication, callback, projection and logon steps are normal progress as
                    // well. Staying UNDEF with no error, they produce no signal, and AnalyzeEvent
                    // keeps S_OK for them.
                    case RasConnState.RASCS_AuthNotify:             // 6
                    case RasConnState.RASCS_AuthRetry:              // 7
                    case RasConnState.RASCS_AuthCallback:           // 8
                    case RasConnState.RASCS_AuthChangePassword:     // 9
                    case RasConnState.RASCS_AuthProject:            // 10
                    case RasConnState.RASCS_AuthLinkSpeed:          // 11
                    case RasConnState.RASCS_AuthAck:                // 12
                    case RasConnState.RASCS_ReAuthenticate:         // 13
                    case RasConnState.RASCS_Authenticated:          // 14
                    case RasConnState.RASCS_PrepareForCallback:     // 15
                    case RasConnState.RASCS_WaitForModemReset:      // 16
                    case RasConnState.RASCS_WaitForCallback:        // 17
                    case RasConnState.RASCS_Projected:              // 18
                    case RasConnState.RASCS_StartAuthentication:    // 19
                    case RasConnState.RASCS_CallbackComplete:       // 20
                    case RasConnState.RASCS_LogonNetwork:           // 21
                    case RasConnState.RASCS_Interactive:            // 4096
                    case RasConnState.RASCS_RetryAuthentication:    // 4097
                    case RasConnState.RASCS_CallbackSetByCaller:    // 4098
                    case RasConnState.RASCS_PasswordExpired:        // 4099
                        break;

                    case RasConnState.RASCS_SubEntryConnected:      // 22
                        eRet = DunEvent.SUBENTRYCONNECTED;          // Multilink
                        break;

                    case RasConnState.RASCS_SubEntryDisconnected:   // 23
                        eRet = DunEvent.SUBENTRYDISCONNECTED;       // Multilink
                        break;

                    // Ras-Welt:RASCS_Connected    - ppproute ist aufgebaut Erreichbarkeitsstartpunkt, PPPPORT ist offen
                    case RasConnState.RASCS_Connected:              // 8192
                        eRet = DunEvent.PPPROUTEUP;
                        break;

                    // Ras-Welt:RASCS_Disconnected - getrennt
                    case RasConnState.RASCS_Disconnected:           // 8193
                        eRet = DunEvent.DISCONN;
                        break;
                }
            }
            else
            {
                // Error codes are matched regardless of the state they arrived in, with the single
                // exception of ERROR_ACCESS_DENIED.
                switch (lError)
                {
                    // ERROR_ACCESS_DENIED in any other state stays UNDEF, which
                    // priv_Event2GetError turns into IFT_E_PARAMERROR.
                    case RasError.ERROR_ACCESS_DENIED:          // 5
                        if (eConnState == RasConnState.RASCS_AuthNotify)
                        {
                            eRet = DunEvent.AUTHFAILS;
                        }
                        break;

                    case RasError.ERROR_DEV_NOT_EXIST:          // 55
                        eRet = DunEvent.MISSINGPARAM;
                        break;

                    case RasError.ERROR_INVALID_FUNCTION:       // 1
                    case RasError.ERROR_INVALID_DATA:           // 13
                        eRet = DunEvent.NOTNORMAL;
                        break;

                    case RasError.ERROR_NOT_ENOUGH_MEMORY:      // 8
                        eRet = DunEvent.MEMERROR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_NOTNORMAL bearbeitet
                    case RasError.PENDING:                      // 600
                    case RasError.ERROR_INVALID_PORT_HANDLE:    // 601
                    case RasError.ERROR_BUFFER_TOO_SMALL:       // 603
                    case RasError.ERROR_PORT_NOT_CONNECTED:     // 606
                    case RasError.ERROR_EVENT_INVALID:          // 607
                    case RasError.ERROR_BUFFER_INVALID:         // 610
                    case RasError.ERROR_INVALID_COMPRESSION_SPECIFIED: // 613
                    case RasError.ERROR_OUT_OF_BUFFERS:         // 614
                    case RasError.ERROR_ASYNC_REQUEST_PENDING:  // 616
                    case RasError.ERROR_PORT_NOT_OPEN:          // 618
                    case RasError.ERROR_PORT_DISCONNECTED:      // 619
                    case RasError.ERROR_CANNOT_LOAD_STRING:     // 626
                    case RasError.ERROR_INVALID_SIZE:           // 632
                    case RasError.ERROR_UNKNOWN:                // 635
                    case RasError.ERROR_BAD_STRING:             // 637
                    case RasError.ERROR_REQUEST_TIMEOUT:        // 638
                    case RasError.ERROR_WRITING_SECTIONNAME:    // 682
                    case RasError.ERROR_WRITING_DEVICETYPE:     // 683
                    case RasError.ERROR_WRITING_DEVICENAME:     // 684
                    case RasError.ERROR_WRITING_MAXCONNECTBPS:  // 685
                    case RasError.ERROR_WRITING_MAXCARRIERBPS:  // 686
                    case RasError.ERROR_WRITING_USAGE:          // 687
                    case RasError.ERROR_WRITING_DEFAULTOFF:     // 688
                    case RasError.ERROR_READING_DEFAULTOFF:     // 689
                    case RasError.ERROR_EMPTY_INI_FILE:         // 690
                    case RasError.ERROR_DCB_NOT_FOUND:          // 694
                    case RasError.ERROR_STATE_MACHINES_NOT_STARTED: // 695
                    case RasError.ERROR_STATE_MACHINES_ALREADY_STARTED: // 696
                    case RasError.ERROR_PARTIAL_RESPONSE_LOOPING: // 697
                    case RasError.ERROR_RECV_BUF_FULL:          // 699
                    case RasError.ERROR_BAD_CALLBACK_NUMBER:    // 704
                    case RasError.ERROR_INVALID_AUTH_STATE:     // 705
                    case RasError.ERROR_WRITING_INITBPS:        // 706
                    case RasError.ERROR_RASMAN_CANNOT_INITIALIZE: // 711
                    case RasError.ERROR_PROJECTION_NOT_COMPLETE: // 730
                    case RasError.ERROR_HANGUP_FAILED:          // 753
                    case RasError.ERROR_RASAUTO_CANNOT_INITIALIZE: // 757
                        eRet = DunEvent.NOTNORMAL;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PBKINCONSIST bearbeitet
                    case RasError.ERROR_WRONG_INFO_SPECIFIED:   // 604
                    case RasError.ERROR_CANNOT_SET_PORT_INFO:   // 605
                    case RasError.ERROR_DEVICE_DOES_NOT_EXIST:  // 608
                    case RasError.ERROR_DEVICETYPE_DOES_NOT_EXIST: // 609
                    case RasError.ERROR_PORT_NOT_FOUND:         // 615
                        eRet = DunEvent.PBKINCONSIST;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_NWCONFWRONG bearbeitet
                    case RasError.ERROR_ROUTE_NOT_AVAILABLE:    // 611
                    case RasError.ERROR_ROUTE_NOT_ALLOCATED:    // 612
                    case RasError.ERROR_NO_ENDPOINTS:           // 620
                    case RasError.ERROR_CANNOT_GET_LANA:        // 639
                        eRet = DunEvent.NWCONFWRONG;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PKBERROR bearbeitet
                    case RasError.ERROR_CANNOT_OPEN_PHONEBOOK:  // 621
                    case RasError.ERROR_CANNOT_LOAD_PHONEBOOK:  // 622
                    case RasError.ERROR_CANNOT_FIND_PHONEBOOK_ENTRY: // 623
                    case RasError.ERROR_CANNOT_WRITE_PHONEBOOK: // 624
                    case RasError.ERROR_CORRUPT_PHONEBOOK:      // 625
                        eRet = DunEvent.PBKERROR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_CONFFILEINVALID bearbeitet
                    case RasError.ERROR_KEY_NOT_FOUND:          // 627
                    case RasError.ERROR_MACRO_NOT_FOUND:        // 653
                    case RasError.ERROR_MACRO_NOT_DEFINED:      // 654
                    case RasError.ERROR_MESSAGE_MACRO_NOT_FOUND: // 655
                    case RasError.ERROR_DEFAULTOFF_MACRO_NOT_FOUND: // 656
                    case RasError.ERROR_FILE_COULD_NOT_BE_OPENED: // 657
                    case RasError.ERROR_DEVICENAME_TOO_LONG:    // 658
                    case RasError.ERROR_DEVICENAME_NOT_FOUND:   // 659
                    case RasError.ERROR_NO_RESPONSES:           // 660
                    case RasError.ERROR_NO_COMMAND_FOUND:       // 661
                    case RasError.ERROR_WRONG_KEY_SPECIFIED:    // 662
                    case RasError.ERROR_UNKNOWN_DEVICE_TYPE:    // 663
                    case RasError.ERROR_READING_INI_FILE:       // 667
                    case RasError.ERROR_BAD_USAGE_IN_INI_FILE:  // 669
                    case RasError.ERROR_READING_SECTIONNAME:    // 670
                    case RasError.ERROR_READING_DEVICETYPE:     // 671
                    case RasError.ERROR_READING_DEVICENAME:     // 672
                    case RasError.ERROR_READING_USAGE:          // 673
                    case RasError.ERROR_READING_MAXCONNECTBPS:  // 674
                    case RasError.ERROR_READING_MAXCARRIERBPS:  // 675
                    case RasError.ERROR_IN_COMMAND:             // 681
                    case RasError.ERROR_NOT_BINARY_MACRO:       // 693
                    case RasError.ERROR_UNKNOWN_RESPONSE_KEY:   // 698
                    case RasError.ERROR_UNEXPECTED_RESPONSE:    // 702
                        eRet = DunEvent.CONFFILEINVALID;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_USERBREAK bearbeitet
                    case RasError.ERROR_USER_DISCONNECTION:     // 631
                    case RasError.ERROR_USER_LOGOFF:            // 830
                        eRet = DunEvent.USERBREAK;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_CONFIGINVAL bearbeitet
                    case RasError.ERROR_CANNOT_PROJECT_CLIENT:  // 634
                    case RasError.ERROR_NETBIOS_ERROR:          // 640
                    case RasError.ERROR_INTERACTIVE_MODE:       // 703
                    case RasError.ERROR_X25_DIAGNOSTIC:         // 707
                    case RasError.ERROR_CHANGING_PASSWORD:      // 709
                    case RasError.ERROR_BIPLEX_PORT_NOT_AVAILABLE: // 712
                    case RasError.ERROR_PPP_NO_PROTOCOLS_CONFIGURED: // 720
                    case RasError.ERROR_PHONE_NUMBER_TOO_LONG:  // 723
                    case RasError.ERROR_IPXCP_NO_DIALOUT_CONFIGURED: // 724
                    case RasError.ERROR_IPXCP_NO_DIALIN_CONFIGURED: // 725
                    case RasError.ERROR_IPXCP_DIALOUT_ALREADY_ACTIVE: // 726
                    case RasError.ERROR_ACCESSING_TCPCFGDLL:    // 727
                    case RasError.ERROR_PPP_REQUIRED_ADDRESS_REJECTED: // 735
                    case RasError.ERROR_CANNOT_USE_LOGON_CREDENTIALS: // 739
                    case RasError.ERROR_TAPI_CONFIGURATION:     // 740
                    case RasError.ERROR_NO_LOCAL_ENCRYPTION:    // 741
                    case RasError.ERROR_NO_REMOTE_ENCRYPTION:   // 742
                    case RasError.ERROR_REMOTE_REQUIRES_ENCRYPTION: // 743
                    case RasError.ERROR_IPXCP_NET_NUMBER_CONFLICT: // 744
                    case RasError.ERROR_INVALID_SMM:            // 745
                    case RasError.ERROR_SMM_UNINITIALIZED:      // 746
                    case RasError.ERROR_NO_MAC_FOR_PORT:        // 747
                    case RasError.ERROR_SMM_TIMEOUT:            // 748
                    case RasError.ERROR_BAD_PHONE_NUMBER:       // 749
                    case RasError.ERROR_WRONG_MODULE:           // 750
                    case RasError.ERROR_INVALID_CALLBACK_NUMBER: // 751
                    case RasError.ERROR_SCRIPT_SYNTAX:          // 752
                    case RasError.ERROR_BAD_ADDRESS_SPECIFIED:  // 769
                    case RasError.ERROR_VPN_DISCONNECT:         // 807
                    case RasError.ERROR_VPN_REFUSED:            // 808
                    case RasError.ERROR_VPN_TIMEOUT:            // 809
                    case RasError.ERROR_VPN_BAD_CERT:           // 810
                    case RasError.ERROR_VPN_BAD_PSK:            // 811
                    case RasError.ERROR_FEATURE_DEPRECATED:     // 816
                    case RasError.ERROR_INVALID_VPNSTRATEGY:    // 825
                        eRet = DunEvent.CONFIGINVAL;
                        break;


                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_HWCONFINCONSIST bearbeitet
                    case RasError.ERROR_WRONG_DEVICE_ATTACHED:  // 636
                    case RasError.ERROR_BUNDLE_NOT_FOUND:       // 754
                    case RasError.ERROR_CANNOT_DO_CUSTOMDIAL:   // 755
                    case RasError.ERROR_NO_SMART_CARD_READER:   // 764
                    case RasError.ERROR_FAILED_TO_ENCRYPT:      // 768
                    case RasError.ERROR_INCOMPATIBLE:           // 772
                    case RasError.ERROR_BROADBAND_NO_NIC:       // 814
                        eRet = DunEvent.HWCONFINCONSIST;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PORTINUSE bearbeitet
                    case RasError.ERROR_PORT_ALREADY_OPEN:      // 602
                    case RasError.ERROR_PORT_NOT_AVAILABLE:     // 633
                    case RasError.ERROR_PORT_NOT_CONFIGURED:    // 665
                        eRet = DunEvent.PORTINUSE;
                        break;

                    // The following single-code cases each get their own DunEvent and therefore
                    // their own DialError, so modem and ISDN line conditions such as busy, no
                    // answer or no dial tone stay distinguishable.
                    case RasError.ERROR_ALREADY_DISCONNECTING:  // 617
                        eRet = DunEvent.ALREADDISCONN;
                        break;

                    case RasError.ERROR_DISCONNECTION:          // 628
                        eRet = DunEvent.PORTDISCONN;
                        break;

                    case RasError.ERROR_NO_CONNECTION:          // 668
                        eRet = DunEvent.CONNDROPPED;
                        break;

                    case RasError.ERROR_UNSUPPORTED_BPS:        // 701
                        eRet = DunEvent.MODEMBPSERROR;
                        break;

                    case RasError.ERROR_OVERRUN:                // 710
                        eRet = DunEvent.SERIALOVERRUN;
                        break;

                    case RasError.ERROR_TOO_MANY_LINE_ERRORS:   // 715
                        eRet = DunEvent.TOOMANYLINEERR;
                        break;

                    case RasError.ERROR_LINE_BUSY:              // 676
                        eRet = DunEvent.MDMBUSY;
                        break;

                    case RasError.ERROR_VOICE_ANSWER:           // 677
                        eRet = DunEvent.MDMVOCANSW;
                        break;

                    case RasError.ERROR_NO_ANSWER:              // 678
                        eRet = DunEvent.MDMNOANSWER;
                        break;

                    case RasError.ERROR_NO_CARRIER:             // 679
                        eRet = DunEvent.MDMNOCARRIER;
                        break;

                    case RasError.ERROR_NO_DIALTONE:            // 680
                        eRet = DunEvent.MDMNODIALTONE;
                        break;

                    case RasError.ERROR_FROM_DEVICE:            // 651
                    case RasError.ERROR_UNRECOGNIZED_RESPONSE:  // 652
                        eRet = DunEvent.DEVICEERROR;
                        break;

                    case RasError.ERROR_NO_ACTIVE_ISDN_LINES:   // 713
                        eRet = DunEvent.ISDNNOLINEACTIV;
                        break;

                    case RasError.ERROR_NO_ISDN_CHANNELS_AVAILABLE: // 714
                        eRet = DunEvent.ISDNNOLINEFREE;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_REMOTEDISCONN bearbeitet
                    case RasError.ERROR_REMOTE_DISCONNECTION:   // 629
                    case RasError.ERROR_CONNECTION_REJECT:      // 770
                    case RasError.ERROR_BLOCKED:                // 775
                    case RasError.ERROR_DONOTDISTURB:           // 776
                        eRet = DunEvent.REMOTEDISCONN;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_HWERROR bearbeitet
                    case RasError.ERROR_HARDWARE_FAILURE:       // 630
                    case RasError.ERROR_DEVICE_NOT_READY:       // 666
                    case RasError.ERROR_PORT_OR_DEVICE:         // 692
                    case RasError.ERROR_CONNECTING_DEVICE_NOT_FOUND: // 797
                        eRet = DunEvent.HWERROR;
                        break;

                    case RasError.ERROR_IP_CONFIGURATION:       // 716
                    case RasError.ERROR_NO_IP_RAS_ADAPTER:      // 728
                        eRet = DunEvent.TCPCONFERROR;
                        break;

                    case RasError.ERROR_SLIP_REQUIRES_IP:       // 729
                        eRet = DunEvent.TCPINSTALL;
                        break;

                    case RasError.ERROR_NO_IP_ADDRESSES:        // 717
                        eRet = DunEvent.PPPNOIPADDR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPTIMEOUT bearbeitet
                    case RasError.ERROR_PPP_TIMEOUT:            // 718
                    // Suspend, hibernation, fast user switching and a stopped RAS manager service
                    // (831 to 834) are grouped with the PPP and broadband timeouts.
                    case RasError.ERROR_BROADBAND_TIMEOUT:      // 815
                    case RasError.ERROR_FAST_USER_SWITCH:       // 831
                    case RasError.ERROR_HIBERNATION:            // 832
                    case RasError.ERROR_SYSTEM_SUSPENDED:       // 833
                    case RasError.ERROR_RASMAN_SERVICE_STOPPED: // 834
                        eRet = DunEvent.PPPTIMEOUT;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPREMTERM bearbeitet
                    case RasError.ERROR_PPP_REMOTE_TERMINATED:  // 719
                        eRet = DunEvent.PPPREMTERM;
                        break;


                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPNORESP bearbeitet
                    case RasError.ERROR_PPP_NO_RESPONSE:        // 721
                        eRet = DunEvent.PPPNORESP;
                        break;


                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPINVALPAK bearbeitet
                    case RasError.ERROR_PPP_INVALID_PACKET:     // 722
                        eRet = DunEvent.PPPINVALPAK;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPPROTNOCONF bearbeitet
                    case RasError.ERROR_PROTOCOL_NOT_CONFIGURED: // 731
                        eRet = DunEvent.PPPPROTNOCONF;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPNOCONVERG bearbeitet
                    case RasError.ERROR_PPP_NOT_CONVERGING:     // 732
                        eRet = DunEvent.PPPNOCONVERG;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPREMERROR bearbeitet
                    case RasError.ERROR_PPP_CP_REJECTED:        // 733
                    case RasError.ERROR_PPP_LCP_TERMINATED:     // 734
                    case RasError.ERROR_PPP_NCP_TERMINATED:     // 736
                    case RasError.ERROR_PPP_NO_ADDRESS_ASSIGNED: // 738
                    case RasError.ERROR_CONGESTION:             // 771
                    case RasError.ERROR_OUTOFORDER:             // 777
                    case RasError.ERROR_UNABLE_TO_AUTHENTICATE_SERVER: // 778
                        eRet = DunEvent.PPPREMERROR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_PPPLOOPBACK bearbeitet
                    case RasError.ERROR_PPP_LOOPBACK_DETECTED:  // 737
                        eRet = DunEvent.PPPLOOPBACK;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_REMSYSERROR bearbeitet
                    case RasError.ERROR_SERVER_OUT_OF_RESOURCES: // 641
                    case RasError.ERROR_NAME_EXISTS_ON_NET:     // 642
                    case RasError.ERROR_SERVER_GENERAL_NET_FAILURE: // 643
                    case RasError.WARNING_MSG_ALIAS_NOT_ADDED:  // 644
                    case RasError.ERROR_RESTRICTED_LOGON_HOURS: // 646
                    case RasError.ERROR_SERVER_NOT_RESPONDING:  // 650
                        eRet = DunEvent.REMSYSERROR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_ACCTERROR bearbeitet
                    case RasError.ERROR_ACCT_DISABLED:          // 647
                    case RasError.ERROR_PASSWD_EXPIRED:         // 648
                    case RasError.ERROR_NO_DIALIN_PERMISSION:   // 649
                    case RasError.ERROR_ACCT_EXPIRED:           // 708
                        eRet = DunEvent.ACCTERROR;
                        break;

                    // This code maps to AUTHFAILS in every state, unlike ERROR_ACCESS_DENIED
                    // above.
                    case RasError.ERROR_AUTHENTICATION_FAILURE: // 691
                        eRet = DunEvent.AUTHFAILS;
                        break;

                    case RasError.ERROR_CMD_TOO_LONG:           // 700
                        eRet = DunEvent.DEVSCRIPTERR;
                        break;

                    // The one error code mapped to a success event. In AnalyzeEvent it gives S_OK
                    // and no hang-up, and priv_CheckRasDialEvent signals PPP_START.
                    // RasHelper_OnDialNotify still ends notifications and marks HasDialError,
                    // because the code is not ERROR_SUCCESS.
                    case RasError.ERROR_BROADBAND_ACTIVE:       // 813
                        eRet = DunEvent.CONNECTED;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_MEMERROR bearbeitet
                    // Arbeitsspeicher voll
                    case RasError.ERROR_ALLOCATING_MEMORY:      // 664
                        eRet = DunEvent.MEMERROR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_ALREADYDIALING bearbeitet
                    // Paralleler Verbindungsaufbau ist im Gange
                    case RasError.ERROR_DIAL_ALREADY_IN_PROGRESS: // 756
                        eRet = DunEvent.ALREADYDIALING;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_SHARING_ERROR bearbeitet
                    case RasError.ERROR_CONNECTION_ALREADY_SHARED: // 758
                    case RasError.ERROR_SHARING_CHANGE_FAILED:  // 759
                    case RasError.ERROR_SHARING_ROUTER_INSTALL: // 760
                    case RasError.ERROR_SHARE_CONNECTION_FAILED: // 761
                    case RasError.ERROR_SHARING_PRIVATE_INSTALL: // 762
                    case RasError.ERROR_CANNOT_SHARE_CONNECTION: // 763
                    case RasError.ERROR_SHARING_ADDRESS_EXISTS: // 765
                    case RasError.ERROR_SHARING_MULTIPLE_ADDRESSES: // 767
                    case RasError.ERROR_NUMBERCHANGED:          // 773
                    case RasError.ERROR_SMART_CARD_REQUIRED:    // 779
                    case RasError.ERROR_INVALID_FUNCTION_FOR_ENTRY: // 780
                    case RasError.ERROR_SHARING_RRAS_CONFLICT:  // 782
                    case RasError.ERROR_SHARING_NO_PRIVATE_LAN: // 783
                    case RasError.ERROR_SHARING_HOST_ADDRESS_CONFLICT: // 799
                        eRet = DunEvent.SHARING_ERROR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_SECURITY_ERROR bearbeitet
                    case RasError.ERROR_NO_CERTIFICATE:         // 766
                    case RasError.ERROR_CERT_FOR_ENCRYPTION_NOT_FOUND: // 781
                    case RasError.ERROR_OAKLEY_NO_CERT:         // 786
                    case RasError.ERROR_OAKLEY_AUTH_FAIL:       // 787
                    case RasError.ERROR_OAKLEY_ATTRIB_FAIL:     // 788
                    case RasError.ERROR_OAKLEY_GENERAL_PROCESSING: // 789
                    case RasError.ERROR_OAKLEY_NO_PEER_CERT:    // 790
                    case RasError.ERROR_OAKLEY_NO_POLICY:       // 791
                    case RasError.ERROR_OAKLEY_TIMED_OUT:       // 792
                    case RasError.ERROR_OAKLEY_ERROR:           // 793
                    case RasError.ERROR_UNKNOWN_FRAMED_PROTOCOL: // 794
                    case RasError.ERROR_WRONG_TUNNEL_TYPE:      // 795
                    case RasError.ERROR_UNKNOWN_SERVICE_TYPE:   // 796
                    case RasError.ERROR_NO_EAPTLS_CERTIFICATE:  // 798
                    case RasError.ERROR_AUTOMATIC_VPN_FAILED:   // 800
                    case RasError.ERROR_VALIDATING_SERVER_CERT: // 801
                    case RasError.ERROR_READING_SCARD:          // 802
                    case RasError.ERROR_INVALID_PEAP_COOKIE_CONFIG: // 803
                    case RasError.ERROR_INVALID_PEAP_COOKIE_USER: // 804
                    case RasError.ERROR_INVALID_MSCHAPV2_CONFIG: // 805
                    case RasError.ERROR_SERVER_POLICY:          // 812
                    case RasError.ERROR_CANNOT_DELETE:          // 817
                    case RasError.ERROR_RASQEC_RESOURCE_CREATION_FAILED: // 818
                    case RasError.ERROR_RASQEC_NAPAGENT_NOT_ENABLED: // 819
                    case RasError.ERROR_RASQEC_NAPAGENT_NOT_CONNECTED: // 820
                    case RasError.ERROR_RASQEC_CONN_DOESNOTEXIST: // 821
                    case RasError.ERROR_RASQEC_TIMEOUT:         // 822
                    case RasError.ERROR_PEAP_CRYPTOBINDING_INVALID: // 823
                    case RasError.ERROR_PEAP_CRYPTOBINDING_NOTRECEIVED: // 824
                    case RasError.ERROR_EAPTLS_CACHE_CREDENTIALS_INVALID: // 826
                    case RasError.ERROR_IPSEC_SERVICE_STOPPED:  // 827
                    case RasError.ERROR_IDLE_TIMEOUT:           // 828
                    case RasError.ERROR_LINK_FAILURE:           // 829
                    case RasError.ERROR_INVALID_SERVER_CERT:    // 835
                    case RasError.ERROR_NOT_NAP_CAPABLE:        // 836
                        eRet = DunEvent.SECURITY_ERROR;
                        break;

                    // /////////////////////////////////////////
                    // diese Fehler werden mit eRet = DUNEVT_LOGON_ERROR bearbeitet
                    case RasError.ERROR_NO_DIFF_USER_AT_LOGON:  // 784
                    case RasError.ERROR_NO_REG_CERT_AT_LOGON:   // 785
                        eRet = DunEvent.LOGON_ERROR;
                        break;
                }
            }

            // eRet keeps UNDEF whenever neither switch has a matching case.
            return eRet;
        }

        /////////////////////////////////////////////////////////////////////
        private DialError priv_Event2GetError(DunEvent eRet)
        {
            // S_OK is only the starting value. Every event without an explicit case, UNDEF
            // included, reaches the default and yields IFT_E_PARAMERROR.
            DialError eErr = DialError.S_OK;  // default return

            switch (eRet)
            {
                case DunEvent.ACCTERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNACCTERROR;
                    break;

                case DunEvent.AUTHFAILS:
                    eErr = DialError.IFT_E_DIAL_MSDUNAUTHFAILS;
                    break;

                case DunEvent.DEVSCRIPTERR:
                    eErr = DialError.IFT_E_DIAL_MSDUNDEVSCRIPTERR;
                    break;

                case DunEvent.NOTNORMAL:                    // allg, unbestimmten RAS-Fehlercode
                    eErr = DialError.IFT_E_DIAL_MSDUNNOTNORMAL;
                    break;

                case DunEvent.PBKINCONSIST:
                    eErr = DialError.IFT_E_DIAL_MSDUNPBKINCONSIST;
                    break;

                case DunEvent.NWCONFWRONG:
                    eErr = DialError.IFT_E_DIAL_MSDUNNWCONFWRONG;
                    break;

                case DunEvent.PBKERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNPBKERROR;
                    break;

                case DunEvent.CONFFILEINVALID:
                    eErr = DialError.IFT_E_DIAL_MSDUNCONFFILEINVALID;
                    break;

                case DunEvent.USERBREAK:
                    eErr = DialError.IFT_E_DIAL_MSDUNUSERBREAK;
                    break;

                case DunEvent.CONFIGINVAL:
                    eErr = DialError.IFT_E_DIAL_MSDUNCONFIGINVAL;
                    break;

                case DunEvent.HWCONFINCONSIST:
                    eErr = DialError.IFT_E_DIAL_MSDUNHWCONFINCONSIST;
                    break;

                case DunEvent.PORTINUSE:
                    eErr = DialError.IFT_E_DIAL_MSDUNPORTINUSE;
                    break;

                case DunEvent.ALREADDISCONN:
                    eErr = DialError.IFT_E_DIAL_MSDUNALREADDISCONN;
                    break;

                case DunEvent.PORTDISCONN:
                    eErr = DialError.IFT_E_DIAL_MSDUNPORTDISCONN;
                    break;

                case DunEvent.CONNDROPPED:
                    eErr = DialError.IFT_E_DIAL_MSDUNCONNDROPPED;
                    break;

                case DunEvent.MODEMBPSERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNMODEMBPSERROR;
                    break;

                case DunEvent.SERIALOVERRUN:
                    eErr = DialError.IFT_E_DIAL_MSDUNSERIALOVERRUN;
                    break;

                case DunEvent.TOOMANYLINEERR:
                    eErr = DialError.IFT_E_DIAL_MSDUNTOOMANYLINEERR;
                    break;

                case DunEvent.MDMBUSY:
                    eErr = DialError.IFT_E_DIAL_MSDUNMDMBUSY;
                    break;

                case DunEvent.MDMVOCANSW:
                    eErr = DialError.IFT_E_DIAL_MSDUNMDMVOCANSW;
                    break;

                case DunEvent.MDMNOANSWER:
                    eErr = DialError.IFT_E_DIAL_MSDUNMDMNOANSWER;
                    break;

                case DunEvent.MDMNOCARRIER:
                    eErr = DialError.IFT_E_DIAL_MSDUNMDMNOCARRIER;
                    break;

                case DunEvent.MDMNODIALTONE:
                    eErr = DialError.IFT_E_DIAL_MSDUNMDMNODIALTONE;
                    break;

                case DunEvent.DEVICEERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNDEVICEERROR;
                    break;

                case DunEvent.ISDNNOLINEACTIV:
                    eErr = DialError.IFT_E_DIAL_MSDUNISDNNOLINEACTIV;
                    break;

                case DunEvent.ISDNNOLINEFREE:
                    eErr = DialError.IFT_E_DIAL_MSDUNISDNNOLINEFREE;
                    break;

                case DunEvent.REMOTEDISCONN:
                    eErr = DialError.IFT_E_DIAL_MSDUNREMOTEDISCONN;
                    break;

                case DunEvent.HWERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNHWERROR;
                    break;

                case DunEvent.TCPCONFERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNTCPCONFERROR;
                    break;

                case DunEvent.TCPINSTALL:
                    eErr = DialError.IFT_E_DIAL_MSDUNTCPINSTALL;
                    break;

                case DunEvent.PPPNOIPADDR:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPNOIPADDR;
                    break;

                case DunEvent.PPPTIMEOUT:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPTIMEOUT;
                    break;

                case DunEvent.PPPREMTERM:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPREMTERM;
                    break;

                case DunEvent.PPPNORESP:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPNORESP;
                    break;

                case DunEvent.PPPINVALPAK:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPINVALPAK;
                    break;

                case DunEvent.PPPPROTNOCONF:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPPROTNOCONF;
                    break;

                case DunEvent.PPPNOCONVERG:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPNOCONVERG;
                    break;

                case DunEvent.PPPREMERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPREMERROR;
                    break;

                case DunEvent.PPPLOOPBACK:
                    eErr = DialError.IFT_E_DIAL_MSDUNPPPLOOPBACK;
                    break;

                case DunEvent.REMSYSERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNREMSYSERROR;
                    break;

                case DunEvent.MEMERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNMEMERROR;
                    break;

                case DunEvent.MISSINGPARAM:
                    eErr = DialError.IFT_E_DIAL_MSDUNMISSINGPARAM;
                    break;

                case DunEvent.ALREADYDIALING:               // Paralleler Verbindungsaufbau
                    eErr = DialError.IFT_E_DIAL_MSDUNALREADYDIALING;
                    break;

                case DunEvent.SHARING_ERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNSHARING_ERROR;
                    break;

                case DunEvent.SECURITY_ERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNSECURITY_ERROR;
                    break;

                case DunEvent.LOGON_ERROR:
                    eErr = DialError.IFT_E_DIAL_MSDUNLOGON_ERROR;
                    break;

                // Progress events map to S_OK so AnalyzeEvent treats them as no error; for
                // CONNECTED this holds even when it came from error 813.
                case DunEvent.CONNECTED:
                    break;

                case DunEvent.PPPISINIT:
                    break;

                case DunEvent.PPPROUTEUP:                   // Ras-Welt: RASCS_Connected  - ppproute ist aufgebaut Erreichbarkeitsstartpunkt, PPPPORT ist offen
                    break;

                // DISCONN gives S_OK here; AnalyzeEvent triggers its tear-down through its own
                // DISCONN check instead.
                case DunEvent.DISCONN:                      // noch getrennt
                    break;

                case DunEvent.SUBENTRYCONNECTED:            // eine Unterverbindung wurde aufgebaut
                    break;

                case DunEvent.SUBENTRYDISCONNECTED:         // eine Unterverbindung wurde abgebaut
                    break;

                // UNDEF reaches this default, so an unclassified RAS error, or ERROR_ACCESS_DENIED
                // outside AuthNotify, becomes a parameter error.
                default:
                    eErr = DialError.IFT_E_PARAMERROR;
                    break;
            }


            return eErr;
        }


        #region trace/debug methods

        /////////////////////////////////////////////////////////////////////
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
            // Calls base.Debugout explicitly, so the wrapper does not call itself. Because of the
            // Conditional attribute, calls to this method, along with the building of their string
            // arguments, are left out unless DEBUG_OUT is defined where the calls are compiled.
            base.Debugout(str);
        }
        #endregion

    }
}
