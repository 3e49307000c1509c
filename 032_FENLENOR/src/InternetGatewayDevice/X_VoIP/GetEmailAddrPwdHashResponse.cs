namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// The out-arguments of the action GetEmailAddrPwdHash.
    /// </summary>
    public sealed class GetEmailAddrPwdHashResponse
    {
        public string NewEmailAddrPwdHash { get; set; }
    }
}
