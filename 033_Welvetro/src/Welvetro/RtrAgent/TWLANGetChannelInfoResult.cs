namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The WLAN channel and the possible channels, with the result of the last call.
    /// </summary>
    public sealed class TWLANGetChannelInfoResult
    {
        public uint m_uiNewChannel;
        public string m_strNewPossibleChannels;
        public uint m_ulTR64Errorcode;
        public string m_strTR64Errordescription;
        public string m_strServiceMethod;
        public E_ACTIONRESULT m_eResult;
    }
}
