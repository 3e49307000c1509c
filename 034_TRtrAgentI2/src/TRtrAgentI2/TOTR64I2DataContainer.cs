using System.Collections.Generic;

using FENLENOR;
using FENLENOR.TOTR064_I2V2_Methods;

namespace TRtrAgentI2
{
    /// <summary>
    /// Everything the agent knows about one router between its requests: the discovery data, the
    /// base URL and RPC proxy found at detection, the interface stack, the WAN objects, the entry
    /// counts and the WLAN entries read last.
    /// </summary>
    public sealed class TOTR64I2DataContainer
    {
        public SSDP_Data m_SSDPData;
        public string m_strBase;
        public CRouterProxyI2 m_Routerproxy;
        public CRPCMethods m_CRPCMethods;
        public Dictionary<string, List<string>> m_InterfaceStack = new Dictionary<string, List<string>>();
        public Dictionary<string, string> m_Dict_WAN_InterfaceObjects = new Dictionary<string, string>();
        public string m_WANAccessType;
        public string m_WANAccessIPInterface;
        public uint m_AccessPointNumberOfEntries;
        public uint m_SSIDNumberOfEntries;
        public uint m_RadioNumberOfEntries;
        public uint m_VoiceServiceNumberOfEntries;
        public bool LTE_Exists;
        public bool Bonding_Exists;
        public List<TR64I2ExtraDataWLAN> m_TR64I2ExtraDataWLAN = new List<TR64I2ExtraDataWLAN>();

        public TOTR64I2DataContainer(SSDP_Data ssdpData)
        {
            m_SSDPData = ssdpData;
        }
    }
}
