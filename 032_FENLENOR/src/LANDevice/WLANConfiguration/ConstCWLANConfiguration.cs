namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Action and argument names of the WLANConfiguration service, and the two boolean texts it
    /// sends (small letters).
    /// </summary>
    public static class ConstCWLANConfiguration
    {
        public const string method_GetAutoRateFallBackMode = "GetAutoRateFallBackMode";
        public const string method_GetBSSID = "GetBSSID";
        public const string method_GetBasBeaconSecurityProperties = "GetBasBeaconSecurityProperties";
        public const string method_GetBeaconAdvertisement = "GetBeaconAdvertisement";
        public const string method_GetBeaconType = "GetBeaconType";
        public const string method_GetChannelInfo = "GetChannelInfo";
        public const string method_GetChannelsInUse = "GetChannelsInUse";
        public const string method_GetDataTransmitRateInfo = "GetDataTransmitRateInfo";
        public const string method_GetDefaultWEPKeyIndex = "GetDefaultWEPKeyIndex";
        public const string method_GetGenericAssociatedDeviceInfo = "GetGenericAssociatedDeviceInfo";
        public const string method_GetInfo = "GetInfo";
        public const string method_GetInfoEx = "GetInfoEx";
        public const string method_GetMACAddressControllEnabled = "GetMACAddressControllEnabled";
        public const string method_GetPacketStatistics = "GetPacketStatistics";
        public const string method_GetRadioMode = "GetRadioMode";
        public const string method_GetSSID = "GetSSID";
        public const string method_GetSecurityKeys = "GetSecurityKeys";
        public const string method_GetSpecificAssociatedDeviceInfo = "GetSpecificAssociatedDeviceInfo";
        public const string method_GetStatistics = "GetStatistics";
        public const string method_GetTotalAssociations = "GetTotalAssociations";
        public const string method_GetWPABeaconSecurityProperties = "GetWPABeaconSecurityProperties";
        public const string method_SetAutoRateFallBackMode = "SetAutoRateFallBackMode";
        public const string method_SetBasBeaconSecurityProperties = "SetBasBeaconSecurityProperties";
        public const string method_SetBeaconAdvertisement = "SetBeaconAdvertisement";
        public const string method_SetBeaconType = "SetBeaconType";
        public const string method_SetChannel = "SetChannel";
        public const string method_SetConfig = "SetConfig";
        public const string method_SetDataTransmitRates = "SetDataTransmitRates";
        public const string method_SetDefaultWEPKeyIndex = "SetDefaultWEPKeyIndex";
        public const string method_SetEnable = "SetEnable";
        public const string method_SetMACAddressControllEnabled = "SetMACAddressControllEnabled";
        public const string method_SetRadioMode = "SetRadioMode";
        public const string method_SetSSID = "SetSSID";
        public const string method_SetSecurityKeys = "SetSecurityKeys";
        public const string method_SetWPABeaconSecurityProperties = "SetWPABeaconSecurityProperties";
        public const string strFalseSmallLetter = "false";
        public const string strNewAllowedCharsKeyPassphrase = "NewAllowedCharsKeyPassphrase";
        public const string strNewAllowedCharsPSK = "NewAllowedCharsPSK";
        public const string strNewAllowedCharsSSID = "NewAllowedCharsSSID";
        public const string strNewAssociatedDeviceAuthState = "NewAssociatedDeviceAuthState";
        public const string strNewAssociatedDeviceIPAddress = "NewAssociatedDeviceIPAddress";
        public const string strNewAssociatedDeviceIndex = "NewAssociatedDeviceIndex";
        public const string strNewAssociatedDeviceMACAddress = "NewAssociatedDeviceMACAddress";
        public const string strNewAutoRateFallBackEnabled = "NewAutoRateFallBackEnabled";
        public const string strNewBSSID = "NewBSSID";
        public const string strNewBasicAuthenticationMode = "NewBasicAuthenticationMode";
        public const string strNewBasicDataTransmitRates = "NewBasicDataTransmitRates";
        public const string strNewBasicEncryptionModes = "NewBasicEncryptionModes";
        public const string strNewBeaconAdvertisementEnabled = "NewBeaconAdvertisementEnabled";
        public const string strNewBeaconType = "NewBeaconType";
        public const string strNewChannel = "NewChannel";
        public const string strNewChannelsInUse = "NewChannelsInUse";
        public const string strNewDefaultWEPKeyIndex = "NewDefaultWEPKeyIndex";
        public const string strNewEnable = "NewEnable";
        public const string strNewKeyPassphrase = "NewKeyPassphrase";
        public const string strNewMACAddressControlEnabled = "NewMACAddressControlEnabled";
        public const string strNewMACAddressControllEnabled = "NewMACAddressControllEnabled";
        public const string strNewMaxBitRate = "NewMaxBitRate";
        public const string strNewMaxCharsKeyPassphrase = "NewMaxCharsKeyPassphrase";
        public const string strNewMaxCharsPSK = "NewMaxCharsPSK";
        public const string strNewMaxCharsSSID = "NewMaxCharsSSID";
        public const string strNewMinCharsKeyPassphrase = "NewMinCharsKeyPassphrase";
        public const string strNewMinCharsPSK = "NewMinCharsPSK";
        public const string strNewMinCharsSSID = "NewMinCharsSSID";
        public const string strNewOperationalDataTransmitRates = "NewOperationalDataTransmitRates";
        public const string strNewPossibleChannels = "NewPossibleChannels";
        public const string strNewPossibleDataTransmitRates = "NewPossibleDataTransmitRates";
        public const string strNewPreSharedKey = "NewPreSharedKey";
        public const string strNewRadioEnabled = "NewRadioEnabled";
        public const string strNewSSID = "NewSSID";
        public const string strNewStandard = "NewStandard";
        public const string strNewStatus = "NewStatus";
        public const string strNewTotalAssociations = "NewTotalAssociations";
        public const string strNewTotalPacketsReceived = "NewTotalPacketsReceived";
        public const string strNewTotalPacketsSent = "NewTotalPacketsSent";
        public const string strNewWEPKey0 = "NewWEPKey0";
        public const string strNewWEPKey1 = "NewWEPKey1";
        public const string strNewWEPKey2 = "NewWEPKey2";
        public const string strNewWEPKey3 = "NewWEPKey3";
        public const string strNewWPAAuthenticationMode = "NewWPAAuthenticationMode";
        public const string strNewWPAEncryptionModes = "NewWPAEncryptionModes";
        public const string strTrueSmallLetter = "true";
    }
}
