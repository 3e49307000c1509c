namespace TRtrAgentI2
{
    /// <summary>
    /// One WLAN access point with its SSID (S) and radio (R) objects, each with its TR-181 instance.
    /// </summary>
    public sealed class TR64I2ExtraDataWLAN
    {
        public int m_Index;
        public string m_AP_TR181Instance;
        public string m_AP_SSIDReference;
        public bool m_AP_SSIDAdvertisementEnabled;
        public string m_AP_S_ModesSupported;
        public string m_AP_S_ModeEnabled;
        public string m_AP_S_WEPKey;
        public string m_AP_S_PreSharedKey;
        public string m_AP_S_Passphrase;
        public string m_S_TR181Instance;
        public bool m_S_Enable;
        public string m_S_SSID_Status;
        public string m_S_BSSID;
        public string m_S_SSID;
        public string m_R_TR181Instance;
        public string m_R_OperatingFrequencyBand;
        public string m_R_PossibleChannels;
        public string m_R_Channel;
    }
}
