/*
 * Base provider that turns session and authentication outcomes into calls on an IProviderEvents
 * listener, each tagged with an ENAVEVENTS code and a wParam/lParam pair. Its authentication and
 * session-management methods are virtual and, in this class, report NAVIGATE_NOTOK or false, so
 * actual behavior comes from overrides. As HttpSession's navigate callback, it forwards each
 * request's HttpFile to the listener as PreRequest and PostRequest. It also passes user-break and
 * Break calls on to the HttpSession held in m_session, when one is set.
 */
using System;
using System.Net;
using System.Threading;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.WLAN;

namespace MCommon.Dialer.HSSession
{
    internal class WLanProvider : WlanAliveTicker.TickerEvents, HttpSession.ISessionNavigateCB
    {
        /// <summary>
        /// The redirect URL to authenticate, usually this is NULL, unless HTTPRedirect was detected
        /// </summary>
        private string m_strRedirectURL2DoAuthenticate;

        public interface IProviderEvents
        {
            void OnProviderEvent(ENAVEVENTS eEvent, Int64 wParam, object lParam);
        }
        /// <summary>
        /// Values are fixed explicitly and reach the listener as the event code. This class raises
        /// every value except ServerNameResolved and LOGINNotFound.
        /// </summary>
        public enum ENAVEVENTS { HttpRedirection = 2, ServerNameResolved = 3, LOGINNotFound = 4, LOGINFinished = 5, ProviderSessManagResult = 6, ProgressText = 7, PreRequest = 8, PostRequest = 9, ProviderTimerEvent = 10 };

        /// <summary>
        /// Never assigned in this class, so GetErrorFromInternet returns
        /// WebExceptionStatus.Success, the zero value, unless a derived class sets it.
        /// </summary>
        protected WebExceptionStatus m_dwErrorFromInternet;
        public HttpSession m_session;
        protected string m_str_ErrText = string.Empty;
        /// <summary>
        /// Every Signal method checks this for null, so with no listener the events are dropped
        /// silently.
        /// </summary>
        private IProviderEvents m_pcProviderEvents = null;
        private ManualResetEvent m_hUserBreakEvent;
        public WlanHotspotAuthentication HotspotAuth { get; private set; }
        public WLanProvider(IProviderEvents providerEvents, WlanHotspotAuthentication hotspotAuth)
        {
            m_pcProviderEvents = providerEvents;
            HotspotAuth = hotspotAuth;
        }

        public void SetProviderEvent(IProviderEvents pcProviderEvents) { m_pcProviderEvents = pcProviderEvents; }
        public void SignalHTTPRedirection(string lpStr)
        {
            if (m_pcProviderEvents != null) m_pcProviderEvents.OnProviderEvent(ENAVEVENTS.HttpRedirection, 0, lpStr);
        }

        /// <summary>
        /// wParam carries the WLANERRES value. lParam carries a boxed long, 1 when
        /// PrematurelyOnline is true and 0 otherwise; a listener must unbox it as Int64, because
        /// unboxing it as Int32 throws.
        /// </summary>
        public void SignalLoginFinished(WLANERRES dwRet, bool PrematurelyOnline)
        {
            long val = PrematurelyOnline ? 1 : 0;
            if (m_pcProviderEvents != null) m_pcProviderEvents.OnProviderEvent(ENAVEVENTS.LOGINFinished, (Int32)dwRet, val);
        }

        /// <summary>
        /// lParam is boxed as a long here as well, and likewise in SignalProviderTimerEvent.
        /// </summary>
        public void SignalProviderSessManagResult(WLANERRES wParam, long lParam)
        {
            if (m_pcProviderEvents != null)
            {
                m_pcProviderEvents.OnProviderEvent(ENAVEVENTS.ProviderSessManagResult, (Int32)wParam, lParam);
            }
        }

        public void SignalProviderProgressText(string lpStr)
        {
            if (m_pcProviderEvents != null)
                m_pcProviderEvents.OnProviderEvent(ENAVEVENTS.ProgressText, 33, lpStr);
        }

        /// <param name="hWorking">HttpFile</param>
        public void SignalProviderNavigatePreRequest(object hWorking)
        {
            if (m_pcProviderEvents != null) m_pcProviderEvents.OnProviderEvent(ENAVEVENTS.PreRequest, 0, hWorking);
        }

        /// <param name="hWorking">HttpFile</param>
        public void SignalProviderNavigatePostRequest(object hWorking)
        {
            if (m_pcProviderEvents != null) m_pcProviderEvents.OnProviderEvent(ENAVEVENTS.PostRequest, 0, hWorking);
        }

        public void SignalProviderTimerEvent(WLANERRES wParam, long lParam)
        {
            if (m_pcProviderEvents != null) m_pcProviderEvents.OnProviderEvent(ENAVEVENTS.ProviderTimerEvent, (int)wParam, lParam);
        }

        public void SetRedirectURL2DoAuthenticate(string strUrl)
        {
            this.m_strRedirectURL2DoAuthenticate = strUrl;
        }
        /// <summary>
        /// Null until SetRedirectURL2DoAuthenticate is called. Because it is virtual, a derived
        /// class may compute the value instead.
        /// </summary>
        public virtual string GetRedirectURL2DoAuthenticate()
        {
            return this.m_strRedirectURL2DoAuthenticate;
        }

        public virtual Boolean WithAuthentication()
        {
            return false;
        }

        public virtual WLANERRES StopAliveTicker()
        {
            return WLANERRES.NAVIGATE_NOTOK;
        }


        public virtual WLANERRES Go2Authenticate()
        {
            return WLANERRES.NAVIGATE_NOTOK;
        }

        public virtual WLANERRES DoAuthenticate(string psecstrUser, string psecstrPwd, string psecstrWebUser, string psecstrWebPassword)
        {
            return WLANERRES.NAVIGATE_NOTOK;
        }

        public virtual WLANERRES GetAuthenticateError(out string strErr)
        {
            strErr = "";
            return WLANERRES.NAVIGATE_NOTOK;
        }


        public virtual WLANERRES ProcessAuthenticateOK()
        {
            return WLANERRES.NAVIGATE_NOTOK;
        }

        public virtual WLANERRES Logout()
        {
            return WLANERRES.NAVIGATE_NOTOK;
        }

        public virtual WLANERRES StartSessionManagement()
        {
            return WLANERRES.NAVIGATE_NOTOK;
        }


        public virtual WLANERRES ProcessSessManagOK()
        {
            return WLANERRES.NAVIGATE_NOTOK;
        }
        #region CMWlanProvider --Members

        public virtual string GetErrText()
        {
            return m_str_ErrText;
        }

        #endregion CMWlanProvider --Members

        /// <summary>
        /// Returns the root cause for the most recent session error.
        /// </summary>
        public virtual WebExceptionStatus GetErrorFromInternet()
        {
            return this.m_dwErrorFromInternet;
        }

        void HttpSession.ISessionNavigateCB.OnNavigate_PreRequest(HttpFile httpFile)
        {
            this.SignalProviderNavigatePreRequest(httpFile);
        }

        void HttpSession.ISessionNavigateCB.OnNavigate_PostRequest(HttpFile httpFile)
        {
            this.SignalProviderNavigatePostRequest(httpFile);
        }

        public void SetUserBreakEvent(ManualResetEvent hUserBreakEvent)
        {
            this.m_hUserBreakEvent = hUserBreakEvent;
            // Only a session already held in m_session receives the event, so this must be called
            // after m_session is assigned.
            if (m_session != null)
            {
                m_session.SetUserBreakEvent(hUserBreakEvent);
            }
        }

        /// <summary>
        /// Does nothing when m_session is null. Otherwise it sets the session's destroy event,
        /// which ends a waiting Navigate with NAVIGATE_NOTOK.
        /// </summary>
        public void Break()
        {
            if (m_session != null)
            {
                m_session.Break();
            }
        }
    }
}
