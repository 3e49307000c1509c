using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Welvetro.CommonUtils;

namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>The recorded connections, kept in an XML file (one Connection element per record).</summary>
    public class ConnectionTable
    {
        private readonly ITrace _tracer;
        private readonly List<ConnectionRecord> _records = new List<ConnectionRecord>();
        private readonly object _lock = new object();

        private ConnectionTable(ITraceFactory traceFactory)
        {
            _tracer = traceFactory.GetDebugTracer();
        }

        public static ConnectionTable Create(ITraceFactory traceFactory)
        {
            ParameterTester.TestObjectArgumentsOnNull(traceFactory);
            return new ConnectionTable(traceFactory);
        }

        public void Add(ConnectionRecord record)
        {
            lock (_lock) _records.Add(record);
        }

        /// <summary>A copy of the records.</summary>
        public List<ConnectionRecord> GetRecords()
        {
            lock (_lock) return new List<ConnectionRecord>(_records);
        }

        public int RemoveOlderThan(DateTime time)
        {
            lock (_lock) return _records.RemoveAll(r => r.EndTime < time.Ticks);
        }

        /// <summary>Reads the file; a missing file gives an empty table, a broken one an ApplicationException.</summary>
        public void Load(string fileName)
        {
            lock (_lock)
            {
                _records.Clear();
                if (!File.Exists(fileName)) return;
                try
                {
                    var doc = new XmlDocument();
                    doc.Load(fileName);
                    foreach (XmlElement e in doc.SelectNodes("/Connections/Connection"))
                    {
                        _records.Add(new ConnectionRecord
                        {
                            WideConnectionType = (WideAreaNetworkType)Enum.Parse(typeof(WideAreaNetworkType), e.GetAttribute("Wide")),
                            LocalConnectionType = (LocalAreaNetworkType)Enum.Parse(typeof(LocalAreaNetworkType), e.GetAttribute("Local")),
                            StartTime = long.Parse(e.GetAttribute("Start")),
                            EndTime = long.Parse(e.GetAttribute("End")),
                            Duration = long.Parse(e.GetAttribute("Duration")),
                            DownloadVolumeInBytes = long.Parse(e.GetAttribute("Down")),
                            UploadedVolumeInBytes = long.Parse(e.GetAttribute("Up")),
                        });
                    }
                }
                catch (Exception e)
                {
                    _tracer.TraceException(e);
                    throw new ApplicationException("connection statistics can't be read: " + fileName, e);
                }
            }
        }

        public void Save(string fileName)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Connections");
            doc.AppendChild(root);
            foreach (ConnectionRecord r in GetRecords())
            {
                XmlElement e = doc.CreateElement("Connection");
                e.SetAttribute("Wide", r.WideConnectionType.ToString());
                e.SetAttribute("Local", r.LocalConnectionType.ToString());
                e.SetAttribute("Start", r.StartTime.ToString());
                e.SetAttribute("End", r.EndTime.ToString());
                e.SetAttribute("Duration", r.Duration.ToString());
                e.SetAttribute("Down", r.DownloadVolumeInBytes.ToString());
                e.SetAttribute("Up", r.UploadedVolumeInBytes.ToString());
                root.AppendChild(e);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            doc.Save(fileName);
        }
    }
}
