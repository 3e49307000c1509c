using System;
using System.Net;
using System.Text.RegularExpressions;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  /// <summary>
  /// The main-page probe: the page on port 80 (redirects followed), else on port 8080; a page that
  /// sends the browser on with a meta refresh is followed once (AbsoluteUri). The last page read
  /// gives the result and its device type; with no page the result is Failed.
  /// </summary>
  internal sealed class HttpWorker : ProbeBase<HttpState>
  {
    private readonly AgentHttpWorker owner;
    private readonly DefaultResultHandler<HttpState> pageFound;
    private readonly FailureResultHandler<HttpState> noPage;
    private MainPageResult page;

    internal HttpWorker ( AgentHttpWorker owner )
      : base ( HttpState.StartRequest, "HttpWorker" )
    {
      this.owner = owner;
      new StartRequestProbe ( this );
      new Port8080Probe ( this );
      new AbsoluteUriProbe ( this );
      pageFound = new DefaultResultHandler<HttpState> ( this, HttpState.EndScanning );
      noPage = new FailureResultHandler<HttpState> ( this, HttpState.EndScanning );
    }

    protected override IHttpResponseCallback StepFor ( HttpState forState )
    {
      if ( HttpState.EndScanning == forState )
        return page != null ? (IHttpResponseCallback)pageFound : noPage;
      return base.StepFor ( forState );
    }

    internal void OnPage ( HttpWebResponse response )
    {
      string body = ReadResponseBody ( response.ResponseUri.PathAndQuery, response );
      HtmlPage html;
      MainPageResult result = new MainPageResult ();
      result.HTTPType = DeviceDetector.DetectDeviceType ( State, body, out html );
      result.HttpReqResult = HttpReqResult.OK;
      result.ContentType = response.ContentType;
      result.Title = html.Title;
      result.Content = body;
      result.HttpPort = response.ResponseUri.Port.ToString ();
      page = result;
      string target = RefreshTarget ( html, response.ResponseUri );
      if ( target != null && HttpState.AbsoluteUri != State )
      {
        RequestPath = target;
        State = HttpState.AbsoluteUri;
      }
      else
        State = HttpState.EndScanning;
    }

    internal Uri PageUri ( IPAddress address, int port )
    {
      return new UriBuilder ( Uri.UriSchemeHttp, address.ToString (), port, "/" ).Uri;
    }

    protected override void OnFinished ( HttpReqResult finishResult )
    {
      MainPageResult result = page ?? new MainPageResult ();
      result.HttpReqResult = Result;
      owner.OnMainPageFinished ( result );
    }

    /// <summary>
    /// The absolute URL of a meta refresh ("0; URL=...") of the page, null when there is none.
    /// </summary>
    private static string RefreshTarget ( HtmlPage html, Uri baseUri )
    {
      foreach ( string meta in html.MetaTags )
      {
        if ( meta.IndexOf ( "refresh", StringComparison.OrdinalIgnoreCase ) < 0 )
          continue;
        Match m = Regex.Match ( meta, "url\\s*=\\s*['\"]?([^'\" >]+)", RegexOptions.IgnoreCase );
        Uri target;
        if ( m.Success && Uri.TryCreate ( baseUri, m.Groups [ 1 ].Value, out target ) )
          return target.AbsoluteUri;
      }
      return null;
    }
  }
}
