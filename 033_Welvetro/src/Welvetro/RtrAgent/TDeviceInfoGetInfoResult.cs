namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The device information of the router (DeviceInfo.GetInfo).
    /// </summary>
    public sealed class TDeviceInfoGetInfoResult
    {
        public E_ACTIONRESULT m_eResult = E_ACTIONRESULT.CLIENTERROR;
        public string m_Firmware;
        public MTOCFG_ROUTERTYP m_eRouterType = MTOCFG_ROUTERTYP.UNKNOWN;
        public string m_ModelName;
        public string m_SerialNumber;
        public string m_ProvisioningCode;
        public uint m_UpTime;
    }
}
