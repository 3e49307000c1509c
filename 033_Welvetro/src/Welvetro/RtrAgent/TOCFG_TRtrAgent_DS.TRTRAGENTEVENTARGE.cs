namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgentWLANGetInfoEventArgs : TRtrAgentEventArgs
    {
	    public TWLANGetInfoResult m_TWLANGetInfoResult;

	    /// <summary>
	    /// The parameter shadows the field of the same name, so the assignment needs "this.".
	    /// </summary>
	    public TRtrAgentWLANGetInfoEventArgs(TWLANGetInfoResult m_TWLANGetInfoResult, int Refer, MacAddress mac):base(Refer,mac)
	    {
		    this.m_TWLANGetInfoResult = m_TWLANGetInfoResult;
	    }
    }
}
