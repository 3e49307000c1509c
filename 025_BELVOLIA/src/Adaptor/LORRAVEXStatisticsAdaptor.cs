using System;
using Welvetro.CommonUtils;
using Welvetro.MInfraIS2.Info;
using Welvetro.Statistics.ConnectionsDatabase;
using MVShared.Model;

namespace BELVOLIA.Adaptor
{
    /// <summary>
    /// Feeds the connection statistics from the model's connection signals: the WAN object tells
    /// whether the internet is reachable and over which connection (its HTTP connection
    /// reference); that connection is recorded as a session until the internet goes away or
    /// another connection takes over.
    /// </summary>
    public class LORRAVEXStatisticsAdaptor
    {
        private readonly ITrace _tracer;
        private readonly IStatisticsSignals _signals;
        private readonly IConnectionFactory _factory;
        private readonly ITAHMAppModelMain _appModel;

        private LORRAVEXStatisticsAdaptor(ITraceFactory traceFactory, IStatisticsSignals signals, IConnectionFactory factory, ITAHMAppModelMain appModel)
        {
            _tracer = traceFactory.GetDebugTracer();
            _signals = signals;
            _factory = factory;
            _appModel = appModel;
        }

        public static LORRAVEXStatisticsAdaptor Create(ITraceFactory traceFactory, IStatisticsDatabase database, IConnectionFactory factory, ITAHMAppModelMain appModel)
        {
            ParameterTester.TestObjectArgumentsOnNull(traceFactory, database, factory, appModel);
            IStatisticsSignals signals = database as IStatisticsSignals;
            if (signals == null) throw new ApplicationException("statistics database takes no signals");
            return new LORRAVEXStatisticsAdaptor(traceFactory, signals, factory, appModel);
        }

        /// <summary>A connection object changed; only the WAN object decides.</summary>
        public void NewConnectionSignalled(CMIOB_Connection connection)
        {
            if (connection == null || connection.eConnectionType != ConnectionType.WAN) return;
            try
            {
                string reference = connection.WANConnData == null ? null : connection.WANConnData.GetHttpConnectionRef();
                CMIOB_Connection carrier = null;
                if (connection.isSignaled && connection.bHttpINetAvailable && connection.ReliableINetAvailable && reference != null)
                {
                    carrier = Find(reference);
                }
                if (carrier != null) _signals.SignalConnectionUp(_factory.CreateConnectionObject(carrier));
                else _signals.SignalConnectionDown();
            }
            catch (Exception e)
            {
                _tracer.TraceException(e);
            }
        }

        private CMIOB_Connection Find(string key)
        {
            MCommon.MInfraISClientInfoMain main = _appModel.GetMInfraISClientInfoMain();
            CMIOB_Connection[] all = main == null ? null : main.GetConnectionObjects();
            if (all == null) return null;
            foreach (CMIOB_Connection c in all)
            {
                if (c.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash == key) return c;
            }
            return null;
        }
    }
}
