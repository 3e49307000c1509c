using System;
using System.Net;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  /// <summary>
  /// Posts the DeviceInfo query to the status CGI. The answer repeats the query's layout: the
  /// first of at least ResultFieldCount fields (split at ',' and '|') names DeviceInfo, then come
  /// software version, serial number and model name, each maybe in quotes.
  /// </summary>
  internal sealed partial class SpecialDeviceProbe
  {
    public override void OnStart ( IPAddress ipAddress )
    {
      Uri uri = new UriBuilder ( Uri.UriSchemeHttp, ipAddress.ToString (), 80, StatusPath ).Uri;
      Probe.Send ( this, uri, "POST", DeviceInfoQuery, false );
    }

    public override void OnResponse ( HttpWebResponse result )
    {
      string answer = Probe.ReadResponseBody ( StatusPath, result );
      string [] parts = answer.Trim ().Split ( separators );
      if ( HttpStatusCode.OK == result.StatusCode && parts.Length >= ResultFieldCount && parts [ 0 ].Contains ( DeviceInfoPrefix ) )
      {
        HTTPSpecialDevice device = new HTTPSpecialDevice ();
        device.Content = parts [ 0 ].Trim ( '"' );
        device.FirmwareVersion = parts [ 1 ].Trim ( '"' );
        device.SerialNumber = parts [ 2 ].Trim ( '"' );
        device.ModelName = parts [ 3 ].Trim ( '"' );
        Probe.DeviceInfo = answer;
        worker.OnDevice ( device );
      }
      Probe.State = SpecialDeviceDetectionState.EndScanning;
    }

    public override void OnComplete ( HttpReqResult newEvent )
    {
      Probe.State = SpecialDeviceDetectionState.EndScanning;
    }
  }
}
