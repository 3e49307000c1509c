namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgentCheckStateEventArgs : TRtrAgentEventArgs
    {
	    public TStatusResult m_TStatusResult;

	    /// <summary>
	    /// The status result and the router address are kept as given; nothing is copied here.
	    /// </summary>
	    public TRtrAgentCheckStateEventArgs(TStatusResult retTStatusResult, int Refer, MacAddress mac):base(Refer,mac)
	    {
		   m_TStatusResult = retTStatusResult;
	    }
   }
}
