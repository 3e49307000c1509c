using System;
using System.Net;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  /// <summary>
  /// The special-device probe: asks the device's status CGI for its DeviceInfo (SpecialDeviceProbe);
  /// a device that answers in that format is the result, else the result is Failed.
  /// </summary>
  internal sealed class SpecialDeviceWorker : ProbeBase<SpecialDeviceDetectionState>
  {
    private readonly AgentHttpWorker owner;
    private readonly HTTPSpecialDetectType detectionType;
    private readonly DefaultResultHandler<SpecialDeviceDetectionState> deviceFound;
    private readonly FailureResultHandler<SpecialDeviceDetectionState> noDevice;
    private HTTPSpecialDevice device;

    internal SpecialDeviceWorker ( AgentHttpWorker owner, HTTPSpecialDetectType detectionType )
      : base ( SpecialDeviceDetectionState.Identify, "SpecialDeviceWorker" )
    {
      this.owner = owner;
      this.detectionType = detectionType;
      new SpecialDeviceProbe ( this );
      deviceFound = new DefaultResultHandler<SpecialDeviceDetectionState> ( this, SpecialDeviceDetectionState.EndScanning );
      noDevice = new FailureResultHandler<SpecialDeviceDetectionState> ( this, SpecialDeviceDetectionState.EndScanning );
    }

    internal HTTPSpecialDetectType DetectionType
    {
      get { return detectionType; }
    }

    internal void OnDevice ( HTTPSpecialDevice found )
    {
      device = found;
    }

    protected override IHttpResponseCallback StepFor ( SpecialDeviceDetectionState forState )
    {
      if ( SpecialDeviceDetectionState.EndScanning == forState )
        return device != null ? (IHttpResponseCallback)deviceFound : noDevice;
      return base.StepFor ( forState );
    }

    protected override void OnFinished ( HttpReqResult finishResult )
    {
      HTTPSpecialDevice result = device ?? new HTTPSpecialDevice ();
      result.SpecialType = detectionType;
      result.HttpReqResult = Result;
      owner.OnSpecialPageFinished ( result, detectionType );
    }
  }
}
