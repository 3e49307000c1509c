using System;
using System.Threading;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// What HUAWEIRepeaterUpdateHandler flashes a repeater with: the repeater's address and serial,
    /// the call that starts the upload and the call that checks the repeater after its restart.
    /// Both calls return at once; their steps come back through FireUpdateProgress and
    /// FireCheckFinishProgress, which the caller attaches to the upgrade's events.
    /// </summary>
    public class RepeaterFlashConfig
    {
        readonly Action<string, string, string> _startUpgrade;
        readonly Action<string, string, Firmware, RepeaterUpgradeResult> _checkFinish;
        readonly AutoResetEvent _uploadEnded = new AutoResetEvent(false);
        readonly AutoResetEvent _checkEnded = new AutoResetEvent(false);
        volatile RepeaterSpeedportFWUpgradeEventArgs _uploadEnd;
        volatile RepeaterSpeedportFWUpgradeEventArgs _checkEnd;

        public RepeaterFlashConfig(Action<string, string, string> startUpgrade, string ipAddress, string serialNumber,
            Action<string, string, Firmware, RepeaterUpgradeResult> checkFinish)
        {
            _startUpgrade = startUpgrade;
            IPAddress = ipAddress;
            SerialNumber = serialNumber;
            _checkFinish = checkFinish;
        }

        public string IPAddress { get; private set; }
        public string SerialNumber { get; private set; }

        internal Action<FlashProgress> FlashProgressReport;
        internal Action<PostFlashProgress> PostFlashProgressReport;

        public void FireUpdateProgress(object sender, RepeaterSpeedportFWUpgradeEventArgs e)
        {
            switch (e.Progress)
            {
                case RepeaterUpgradeProgress.commitingStart:
                    FlashProgressReport?.Invoke(FlashProgress.FlashStarted);
                    break;
                case RepeaterUpgradeProgress.cperasingStart:
                    FlashProgressReport?.Invoke(FlashProgress.FlashTransferToDevice);
                    break;
                case RepeaterUpgradeProgress.commitingEnd:
                    _uploadEnd = e;
                    _uploadEnded.Set();
                    break;
            }
        }

        public void FireCheckFinishProgress(object sender, RepeaterSpeedportFWUpgradeEventArgs e)
        {
            switch (e.Progress)
            {
                case RepeaterUpgradeProgress.waitNewProcess:
                    PostFlashProgressReport?.Invoke(PostFlashProgress.PostFlashRunning);
                    break;
                case RepeaterUpgradeProgress.retryToConnectStart:
                    PostFlashProgressReport?.Invoke(PostFlashProgress.PostFlashSearchDevice);
                    break;
                case RepeaterUpgradeProgress.retryToConnectNoNetwork:
                    PostFlashProgressReport?.Invoke(PostFlashProgress.PostFlashWaitForConnect);
                    break;
                case RepeaterUpgradeProgress.retryToConnectEnd:
                    _checkEnd = e;
                    _checkEnded.Set();
                    break;
            }
        }

        /// <summary>
        /// Starts the upload and waits for its end report; null when none came in time.
        /// </summary>
        internal RepeaterSpeedportFWUpgradeEventArgs Upload(string firmwareFile, TimeSpan timeout)
        {
            _uploadEnd = null;
            _startUpgrade(IPAddress, SerialNumber, firmwareFile);
            return _uploadEnded.WaitOne(timeout) ? _uploadEnd : null;
        }

        /// <summary>
        /// Starts the check after the restart and waits for its end report; null when none came in
        /// time.
        /// </summary>
        internal RepeaterSpeedportFWUpgradeEventArgs CheckFinish(Firmware newFirmware, RepeaterUpgradeResult uploadResult, TimeSpan timeout)
        {
            _checkEnd = null;
            _checkFinish(IPAddress, SerialNumber, newFirmware, uploadResult);
            return _checkEnded.WaitOne(timeout) ? _checkEnd : null;
        }
    }
}
