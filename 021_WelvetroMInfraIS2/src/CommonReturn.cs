namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Result of a service call such as SelectMask.
    /// </summary>
    public enum CommonReturn
    {
        CommonReturn_OK = 0,
        CommonReturn_NotSupported = 1,
        NotSupported = CommonReturn_NotSupported,
        CommonReturn_InternalError = 2,
        ErrorUnknown = CommonReturn_InternalError,
        Unexpected = CommonReturn_InternalError,
    }
}
