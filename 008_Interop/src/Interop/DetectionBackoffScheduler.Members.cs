namespace Interop
{
    using System.Threading;

    using Welvetro.MSystemHlp;
    using Welvetro.RtrAgent;

    /// <summary>
    /// Detects the router behind the scan key (the gateway address) with the host's TRtrAgent:
    /// the first try at once, each further one after the next wait of _backoffDelays, until one
    /// detection succeeds (DetectionReceived) or the tries run out or a stop comes.
    /// </summary>
    internal sealed partial class DetectionBackoffScheduler
    {
        const int DetectDuration = 5;
        const int DetectTimeout = 60000;

        internal bool Start ( string scanKey ) {
            ScanKey = scanKey;
            _doStop = false;
            _retryIndex = 0;
            _active = true;
            return Start ();
        }

        protected override void Run () {
            TRtrAgent agent = _host.GetRouterAgent ();
            for ( ; _retryIndex < _backoffDelays.Length && !_doStop; _retryIndex++ ) {
                if ( StopEvent.WaitOne ( _backoffDelays[_retryIndex], false ) || HostStopped () )
                    break;
                int refer = Interlocked.Increment ( ref _counter );
                TRtrAgentDetectionEventArgs result = null;
                AutoResetEvent arrived = new AutoResetEvent ( false );
                TRtrAgent.TRtrAgentDetectionEventHandler handler = delegate ( object sender, TRtrAgentDetectionEventArgs e ) {
                    if ( e.m_referer == refer ) {
                        result = e;
                        arrived.Set ();
                    }
                };
                agent.m_TRtrAgentDetectionEventHandler += handler;
                try {
                    StatusText = "detect " + ScanKey + " try " + ( _retryIndex + 1 );
                    if ( !agent.StartDetect ( ScanKey, true, refer, DetectDuration ) )
                        continue;
                    if ( 0 != WaitHandle.WaitAny ( new WaitHandle[] { arrived, StopEvent }, DetectTimeout, false ) )
                        continue;
                } finally {
                    agent.m_TRtrAgentDetectionEventHandler -= handler;
                }
                if ( Succeeded ( result ) ) {
                    GenericEventHandler<TRtrAgentDetectionEventArgs> received = DetectionReceived;
                    if ( received != null )
                        received ( result );
                    break;
                }
            }
            _active = false;
        }

        bool HostStopped () {
            ManualResetEvent stop = _host.GetStopEvent ();
            return stop != null && stop.WaitOne ( 0, false );
        }

        static bool Succeeded ( TRtrAgentDetectionEventArgs e ) {
            if ( e == null || e.m_TDetectResult == null )
                return false;
            foreach ( TDetectResult r in e.m_TDetectResult )
                if ( r != null && r.m_bLastDetectSuccessfull )
                    return true;
            return false;
        }
    }
}
