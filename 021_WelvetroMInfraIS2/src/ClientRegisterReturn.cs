namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Result of a client's Register at the service. A first registration answers Success, a repeated one
    /// AlreadyRegistered; the other spellings used by client and service are aliases.
    /// </summary>
    public enum ClientRegisterReturn
    {
        Success = 0,
        Ok = Success,
        ClientRegisterReturn_FirstUser = Success,
        AlreadyRegistered = 1,
        ClientRegisterReturn_OtherUserPresent = AlreadyRegistered,
        OkServerTooOld = 2,
        Failed = 3,
        ErrorUnknown = Failed,
        FailureNoSpecialInfo = Failed,
        ClientRegisterReturn_InternalException = Failed,
        InfraISError2 = Failed,
        ClientRegisterReturn_InavlidParameter = 4,
        AlreadyRunning = 5,
        SocketAlreadyBoundError = 6,
        NotEnoughMemoryError = 7,
        InvalidVersionInfraISClientError = 8,
        InvalidVersionServiceError = 9,
    }
}
