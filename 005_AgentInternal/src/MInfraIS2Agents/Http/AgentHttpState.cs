/*
 * Declares the step enums and the internal contracts used by the HTTP probing code. HttpState runs
 * the main-page probe from StartScanning through the request, redirect, port 8080, relative and
 * absolute URI steps to EndScanning. SpecialDeviceDetectionState has a single Identify step
 * between its start and end. Among the interfaces, a detector classifies page content for a given
 * step, and a requestor sends requests and logs. Plain and special callbacks receive results and
 * HTTP errors, and a response callback receives each step's start, completion and response. A
 * probe session holds the address, current step, path, response text and device info that steps
 * share.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Welvetro.MInfraIS2.Http;
using MInfraIS2Agents.Http;

namespace MInfraIS2Agents.Http
{
  /// <summary>
  /// The values are explicit and consecutive, from 0 for StartScanning to 6 for EndScanning.
  /// </summary>
  internal enum HttpState
  {
    StartScanning = 0,
    StartRequest = 1,
    AllowRedirect = 2,
    Port8080 = 3,
    RelativeUri = 4,
    AbsoluteUri = 5,
    EndScanning = 6
  }

  internal enum SpecialDeviceDetectionState
  {
    StartScanning = 0,
    Identify = 1,
    EndScanning = 2
  }
}

namespace AgentInternal
{
  internal interface IDeviceTypeDetector
  {
    Welvetro.MInfraIS2.Info.HTTPDeviceType DetectDeviceType ( HttpState state, string content, out HtmlPage page );

    Welvetro.MInfraIS2.Info.HTTPDeviceType DetectDeviceTypeWithPage ( HttpState state, string content, out HtmlPage page );

    Welvetro.MInfraIS2.Info.HTTPDeviceType DetectDeviceTypeFromState ( HttpState state, string content );

    Welvetro.MInfraIS2.Info.HTTPDeviceType ResolveDeviceType ( HttpState state, string content );
  }

  internal interface IHttpRequestor
  {
    void LogEntry ( string message, bool isError, bool isVerbose );

    void LogEntryDetails ( string message, string details, bool isError, bool isVerbose );

    string ReadStream ( Stream stream );

    void SendRequest ( IPAddress address, string path, string method, string content, bool allowRedirect, bool keepAlive );

    f.IStateMachine Session { get; }
  }

  internal interface IRequestCallback
  {
    void OnResult ( Welvetro.MInfraIS2.Info.HttpReqResult result );

    void OnHttpError ( HttpStatusCode statusCode, string description );
  }

  internal interface ISpecialRequestCallback : IRequestCallback
  {
    /// <summary>
    /// This extends the plain result with the detection type and the detected device.
    /// </summary>
    void OnSpecialResult ( Welvetro.MInfraIS2.Info.HTTPSpecialDetectType detectionType, Welvetro.MInfraIS2.Info.HttpReqResult result, HTTPSpecialDevice device );
  }

  internal interface IHttpResponseCallback
  {
    void OnStart ( IPAddress address );

    void OnComplete ( Welvetro.MInfraIS2.Info.HttpReqResult result );

    void OnResponse ( HttpWebResponse response );
  }

  internal interface IProbeSession<T0>
  {
    void LogMessage ( string message );

    string ReadStream ( Stream stream );

    string ReadResponseBody ( string path, HttpWebResponse response );

    void Finish ( Welvetro.MInfraIS2.Info.HttpReqResult result );

    /// <summary>
    /// A ManualResetEvent stays signalled once set until it is reset, so waiting on it after
    /// completion returns at once.
    /// </summary>
    ManualResetEvent CompletionEvent { get; }

    IPAddress Address { get; }

    IDeviceTypeDetector DeviceDetector { get; }

    T0 State { get; set; }

    string RequestPath { get; set; }

    string ResponseText { get; set; }

    string DeviceInfo { get; set; }
  }

  internal interface IAddressProbe<T0> : IDisposable
  {
    void Start ( IPAddress address );
  }
}
