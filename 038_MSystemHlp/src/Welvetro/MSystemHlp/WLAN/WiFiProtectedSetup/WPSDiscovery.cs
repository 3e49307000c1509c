using System;
using System.Runtime.InteropServices;
using Welvetro.CommonUtils;
using static Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup.FunctionDiscoveryHelper;

namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// Looks for the WPS access point with a given SSID through Windows Function Discovery (the
    /// Windows Connect Now provider).
    /// </summary>
    public class WPSDiscovery
    {
        private readonly string _ssid;
        private readonly Action<string, object[]> _log;
        private readonly DiscoveryNotificationEvents _events = new DiscoveryNotificationEvents();
        private IFunctionDiscovery _discovery;
        private IFunctionInstanceCollectionQuery _query;
        private Notification _notification;

        /// <summary>The access point found (set once the query was successful).</summary>
        internal IFunctionInstance FoundInstance { get; private set; }

        private WPSDiscovery(string ssid, Action<string, object[]> log)
        {
            _ssid = ssid;
            _log = log;
        }

        public static WPSDiscovery CreateWPSDiscoveryMatchingSSID(string ssid, Action<string, object[]> log)
        {
            ParameterTester.TestObjectArgumentsOnNull(ssid, log);
            return new WPSDiscovery(ssid, log);
        }

        /// <summary>
        /// Starts the query; the events tell when a matching access point is found or the search
        /// ended. Throws ApplicationException when Function Discovery is not usable.
        /// </summary>
        public DiscoveryNotificationEvents ExecuteDiscovery()
        {
            try
            {
                _discovery = (IFunctionDiscovery)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_FunctionDiscovery, true));
            }
            catch (Exception exc) when (exc is COMException || exc is TypeLoadException || exc is InvalidCastException)
            {
                throw new ApplicationException("Function Discovery is not available: " + exc.Message);
            }
            _notification = new Notification(this);
            int hr = _discovery.CreateInstanceCollectionQuery(FCTN_CATEGORY_WCN, null, false, _notification, IntPtr.Zero, out _query);
            if (hr != 0)
            {
                throw new ApplicationException(string.Format("CreateInstanceCollectionQuery failed: 0x{0:X8}", hr));
            }
            IFunctionInstanceCollection known;
            hr = _query.Execute(out known);
            if (hr != 0 && hr != E_PENDING)
            {
                throw new ApplicationException(string.Format("Function Discovery query failed: 0x{0:X8}", hr));
            }
            if (known != null)
            {
                uint count;
                if (known.GetCount(out count) == 0)
                {
                    for (uint i = 0; i < count; i++)
                    {
                        IFunctionInstance instance;
                        if (known.Item(i, out instance) == 0)
                        {
                            Check(instance);
                        }
                    }
                }
            }
            if (hr == 0)
            {
                _events.Completed.Set();
            }
            return _events;
        }

        public bool HasQueryBeenSuccessful()
        {
            return FoundInstance != null;
        }

        public override string ToString()
        {
            return "WPS discovery of \"" + _ssid + "\"";
        }

        private void Check(IFunctionInstance instance)
        {
            if (instance == null || FoundInstance != null)
            {
                return;
            }
            string ssid = GetStringProperty(instance, PKEY_WCN_SSID);
            _log("WPSDiscovery: found access point \"{0}\"", new object[] { ssid });
            if (ssid == _ssid)
            {
                FoundInstance = instance;
                _events.Found.Set();
            }
        }

        /// <summary>The notification sink of the query.</summary>
        [ComVisible(true)]
        private class Notification : IFunctionDiscoveryNotification
        {
            private readonly WPSDiscovery _owner;

            public Notification(WPSDiscovery owner)
            {
                _owner = owner;
            }

            public int OnUpdate(QueryUpdateAction enumQueryUpdateAction, ulong fdqcQueryContext, IFunctionInstance pIFunctionInstance)
            {
                if (enumQueryUpdateAction == QueryUpdateAction.QUA_ADD)
                {
                    _owner.Check(pIFunctionInstance);
                }
                return 0;
            }

            public int OnError(int hr, ulong fdqcQueryContext, string pszProvider)
            {
                _owner._log("WPSDiscovery: error 0x{0:X8} from {1}", new object[] { hr, pszProvider });
                _owner._events.Failed.Set();
                return 0;
            }

            public int OnEvent(uint dwEventID, ulong fdqcQueryContext, string pszProvider)
            {
                if (dwEventID == FD_EVENTID_SEARCHCOMPLETE)
                {
                    _owner._events.Completed.Set();
                }
                return 0;
            }
        }
    }
}
