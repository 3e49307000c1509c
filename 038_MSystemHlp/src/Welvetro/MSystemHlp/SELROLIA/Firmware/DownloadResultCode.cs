namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Outcome of a firmware download. The pages spell some outcomes two ways; those are aliases
    /// of one value (success is 0).
    /// </summary>
    public enum DownloadResultCode
    {
        Success = 0,
        OK = Success,
        None = Success,

        Generic,
        Error_GenericError = Generic,

        /// <summary>The firmware file could not be fetched from the server.</summary>
        CouldNotRetrieveDownloadURL,
        Error_RemoteFileNotFound = CouldNotRetrieveDownloadURL,

        Eror_RemoteFiDotExist,
        Eror_InvalidCharachters,
        FileMD5HashFailed,
        FileSignatureInvalid,
        FileCopyFailed,
        UpdateContainerGenerationFailed,
        FileSizeZero,
        Error_Path2Long,
        Eror_DirNotFound,
        Eror_PermissionsProblem
    }
}
