namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Outcome of a HomePlug (LEA) firmware upgrade, reported from the service to the client with
    /// HomeplugUpgradeProgress.Ended (None before). The errors are named as FlashResultCodes names
    /// them.
    /// </summary>
    public enum LEAUpgradeResult
    {
        None = 0,
        Success,
        Error_Generic,
        Error_TargetDeviceLost,
        Error_TargetDeviceNotResponding,
        Error_PowerCycleRequired,
        Error_FileTransferErrorOrTimeout,
        Error_BASFirmwareDontMatch,
        Error_AnotherFlashProcessIsRunning
    }
}
