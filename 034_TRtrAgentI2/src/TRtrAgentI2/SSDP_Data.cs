namespace TRtrAgentI2
{
    /// <summary>
    /// What discovery reported for one router: the LOCATION of its device description and its MAC.
    /// </summary>
    public sealed class SSDP_Data
    {
        public string m_SSDP_Location;
        public string mac;
    }
}
