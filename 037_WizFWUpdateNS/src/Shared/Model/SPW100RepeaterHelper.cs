/*
 * Talks to a repeater over HTTP at a fixed IP address: it posts a status query, waits for the
 * asynchronous reply, parses firmware version and serial number from it, and uploads a firmware
 * image. RepeaterGetData starts an HttpRequest whose two callbacks run apart from the caller.
 * WebCBEventHandler stores the reply body in _statusReply, and ResultEventHandler stores the end
 * state in _asyncArgs and then signals m_mtxHttpRequestResult, which one of three
 * WaitForHttpRequestEvents variants waits on. The RepeaterCheckSerial overloads choose the wait
 * variant and compare the parsed serial; IsFWVersionOK relies on fields set by an earlier
 * successful read. The define enables the Debugout calls in this file.
 */
#define DEBUGOUT

using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.Web;

namespace WizFWUpdateNS.Shared.Model
{
    internal class SPW100RepeaterHelper
    {
        /// <summary>
        /// Auto-reset event that ResultEventHandler sets when the request ends; RepeaterGetData
        /// creates a fresh one per request before starting it, since the callback may fire before
        /// the wait begins.
        /// </summary>
        private AutoResetEvent m_mtxHttpRequestResult;

        /// <summary>
        /// End state of the last request, written on the callback thread; volatile so the waiting
        /// thread sees the value stored before the event was set. Null means no result has arrived.
        /// </summary>
        private volatile HttpRequest.ResultEventArgs _asyncArgs;

        /// <summary>
        /// Reply body flattened by WebCBEventHandler; cleared to empty at the start of each read.
        /// </summary>
        private volatile string _statusReply;

        /// <summary>
        /// Title, FirmwareVersion and SerialNumber are filled only when a reply passes the parse in
        /// RepeaterGetData; otherwise earlier values stay.
        /// </summary>
        internal string Title;

        internal string FirmwareVersion;

        internal string SerialNumber;

        /// <summary>
        /// Set to RouterNormal only by a successful parse; IsFWVersionOK returns false for any
        /// other value.
        /// </summary>
        internal HTTPSpecialDetectType SpecialType;

        private string _IPAddress;
        /// <summary>
        /// A wait step run after the request starts; its result becomes the read result unless an
        /// end state has arrived by the time it returns.
        /// </summary>
        public delegate RepeaterUpgradeResult WaitAction();
        /// <summary>
        /// Stores the address unchecked; it is inserted into every http URL this helper builds.
        /// </summary>
        internal SPW100RepeaterHelper(string ipAddess)
		{
			_IPAddress = ipAddess;
		}

        /// <summary>
        /// True only when a status read succeeded and the stored version equals the given string
        /// exactly; for example, stored 1.2 against 1.20 gives false.
        /// </summary>
        internal bool IsFWVersionOK(string newFirmwareVersion)
        {
            bool result = true;
            if (SpecialType != HTTPSpecialDetectType.RouterNormal)
            {
                result = false;
            }
            else if (FirmwareVersion != newFirmwareVersion)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Posts the file to the device's upload CGI. A null or empty reply maps to UpdateError and
        /// a WebException to DownloadError; other exceptions reach the caller, and everything else
        /// returns Success.
        /// </summary>
        internal RepeaterUpgradeResult RepeaterUpdgrade(string upgradeFile)
        {
            RepeaterUpgradeResult result = RepeaterUpgradeResult.Success;
            try
            {
                HttpUploader httpUploader = new HttpUploader();
                new Uri($"http://{_IPAddress}/html/management/uploadimage");
                string response = httpUploader.UploadFile(upgradeFile, $"http://{_IPAddress}/html/management/uploadimage.cgi", null, "RequestFile=html/management/firmware.gz.html");
                if (string.IsNullOrEmpty(response))
                {
                    result = RepeaterUpgradeResult.UpdateError;
                }
            }
            catch (System.Net.WebException ex)
            {
                Debugout($"RepeaterUpdgrade UploadFile ex: {ex.ToString()}");
                result = RepeaterUpgradeResult.DownloadError;
            }
            return result;
        }

        /// <summary>
        /// Plain wait with only the given timeout and no way to cancel.
        /// </summary>
        internal RepeaterUpgradeResult RepeaterCheckSerial(int TimeoutMSek, string serialToBe)
        {
            return RepeaterCheckSerial(() => WaitForHttpRequestEvents(TimeoutMSek), serialToBe);
        }

        /// <summary>
        /// Reads the status, then compares the parsed serial with serialToBe by exact string
        /// equality; a mismatch gives ErrorWrongDevice. Read results other than Success are passed
        /// through unchanged.
        /// </summary>
        internal RepeaterUpgradeResult RepeaterCheckSerial(WaitAction Action_Wait, string serialToBe)
        {
            RepeaterUpgradeResult result = RepeaterUpgradeResult.ErrorNetworkTimeout;
            result = RepeaterGetData(Action_Wait);
            if (result == RepeaterUpgradeResult.Success)
            {
                if (!string.IsNullOrEmpty(_statusReply))
                {
                    if (SerialNumber == serialToBe)
                    {
                        result = RepeaterUpgradeResult.Success;
                    }
                    else
                    {
                        result = RepeaterUpgradeResult.ErrorWrongDevice;
                        Debugout($"RepeaterCheckSerial wrong device: {_statusReply}");
                    }
                }
                else
                {
                    result = RepeaterUpgradeResult.ErrorDeviceNotExist;
                    Debugout($"RepeaterCheckSerial no device: because _statusReply Is empty");
                }
            }
            else
            {
                Debugout($"RepeaterCheckSerial RepeaterGetData ret {result}");
            }
            return result;
        }

        /// <summary>
        /// Waits up to 60 s in 500 ms slices, so a pending cancel on the worker is noticed within
        /// about half a second.
        /// </summary>
        internal RepeaterUpgradeResult RepeaterCheckSerial(BackgroundWorker worker, string serialToBe)
        {
            return RepeaterCheckSerial(() => WaitForHttpRequestEvents(60000, worker), serialToBe);
        }

        /// <summary>
        /// Waits up to 60 s or until eventTerminateWaiting is set, which yields Canceled.
        /// </summary>
        internal RepeaterUpgradeResult RepeaterCheckSerial(WaitHandle eventTerminateWaiting, string serialToBe)
        {
            return RepeaterCheckSerial(() => WaitForHttpRequestEvents(60000, eventTerminateWaiting), serialToBe);
        }

        /// <summary>
        /// Runs one status query and parses it into Title, FirmwareVersion and SerialNumber. The
        /// result starts as UnknowExeption and becomes Success only when the request ends well and
        /// the reply parses.
        /// </summary>
        private RepeaterUpgradeResult RepeaterGetData(WaitAction Action_Wait)
        {
            RepeaterUpgradeResult repeaterUpgradeResult = RepeaterUpgradeResult.UnknowExeption;
            // State is reset before the request starts, so values from a previous read cannot be
            // taken for this one's.
            _statusReply = string.Empty;
            _asyncArgs = null;
            m_mtxHttpRequestResult = new AutoResetEvent(initialState: false);
            m_mtxHttpRequestResult.Reset();
            using (HttpRequest httpRequest = new HttpRequest())
            {
                string userAgent = "Mozilla/4.0 (compatible; Netzmanager V1.201 Repeater)";
                httpRequest.UserAgent = userAgent;
                httpRequest.DontUseProxy = true;
                Uri uri = new Uri($"http://{_IPAddress}/html/getstatus.cgi");
                httpRequest.Method = HttpRequest.HTTP_VERB.POST;
                // The same field list is set both as text and as ASCII bytes.
                httpRequest.PostData = "InternetGatewayDevice.DeviceInfo,SoftwareVersion|SerialNumber|ModelName";
                httpRequest.UseSystemDefaultProxy = true;
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                httpRequest.PostDataRaw = asciiEncoding.GetBytes("InternetGatewayDevice.DeviceInfo,SoftwareVersion|SerialNumber|ModelName");
                // Start registers both callbacks; when it returns true, the caller's wait step
                // decides how long to block.
                if (httpRequest.Start(WebCBEventHandler, ResultEventHandler, "Repeater", uri, null))
                {
                    repeaterUpgradeResult = Action_Wait();
                    // If an end state has arrived by the time the wait returns, its mapping
                    // replaces the wait result, including a timeout or cancel result.
                    if (_asyncArgs != null)
                    {
                        if (_asyncArgs.Success)
                        {
                            repeaterUpgradeResult = RepeaterUpgradeResult.Success;
                        }
                        else
                        {
                            switch (_asyncArgs.Reason)
                            {
                                // A connection failure on abort maps to ErrorServerConnect; any
                                // other abort maps to DownloadError.
                                case HttpRequest.EndHttpRequestReason.Abort:
                                    if (_asyncArgs.Status == System.Net.WebExceptionStatus.ConnectFailure)
                                    {
                                        repeaterUpgradeResult = RepeaterUpgradeResult.ErrorServerConnect;
                                    }
                                    else
                                    {
                                        repeaterUpgradeResult = RepeaterUpgradeResult.DownloadError;
                                    }
                                    break;
                                case HttpRequest.EndHttpRequestReason.Timeout:
                                    repeaterUpgradeResult = RepeaterUpgradeResult.ErrorServerConnect;
                                    break;
                                // A redirect error counts as success here; the reply parse below
                                // still decides the final result.
                                case HttpRequest.EndHttpRequestReason.RedirectError:
                                    repeaterUpgradeResult = RepeaterUpgradeResult.Success;
                                    break;
                                default:
                                    repeaterUpgradeResult = RepeaterUpgradeResult.UnknowExeption;
                                    break;
                            }
                        }
                    }
                }
                else if (m_mtxHttpRequestResult.WaitOne(4100, exitContext: false))
                {
                    if (_asyncArgs.Reason == HttpRequest.EndHttpRequestReason.Abort)
                    {
                        Debugout($"RepeaterGetData: MakeRequest ret false: result event-> Success:{_asyncArgs.Success}, Status:{_asyncArgs.Status}, WebExc_ptionStatusMessage:{_asyncArgs.WebExceptionStatusMessage}, Reason:{_asyncArgs.Reason}, RequestCounter:{_asyncArgs.RequestCounter}, DownloadError:{_asyncArgs.DownloadError} ");
                    }
                    else
                    {
                        Debugout($"RepeaterGetData: MakeRequest ret false: result event-> Success:{_asyncArgs.Success}, Reason:{_asyncArgs.Reason}, RequestCounter:{_asyncArgs.RequestCounter}, DownloadError:{_asyncArgs.DownloadError} ");
                    }
                    if (_asyncArgs.Reason == HttpRequest.EndHttpRequestReason.Timeout || _asyncArgs.DownloadError == HttpRequest.DownloadResultError.Timeout)
                    {
                        repeaterUpgradeResult = RepeaterUpgradeResult.ErrorServerConnect;
                    }
                }
                else
                {
                    Debugout("RepeaterGetData: MakeRequest ret false: timeout  waiting 1,1 sec HostingThread -> ?? ");
                }
            }
            // A successful transfer must still carry a non-empty reply with at least five pieces,
            // else the result is ErrorDeviceNotExist.
            if (repeaterUpgradeResult == RepeaterUpgradeResult.Success)
            {
                if (string.IsNullOrEmpty(_statusReply))
                {
                    Debugout("RepeaterGetData: error no _statusReply -> DeviceNotExist");
                    repeaterUpgradeResult = RepeaterUpgradeResult.ErrorDeviceNotExist;
                }
                else
                {
                    // Splits on both comma and bar. Example: a reply P,V|S|M|X whose P contains
                    // the prefix gives Title P, FirmwareVersion V and SerialNumber S. Only double
                    // quotes are trimmed, so spaces stay, such as the two spaces WebCBEventHandler
                    // appends after each line.
                    char[] separators = new char[2] { ',', '|' };
                    string expectedPrefix = "InternetGatewayDevice.DeviceInfo";
                    Debugout($"RepeaterGetData:  _statusReply {_statusReply} ");
                    string[] parts = _statusReply.Split(separators);
                    if (parts != null && parts.Length >= 5)
                    {
                        if (!parts[0].Contains(expectedPrefix))
                        {
                            Debugout($"RepeaterGetData: not found >AnswerPart0MustContain> {expectedPrefix} -> UnknownError");
                            repeaterUpgradeResult = RepeaterUpgradeResult.UnknowExeption;
                        }
                        else
                        {
                            Title = parts[0].Trim('"');
                            SpecialType = HTTPSpecialDetectType.RouterNormal;
                            if (parts.Length > 1)
                            {
                                FirmwareVersion = parts[1].Trim('"');
                            }
                            if (parts.Length > 2)
                            {
                                SerialNumber = parts[2].Trim('"');
                            }
                            repeaterUpgradeResult = RepeaterUpgradeResult.Success;
                        }
                    }
                    else
                    {
                        Debugout($"RepeaterGetData:  decode error _statusReply {_statusReply} -> DeviceNotExist");
                        repeaterUpgradeResult = RepeaterUpgradeResult.ErrorDeviceNotExist;
                    }
                }
            }
            return repeaterUpgradeResult;
        }

        /// <summary>
        /// Blocks on the request event alone. WaitTimeout gives ErrorNetworkTimeout; a signal gives
        /// Success even when the request failed, leaving the mapping to RepeaterGetData.
        /// </summary>
        private RepeaterUpgradeResult WaitForHttpRequestEvents(int MaxwaitMSec)
        {
            RepeaterUpgradeResult result = RepeaterUpgradeResult.Success;
            WaitHandle[] waitHandles = new WaitHandle[1] { m_mtxHttpRequestResult };
            int waitResult = WaitHandle.WaitAny(waitHandles, MaxwaitMSec, exitContext: true);
            if (WaitHandle.WaitTimeout == waitResult)
            {
                Debugout($"WaitForHttpRequestEvents: alive timeout {MaxwaitMSec / 1000} sec HostingThread -> NetworkTimeout");
                result = RepeaterUpgradeResult.ErrorNetworkTimeout;
            }
            return result;
        }

        private RepeaterUpgradeResult WaitForHttpRequestEvents(int MaxwaitMSec, WaitHandle eventTerminateWaiting)
        {
            RepeaterUpgradeResult result = RepeaterUpgradeResult.Success;
            // The terminate handle is at index 0, and WaitAny returns the lowest signaled index,
            // so when both are set the wait reports Canceled.
            WaitHandle[] waitHandles = new WaitHandle[2] { eventTerminateWaiting, m_mtxHttpRequestResult };
            int waitResult = WaitHandle.WaitAny(waitHandles, MaxwaitMSec, exitContext: true);
            if (WaitHandle.WaitTimeout == waitResult)
            {
                Debugout($"WaitForHttpRequestEvents: alive timeout {MaxwaitMSec / 1000} sec HostingThread -> NetworkTimeout");
                result = RepeaterUpgradeResult.ErrorNetworkTimeout;
            }
            else if (waitResult == 0)
            {
                Debugout("WaitForHttpRequestEvents: eventTerminateWaiting HostingThread -> Canceled");
                result = RepeaterUpgradeResult.Canceled;
            }
            return result;
        }

        /// <summary>
        /// Polls in 500 ms slices, so 60000 ms gives 120 slices. A value below 500 gives zero
        /// slices and returns ErrorNetworkTimeout at once. The cancel flag is checked only after a
        /// slice passes unsignaled.
        /// </summary>
        private RepeaterUpgradeResult WaitForHttpRequestEvents(int MaxwaitMSec, BackgroundWorker worker)
        {
            RepeaterUpgradeResult result = RepeaterUpgradeResult.ErrorNetworkTimeout;
            int sliceMSec = 500;
            int remainingSlices = MaxwaitMSec / sliceMSec;
            while (remainingSlices > 0)
            {
                bool signaled = m_mtxHttpRequestResult.WaitOne(sliceMSec, exitContext: false);
                if (signaled)
                {
                    result = RepeaterUpgradeResult.Success;
                    break;
                }
                if (worker.CancellationPending)
                {
                    Debugout("WaitForHttpRequestEvents: CancellationPending HostingThread -> Canceled");
                    result = RepeaterUpgradeResult.Canceled;
                    break;
                }
                remainingSlices--;
            }
            // The count reaches zero only by running out of slices, so only the timeout case is
            // logged.
            if (remainingSlices == 0)
            {
                Debugout($"WaitForHttpRequestEvents: in worker alive timeout {MaxwaitMSec / 1000} sec HostingThread -> NetworkTimeout");
            }
            return result;
        }

        /// <summary>
        /// Called by HttpRequest while reading. Before the body is read, it asks for the next
        /// redirect. Afterwards it joins the body lines with two spaces after each, so lines a and
        /// b become "a  b  ", and stores that in _statusReply.
        /// </summary>
        private HttpRequest.WebCBRet WebCBEventHandler(object sender, HttpRequest.WebCBEventArgs args)
        {
            HttpRequest.WebCBRet result = HttpRequest.WebCBRet.Continue;
            if (args.IsResponseNotRead)
            {
                result = HttpRequest.WebCBRet.NextRedirect;
            }
            else
            {
                StringReader stringReader = new StringReader(args.RequestReadData.ToString());
                StringBuilder stringBuilder = new StringBuilder();
                while (stringReader.Peek() >= 0)
                {
                    string value = stringReader.ReadLine();
                    stringBuilder.Append(value);
                    stringBuilder.Append("  ");
                }
                _statusReply = stringBuilder.ToString();
                result = HttpRequest.WebCBRet.Continue;
            }
            return result;
        }

        /// <summary>
        /// Stores the end state before setting the event, so a waiter that wakes finds _asyncArgs
        /// already set; the event is set even when args is null.
        /// </summary>
        private void ResultEventHandler(object sender, HttpRequest.ResultEventArgs args)
        {
            _asyncArgs = args;
            if (_asyncArgs != null)
            {
                if (_asyncArgs.Reason == HttpRequest.EndHttpRequestReason.Abort)
                {
                    Debugout($"ResultEventHandler: Success:{_asyncArgs.Success}, Status:{_asyncArgs.Status}, WebExc_ptionStatusMessage:{_asyncArgs.WebExceptionStatusMessage}, Reason:{_asyncArgs.Reason}, RequestCounter:{_asyncArgs.RequestCounter}, DownloadError:{_asyncArgs.DownloadError} ");
                }
                else
                {
                    Debugout($"ResultEventHandler: Success:{_asyncArgs.Success}, Reason:{_asyncArgs.Reason}, RequestCounter:{_asyncArgs.RequestCounter}, DownloadError:{_asyncArgs.DownloadError}");
                }
            }
            m_mtxHttpRequestResult.Set();
        }

        /// <summary>
        /// Calls compile only where DEBUGOUT is defined, as at the top of this file; the prefix
        /// tags this helper's output lines.
        /// </summary>
        [Conditional("DEBUGOUT")]
        private void Debugout(string str)
        {
            OutputHelper.WriteLine("rHLP: " + str);
        }
    }
}
