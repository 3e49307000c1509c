/*
 * Holds the state of a scheduler that derives from ScanTaskBase and is bound to one IAgentHost
 * given at construction. It keeps an activity flag, a retry index, a volatile stop flag, a scan
 * key and status text guarded by one lock, and a table of back-off delays. Dispose raises the stop
 * flag, calls Stop and then drops the host reference.
 */
namespace Interop
{
    #region Using Directives

    using System;

    using Welvetro.MSystemHlp;
    using Welvetro.RtrAgent;

    #endregion

    internal sealed partial class DetectionBackoffScheduler : ScanTaskBase, IDisposable
    {
        #region #Fields

        bool _active;
        int _retryIndex;
        IAgentHost _host;
        /// <summary>
        /// Volatile so that a write on one thread is seen by readers on other threads without
        /// taking _syncObj.
        /// </summary>
        volatile bool _doStop;

        object _syncObj = new object ();
        string _scanKey = "";
        string _statusText = "";
        /// <summary>
        /// Six entries: after the leading 0, each entry is double the one before it (5000, 10000,
        /// 20000, 40000, 80000).
        /// </summary>
        int[] _backoffDelays = new int[] { 0, 5000, 10000, 20000, 40000, 80000 };

        private static int _counter = 1;

        #endregion

        #region Constructors

        internal DetectionBackoffScheduler ( IAgentHost host ) {
            _host = host;
        }

        #endregion

        #region Events

        internal event GenericEventHandler<TRtrAgentDetectionEventArgs> DetectionReceived;

        #endregion

        #region Properties

        /// <summary>
        /// The value is copied out under _syncObj and returned after the lock is released, so
        /// callers never hold the lock.
        /// </summary>
        private string ScanKey {
            get {
                string ret;
                lock ( _syncObj ) {
                    ret = _scanKey;
                }
                return ret;
            }
            set {
                lock ( _syncObj ) {
                    _scanKey = value;
                }
            }
        }

        private string StatusText {
            get {
                string ret;
                lock ( _syncObj ) {
                    ret = _statusText;
                }
                return ret;
            }
            set {
                lock ( _syncObj ) {
                    _statusText = value;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The stop flag is set before Stop runs, and the host is released only after Stop returns.
        /// </summary>
        public void Dispose () {
            _doStop = true;
            Stop ();
            _host = null;
        }

        #endregion
    }
}
