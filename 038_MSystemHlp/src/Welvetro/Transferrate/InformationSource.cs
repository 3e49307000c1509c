using System;
using System.Collections.Generic;
using System.Threading;
using Welvetro.CommonUtils;
using Welvetro.Statistics.ConnectionsDatabase;

namespace Welvetro.Transferrate
{
    /// <summary>
    /// The current transfer rate of the internet connection: once a second the byte counters of
    /// the connection are read and the bytes per second (upload, download) are handed to every
    /// registered handler, each value through the handler's norm function. Without a connection
    /// the rates are 0. One source per process.
    /// </summary>
    public class InformationSource : IRegisterForTransferRate
    {
        private class Registration
        {
            public Action<double, double> Handler;
            public ITrace Tracer;
            public Func<double, double> NormUpload;
            public Func<double, double> NormDownload;
            public Action<Exception> OnException;
            public string Name;
        }

        private static InformationSource _instance;
        private static readonly object _instanceLock = new object();

        private readonly ITrace _tracer;
        private readonly object _lock = new object();
        private readonly List<Registration> _registrations = new List<Registration>();
        private readonly Timer _timer;
        private IConnectionObject _connection;
        private long _lastReceived, _lastSent;
        private DateTime _lastTime;
        private bool _haveLast;

        private InformationSource(ITraceFactory traceFactory)
        {
            _tracer = traceFactory.GetDebugTracer();
            _timer = new Timer(_ => Tick(), null, 1000, 1000);
        }

        public static InformationSource GetInstance(ITraceFactory traceFactory)
        {
            lock (_instanceLock)
            {
                if (_instance == null) _instance = new InformationSource(traceFactory);
                return _instance;
            }
        }

        /// <summary>The internet is now reached over this connection.</summary>
        public void ConnectionChanged(IConnectionObject connection)
        {
            lock (_lock)
            {
                _connection = connection;
                _haveLast = false;
            }
        }

        public void NoConnection()
        {
            lock (_lock)
            {
                _connection = null;
                _haveLast = false;
            }
            Deliver(0, 0);
        }

        public void RegisterWithSource(Action<double, double> handler, ITrace tracer, Func<double, double> normUpload,
            Func<double, double> normDownload, Action<Exception> onException, string name)
        {
            ParameterTester.TestObjectArgumentsOnNull(handler);
            lock (_lock)
            {
                _registrations.Add(new Registration
                {
                    Handler = handler,
                    Tracer = tracer ?? _tracer,
                    NormUpload = normUpload ?? (v => v),
                    NormDownload = normDownload ?? (v => v),
                    OnException = onException,
                    Name = name,
                });
            }
        }

        public void UnregisterFromSource(Action<double, double> handler)
        {
            lock (_lock) _registrations.RemoveAll(r => r.Handler == handler);
        }

        private void Tick()
        {
            double up = 0, down = 0;
            lock (_lock)
            {
                long received, sent;
                if (_connection == null || !_connection.GetTransferredBytes(out received, out sent)) return;
                DateTime now = DateTime.Now;
                if (_haveLast)
                {
                    double seconds = (now - _lastTime).TotalSeconds;
                    if (seconds > 0)
                    {
                        down = Math.Max(0, received - _lastReceived) / seconds;
                        up = Math.Max(0, sent - _lastSent) / seconds;
                    }
                }
                _lastReceived = received;
                _lastSent = sent;
                _lastTime = now;
                if (!_haveLast)
                {
                    _haveLast = true;
                    return;
                }
            }
            Deliver(up, down);
        }

        private void Deliver(double up, double down)
        {
            Registration[] registrations;
            lock (_lock) registrations = _registrations.ToArray();
            foreach (Registration r in registrations)
            {
                try
                {
                    r.Handler(r.NormUpload(up), r.NormDownload(down));
                }
                catch (Exception e)
                {
                    if (r.OnException != null) r.OnException(e);
                    else r.Tracer.TraceException(e);
                }
            }
        }
    }
}
