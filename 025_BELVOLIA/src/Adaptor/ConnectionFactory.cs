using Welvetro.CommonUtils;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Ras;
using Welvetro.Statistics.ConnectionsDatabase;
using MVShared.Model;

namespace BELVOLIA.Adaptor
{
    /// <summary>Makes the statistics' and transfer rate's view of a connection object of the model.</summary>
    public interface IConnectionFactory
    {
        IConnectionObject CreateConnectionObject(CMIOB_Connection connection);
    }

    /// <summary>
    /// A connection is measured on its network interface: a dial-up connection on the interface
    /// named after its phonebook entry (DSL when the entry's device is PPPoE, else mobile/modem),
    /// the others on their adapter (hotspot, WLAN or LAN behind a router).
    /// </summary>
    public class ConnectionFactory : IConnectionFactory
    {
        private readonly ITrace _tracer;
        private readonly ITAHMAppModelMain _appModel;

        private ConnectionFactory(ITraceFactory traceFactory, ITAHMAppModelMain appModel)
        {
            _tracer = traceFactory.GetDebugTracer();
            _appModel = appModel;
        }

        public static IConnectionFactory Create(ITraceFactory traceFactory, ITAHMAppModelMain appModel)
        {
            ParameterTester.TestObjectArgumentsOnNull(traceFactory, appModel);
            return new ConnectionFactory(traceFactory, appModel);
        }

        public IConnectionObject CreateConnectionObject(CMIOB_Connection connection)
        {
            ParameterTester.TestObjectArgumentsOnNull(connection);
            string key = connection.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash;
            string adapter = "{" + connection.AdapterGUID.ToString().ToUpperInvariant() + "}";
            switch (connection.eConnectionType)
            {
                case ConnectionType.RAS:
                    return new NetworkInterfaceConnection(key, connection.RASEntryName,
                        IsPppoeEntry(connection.RASEntryName) ? WideAreaNetworkType.WideDSL : WideAreaNetworkType.WideGSM, LocalAreaNetworkType.LAN);
                case ConnectionType.WLANHOTSPOT:
                    return new NetworkInterfaceConnection(key, adapter, WideAreaNetworkType.WideHotSpot, LocalAreaNetworkType.WLAN);
                case ConnectionType.WLAN:
                    return new NetworkInterfaceConnection(key, adapter, WideAreaNetworkType.WideDSL, LocalAreaNetworkType.WLAN);
                default:
                    return new NetworkInterfaceConnection(key, adapter, WideAreaNetworkType.WideDSL, LocalAreaNetworkType.LAN);
            }
        }

        private bool IsPppoeEntry(string entryName)
        {
            if (string.IsNullOrEmpty(entryName)) return false;
            try
            {
                RasEntry entry = new RasEntry();
                string[] alternates = null;
                if (RasHelper.RasGetEntryProperties(null, entryName, ref entry, ref alternates) != RasError.Success) return false;
                return RasHelper.RasIsPppoeType(entry.szDeviceType);
            }
            catch (System.Exception e)
            {
                _tracer.TraceException(e);
                return false;
            }
        }
    }
}
