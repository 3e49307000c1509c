using System;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// A progress or result report of a repeater upgrade.
    /// </summary>
    public class RepeaterSpeedportFWUpgradeEventArgs : EventArgs
    {
        public RepeaterSpeedportFWUpgradeEventArgs(RepeaterUpgradeProgress progress, SystemErrorCodes errorCode, RepeaterUpgradeResult result, string ipAddress)
        {
            Progress = progress;
            ErrorCode = errorCode;
            Result = result;
            IPAddress = ipAddress;
        }

        public RepeaterUpgradeProgress Progress { get; private set; }
        public SystemErrorCodes ErrorCode { get; private set; }
        public RepeaterUpgradeResult Result { get; private set; }
        public string IPAddress { get; private set; }
    }
}
