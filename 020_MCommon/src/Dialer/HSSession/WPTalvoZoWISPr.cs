/*
 * Runs login, keep-alive and logout against a hotspot that answers with parsed redirect and
 * notification messages, over one HttpSession shared by the provider, its alive ticker and the
 * TalvoZoWISPrAuth helper. Go2Authenticate creates the helper and hands it to the ticker, so it
 * must run before any method that uses the helper. DoAuthenticate probes and posts credentials,
 * ProcessAuthenticateOK reads the result page, StartSessionManagement and ProcessSessManagOK arm
 * the ticker, and Logout stops it and calls the logoff URL. Ticker events come back through
 * OnTickerEvent. The helper tracks its progress in a stage machine and keeps the last
 * refused-login error.
 */
#define TRACE_ON

using System;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.Web;

namespace MCommon.Dialer.HSSession
{
    /******************************************************************
    class WPTalvoZoWISpr - class to implement provider capabilities
    *******************************************************************/
    class WPTalvoZoWISPr : WLanProvider
    {
        /// <summary>
        /// Null until Go2Authenticate creates it, so DoAuthenticate, ProcessAuthenticateOK, Logout,
        /// GetAuthenticateError and StartSessionManagement all need that call first.
        /// </summary>
        protected TalvoZoWISPrAuth m_cTalvoZoAuth = null;

        /// <summary>
        /// Set in DoAuthenticate when the probe found the hotspot already logged in and no
        /// credentials were posted; ProcessAuthenticateOK then accepts a non-redirect result page
        /// without parsing it.
        /// </summary>
        bool _isPrematurelyAuthenticated = false;

        /// <summary>
        /// Created in the constructor on the shared session, started by ProcessSessManagOK with
        /// this provider as event receiver, and stopped by Logout and StopAliveTicker.
        /// </summary>
        TalvoZoWISPrTicker m_cWlanAliveTicker;
        string m_strStartUrl;
        /// <summary>
        /// Starts as the constructor value and is replaced by the logoff URL of an authentication
        /// notification parsed in ProcessAuthenticateOK.
        /// </summary>
        string m_strLogoutUrl;
        /// <summary>
        /// Interval handed to the ticker's Start; the constructor takes it as an int.
        /// </summary>
        long m_dwProofOfLiveTimeout;

        public override WLANERRES StopAliveTicker()
        {
            return (m_cWlanAliveTicker.Stop());
        }

        /******************************************************************
        OnTickerEvent
        *******************************************************************/
        public override WLANERRES OnTickerEvent(
            WlanAliveTicker.TickerEvents.ETICKEVENTS eEvent,
            WLANERRES wParam,
            long lParam
            )
        {
            // Navigation errors pass the ticker's code through with a zero detail; internet errors
            // report NAVIGATE_NOTOK with the ticker's code cast to int as detail; timer results go
            // to session-management handling. Events not listed send no signal. Every path returns
            // wParam unchanged, because SignalTicketSentFromTicker hands back its input.
            switch (eEvent)
            {
                case WlanAliveTicker.TickerEvents.ETICKEVENTS.Ticker_NavError:
                    SignalProviderTimerEvent(wParam, 0);
                    break;
                case WlanAliveTicker.TickerEvents.ETICKEVENTS.Ticker_InetError:
                    SignalProviderTimerEvent(WLANERRES.NAVIGATE_NOTOK, (int)wParam);
                    break;
                case WlanAliveTicker.TickerEvents.ETICKEVENTS.Ticket2Gateway_InetError:
                    SignalProviderTimerEvent(WLANERRES.NAVIGATE_NOTOK, (int)wParam);
                    break;
                case WlanAliveTicker.TickerEvents.ETICKEVENTS.Ticket2Gateway_NavError:
                    SignalProviderTimerEvent(wParam, 0);
                    break;
                case WlanAliveTicker.TickerEvents.ETICKEVENTS.Ticker_OnTimerResult:
                    SignalProviderSessManagResult(wParam, lParam);
                    break;
                case WlanAliveTicker.TickerEvents.ETICKEVENTS.Ticket2Gateway_OnTimerResult:
                    {
                        WLANERRES eError = wParam;

                        eError = SignalTicketSentFromTicker(eError, lParam);
                        
                        return eError;
                    }
            }
            return wParam;
        }

        /// <summary>
        /// Forwards the gateway ticket result to session-management handling and returns the error
        /// untouched.
        /// </summary>
        WLANERRES SignalTicketSentFromTicker(WLANERRES lError, long lWinInetError)
        {
            SignalProviderSessManagResult(lError, lWinInetError);
            return lError;
        }

        public WPTalvoZoWISPr(
            IProviderEvents providerEvents,
            WlanHotspotAuthentication hotspotAuth, 
            string strStartUrl, 
            string strLogoutUrl,
            int dwProofOfLiveTimeout
            )
            : base(providerEvents, hotspotAuth)
        {
            this.m_strStartUrl = strStartUrl;
            this.m_strLogoutUrl = strLogoutUrl;
            this.m_dwProofOfLiveTimeout = dwProofOfLiveTimeout;

            // All login, keep-alive and logout requests go through this one session object.
            m_session = new HttpSession();
            // The ticker gets the auth object here while it is still null. Go2Authenticate hands
            // it the real one with SetTalvoZoWISPrAuth.
            m_cWlanAliveTicker = new TalvoZoWISPrTicker(m_session, m_cTalvoZoAuth);
            _isPrematurelyAuthenticated = false;
        }


        /******************************************************************
        WithAuthentication, this WLAN access provider needs authentication
        *******************************************************************/
        public override bool WithAuthentication()
        {
            return (true);
        }

        /******************************************************************
        Go2Authenticate, load the first login page
        *******************************************************************/
        public override WLANERRES Go2Authenticate()
        {
            WLANERRES eWLANErrorState = WLANERRES.NONE;

            // DoAuthenticate later passes this stored start URL to GetLoginAction.
            SetRedirectURL2DoAuthenticate(m_strStartUrl);
            // A new helper on each call drops any earlier stage, action URL and error text; the
            // ticker is switched to the same instance right away.
            m_cTalvoZoAuth = new TalvoZoWISPrAuth(m_session);
            m_cWlanAliveTicker.SetTalvoZoWISPrAuth(m_cTalvoZoAuth);

            eWLANErrorState = WLANERRES.NONE;
            return (eWLANErrorState);
        }

        /******************************************************************
        DoAuthenticate, do the authentication for T-Mobile WISPr Provider
        *******************************************************************/

        public override WLANERRES DoAuthenticate(string psecstrUser, string psecstrPwd, string psecstrWebUser, string psecstrWebPassword)
        {
            WLANERRES eWLANErrorState = WLANERRES.NONE;

            // NONE covers two outcomes, a hotspot that already lets traffic through and a
            // successful initial redirection; IsLoginCompleted tells them apart.
            eWLANErrorState = m_cTalvoZoAuth.GetLoginAction(GetRedirectURL2DoAuthenticate());
            if (eWLANErrorState == WLANERRES.NONE)
            {
                if (m_cTalvoZoAuth.IsLoginCompleted())
                {
                    eWLANErrorState = WLANERRES.NONE;
                    _isPrematurelyAuthenticated = true;
                }
                else
                {
                    _isPrematurelyAuthenticated = false;
                    // Progress text uses the location values parsed from the redirect message.
                    string strProgress = String.Format("auf <{0}> in <{1}>", m_cTalvoZoAuth.GetAccessLocation(), m_cTalvoZoAuth.GetLocationName()); 
                    SignalProviderProgressText(strProgress);
                    // Only the web user and password are posted; psecstrUser and psecstrPwd are
                    // not used here.
                    m_cTalvoZoAuth.SetCredentials(psecstrWebUser, psecstrWebPassword);
                    eWLANErrorState = m_cTalvoZoAuth.Login();
                }
                // Signalled on both branches, with the flag telling the receiver whether the login
                // was skipped. CloseConnection then resets the helper to STAGE_START, so
                // IsLoginCompleted is false afterwards.
                SignalLoginFinished(eWLANErrorState, _isPrematurelyAuthenticated);
                m_cTalvoZoAuth.CloseConnection();
            }
            else
            {
                // On probe failure no login-finished signal is sent; only the helper's last
                // network status is copied, which is Success if the failure was not a network one.
                m_dwErrorFromInternet = m_cTalvoZoAuth.GetErrorFromInternet();
            }
            return (eWLANErrorState);
        }

        /******************************************************************
        ProcessAuthenticateOK

        Here the real load of the provider site is transacted. The overloaded
        function, when there is no autentication possible. The work for the
        submit is done here and the device gets session ok, if the outcome
        is okay.

        *******************************************************************/

        public override WLANERRES ProcessAuthenticateOK()
        {
            WLANERRES eWLANErrorState = WLANERRES.NONE;
            HttpFile httpRes = null;

            // The address fetched is the one the helper recorded through BuildLoginResRedirect,
            // either the login URL after a posted login or the probe address when already logged
            // in.
            httpRes = m_session.Navigate(HttpRequest.HTTP_VERB.GET, m_cTalvoZoAuth.GetLoginResRedirect(), false, 0, null);
            if (httpRes.NavigateCode != WinInet.WININETERR.ERROR_SUCCESS)
            {
                m_dwErrorFromInternet = httpRes.WebStatus;

                eWLANErrorState = WLANERRES.UNEXP_NET_ERR;
                // A TLS secure channel failure is reported as a provider certificate problem; any
                // other navigation failure maps to UNEXP_NET_ERR. The same mapping recurs in every
                // request below.
                if (System.Net.WebExceptionStatus.SecureChannelFailure == m_dwErrorFromInternet)
                {

                    eWLANErrorState = WLANERRES.PROVIDERHTTPSCERTEXPINVAL;
                }
                return eWLANErrorState;
            }
            System.Net.HttpStatusCode dwStatusCode = httpRes.QueryInfoStatusCode();
            // A 301, 302 or 303 answer is not followed as a GET: its target is replayed as a POST
            // with the query string as the body.
            if (dwStatusCode == System.Net.HttpStatusCode.MovedPermanently || dwStatusCode == System.Net.HttpStatusCode.Found || dwStatusCode == System.Net.HttpStatusCode.SeeOther)
            {


                string strNewPath = httpRes.GetNewLocationOnRedirect();
                SignalHTTPRedirection(strNewPath);

                string strPostPart = null;
                int index = strNewPath.IndexOf("?");
                if (index != -1)
                {
                    strPostPart = strNewPath.Substring(index + 1);
                    strNewPath = strNewPath.Substring(0, index);
                }
                httpRes = m_session.Navigate(HttpRequest.HTTP_VERB.POST, strNewPath, false, 1, strPostPart);
                if (httpRes.NavigateCode != WinInet.WININETERR.ERROR_SUCCESS)
                {
                    m_dwErrorFromInternet = httpRes.WebStatus;

                    eWLANErrorState = WLANERRES.UNEXP_NET_ERR;
                    if (System.Net.WebExceptionStatus.SecureChannelFailure == m_dwErrorFromInternet)
                    {

                        eWLANErrorState = WLANERRES.PROVIDERHTTPSCERTEXPINVAL;
                    }
                    return eWLANErrorState;
                }
                dwStatusCode = httpRes.QueryInfoStatusCode();
                string strRefresh = httpRes.GetRefresh();
            }
            else if (_isPrematurelyAuthenticated)
            {
                // An existing login found by the probe makes a direct answer count as success
                // without parsing.
                eWLANErrorState = WLANERRES.NONE;
                return eWLANErrorState;
            }
            
            {
                // Parses the POST reply after a redirect, or the first reply when it was not a
                // redirect and no early login was seen; content that does not parse leaves the
                // result at NONE.
                string strContent = httpRes.GetContent();

                if (m_cTalvoZoAuth.ParseXMLContent(strContent))
                {
                    if (m_cTalvoZoAuth.GetMessageType() == TalvoZoWISPrParser.EMESSAGETYPE.AUTHENTICATION_NOTIFICATION)
                    {
                        // Kept for Logout, replacing the constructor value.
                        m_strLogoutUrl = m_cTalvoZoAuth.GetLogoffURL();

                        // LOGINSUCCESS gives NONE and LOGINFAILED gives TALVOZO_ACCESSNOTGRANTED;
                        // any other code, or any other message type, gives NAVIGATE_NOTOK.
                        if (m_cTalvoZoAuth.GetResponseCode() == TalvoZoWISPrParser.ERESPONSECODE.LOGINSUCCESS)
                        {
                            eWLANErrorState = WLANERRES.NONE;
                        }
                        else if (TalvoZoWISPrParser.ERESPONSECODE.LOGINFAILED == m_cTalvoZoAuth.GetResponseCode())
                        {
                            eWLANErrorState = WLANERRES.TALVOZO_ACCESSNOTGRANTED;
                        }
                        else
                        {
                            eWLANErrorState = WLANERRES.NAVIGATE_NOTOK;
                        }
                    }
                    else
                    {
                        eWLANErrorState = WLANERRES.NAVIGATE_NOTOK;
                    }
                }
            }


            return (eWLANErrorState);
        }
        /******************************************************************
        Logout, do the logoff for T-Mobile WISPr Provider
        *******************************************************************/
        public override WLANERRES Logout()
        {
            WLANERRES eWLANErrorState = WLANERRES.NONE;

            // The ticker is stopped before the logoff request; its result is not checked.
            StopAliveTicker();

            // call logoff URL
            {
                // Either the logoff URL from the last parsed authentication notification or the
                // constructor value if none was parsed.
                string strURL = m_strLogoutUrl;
                

                HttpFile httpRes = m_session.Navigate(HttpRequest.HTTP_VERB.GET, strURL, false, 0, null);
                if (httpRes.NavigateCode != WinInet.WININETERR.ERROR_SUCCESS)
                {
                    m_dwErrorFromInternet = httpRes.WebStatus;

                    eWLANErrorState = WLANERRES.UNEXP_NET_ERR;
                    if (System.Net.WebExceptionStatus.SecureChannelFailure == m_dwErrorFromInternet)
                    {
                        eWLANErrorState = WLANERRES.PROVIDERHTTPSCERTEXPINVAL;
                    }
                    return eWLANErrorState;
                }
                System.Net.HttpStatusCode dwStatusCode = httpRes.QueryInfoStatusCode();
                string strContent = httpRes.GetContent();

                // A 200 or redirect status passes, but a redirect is not followed: the body itself
                // must parse as a LOGOFF_NOTIFICATION. LOGOFF_SUCCESS gives NONE, another code
                // STILLCONNECTED, anything else NAVIGATE_NOTOK.
                if (dwStatusCode != System.Net.HttpStatusCode.MovedPermanently && dwStatusCode != System.Net.HttpStatusCode.Found && dwStatusCode != System.Net.HttpStatusCode.SeeOther && dwStatusCode != System.Net.HttpStatusCode.OK)
                {
                    eWLANErrorState = WLANERRES.NAVIGATE_NOTOK;
                }
                else if (!m_cTalvoZoAuth.ParseXMLContent(strContent))
                {
                    eWLANErrorState = WLANERRES.NAVIGATE_NOTOK;
                }
                else if (m_cTalvoZoAuth.GetMessageType() == TalvoZoWISPrParser.EMESSAGETYPE.LOGOFF_NOTIFICATION)
                {
                    if (m_cTalvoZoAuth.GetResponseCode() == TalvoZoWISPrParser.ERESPONSECODE.LOGOFF_SUCCESS)
                    {

                        eWLANErrorState = WLANERRES.NONE;
                    }
                    else
                    {
                        eWLANErrorState = WLANERRES.STILLCONNECTED;
                    }
                }
                else
                {
                    eWLANErrorState = WLANERRES.NAVIGATE_NOTOK;
                }
            }

            return (eWLANErrorState);
        }

        /******************************************************************
        GetAuthenticateError
        *******************************************************************/
        public override WLANERRES GetAuthenticateError(out string strErr)
        {
            // Returns the code and reply text the helper saved on a refused login; before any
            // refusal that is NONE with null text.
            return (m_cTalvoZoAuth.GetAuthenticateError(out strErr));
        }

        public override WLANERRES StartSessionManagement()
        {
            WLANERRES eWlanError = WLANERRES.NONE;

            // The ticker checks the same address the login result was read from, and the
            // session-management success is signalled at once.
            m_cWlanAliveTicker.SetTickerURL(m_cTalvoZoAuth.GetLoginResRedirect());
            SignalProviderSessManagResult(eWlanError, 0);

            return (eWlanError);
        }

        public override WLANERRES ProcessSessManagOK()
        {
            WLANERRES eWlanError = WLANERRES.NONE;

            // Starts the ticker with this provider as the receiver of its events.
            eWlanError = m_cWlanAliveTicker.Start(this,  m_dwProofOfLiveTimeout);

            return (eWlanError);
        }
    #region trace functions

        [System.Diagnostics.Conditional("TRACE_ON")]
        void Trace(string str)
        {
        }
        #endregion

    }

    /// <summary>
    /// Holds the per-login state on the provider's session: the stage reached, the action URL to
    /// post to, the credentials and the last refused-login error.
    /// </summary>
    class TalvoZoWISPrAuth : TalvoZoWISPrParser
    {
        public TalvoZoWISPrAuth(HttpSession pcWLanSession)
        {
            this.m_pcWLanSession = pcWLanSession;
            m_eProgressState = EPROGRESSSTATES.STAGE_START;
            m_dwErrorFromInternet = System.Net.WebExceptionStatus.Success;
            m_dwErrNUmber = WLANERRES.NONE;
        }

        public WLANERRES GetLoginAction(string strURL)
        {
            WLANERRES eReturn = WLANERRES.NONE;

            // The passed URL is kept as the action only until the probe answer decides; the
            // request itself goes to the fixed probe address assigned next, not to strURL.
            m_eProgressState = EPROGRESSSTATES.STAGE_GETACTION;
            this.m_strAction = strURL;

            strURL = "http://www.t-update.de";

            Trace(String.Format("GetLoginAction: navigate to ({0})", strURL));
            HttpFile httpRes = this.m_pcWLanSession.Navigate(HttpRequest.HTTP_VERB.GET, strURL, false, 0, null);
            if (httpRes.NavigateCode != WinInet.WININETERR.ERROR_SUCCESS)
            {
                m_dwErrorFromInternet = httpRes.WebStatus;
                eReturn = WLANERRES.UNEXP_NET_ERR;

                Trace(String.Format("ERR GetLoginAction:: Error: ist {0}", m_dwErrorFromInternet));
                Trace(String.Format("NOTICE <{0}>", httpRes.WebExceptionStatusMessage));
                if (System.Net.WebExceptionStatus.SecureChannelFailure == m_dwErrorFromInternet)
                {

                    eReturn = WLANERRES.PROVIDERHTTPSCERTEXPINVAL;
                }
                return eReturn;
            }



            // IF Response header is OK, ready for content now
            // and controll result
            System.Net.HttpStatusCode dwStatusCode;
            string strContent;

            {
                dwStatusCode = httpRes.QueryInfoStatusCode();
                strContent = httpRes.GetContent();
                // A 200 means no captive redirect, so both the action and the result redirect
                // become the probe address and the stage jumps to LOGINOK. Only 302 counts as a
                // redirect; 301, 303 or any other code give NAVIGATE_NOTOK, and a 302 with an
                // empty or unparsable body gives PARSING.
                if (dwStatusCode == System.Net.HttpStatusCode.OK)
                {
                    
                    Trace("WARNING GetLoginAction:: LOGINSUCCESS, because hotspot knows us already as authenticated, maybe from the last login some seconds ago");
                    m_strAction = strURL;
                    BuildLoginResRedirect();
                    m_eProgressState = EPROGRESSSTATES.STAGE_LOGINOK;
                }
                else if (dwStatusCode != System.Net.HttpStatusCode.Found)
                {
                    Trace(String.Format("WARNING  GetLoginAction:: main Error: Got status code {0} {1} redirection was expected", Convert.ToInt32(dwStatusCode), dwStatusCode.ToString()));
                    eReturn = WLANERRES.NAVIGATE_NOTOK;
                }
                else if (String.IsNullOrEmpty(strContent))
                {
                    Trace(String.Format("WARNING GetLoginAction:: main Error: no response data"));
                    eReturn = WLANERRES.PARSING;
                }
                else if (!this.ParseXMLContent(strContent))
                {
                    Trace(String.Format("ERR GetLoginAction:: Error: decoding data "));
                    eReturn = WLANERRES.PARSING;
                }
                else if (GetMessageType() == TalvoZoWISPrParser.EMESSAGETYPE.INITIAL_REDIRECTION)
                {
                    // Only an INITIAL_REDIRECTION with INIT_SUCCESS moves to ACTIONOK, with the
                    // parsed login URL becoming the action that Login posts to.
                    if (GetResponseCode() == TalvoZoWISPrParser.ERESPONSECODE.INIT_SUCCESS)
                    {
                        m_eProgressState = EPROGRESSSTATES.STAGE_ACTIONOK;
                        BuildLoginAction();

                        eReturn = WLANERRES.NONE;
                    }
                    else
                    {
                        Trace(String.Format(" ERR GetLoginAction:: Error: message type redirection, resonse code not ok: {0}", GetResponseCode()));
                        eReturn = WLANERRES.PARSING;
                    }
                }
                else
                {
                    Trace(String.Format("ERR GetLoginAction:: Error: message type "));
                    eReturn = WLANERRES.PARSING;
                }
            }

            return (eReturn);
        }
        public bool SetCredentials(string psecstrUser, string psecstrPwd)
        {
            // Stored without checks for the next Login; always returns true.
            this.m_secstrUser = psecstrUser;
            this.m_secstrPwd = psecstrPwd;

            return (true);
        }

        public WLANERRES Login()
        {
            WLANERRES eReturn = WLANERRES.NONE;

            // build the login information
            m_eProgressState = EPROGRESSSTATES.STAGE_LOGIN;

            string strRequest;
            string strPostData;
            // Posts to m_strAction, which a successful GetLoginAction has set to the parsed login
            // URL.
            if (!this.BuildLoginPostRequest(out strRequest, out strPostData, m_secstrUser, m_secstrPwd))
            {
                Trace(String.Format(" ERR Login:: Error: memory error in building login request"));
                eReturn = WLANERRES.NOMEM;
            }
            else
            {
                Trace(String.Format("Login: navigate to ({0})", strRequest));
                HttpFile httpRes = this.m_pcWLanSession.Navigate(HttpRequest.HTTP_VERB.POST, strRequest, false, 1, strPostData);
                if (httpRes.NavigateCode != WinInet.WININETERR.ERROR_SUCCESS)
                {
                    m_dwErrorFromInternet = httpRes.WebStatus;

                    Trace(String.Format("ERR Login:: Error: ist {0}", m_dwErrorFromInternet));
                    Trace(String.Format("NOTICE <{0}>", httpRes.WebExceptionStatusMessage));
                    eReturn = WLANERRES.UNEXP_NET_ERR;
                    if (System.Net.WebExceptionStatus.SecureChannelFailure == m_dwErrorFromInternet)
                    {

                        eReturn = WLANERRES.PROVIDERHTTPSCERTEXPINVAL;
                    }
                    return eReturn;
                }



                // IF Response header is OK, ready for Lask cont
                // and controll result
                {
                    System.Net.HttpStatusCode dwStatusCode = httpRes.QueryInfoStatusCode();

                    Trace("NOTICE Login::  Status Code is " + dwStatusCode.ToString());

                    // Only 200 is accepted here; a redirect answer to the POST counts as
                    // NAVIGATE_NOTOK.
                    if (dwStatusCode != System.Net.HttpStatusCode.OK)
                    {
                        Trace("ERR Login::  Error: Got status code " + dwStatusCode.ToString());
                        eReturn = WLANERRES.NAVIGATE_NOTOK;
                    }
                    else
                    {
                        string strContent = httpRes.GetContent();

                        // The server certificate is read for trace output only; a missing one does
                        // not change the result.
                        System.Security.Cryptography.X509Certificates.X509Certificate certificate = httpRes.Getsecurity_Certificate();
                        if (certificate != null)
                        {
                            Trace("INFO Login:: cert Issuer: " + certificate.Issuer);
                            Trace("INFO Login:: cert Subject: " + certificate.Subject);
                        }
                        else
                        {
                            Trace(String.Format("ERR Login:: Error: get Certificate "));
                        }

                        if (this.ParseXMLContent(strContent))
                        {
                            if (GetMessageType() == TalvoZoWISPrParser.EMESSAGETYPE.AUTHENTICATION_NOTIFICATION)
                            {

                                // Stored in the helper's own m_strLogoutURL, a separate field from
                                // the provider's m_strLogoutUrl.
                                m_strLogoutURL = GetLogoffURL();

                                if (GetResponseCode() == TalvoZoWISPrParser.ERESPONSECODE.LOGINSUCCESS)
                                {
                                    eReturn = WLANERRES.NONE;
                                    // The login URL becomes the result redirect address that
                                    // ProcessAuthenticateOK and the ticker later use.
                                    BuildLoginResRedirect();
                                    m_eProgressState = EPROGRESSSTATES.STAGE_LOGINOK;
                                }
                                else if (TalvoZoWISPrParser.ERESPONSECODE.LOGINFAILED == GetResponseCode())
                                {
                                    // LOGINFAILED and unknown codes alike record
                                    // TALVOZO_ACCESSNOTGRANTED with the reply message, which
                                    // GetAuthenticateError returns; network and parse failures
                                    // leave these two fields untouched.
                                    this.m_dwErrNUmber = WLANERRES.TALVOZO_ACCESSNOTGRANTED;
                                    m_strErrText = GetReplyMessage();

                                    Trace(String.Format("ERR Login:: Error: message type redirection, resonse code not ok: {0}", GetResponseCode()));
                                    eReturn = WLANERRES.TALVOZO_ACCESSNOTGRANTED;
                                }
                                else
                                {
                                    this.m_dwErrNUmber = WLANERRES.TALVOZO_ACCESSNOTGRANTED;
                                    m_strErrText = GetReplyMessage();

                                    Trace(String.Format("ERR Login:: Error: message type redirection, resonse code not ok: {0}", GetResponseCode()));
                                    eReturn = WLANERRES.TALVOZO_ACCESSNOTGRANTED;
                                }
                            }
                            else
                            {
                                Trace(String.Format("ERR Login:: Error: message type, not ok: {0}", GetMessageType()));
                                eReturn = WLANERRES.NAVIGATE_NOTOK;
                            }
                        }
                        else
                        {
                            Trace(String.Format("ERR Login:: Error: decoding data "));
                            eReturn = WLANERRES.PARSING;
                        }
                    }
                }
            }
            return (eReturn);
        }

        public WLANERRES CloseConnection()
        {
            WLANERRES eWLANStatus = WLANERRES.NONE;

            // Only the stage is reset; no request is made and the session is left as it is.
            m_eProgressState = EPROGRESSSTATES.STAGE_START;
            return (eWLANStatus);
        }

        public WLANERRES GetAuthenticateError(out string strErr)
        {
            strErr = this.m_strErrText;
            return (this.m_dwErrNUmber);
        }

        public System.Net.WebExceptionStatus GetErrorFromInternet()
        {
            return (m_dwErrorFromInternet);
        }

        /// <summary>
        /// True only at STAGE_LOGINOK, reached by a successful Login or a 200 probe answer, and
        /// cleared by CloseConnection.
        /// </summary>
        public bool IsLoginCompleted()
        {
            if (EPROGRESSSTATES.STAGE_LOGINOK != m_eProgressState)
            {
                return false;
            }
            return true;
        }

        #region MEMBER

        private HttpSession m_pcWLanSession;
        protected string m_secstrPwd, m_secstrUser;
        /// <summary>
        /// Pieces of the form body joined by BuildLoginPostRequest.
        /// </summary>
        private const string HTTPPARSE_VALUE_USR = "button=Login&UserName";
        private const string HTTPPARSE_VALUE_PWD = "Password";
        private const string HTTPPARSE_LABEL_POSTFIX = "&FNAME=0&OriginatingServer=http://www.t-online.de/";
        private const string HTTPPARSE_POST_PARAM = "?";
        private const string HTTPPARSE_POST_ADD = "&";
        private const string HTTPPARSE_POST_EQUAL = "=";
        System.Net.WebExceptionStatus m_dwErrorFromInternet;

        /// <summary>
        /// Set only by refused logins in Login; NONE from the constructor until then.
        /// </summary>
        WLANERRES m_dwErrNUmber;
        string m_strErrText;

        /// <summary>
        /// Stages advance START, GETACTION, ACTIONOK, LOGIN, LOGINOK, with GETACTION jumping
        /// straight to LOGINOK on a 200 probe; a failure leaves the stage where it stopped.
        /// </summary>
        enum EPROGRESSSTATES
        {
            STAGE_START = 0,
            STAGE_GETACTION,
            STAGE_ACTIONOK,
            STAGE_LOGIN,
            STAGE_LOGINOK
        };

        EPROGRESSSTATES m_eProgressState;
        #endregion
        #region private functions

        /// <summary>
        /// Builds the form body from the constants in fixed order. For user "u" and password "p" it
        /// starts "button=Login&amp;UserName=u&amp;Password=p&amp;FNAME=0". Values are URL-encoded
        /// before insertion. Always returns true.
        /// </summary>
        private bool BuildLoginPostRequest(out string strLoginRequest, out string strPostData, string psecstrUser, string psecstrPwd)
        {
            // The request goes to whatever action URL was last stored.
            strLoginRequest = this.m_strAction;

            strPostData = "";
            strPostData = strPostData + HTTPPARSE_VALUE_USR;
            strPostData = strPostData + HTTPPARSE_POST_EQUAL;
            // Escaping keeps '&' and '=' in credentials from splitting fields, e.g. "a b&c"
            // becomes "a%20b%26c"; a null value makes Uri.EscapeDataString throw
            // ArgumentNullException.
            strPostData = strPostData + Uri.EscapeDataString(psecstrUser);
            strPostData = strPostData + HTTPPARSE_POST_ADD;
            strPostData = strPostData + HTTPPARSE_VALUE_PWD;
            strPostData = strPostData + HTTPPARSE_POST_EQUAL;
            strPostData = strPostData + Uri.EscapeDataString(psecstrPwd);
            strPostData = strPostData + HTTPPARSE_LABEL_POSTFIX;

            return (true);
        }

        private bool BuildLoginAction()
        {
            // The action becomes the login URL from the last parsed message.
            this.m_strAction = GetLoginURL();

            return (true);
        }

        private bool BuildLoginResRedirect()
        {
            // Copies the current action, so after a 200 probe this is the probe address and after
            // Login the login URL.
            this.m_strLoginResRedirect = this.m_strAction;

            return (true);
        }
        #endregion
        #region trace functions
        /// <summary>
        /// Because of the Conditional attribute, calls and their String.Format arguments are
        /// compiled only while TRACE_ON is defined, as this file does at its top.
        /// </summary>
        [System.Diagnostics.Conditional("TRACE_ON")]
        void Trace(string str)
        {
            Welvetro.MSystemHlp.OutputHelper.WriteLine("TMH-WPrAu: " + str);
        }
        #endregion
    }
}
