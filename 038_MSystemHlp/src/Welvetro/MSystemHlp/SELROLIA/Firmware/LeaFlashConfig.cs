using System;
using System.Threading;
using Welvetro.MSystemHlp.Container;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// What LeaUpdateHandler flashes a powerline adapter with: the call that asks the service to
    /// flash, the adapter's MAC and the MAC of the PC's adapter it is reached through. The
    /// service's reports come back through FireUpdateProgress, which the caller attaches to the
    /// client's LEASpeedportFWUpgrade_Changed event.
    /// </summary>
    public class LeaFlashConfig
    {
        readonly StartLEASpeedportFWUpgrade _startUpgrade;
        readonly AutoResetEvent _ended = new AutoResetEvent(false);
        volatile LEASpeedportFWUpgradeEventArgs _end;

        public LeaFlashConfig(StartLEASpeedportFWUpgrade startUpgrade, MACAddress plcMac, MACAddress ethernetMac)
        {
            _startUpgrade = startUpgrade;
            PlcMac = plcMac;
            EthernetMac = ethernetMac;
        }

        public MACAddress PlcMac { get; private set; }
        public MACAddress EthernetMac { get; private set; }

        internal Action<FlashProgress> FlashProgressReport;

        /// <summary>
        /// Reports about other adapters are ignored.
        /// </summary>
        public void FireUpdateProgress(object sender, LEASpeedportFWUpgradeEventArgs e)
        {
            if (e.MacAddress != null && !e.MacAddress.Equals(PlcMac) && !e.MacAddress.Equals(EthernetMac))
                return;
            if (e.Progress == HomeplugUpgradeProgress.Started)
                FlashProgressReport?.Invoke(FlashProgress.FlashStarted);
            else if (e.Progress == HomeplugUpgradeProgress.Finished)
            {
                _end = e;
                _ended.Set();
            }
        }

        /// <summary>
        /// Asks the service to flash and waits for its last report; null when none came in time.
        /// </summary>
        internal LEASpeedportFWUpgradeEventArgs Flash(string firmwareDirectory, TimeSpan timeout)
        {
            _end = null;
            _startUpgrade(PlcMac, EthernetMac, firmwareDirectory);
            return _ended.WaitOne(timeout) ? _end : null;
        }
    }
}
