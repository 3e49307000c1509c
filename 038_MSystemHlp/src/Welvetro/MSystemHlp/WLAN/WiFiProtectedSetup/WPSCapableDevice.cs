using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Welvetro.CommonUtils;
using static Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup.FunctionDiscoveryHelper;

namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// A discovered WPS access point as a Windows Connect Now device: connects by push button and
    /// hands over the WLAN profile (profile XML) the access point sent.
    /// </summary>
    public class WPSCapableDevice : IDisposable
    {
        private const int WCN_PASSWORD_TYPE_PUSH_BUTTON = 0;
        private const int MaxProfileLength = 4096;

        [ComImport, Guid("C100BE9C-D33A-4a4b-BF23-BBEF4663D017"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IWCNDevice
        {
            [PreserveSig] int SetPassword(int Type, uint dwPasswordLength, [MarshalAs(UnmanagedType.LPArray)] byte[] pbPassword);
            [PreserveSig] int Connect(IWCNConnectNotify pNotify);
            [PreserveSig] int GetAttribute(int AttributeType, uint dwMaxBufferSize, IntPtr pbBuffer, out uint pdwBufferUsed);
            [PreserveSig] int GetIntegerAttribute(int AttributeType, out uint puInteger);
            [PreserveSig] int GetStringAttribute(int AttributeType, uint cchMaxString, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder wszString);
            [PreserveSig] int GetNetworkProfile(uint cchMaxStringLength, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder wszProfile);
        }

        [ComImport, Guid("C100BE9F-D33A-4a4b-BF23-BBEF4663D017"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IWCNConnectNotify
        {
            [PreserveSig] int ConnectSucceeded();
            [PreserveSig] int ConnectFailed(int hrFailure);
        }

        private readonly Action<string, object[]> _log;
        private IWCNDevice _device;
        private readonly ManualResetEvent _connected = new ManualResetEvent(false);
        private HRESULT _result = new HRESULT(unchecked((int)HRESULT.of_enum.E_PENDING));

        private WPSCapableDevice(Action<string, object[]> log, IWCNDevice device)
        {
            _log = log;
            _device = device;
        }

        /// <summary>
        /// The WCN device of the access point the discovery found; ApplicationException when
        /// there is none.
        /// </summary>
        public static WPSCapableDevice CreateWPSConnectionObject(Action<string, object[]> log, WPSDiscovery discovery)
        {
            ParameterTester.TestObjectArgumentsOnNull(log, discovery);
            if (!discovery.HasQueryBeenSuccessful())
            {
                throw new ApplicationException("No access point discovered");
            }
            Guid service = SID_WcnProvider;
            Guid iid = IID_IWCNDevice;
            object device;
            int hr = discovery.FoundInstance.QueryService(ref service, ref iid, out device);
            if (hr != 0 || !(device is IWCNDevice))
            {
                throw new ApplicationException(string.Format("The access point offers no WCN device: 0x{0:X8}", hr));
            }
            return new WPSCapableDevice(log, (IWCNDevice)device);
        }

        /// <summary>
        /// Starts the push-button connection (a password of this length, 0 for the button); the
        /// handle is set when the access point answered.
        /// </summary>
        public EventWaitHandle ConnectPushButton(uint passwordLength)
        {
            int hr = _device.SetPassword(WCN_PASSWORD_TYPE_PUSH_BUTTON, passwordLength, null);
            if (hr == 0)
            {
                hr = _device.Connect(new ConnectNotify(this));
            }
            if (hr != 0)
            {
                _log("WPSCapableDevice: connect failed 0x{0:X8}", new object[] { hr });
                Done(hr);
            }
            return _connected;
        }

        public bool wasConnectionSuccessful(out HRESULT hResult)
        {
            hResult = _result;
            return _connected.WaitOne(0) && _result.Value == HRESULT.of_enum.S_OK;
        }

        /// <summary>The WLAN profile XML the access point handed over.</summary>
        public string GetWlanProfile()
        {
            StringBuilder profile = new StringBuilder(MaxProfileLength);
            int hr = _device.GetNetworkProfile(MaxProfileLength, profile);
            if (hr != 0)
            {
                throw new ApplicationException(string.Format("GetNetworkProfile failed: 0x{0:X8}", hr));
            }
            return profile.ToString();
        }

        public void Dispose()
        {
            if (_device != null)
            {
                Marshal.ReleaseComObject(_device);
                _device = null;
            }
        }

        private void Done(int hr)
        {
            _result = new HRESULT(hr);
            _connected.Set();
        }

        [ComVisible(true)]
        private class ConnectNotify : IWCNConnectNotify
        {
            private readonly WPSCapableDevice _owner;

            public ConnectNotify(WPSCapableDevice owner)
            {
                _owner = owner;
            }

            public int ConnectSucceeded()
            {
                _owner.Done(0);
                return 0;
            }

            public int ConnectFailed(int hrFailure)
            {
                _owner._log("WPSCapableDevice: connection failed 0x{0:X8}", new object[] { hrFailure });
                _owner.Done(hrFailure);
                return 0;
            }
        }
    }
}
