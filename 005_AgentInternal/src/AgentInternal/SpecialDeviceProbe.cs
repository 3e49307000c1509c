/*
 * Step handler for the Identify step of special-device detection. Besides its worker, it holds
 * constants for querying a device: a status path, a DeviceInfo query string, a field count and the
 * query's delimiter characters.
 */
using MInfraIS2Agents.Http;

namespace AgentInternal
{
  internal sealed partial class SpecialDeviceProbe : StepHandlerBase<ProbeBase<SpecialDeviceDetectionState>, SpecialDeviceDetectionState>
  {
    private const string StatusPath = "/html/getstatus.cgi";
    private const string DeviceInfoQuery = "InternetGatewayDevice.DeviceInfo,SoftwareVersion|SerialNumber|ModelName";
    private const int ResultFieldCount = 5;
    private const string DeviceInfoPrefix = "InternetGatewayDevice.DeviceInfo";
    private SpecialDeviceWorker worker;
    /// <summary>
    /// These match the ',' and '|' delimiters that appear inside DeviceInfoQuery.
    /// </summary>
    private char [] separators = new char [] { ',', '|' };

    internal SpecialDeviceProbe ( SpecialDeviceWorker specialWorker )
      : base ( specialWorker, SpecialDeviceDetectionState.Identify )
    {
      this.worker = specialWorker;
    }
  }
}
