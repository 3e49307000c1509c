namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The WAN byte counters, with the result of the last call.
    /// </summary>
    public sealed class TWANCommonGetTotalBytes
    {
        public uint m_uiNewTotalBytesSent;
        public uint m_uiNewTotalBytesReceived;
        public uint m_ulTR64Errorcode;
        public string m_strTR64Errordescription;
        public string m_strServiceMethod;
        public E_ACTIONRESULT m_eResult;
    }
}
