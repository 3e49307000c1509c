using System.Collections.Generic;
using System.Text.RegularExpressions;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  /// <summary>
  /// Reads a page into its parts (title, head, body, scripts, meta tags) and tells the device type
  /// from the title: FRITZ!Box, the Speedport bridges and the Speedport routers.
  /// </summary>
  internal sealed class DeviceTypeDetector : IDeviceTypeDetector
  {
    private static readonly RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

    public HTTPDeviceType DetectDeviceType ( HttpState state, string content, out HtmlPage page )
    {
      page = Parse ( content );
      return FromTitle ( page.Title );
    }

    public HTTPDeviceType DetectDeviceTypeWithPage ( HttpState state, string content, out HtmlPage page )
    {
      return DetectDeviceType ( state, content, out page );
    }

    public HTTPDeviceType DetectDeviceTypeFromState ( HttpState state, string content )
    {
      HtmlPage page;
      return DetectDeviceType ( state, content, out page );
    }

    public HTTPDeviceType ResolveDeviceType ( HttpState state, string content )
    {
      return DetectDeviceTypeFromState ( state, content );
    }

    internal static HtmlPage Parse ( string content )
    {
      HtmlPage page = new HtmlPage ();
      content = content ?? string.Empty;
      page.Title = Group ( content, "<title[^>]*>(.*?)</title>" );
      page.Head = Group ( content, "<head[^>]*>(.*?)</head>" );
      page.Body = Group ( content, "<body[^>]*>(.*?)</body>" );
      page.Scripts = new List<string> ();
      foreach ( Match m in Regex.Matches ( content, "<script[^>]*>(.*?)</script>", Options ) )
        page.Scripts.Add ( m.Groups [ 1 ].Value );
      page.MetaTags = new List<string> ();
      foreach ( Match m in Regex.Matches ( content, "<meta[^>]*>", Options ) )
        page.MetaTags.Add ( m.Value );
      return page;
    }

    private static string Group ( string content, string pattern )
    {
      Match m = Regex.Match ( content, pattern, Options );
      return m.Success ? m.Groups [ 1 ].Value.Trim () : null;
    }

    private static HTTPDeviceType FromTitle ( string title )
    {
      if ( string.IsNullOrEmpty ( title ) )
        return HTTPDeviceType.none;
      if ( title.IndexOf ( "FRITZ!Box" ) >= 0 )
        return HTTPDeviceType.FRITZ_Box;
      if ( title.IndexOf ( "Speedport W 100 Bridge" ) >= 0 )
        return HTTPDeviceType.Speedport_W_100_Bridge;
      if ( title.IndexOf ( "Speedport" ) >= 0 && title.IndexOf ( "Bridge" ) >= 0 )
        return HTTPDeviceType.SpeedportBridge;
      if ( title.IndexOf ( "Speedport" ) >= 0 )
        return HTTPDeviceType.Speedport_Router;
      return HTTPDeviceType.none;
    }
  }
}
