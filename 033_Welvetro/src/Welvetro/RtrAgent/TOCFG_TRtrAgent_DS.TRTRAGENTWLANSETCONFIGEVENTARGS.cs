using FENLENOR;

namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgentSetWLANConfigEventArgs : TRtrAgentEventArgs
    {
	    public CTOTR64ActionResult m_retTActionResultSetWLANConfigResult;
		public string m_Actionname;
		public bool m_configready;
		public ErrorType m_retErrorType;

    	/// <summary>
    	/// m_configready carries the caller's flag unchanged. The action result is kept as given
    	/// and is not unpacked.
    	/// </summary>
    	public TRtrAgentSetWLANConfigEventArgs(CTOTR64ActionResult retTActionResultSetWLANConfigResult, int Refer, MacAddress mac, string Actionname, bool configready):base(Refer,mac)
	    {
		    m_retTActionResultSetWLANConfigResult = retTActionResultSetWLANConfigResult;
		    m_Actionname = Actionname;
		    m_configready=configready;
	    }
  }
}
