using System;
using System.Threading;
using Welvetro.CommonUtils;

namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// Waits until a WLAN adapter (by its interface GUID) is present again, then calls the
    /// handler once with its GUID (on the waiting thread).
    /// </summary>
    public class WaitOnWLANDevice : IDisposable
    {
        private const int PollIntervalMs = 1000;

        private readonly Action<Guid> _found;
        private readonly Guid _adapterGuid;
        private volatile bool _stop;

        private WaitOnWLANDevice(Action<Guid> found, Guid adapterGuid)
        {
            _found = found;
            _adapterGuid = adapterGuid;
        }

        public static WaitOnWLANDevice StartWaitingOnDevice(Action<Guid> found, Guid adapterGuid)
        {
            ParameterTester.TestObjectArgumentsOnNull(found);
            WaitOnWLANDevice wait = new WaitOnWLANDevice(found, adapterGuid);
            new Thread(wait.Wait) { IsBackground = true, Name = "WLAN adapter wait" }.Start();
            return wait;
        }

        public void Dispose()
        {
            _stop = true;
        }

        private void Wait()
        {
            while (!_stop)
            {
                IntPtr handle;
                if (WlanNative.Open(out handle) == WlanNative.ERROR_SUCCESS)
                {
                    bool present;
                    try
                    {
                        present = WlanNative.HasInterface(handle, _adapterGuid);
                    }
                    finally
                    {
                        WlanNative.WlanCloseHandle(handle, IntPtr.Zero);
                    }
                    if (present && !_stop)
                    {
                        _found(_adapterGuid);
                        return;
                    }
                }
                Thread.Sleep(PollIntervalMs);
            }
        }
    }
}
