namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Outcome of flashing a device. The powerline codes (Error_*) and the repeater codes (Upload*
    /// ...) are separate; success is one value under all its spellings.
    /// </summary>
    public enum FlashResultCodes
    {
        OK = 0,
        Ok = OK,
        Success = OK,

        // powerline adapter
        Error_Generic,
        Error_TargetDeviceLost,
        Error_TargetDeviceNotResponding,
        Error_PowerCycleRequired,
        Error_FileTransferErrorOrTimeout,
        Error_BASFirmwareDontMatch,
        Error_AnotherFlashProcessIsRunning,

        // repeater
        BootLoaderSignatureTestFailed,
        UploadNoResponse,
        UploadReceiveNoAnswer,
        UploadRetransmissionFinallyFailed,
        UploadCheckSumError,
        FlashProcessFailed,
        UploadNotStarted,
        UploadIsBusy,
        SourceBecameStale,
        DetermineFirmwareVersionTimeout,
        MoreThanOneDeviceFoundErrorCode,
        SerialNotSufficientErrorCode,
        UnknownErrorCode
    }
}
