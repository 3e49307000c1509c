/*
 * Raises Refresh periodically from a System.Threading.Timer while RefreshNeeded is true; ticks
 * that come while it is false do nothing. Callbacks run on thread-pool threads, so handlers that
 * touch WPF objects must go through the dispatcher.
 */
using System.Threading;
using System;
namespace MVShared.MView.Helper
{
    public class RefreshTimer
    {

        private Timer _refreshTimer;

        /// <summary>
        /// Called in timer cb
        /// </summary>
        public event EventHandler Refresh;

        public int Interval { get; set; }
        public bool RefreshNeeded { get; set; }

        public RefreshTimer(int interval)
        {
            this.Interval = interval;
            this.RefreshNeeded = false;
        }


        public void StartRefreshTimer()
        {
            // A due time of 0 fires the first tick at once; Interval is read only here, so a later
            // change to it needs a restart.
            _refreshTimer = new Timer(refreshTimerCB, null, 0, Interval);
        }

        public void StopRefreshTimer()
        {
            _refreshTimer.Dispose();
            _refreshTimer = null;
        }


        private void refreshTimerCB(object state)
        {
            if (!this.RefreshNeeded)
            {
                return;
            }

            try
            {
                if (Refresh != null)
                {
                    Refresh(this, null);
                }
            }
            catch (Exception)
            { }
        }

    }
}
