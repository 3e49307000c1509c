using System.Collections;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The WAN PPP data and phone numbers a VoIP test needs (GetVoIPData).
    /// </summary>
    public sealed class TVoIPWANGetData
    {
        public E_CONNECTION_TRIGGER m_ConnectionTrigger;
        public E_CONNECTION_STATUS m_CONNECTION_STATUS = E_CONNECTION_STATUS.UNKNOWN;
        public E_PPP_LAST_CONNECTION_ERROR m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_UNKNOWN;
        public string m_LastAuthErrorInfo;
        public string m_extMACAddress;
        public string m_UserName;
        public string m_DNSServers;
        public string m_ExternIP;
        public uint m_Upstream;
        public uint m_Downstream;
        public string m_PrioNumberPJ0;
        public string m_AlternativeN1PJ0;
        public string m_AlternativeN2PJ0;
        public string m_PrioNumberPJ1;
        public string m_AlternativeN1PJ1;
        public string m_AlternativeN2PJ1;
        public string m_PrioNumberPJ2;
        public string m_AlternativeN1PJ2;
        public string m_AlternativeN2PJ2;
        public ArrayList m_NotVoIPEntries;
        public int m_NumberOfPhoneJacks;
    }
}
