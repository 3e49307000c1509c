namespace FENLENOR.WANDevice.WANCommonInterfaceConfig
{
    /// <summary>
    /// The out-arguments of the action GetEnabledForInternet.
    /// </summary>
    public sealed class GetEnabledForInternetResponse
    {
        public bool NewEnabledForInternet { get; set; }
    }
}
