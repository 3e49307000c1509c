namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgentGetWLANConfigEventArgs : TRtrAgentEventArgs
    {
	    public TWLANTransferConfigData m_retTGetWLANConfigDataResult;
		public string m_Actionname;
		public bool m_finished;

    	/// <summary>
    	/// m_finished is set by the caller for each action reported, so a handler can tell when the
    	/// final step of a read has arrived.
    	/// </summary>
    	public TRtrAgentGetWLANConfigEventArgs(TWLANTransferConfigData retTGetWLANConfigResult, int Refer, MacAddress mac, string Actionname, bool finished):base(Refer,mac)
	    {
		    m_retTGetWLANConfigDataResult = retTGetWLANConfigResult;
		    m_Actionname = Actionname;
		    m_finished=finished;
	    }
    }
}
