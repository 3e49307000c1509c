namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// The out-arguments of the action GetInfoEx.
    /// </summary>
    public sealed class GetInfoExResponse
    {
        public bool NewEnable { get; set; }
        public string NewStatus { get; set; }
        public string NewMaxBitRate { get; set; }
        public ushort NewChannel { get; set; }
        public string NewSSID { get; set; }
        public string NewBeaconType { get; set; }
        public bool NewMACAddressControlEnabled { get; set; }
        public string NewStandard { get; set; }
        public string NewBSSID { get; set; }
        public string NewBasicEncryptionModes { get; set; }
        public string NewBasicAuthenticationMode { get; set; }
        public ushort NewMaxCharsSSID { get; set; }
        public ushort NewMinCharsSSID { get; set; }
        public string NewAllowedCharsSSID { get; set; }
        public ushort NewMinCharsPSK { get; set; }
        public ushort NewMaxCharsPSK { get; set; }
        public string NewAllowedCharsPSK { get; set; }
        public ushort NewMinCharsKeyPassphrase { get; set; }
        public ushort NewMaxCharsKeyPassphrase { get; set; }
        public string NewAllowedCharsKeyPassphrase { get; set; }
    }
}
