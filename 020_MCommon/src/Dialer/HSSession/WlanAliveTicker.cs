/*
 * Runs a background thread that wakes at intervals and calls an overridable per-tick handler, with
 * results reported to an optional TickerEvents sink. Start builds the thread through Init, starts
 * it and then registers the sink. The first wait is about 2 seconds; later waits use the interval
 * in seconds stored by SetAction. Every tick runs under one static lock shared by all instances,
 * and a tick that finds the lock taken is skipped. Stop, or a non-NONE result from
 * HandleTickerOnTimer, sets the abort event, which ends the wait loop and so the thread.
 */
#define TRACE_ON

using Welvetro.MSystemHlp;
using System;
using System.Net;
using System.Threading;

namespace MCommon.Dialer.HSSession
{
  internal class WlanAliveTicker
  {
    /// <summary>
    /// Receiver for both SignalTickerEvent overloads; when null, notifications are dropped and each
    /// overload returns its fallback value.
    /// </summary>
    private TickerEvents m_pcTickerEvents;
    private long m_nTickerTimer;
    /// <summary>
    /// Static, so a single lock is shared by every ticker instance: while one instance is inside a
    /// tick, ticks on any other instance are dropped.
    /// </summary>
    private static object SyncObject = new object();
        /// <summary>
        /// Setting this event is the only way the wait loop in timerCallback ends normally;
        /// timerCallback places it at index m_idxAbort of m_mtxList.
        /// </summary>
        private AutoResetEvent _AbortMutex = new AutoResetEvent(false);
        private const int m_idxAbort = 0;
    protected HttpSession m_pcWLanSession;
    public WebExceptionStatus m_dwErrorFromInternet;
    /// <summary>
    /// Used as a tick counter: it starts at 42, rises by one per tick and wraps back to 42.
    /// </summary>
    protected uint m_nTickerTimerEventID;
    private long m_dwTickerTimeout;
        private Thread timerThread;
        private AutoResetEvent[] m_mtxList;
        /// <summary>
        /// Seconds to wait between ticks after the first one; zero or a negative value keeps the
        /// previous wait.
        /// </summary>
        private int ActiveInterval;

    public void SetTickerEvent(TickerEvents pcTickerEvents)
    {
      this.m_pcTickerEvents = pcTickerEvents;
    }

    /// <summary>
    /// Without a sink the caller's wParam comes back unchanged.
    /// </summary>
    public WLANERRES SignalTickerEvent(TickerEvents.ETICKEVENTS eEvent, WLANERRES wParam, long lParam)
    {
      if (this.m_pcTickerEvents != null)
        return this.m_pcTickerEvents.OnTickerEvent(eEvent, wParam, lParam);
      return wParam;
    }

    /// <summary>
    /// Without a sink this overload reports NONE.
    /// </summary>
    public WLANERRES SignalTickerEvent(TickerEvents.ETICKEVENTS eEvent, WebExceptionStatus wParam, string strP)
    {
      if (this.m_pcTickerEvents != null)
        return this.m_pcTickerEvents.OnTickerEvent(eEvent, wParam, strP);
      return WLANERRES.NONE;
    }

    public virtual WLANERRES SignalTimerSec(long wParam, long lParam, out long pResult)
    {
      pResult = 0L;
      return WLANERRES.NONE;
    }

    public WlanAliveTicker(HttpSession pcWLanSession)
    {
      this.m_pcWLanSession = pcWLanSession;
      this.m_nTickerTimerEventID = 42U;
      this.m_dwTickerTimeout = 0L;
    }

    /// <summary>
    /// Only builds the thread; Start starts it. A background thread does not keep the process
    /// alive, and the fixed 0 return means Start always goes on.
    /// </summary>
    private long Init(string pszClassName)
    {
            this.timerThread = new Thread(new ThreadStart(this.timerCallback));
            this.timerThread.Name = pszClassName + " timer";
            this.timerThread.IsBackground = true;
      return 0;
    }

    private void Cleanup()
    {
    }

    private long AdditionalSecTimerEvent(long nIDEvent, long uElapseSec)
    {
      return nIDEvent;
    }

    /// <summary>
    /// Can also be called from inside a tick, as timerCb does: the thread then finishes that tick
    /// and leaves at its next wait.
    /// </summary>
    public virtual WLANERRES Stop()
    {
            if (this._AbortMutex != null)
            {
                this._AbortMutex.Set();
            }
            this.SetTickerEvent(null);
      this.Cleanup();
      return WLANERRES.NONE;
    }

    /// <summary>
    /// The thread starts before the sink is registered, so a notification raised in between finds
    /// no sink.
    /// </summary>
    public virtual long Start(TickerEvents pcTickerEvents)
    {
      long initResult = this.Init("TickerWnd");
      if (0L == initResult)
      {
                this.timerThread.Start();
        this.SetTickerEvent(pcTickerEvents);
      }
      return initResult;
    }

    public virtual WLANERRES HandleTickerOnTimer()
    {
      return WLANERRES.NONE;
    }

    /// <summary>
    /// The interval is read by timerCallback after each wait, so a change applies from the next
    /// wait. AdditionalSecTimerEvent echoes the counter, which stays between 42 and 999999 here, so
    /// the result is true.
    /// </summary>
    public bool SetAction(long dwTimout)
    {
      bool armed = false;
      this.Trace(string.Format("NOTICE SetAction ({0})", dwTimout));
            this.ActiveInterval = (int)dwTimout;
      this.m_nTickerTimer = this.AdditionalSecTimerEvent(this.m_nTickerTimerEventID, this.m_dwTickerTimeout);
      if (0L != this.m_nTickerTimer)
        armed = true;
      return armed;
    }

        /// <summary>
        /// TryEnter instead of Enter means a tick that cannot get the shared lock is lost rather
        /// than queued.
        /// </summary>
        private void timerCb(object state)
    {
      if (!System.Threading.Monitor.TryEnter(SyncObject))
        return;
      try
      {
                WLANERRES ticker = WLANERRES.NONE;
        ++this.m_nTickerTimerEventID;
        // Example: the first tick raises 42 to 43 and the trace shows 2; after 999999 the
        // increment gives 1000000, which resets to 42.
        if (this.m_nTickerTimerEventID > 999999U)
          this.m_nTickerTimerEventID = 42U;
                this.Trace(string.Format("NOTICE HandleTickerOnTimer  {0} times", (int)this.m_nTickerTimerEventID - 41));
        ticker = this.HandleTickerOnTimer();
        if (WLANERRES.NONE != ticker)
                    this.Trace(string.Format("WARNING OnTimer, HandleTickerOnTimer error ({0}) stop all timer NOW ", ticker));
        // Stopping from inside the tick sets the abort event, so the loop in timerCallback ends at
        // its next wait.
        if (WLANERRES.NONE != ticker)
          this.Stop();
      }
      catch (Exception ex)
      {
        // Exceptions from the handler are traced and swallowed, so the thread keeps ticking.
        this.Trace("timerCb: Unexpected Exception " + ex);
      }
      finally
      {
        System.Threading.Monitor.Exit(SyncObject);
      }
    }

        internal void timerCallback()
        {
            this.Trace(">>timerCallback: thred startet yet");
            this.m_mtxList = new AutoResetEvent[1];
            this.m_mtxList[0] = this._AbortMutex;

            try
            {
                bool stop = false;
                int wait = 2;    // wait at first around 2 seconds, than the interval time

                while (!stop)
                {
                    // TimeSpan(days, hours, minutes, seconds) makes wait a count of seconds;
                    // example: after SetAction(30) the waits are 2, then 30, 30 and so on.
                    TimeSpan timeSpan = new TimeSpan(0, 0, 0, wait);
                    int result = WaitHandle.WaitAny(m_mtxList, timeSpan, false);
                    if (result == 0)
                    {
                        this.Trace("timerCb: abort or pause message, stop ");
                        stop = true;
                    }
                    else if (WaitHandle.WaitTimeout == result)
                    {
                        this.timerCb(this);
                    }
                    else
                    {
                        // With a single handle in the array, WaitAny returns only 0 or
                        // WaitTimeout, so this branch just ends the loop.
                        this.Trace("timerCallback: error , stop ");
                        stop = true;
                    }
                    if (this.ActiveInterval > 0)
                        wait = this.ActiveInterval;
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ResetAbort cancels the abort, so the thread leaves through the closing trace
                // instead of unwinding further.
                System.Threading.Thread.ResetAbort();
                this.Trace("timerCallback: A thread abort Exception was raised.");
            }
            catch (Exception ex)
            {
                this.Trace("timerCallback: Unexpected Exception " + ex);
            }
            this.Trace("<<timerCallback: thred ended now");
        }

    /// <summary>
    /// Calls to Trace are kept only where TRACE_ON is defined, which the #define at the top does
    /// for this file.
    /// </summary>
    [System.Diagnostics.Conditional("TRACE_ON")]
    private void Trace(string str)
    {
      OutputHelper.WriteLine("TMH-WATr: " + str);
    }

    /// <summary>
    /// Default sink whose handlers do nothing; override them to react to ticker events.
    /// </summary>
    public class TickerEvents
    {
      public virtual WLANERRES OnTickerEvent(ETICKEVENTS eEvent, WLANERRES wParam, long lParam)
      {
        return wParam;
      }

      public virtual WLANERRES OnTickerEvent(ETICKEVENTS eEvent, WebExceptionStatus wParam, string strP)
      {
        return WLANERRES.NONE;
      }

      public enum ETICKEVENTS
      {
        Ticker_InetError = 2,
        Ticker_NavError = 3,
        Ticket2Gateway_InetError = 4,
        Ticket2Gateway_NavError = 5,
        Ticker_OnTimerResult = 6,
        Ticket2Gateway_OnTimerResult = 7,
        Ticket2Gateway_ = 8,
      }
    }
  }
}
