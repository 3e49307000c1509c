using System;
using System.Threading;

namespace BELVOLIA.Shared.MView
{
    /// <summary>Periodic tick that refreshes the tray icon's tooltip (the online time) while online.</summary>
    internal class NotifyIconTooltipTimerHelper : IDisposable
    {
        private readonly int _intervalMs;
        private readonly Timer _timer;

        public event EventHandler NotifyIconUpdateTimerElapsed;

        public NotifyIconTooltipTimerHelper(int intervalMs)
        {
            _intervalMs = intervalMs;
            _timer = new Timer(_ =>
            {
                EventHandler handler = NotifyIconUpdateTimerElapsed;
                if (handler != null) handler(this, EventArgs.Empty);
            }, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void StartTimer()
        {
            _timer.Change(_intervalMs, _intervalMs);
        }

        public void StopTimer()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
