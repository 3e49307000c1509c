namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgenTVoIPWANGetDataEventArgs : TRtrAgentEventArgs
    {
	    public TVoIPWANGetData m_retTVoIPWANGetDataResult;
		public string m_Actionname;
		public bool m_finished;

        /// <summary>
        /// Keeps the data, the action name and the finished flag exactly as passed in.
        /// </summary>
        public TRtrAgenTVoIPWANGetDataEventArgs(TVoIPWANGetData retTVoIPWANGetData, int Refer, MacAddress mac, string Actionname, bool finished):base(Refer,mac)
		{
			m_retTVoIPWANGetDataResult = retTVoIPWANGetData;
			m_Actionname = Actionname;
			m_finished=finished;
		}
    }
}
