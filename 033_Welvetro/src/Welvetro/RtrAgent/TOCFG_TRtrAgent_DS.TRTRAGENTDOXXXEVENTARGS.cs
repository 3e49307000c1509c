using FENLENOR;

namespace Welvetro.RtrAgent
{
	public sealed class TRtrAgentDoXXXEventArgs : TRtrAgentEventArgs
	{
		public E_ACTIONRESULT m_eResult;
		public uint m_ulTR64Errorcode;
		public string m_strTR64Errordescription;
		public string m_Actionname;
		public bool m_configready;

		/// <summary>
		/// Only the result's fields are copied, so a handler never holds the action result object
		/// itself.
		/// </summary>
		public TRtrAgentDoXXXEventArgs(CTOTR64ActionResult retTActionResultTRtrAgentDoXXXResult, int Refer,MacAddress mac, string Actionname, bool configready) : base(Refer, mac)
		{
			// With a null result, every field keeps its default. That includes the action name and
			// m_configready, even when arguments for them were passed in.
			if( null != retTActionResultTRtrAgentDoXXXResult )
			{
				this.m_eResult = (E_ACTIONRESULT)retTActionResultTRtrAgentDoXXXResult.eResult;
				this.m_ulTR64Errorcode = retTActionResultTRtrAgentDoXXXResult.ulTR64Errorcode;
				this.m_strTR64Errordescription = retTActionResultTRtrAgentDoXXXResult.strTR64Errordescription;
				m_Actionname = Actionname;
				m_configready = configready;
			}
		}
	}
}
