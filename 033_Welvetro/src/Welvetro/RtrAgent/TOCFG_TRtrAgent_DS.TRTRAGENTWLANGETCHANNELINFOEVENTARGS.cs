namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgentWLANGetChannelInfoEventArgs : TRtrAgentEventArgs
    {
	    public TWLANGetChannelInfoResult m_TWLANGetChannelInfoResult;

	    /// <summary>
	    /// The parameter is named m_TWLANGetInfoResult but is stored in the channel-info field.
	    /// </summary>
	    public TRtrAgentWLANGetChannelInfoEventArgs(TWLANGetChannelInfoResult m_TWLANGetInfoResult, int Refer, MacAddress mac):base(Refer,mac)
	    {
		    this.m_TWLANGetChannelInfoResult = m_TWLANGetInfoResult;
	    }
    }
}
