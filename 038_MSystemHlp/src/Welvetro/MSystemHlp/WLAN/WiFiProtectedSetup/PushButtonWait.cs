using System;
using System.Threading;
using Welvetro.CommonUtils;

namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// Waits on a WLAN adapter until the access point with a given SSID announces that its WPS
    /// push button was pressed: a thread scans every second and reads the access point's WPS
    /// information element. The press (or why waiting ended) is reported through the wait handle
    /// of <see cref="StartWaitingForButton"/>, <see cref="LastResult"/> and
    /// <see cref="ButtonActivated"/>.
    /// </summary>
    public class PushButtonWait : IDisposable
    {
        public enum Result
        {
            Undefined = 0,
            Success,
            DeviceRemoved,
            WlanApiError,
            Closed,
        }

        private const int PollIntervalMs = 1000;

        private readonly Guid _adapterGuid;
        private readonly string _ssid;
        private readonly Action<string, object[]> _log;
        private readonly object _lock = new object();
        private Thread _thread;
        private EventWaitHandle _done;
        private volatile bool _stop;

        /// <summary>Raised on the waiting thread when waiting ended (see <see cref="LastResult"/>).</summary>
        public event Action ButtonActivated;

        public Result LastResult { get; private set; }

        private PushButtonWait(Guid adapterGuid, string ssid, Action<string, object[]> log)
        {
            _adapterGuid = adapterGuid;
            _ssid = ssid;
            _log = log;
        }

        public static PushButtonWait CreatePushButtonWait(Guid adapterGuid, string ssid, Action<string, object[]> log)
        {
            ParameterTester.TestObjectArgumentsOnNull(ssid, log);
            return new PushButtonWait(adapterGuid, ssid, log);
        }

        public bool Alive()
        {
            lock (_lock)
            {
                return _thread != null && _thread.IsAlive;
            }
        }

        /// <summary>
        /// Starts waiting; the handle is set when waiting ended.
        /// </summary>
        public EventWaitHandle StartWaitingForButton()
        {
            lock (_lock)
            {
                _stop = false;
                LastResult = Result.Undefined;
                _done = new EventWaitHandle(false, EventResetMode.ManualReset);
                _thread = new Thread(Wait) { IsBackground = true, Name = "WPS push button wait" };
                _thread.Start();
                return _done;
            }
        }

        /// <summary>
        /// Ends waiting; a waiter on the handle returns with <see cref="Result.Closed"/>.
        /// </summary>
        public void Close()
        {
            _stop = true;
            Finish(Result.Closed, false);
        }

        public void Dispose()
        {
            Close();
        }

        private void Wait()
        {
            IntPtr handle;
            int ret = WlanNative.Open(out handle);
            if (ret != WlanNative.ERROR_SUCCESS)
            {
                _log("PushButtonWait: WLAN API not usable ({0})", new object[] { ret });
                Finish(Result.WlanApiError, true);
                return;
            }
            try
            {
                Guid adapter = _adapterGuid;
                while (!_stop)
                {
                    ret = WlanNative.WlanScan(handle, ref adapter, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                    bool active = false;
                    if (ret == WlanNative.ERROR_SUCCESS)
                    {
                        Thread.Sleep(PollIntervalMs);
                        ret = WlanNative.IsPushButtonActive(handle, adapter, _ssid, out active);
                    }
                    if (ret == WlanNative.ERROR_NOT_FOUND || ret == WlanNative.ERROR_INVALID_PARAMETER || ret == WlanNative.ERROR_DEVICE_NOT_AVAILABLE)
                    {
                        _log("PushButtonWait: adapter {0} is gone ({1})", new object[] { adapter, ret });
                        Finish(Result.DeviceRemoved, true);
                        return;
                    }
                    if (ret != WlanNative.ERROR_SUCCESS)
                    {
                        _log("PushButtonWait: WLAN API error {0}", new object[] { ret });
                        Finish(Result.WlanApiError, true);
                        return;
                    }
                    if (active)
                    {
                        _log("PushButtonWait: push button pressed on \"{0}\"", new object[] { _ssid });
                        Finish(Result.Success, true);
                        return;
                    }
                }
            }
            finally
            {
                WlanNative.WlanCloseHandle(handle, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Records the first outcome only, sets the handle and (from the waiting thread) raises
        /// the event.
        /// </summary>
        private void Finish(Result result, bool raise)
        {
            lock (_lock)
            {
                if (_done == null || _done.WaitOne(0))
                {
                    return;
                }
                LastResult = result;
                _done.Set();
            }
            Action handler = ButtonActivated;
            if (raise && handler != null)
            {
                handler();
            }
        }
    }
}
