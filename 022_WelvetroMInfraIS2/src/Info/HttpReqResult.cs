namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Outcome of the HTTP agent's request to a device's web page.
    /// </summary>
    public enum HttpReqResult
    {
        OK = 0,
        Success = OK,
        Failed = 1,
        Timeout = 2,
        HTTP_REQRESULT_BLOCKED = 3,
        HTTP_REQRESULT_REDIRECT = 4,
    }
}
