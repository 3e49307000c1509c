/*
 * Keeps a hotspot login alive by fetching a ticker URL over the base class's HTTP session and
 * handing the XML reply to the auth object for parsing. Start needs a URL from SetTickerURL; it
 * resets the error counter, starts the base ticker and passes the proof-of-live timeout to
 * SetAction. Each timer callback runs one tick and reports its result as a ticker event. A tick
 * hides up to four counted failures by returning NONE, and from the fifth on it returns an error;
 * an authentication notification clears the count. The define keeps the Trace calls compiled in.
 */
#define TRACE_ON

using System;
using System.Diagnostics;
using Welvetro.MSystemHlp.Web;
using System.Net;

namespace MCommon.Dialer.HSSession
{
  internal class TalvoZoWISPrTicker : WlanAliveTicker
  {
    private TalvoZoWISPrAuth m_pcTalvoZoAuth;
    private String m_strTickerURL;
    private long m_dwProofOfLiveTimeout;

    /// <summary>
    /// Failures counted since Start or the last authentication notification. Counts 1 to 4 are
    /// tolerated, and 5 or more become errors.
    /// </summary>
    private int _RepeatingErrorCount = 0;

    public void SetTalvoZoWISPrAuth(TalvoZoWISPrAuth pcTalvoZoAuth)
    {
      m_pcTalvoZoAuth = pcTalvoZoAuth;
    }

    public TalvoZoWISPrTicker(HttpSession pcWLanSession, TalvoZoWISPrAuth pcTalvoZoAuth)
      : base(pcWLanSession)
    {
      m_pcTalvoZoAuth = pcTalvoZoAuth;
      // Default of 30, replaced by the value Start receives.
      m_dwProofOfLiveTimeout = 30;
    }

    /// <summary>
    /// Does nothing here: it always reports NONE with pResult set to 0.
    /// </summary>
    public override WLANERRES SignalTimerSec(long wParam, long lParam, out long pResult)
    {
      pResult = 0;
      return WLANERRES.NONE;
    }

    public override WLANERRES HandleTickerOnTimer()
    {
      WLANERRES r = ProcessOneTick(m_strTickerURL);

      // Forwards the tick result and the last web status, then returns what the event handler
      // gives back.
      r = SignalTickerEvent(TickerEvents.ETICKEVENTS.Ticker_OnTimerResult, r, (long)m_dwErrorFromInternet);

      return r;
    }


    /// <summary>
    /// Returns EXPECTEDREDIRECTIONMISSES without starting the base when no URL is set. Returns
    /// NAVIGATE_NOTOK when base.Start returns anything other than 0.
    /// </summary>
    public WLANERRES Start(TickerEvents pcTickerEvents, long dwProofOfLiveTimeout)
    {
      WLANERRES r = WLANERRES.NAVIGATE_NOTOK;

      if (String.IsNullOrEmpty(m_strTickerURL))
      {
        return WLANERRES.EXPECTEDREDIRECTIONMISSES;
      }

      // Keeps failures from an earlier run out of this run's tolerance count.
      _RepeatingErrorCount = 0;


      long l = base.Start(pcTickerEvents);
      if (0 == l)
      {
        SetTickerURL(m_strTickerURL);

        SetAction(dwProofOfLiveTimeout);

        m_dwProofOfLiveTimeout = dwProofOfLiveTimeout;

        r = WLANERRES.NONE;
      }

      return r;
    }

    public override WLANERRES Stop()
    {
      base.Stop();

      return WLANERRES.NONE;
    }

    public void SetTickerURL(String pcTickerURL)
    {
      m_strTickerURL = pcTickerURL;
    }

    private WLANERRES ProcessOneTick(String strStartUrl)
    {
      Trace("NOTICE ProcessOneTick " + strStartUrl);
      WLANERRES r = WLANERRES.NONE;

      HttpFile httpFile = null;

      Trace(String.Format("ProcessOneTick navigate to ({0})", strStartUrl));

      httpFile = m_pcWLanSession.Navigate(HttpRequest.HTTP_VERB.GET, strStartUrl, false, 0, null);
      if (HttpFile.NavigateCodes.NONE != httpFile.NavigateCode)
      {
        m_dwErrorFromInternet = httpFile.WebStatus;
        Trace(String.Format("ERR ProcessOneTick:: Error: ist {0}", m_dwErrorFromInternet));
        Trace(String.Format("NOTICE <{0}>", httpFile.WebExceptionStatusMessage));

        // Support repetitive optional errors
        r = WLANERRES.UNEXP_NET_ERR;

        // A secure channel failure is reported as a certificate problem, but only once tolerance
        // is exceeded, because otherwise r is reset to NONE below.
        if (WebExceptionStatus.SecureChannelFailure == m_dwErrorFromInternet)
        {
          r = WLANERRES.PROVIDERHTTPSCERTEXPINVAL;
        }

        _RepeatingErrorCount++;
        // For example, failures 1 to 4 each return NONE. The fifth raises Ticker_InetError and
        // returns UNEXP_NET_ERR or the certificate code.
        if (_RepeatingErrorCount > 4)
        {
          SignalTickerEvent(TickerEvents.ETICKEVENTS.Ticker_InetError, m_dwErrorFromInternet, httpFile.WebExceptionStatusMessage);
        }
        else
        {
          Trace(String.Format(" tolerate some errors #{0} ProcessOneTick error ", _RepeatingErrorCount));

          r = WLANERRES.NONE;
        }

        return r;
      }

      HttpStatusCode httpStatus = httpFile.QueryInfoStatusCode();
      Trace("NOTICE ProcessOneTick status code is " + httpStatus.ToString());
      if (HttpStatusCode.OK != httpStatus)
      {
        Trace("ERR ProcessOneTick Error: Got status code " + httpStatus.ToString());

        // Support repetitive optional errors
        _RepeatingErrorCount++;
        if (_RepeatingErrorCount > 4)
        {
          r = WLANERRES.NAVIGATE_NOTOK;
        }
        else
        {
          Trace(String.Format(" tolerate some errors #{0} ProcessOneTick Got status code error ", _RepeatingErrorCount));

          r = WLANERRES.NONE;
        }
      }
      else
      {

        String strXMLContent = httpFile.GetContent();

        // The raw reply is saved under a name built from the timer event ID minus 41.
        String strContFileNameXML = String.Format("tmo_ProcessOneTick{0}", (m_nTickerTimerEventID - 41u));
        httpFile.Save2File(strContFileNameXML);

        Trace("NOTICE ProcessOneTick pre parser start");

        if (m_pcTalvoZoAuth.ParseXMLContent(strXMLContent))
        {
          if (TalvoZoWISPrParser.EMESSAGETYPE.AUTHENTICATION_NOTIFICATION == m_pcTalvoZoAuth.GetMessageType())
          {
            // Any authentication notification clears the count, whether the login succeeded or
            // failed.
            _RepeatingErrorCount = 0;

            if (TalvoZoWISPrParser.ERESPONSECODE.LOGINSUCCESS == m_pcTalvoZoAuth.GetResponseCode())
            {
              Trace("NOTICE ProcessOneTick parser ok");

              SetTickerURL(strStartUrl);

              // Passes the stored proof-of-live timeout to SetAction again after a successful
              // login reply.
              SetAction(m_dwProofOfLiveTimeout);
              r = WLANERRES.NONE;
            }
            else if (TalvoZoWISPrParser.ERESPONSECODE.LOGINFAILED == m_pcTalvoZoAuth.GetResponseCode())
            {
              Trace("ERR SignalTimerSec:: Error: message type redirection, resonse code not ok: " + m_pcTalvoZoAuth.GetResponseCode().ToString());
              // An explicit login failure is not tolerated and is returned at once.
              r = WLANERRES.TALVOZO_ACCESSNOTGRANTED;
            }
            else
            {
              Trace("ERR SignalTimerSec:: Error: message type redirection, resonse code not ok: " + m_pcTalvoZoAuth.GetResponseCode().ToString());
              r = WLANERRES.NAVIGATE_NOTOK;
            }
          }
          else
          {
            Trace("ERR SignalTimerSec:: Error: message type, not ok: " + m_pcTalvoZoAuth.GetMessageType().ToString());

            // A reply of the wrong message type counts toward the same tolerance as network
            // errors.
            _RepeatingErrorCount++;
            if (_RepeatingErrorCount > 4)
            {
              r = WLANERRES.NAVIGATE_NOTOK;
            }
            else
            {
              Trace(String.Format(" tolerate some errors #{0} ProcessOneTick message type, not ok error ", _RepeatingErrorCount));

              r = WLANERRES.NONE;
            }
          }
        }
        else
        {
          // Support repetitive optional errors
          _RepeatingErrorCount++;
          // Content the parser rejects also counts as a tolerated failure until the fifth.
          if (_RepeatingErrorCount > 4)
          {
            r = WLANERRES.NAVIGATE_NOTOK;
          }
          else
          {
            Trace(String.Format(" tolerate some errors #{0} ProcessOneTick unknown response to the keepalive  url error ", _RepeatingErrorCount));

            r = WLANERRES.NONE;
          }
        }
      }
      return r;
    }

    /// <summary>
    /// Calls to Trace are dropped at compile time unless TRACE_ON is defined, as it is at the top
    /// of this file.
    /// </summary>
    [Conditional("TRACE_ON")]
    private void Trace(String str)
    {
      Welvetro.MSystemHlp.OutputHelper.WriteLine("TMH-WPrTr: " + str);
    }
  }
}
