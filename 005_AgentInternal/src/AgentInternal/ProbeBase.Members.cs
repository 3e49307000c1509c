using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  /// <summary>
  /// One HTTP probe of an address: a thread runs the step of the current State until a step calls
  /// Finish (or the probe is aborted); Send makes a step's request and hands the answer to the step.
  /// Result is the context result the steps set (OK unless a step says otherwise).
  /// </summary>
  internal abstract partial class ProbeBase<T0>
  {
    internal const int RequestTimeout = 10000;

    private readonly Dictionary<T0, IHttpResponseCallback> steps = new Dictionary<T0, IHttpResponseCallback> ();
    private readonly ManualResetEvent completionEvent = new ManualResetEvent ( false );
    private readonly IDeviceTypeDetector detector = new DeviceTypeDetector ();
    private readonly string logPrefix;
    private IPAddress address;
    private T0 state;
    private HttpReqResult result = HttpReqResult.OK;
    private volatile bool finished;
    private volatile HttpWebRequest pending;
    private Thread thread;

    protected ProbeBase ( T0 firstState, string logPrefix )
    {
      this.state = firstState;
      this.logPrefix = logPrefix;
    }

    internal HttpReqResult Result
    {
      get { return result; }
    }

    internal void SetResult ( HttpReqResult value )
    {
      result = value;
    }

    internal void AddStep ( T0 forState, IHttpResponseCallback step )
    {
      steps [ forState ] = step;
    }

    protected virtual IHttpResponseCallback StepFor ( T0 forState )
    {
      IHttpResponseCallback step;
      return steps.TryGetValue ( forState, out step ) ? step : null;
    }

    /// <summary>
    /// Called once on the probe thread when a step has finished the probe.
    /// </summary>
    protected abstract void OnFinished ( HttpReqResult finishResult );

    #region f.IStateMachine

    public void Start ( IPAddress target )
    {
      address = target;
      thread = new Thread ( Run );
      thread.Name = logPrefix + " " + target;
      thread.IsBackground = true;
      thread.Start ();
    }

    public void Abort ()
    {
      finished = true;
      HttpWebRequest request = pending;
      if ( request != null )
        request.Abort ();
      completionEvent.Set ();
    }

    #endregion

    private void Run ()
    {
      try
      {
        while ( !finished )
        {
          T0 current = state;
          IHttpResponseCallback step = StepFor ( current );
          if ( step == null )
          {
            Finish ( HttpReqResult.Failed );
            break;
          }
          step.OnStart ( address );
          if ( !finished && EqualityComparer<T0>.Default.Equals ( current, state ) )
          {
            LogMessage ( "step " + current + " did not move on" );
            SetResult ( HttpReqResult.Failed );
            Finish ( HttpReqResult.Failed );
          }
        }
      }
      catch ( Exception ex )
      {
        Log ( ex, "probe of " + address );
        SetResult ( HttpReqResult.Failed );
        Finish ( HttpReqResult.Failed );
      }
    }

    /// <summary>
    /// Sends a request and gives the step the response (HTTP error answers included) or, when no
    /// answer came, OnComplete with Timeout or Failed.
    /// </summary>
    internal void Send ( IHttpResponseCallback step, Uri uri, string method, string content, bool allowRedirect )
    {
      RequestPath = uri.PathAndQuery;
      HttpWebResponse response = null;
      HttpReqResult failure = HttpReqResult.Failed;
      try
      {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create ( uri );
        request.Method = method;
        request.Timeout = RequestTimeout;
        request.ReadWriteTimeout = RequestTimeout;
        request.AllowAutoRedirect = allowRedirect;
        request.KeepAlive = false;
        request.Proxy = null;
        pending = request;
        if ( finished )
          return;
        if ( content != null )
        {
          byte [] body = Encoding.ASCII.GetBytes ( content );
          request.ContentLength = body.Length;
          using ( Stream stream = request.GetRequestStream () )
            stream.Write ( body, 0, body.Length );
        }
        response = (HttpWebResponse)request.GetResponse ();
      }
      catch ( WebException ex )
      {
        response = ex.Response as HttpWebResponse;
        if ( ex.Status == WebExceptionStatus.Timeout )
          failure = HttpReqResult.Timeout;
        if ( response == null )
          LogMessage ( uri + ": " + ex.Status );
      }
      finally
      {
        pending = null;
      }
      if ( finished )
      {
        if ( response != null )
          response.Close ();
        return;
      }
      if ( response == null )
      {
        step.OnComplete ( failure );
        return;
      }
      using ( response )
        step.OnResponse ( response );
    }

    internal void Log ( string message )
    {
      Welvetro.MSystemHlp.OutputHelper.WriteLine ( logPrefix + " " + address + " " + message );
    }

    #region IProbeSession

    public void LogMessage ( string message )
    {
      Log ( message );
    }

    public string ReadStream ( Stream stream )
    {
      using ( StreamReader reader = new StreamReader ( stream, Encoding.UTF8, true ) )
        return reader.ReadToEnd ();
    }

    public string ReadResponseBody ( string path, HttpWebResponse response )
    {
      RequestPath = path;
      ResponseText = ReadStream ( response.GetResponseStream () );
      return ResponseText;
    }

    public void Finish ( HttpReqResult finishResult )
    {
      if ( finished )
        return;
      finished = true;
      try
      {
        OnFinished ( finishResult );
      }
      finally
      {
        completionEvent.Set ();
      }
    }

    public ManualResetEvent CompletionEvent
    {
      get { return completionEvent; }
    }

    public IPAddress Address
    {
      get { return address; }
    }

    public IDeviceTypeDetector DeviceDetector
    {
      get { return detector; }
    }

    public T0 State
    {
      get { return state; }
      set { state = value; }
    }

    public string RequestPath { get; set; }

    public string ResponseText { get; set; }

    public string DeviceInfo { get; set; }

    #endregion

    public void Dispose ()
    {
      Abort ();
    }
  }
}
