using System;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// A progress or result report of a powerline adapter firmware upgrade run by the service.
    /// </summary>
    public class LEASpeedportFWUpgradeEventArgs : EventArgs
    {
        public LEASpeedportFWUpgradeEventArgs(HomeplugUpgradeProgress progress, SystemErrorCodes errorCode, LEAUpgradeResult result, MACAddress macAddress)
        {
            Progress = progress;
            ErrorCode = errorCode;
            Result = result;
            MacAddress = macAddress;
        }

        public HomeplugUpgradeProgress Progress { get; private set; }
        public SystemErrorCodes ErrorCode { get; private set; }
        public LEAUpgradeResult Result { get; private set; }
        public MACAddress MacAddress { get; private set; }
    }
}
