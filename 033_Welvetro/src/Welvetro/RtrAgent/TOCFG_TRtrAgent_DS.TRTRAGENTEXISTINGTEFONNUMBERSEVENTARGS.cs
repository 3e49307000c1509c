namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgenTExistingTelefonNumbersEventArgs : TRtrAgentEventArgs
    {
		public TGetExistingNumbers m_retTExistingTelefonNumbersResult;
		public string m_Actionname;
		public bool m_finished;

        /// <summary>
        /// Keeps the numbers result, the action name and the finished flag exactly as passed in.
        /// </summary>
        public TRtrAgenTExistingTelefonNumbersEventArgs(TGetExistingNumbers retTGetExistingTelefonNumbersResult, int Refer, MacAddress mac, string Actionname, bool finished):base(Refer,mac)
		{
			m_retTExistingTelefonNumbersResult = retTGetExistingTelefonNumbersResult;
			m_Actionname = Actionname;
			m_finished=finished;
		}
    }
}
