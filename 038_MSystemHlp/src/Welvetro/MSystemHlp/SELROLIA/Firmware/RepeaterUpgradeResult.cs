namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Outcome of a repeater check or upgrade step. The device helper and the upgrade handler spell
    /// the same outcomes differently; those spellings are aliases of one value (success is 0).
    /// </summary>
    public enum RepeaterUpgradeResult
    {
        ok = 0,
        Success = ok,

        /// <summary>Another device (serial) answers at the address.</summary>
        wrongDevice,
        ErrorWrongDevice = wrongDevice,

        /// <summary>An answer came, but not one of a repeater.</summary>
        deviceNotReachable,
        ErrorDeviceNotExist = deviceNotReachable,

        /// <summary>No answer in time; the device may not be up yet.</summary>
        connectionLost,
        ErrorNetworkTimeout = connectionLost,

        /// <summary>The connection to the device could not be made.</summary>
        networkConnectFailure,
        ErrorServerConnect = networkConnectFailure,

        cancelled,
        Canceled = cancelled,

        /// <summary>The device did not take the image.</summary>
        upgradeImageFailed,
        UpdateError = upgradeImageFailed,

        /// <summary>The image transfer broke off.</summary>
        DownloadError,
        invalidArgument,
        fwVersionWrong,
        upgradeStopped,
        UnknowExeption,
        MoreThanOneDeviceFound,
        SerialNotSufficient
    }
}
