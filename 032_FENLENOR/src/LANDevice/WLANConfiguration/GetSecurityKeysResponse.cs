namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action GetSecurityKeys.
    /// </summary>
    public sealed class GetSecurityKeysResponse
    {
        public string NewWEPKey0 { get; set; }
        public string NewWEPKey1 { get; set; }
        public string NewWEPKey2 { get; set; }
        public string NewWEPKey3 { get; set; }
        public string NewPreSharedKey { get; set; }
        public string NewKeyPassphrase { get; set; }
    }
}
