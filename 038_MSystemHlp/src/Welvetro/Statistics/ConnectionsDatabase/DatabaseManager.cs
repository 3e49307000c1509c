using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Welvetro.CommonUtils;

namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>
    /// The connection statistics of a user: the recorded internet sessions (file
    /// ConnectionStatistics_&lt;user&gt;.xml in the program's statistics folder) and the running
    /// one, whose volumes are read from the connection's byte counters every few seconds.
    /// </summary>
    public class DatabaseManager : IStatisticsDatabase, IStatisticsSignals, IDisposable
    {
        private const int UpdateIntervalMs = 5000;

        private readonly ITrace _tracer;
        private readonly ConnectionTable _table;
        private readonly string _fileName;
        private readonly object _lock = new object();
        private readonly Timer _timer;
        private IConnectionObject _connection;
        private ConnectionRecord _current;
        private long _startReceived, _startSent;

        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;

        private DatabaseManager(ITraceFactory traceFactory, string fileName, ConnectionTable table)
        {
            _tracer = traceFactory.GetDebugTracer();
            _fileName = fileName;
            _table = table;
            _table.Load(fileName);
            _timer = new Timer(_ => UpdateCurrent(), null, UpdateIntervalMs, UpdateIntervalMs);
        }

        /// <summary>Opens the statistics of the user; ApplicationException when they can't be read.</summary>
        public static IStatisticsDatabase Create(ITraceFactory traceFactory, string userName, IStatisticsSystem system, ConnectionTable table)
        {
            ParameterTester.TestObjectArgumentsOnNull(traceFactory, userName, system, table);
            string folder = system.GetDatabaseFolder();
            if (string.IsNullOrEmpty(folder)) throw new ApplicationException("no folder for the connection statistics");
            return new DatabaseManager(traceFactory, Path.Combine(folder, "ConnectionStatistics_" + userName + ".xml"), table);
        }

        public ConnectionRecord GetRecordForCurrentSession()
        {
            UpdateCurrent();
            lock (_lock) return _current == null ? null : Copy(_current);
        }

        public void DoQuery(bool dsl, bool wlan, bool modem, bool hotSpot, Action<IEnumerable<ConnectionRecord>> result)
        {
            var records = new List<ConnectionRecord>();
            foreach (ConnectionRecord r in _table.GetRecords())
            {
                if (Selected(r, dsl, wlan, modem, hotSpot)) records.Add(r);
            }
            ConnectionRecord current = GetRecordForCurrentSession();
            if (current != null && Selected(current, dsl, wlan, modem, hotSpot)) records.Add(current);
            result(records);
        }

        /// <summary>DSL: wired DSL/LAN access over a LAN adapter; WLAN: any access over WLAN (but hotspots); modem: mobile/dial-up; hotspot.</summary>
        internal static bool Selected(ConnectionRecord r, bool dsl, bool wlan, bool modem, bool hotSpot)
        {
            switch (r.WideConnectionType)
            {
                case WideAreaNetworkType.WideHotSpot: return hotSpot;
                case WideAreaNetworkType.WideGSM: return modem;
                default: return r.LocalConnectionType == LocalAreaNetworkType.WLAN ? wlan : dsl;
            }
        }

        public void ClearOldRecords(DateTime olderThan)
        {
            if (_table.RemoveOlderThan(olderThan) > 0) Save();
        }

        public void SignalConnectionUp(IConnectionObject connection)
        {
            if (connection == null) return;
            lock (_lock)
            {
                if (_connection != null && _connection.Key == connection.Key) return;
            }
            SignalConnectionDown();
            ConnectionRecord record;
            lock (_lock)
            {
                _connection = connection;
                if (!connection.GetTransferredBytes(out _startReceived, out _startSent)) _startReceived = _startSent = 0;
                _current = new ConnectionRecord
                {
                    WideConnectionType = connection.WideType,
                    LocalConnectionType = connection.LocalType,
                    StartTime = DateTime.Now.Ticks,
                    EndTime = DateTime.Now.Ticks,
                };
                record = Copy(_current);
            }
            Raise(record);
        }

        public void SignalConnectionDown()
        {
            UpdateCurrent();
            ConnectionRecord finished;
            lock (_lock)
            {
                finished = _current;
                _current = null;
                _connection = null;
            }
            if (finished == null) return;
            _table.Add(finished);
            Save();
            Raise(null);
        }

        private void UpdateCurrent()
        {
            lock (_lock)
            {
                if (_current == null) return;
                long received, sent;
                if (_connection.GetTransferredBytes(out received, out sent))
                {
                    // Counters restart when the interface is re-created; the volume never goes back.
                    _current.DownloadVolumeInBytes = Math.Max(_current.DownloadVolumeInBytes, received - _startReceived);
                    _current.UploadedVolumeInBytes = Math.Max(_current.UploadedVolumeInBytes, sent - _startSent);
                }
                _current.EndTime = DateTime.Now.Ticks;
                _current.Duration = _current.EndTime - _current.StartTime;
            }
        }

        private void Save()
        {
            try
            {
                _table.Save(_fileName);
            }
            catch (Exception e)
            {
                _tracer.TraceException(e);
            }
        }

        private void Raise(ConnectionRecord record)
        {
            EventHandler<ConnectionChangedEventArgs> handler = ConnectionChanged;
            if (handler != null) handler(this, new ConnectionChangedEventArgs(record));
        }

        private static ConnectionRecord Copy(ConnectionRecord r)
        {
            return new ConnectionRecord
            {
                WideConnectionType = r.WideConnectionType,
                LocalConnectionType = r.LocalConnectionType,
                StartTime = r.StartTime,
                EndTime = r.EndTime,
                Duration = r.Duration,
                DownloadVolumeInBytes = r.DownloadVolumeInBytes,
                UploadedVolumeInBytes = r.UploadedVolumeInBytes,
            };
        }

        public void Dispose()
        {
            _timer.Dispose();
            SignalConnectionDown();
        }
    }
}
