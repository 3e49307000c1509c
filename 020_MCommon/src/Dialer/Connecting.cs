namespace MCommon.Dialer
{
    using System;
    using MCommon.Dialer.HSSession;

    /// <summary>
    /// The program's dialers and its hotspot session. Each dialer and the session is created on
    /// first use; setting one to null drops it, so the next use starts a new one.
    /// </summary>
    public static class Connecting
    {
        private static readonly object _lock = new object();
        private static IDialer _rasDialer;
        private static IDialer _wlanDialer;
        private static IDialer _talvoZoDialer;
        private static TalvoZoHSSession _talvoZoHSSession;
        private static IDialerSessionCallback _talvoZoObserver;

        public static IDialer RasDialer
        {
            get { lock (_lock) { return _rasDialer ?? (_rasDialer = new Dialer(DialerEngineType.Ras)); } }
            set { lock (_lock) { _rasDialer = value; } }
        }

        public static IDialer WLanDialer
        {
            get { lock (_lock) { return _wlanDialer ?? (_wlanDialer = new Dialer(DialerEngineType.WLanHS)); } }
            set { lock (_lock) { _wlanDialer = value; } }
        }

        public static IDialer TalvoZoDialer
        {
            get { lock (_lock) { return _talvoZoDialer ?? (_talvoZoDialer = new Dialer(DialerEngineType.TalvoZoHS)); } }
            set { lock (_lock) { _talvoZoDialer = value; } }
        }

        /// <summary>
        /// The portal session of the hotspot dialer; a new one gets the linked observer.
        /// </summary>
        public static TalvoZoHSSession TalvoZoHSSession
        {
            get
            {
                lock (_lock)
                {
                    if (_talvoZoHSSession == null)
                    {
                        _talvoZoHSSession = new TalvoZoHSSession();
                        ((IDialerSession)_talvoZoHSSession).Attach(_talvoZoObserver);
                    }
                    return _talvoZoHSSession;
                }
            }
            set { lock (_lock) { _talvoZoHSSession = value; } }
        }

        public static bool IsTalvoZoHSSessionAlive
        {
            get { lock (_lock) { return _talvoZoHSSession != null && _talvoZoHSSession.IsAlive; } }
        }

        /// <summary>
        /// The hotspot session while it is logged in, else null.
        /// </summary>
        public static IDialerSession GetTalvoZoDialerSession()
        {
            lock (_lock)
            {
                return _talvoZoHSSession != null && _talvoZoHSSession.IsAlive ? _talvoZoHSSession : null;
            }
        }

        /// <summary>
        /// Links the observer of the hotspot session (null unlinks it); true when one was linked
        /// before.
        /// </summary>
        public static bool Link2TalvoZoObserver(IDialerSessionCallback observer)
        {
            lock (_lock)
            {
                bool linked = _talvoZoObserver != null;
                _talvoZoObserver = observer;
                if (_talvoZoHSSession != null)
                {
                    ((IDialerSession)_talvoZoHSSession).Attach(observer);
                }
                return linked;
            }
        }

        /// <summary>
        /// Hangs up the RAS connection of this phonebook entry, logging to dialProtocolFileName (the
        /// default dial log when null).
        /// </summary>
        public static DialResult RasHangup(string profileName, string dialProtocolFileName)
        {
            DialParameter param = new DialParameter();
            param.ProfileName = profileName;
            param.DialProtocolFileName = dialProtocolFileName;
            return Hangup(new Dialer(DialerEngineType.Ras), param);
        }

        /// <summary>
        /// Disconnects the WLAN interface from this profile, logging to dialProtocolFileName (the
        /// default dial log when null).
        /// </summary>
        public static DialResult WLanDialHangup(Guid wlanGuid, string profileName, string dialProtocolFileName)
        {
            DialParameter param = new DialParameter();
            param.ProfileName = profileName;
            param.WLanGuid = wlanGuid;
            param.DialProtocolFileName = dialProtocolFileName;
            return Hangup(new Dialer(DialerEngineType.WLanHS), param);
        }

        private static DialResult Hangup(IDialer dialer, DialParameter param)
        {
            dialer.Start();
            DialResult result = dialer.Hangup(param, null);
            dialer.Stop();
            return result;
        }
    }
}
