/*
 * Tracks the last seen internet state and online connection ID, and decides for each report
 * whether it counts as coming online. CheckConnections runs its transition checks in a fixed
 * order, and the first one that matches updates the state and decides the result, so reordering
 * them changes which cases return true. It returns true only on the first online report, on coming
 * back after at least one minute offline, or on going online over a connection whose ID differs
 * from the last one.
 */
using System;
using Welvetro.MInfraIS2.Info;

namespace MCommon.Helper
{
    class InetAvail4OnlineNotifyHelper
    {
        private const UInt32 _offlineTimout = 10; // seconds
        private Boolean? _lastinetState = null;
        private Guid? _lastOnlineConnID = null;
        /// <summary>
        /// Set when going offline and kept through further offline reports, so the one-minute test
        /// measures from the first offline report.
        /// </summary>
        public DateTime? _offlineSince;

        internal Boolean CheckConnections(Boolean inetState, CMIOB_Connection defaultInetConnection)
        {
            if (ChangesFrom_UndefinedOrOnline_2_Offline(inetState))
                return false;

            if (ChangesFrom_Undefined_2_Online(inetState, defaultInetConnection))
                return true;

            if (ChangesFrom_OfflineXMinutes_2_Online(inetState, defaultInetConnection))
                return true;

            if (ChangesFrom_NewConnID_2_Online(inetState, defaultInetConnection))
                return true;

            // Reached when coming back online within a minute on the same connection ID. The state
            // switches to online, but the result is false.
            if (ChangesFrom_Offline_2_Online(inetState, defaultInetConnection))
                return false; // we do not notice that we are online, because we were before we in the beginning

            return false; // eg we were allready online and nothing changes
        }

        private Boolean ChangesFrom_Offline_2_Online(Boolean inetState, CMIOB_Connection defaultInetConnection)
        {
            if (_lastinetState == false)
            {
                if (inetState)
                {
                    SwitchStateToOnline(defaultInetConnection);
                    return true;
                }
            }
            return false;
        }

        private Boolean ChangesFrom_UndefinedOrOnline_2_Offline(Boolean inetState)
        {
            if (inetState == false)
            {
                if (_lastinetState == true || _lastinetState == null)
                {
                    SwitchStateToOffline();
                    return true; // see only offline when we swichted to it
                }
            }
            return false;
        }

        private Boolean ChangesFrom_Undefined_2_Online(Boolean inetState, CMIOB_Connection defaultInetConnection)
        {
            if (_lastinetState == null)
            {
                if (inetState)
                {
                    SwitchStateToOnline(defaultInetConnection);
                    return true;
                }
            }
            return false;
        }

        private Boolean ChangesFrom_OfflineXMinutes_2_Online(Boolean inetState, CMIOB_Connection defaultInetConnection)
        {
            if (_lastinetState == false)
            {
                if (inetState)
                {
                    // Example: offline since 10:00:00, an online report at 10:00:30 gives last
                    // 09:59:30, earlier than _offlineSince, so the check fails. A report at
                    // 10:01:05 gives last 10:00:05, and the check passes.
                    DateTime now = DateTime.Now;
                    DateTime last = now.AddMinutes(-1);
                    if (last >= _offlineSince)
                    {
                        SwitchStateToOnline(defaultInetConnection);
                        return true;
                    }
                }
            }
            return false;
        }

        private Boolean ChangesFrom_NewConnID_2_Online(Boolean inetState, CMIOB_Connection defaultInetConnection)
        {
            if (inetState && defaultInetConnection != null)
            {
                // Also true when the previous online state had no connection, because
                // _lastOnlineConnID is then null.
                if (defaultInetConnection.ID != _lastOnlineConnID)
                {
                    SwitchStateToOnline(defaultInetConnection);
                    return true;
                }
            }
            return false;
        }

        private void SwitchStateToOnline(CMIOB_Connection defaultInetConnection)
        {
            if (defaultInetConnection != null)
            {
                _lastOnlineConnID = defaultInetConnection.ID;
            }
            else
            {
                _lastOnlineConnID = null;
            }
            _lastinetState = true;
            _offlineSince = null;
        }

        private void SwitchStateToOffline()
        {
            _lastinetState = false;
            _offlineSince = DateTime.Now;
        }
    }
}
