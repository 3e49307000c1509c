namespace Welvetro.RtrAgent
{
	public sealed class TRtrAgentWANCommonGetTotalBytesEventArgs : TRtrAgentEventArgs
	{
		public TWANCommonGetTotalBytes m_TWANCommonGetTotalBytesResult;

		/// <summary>
		/// The parameter shadows the field, so the assignment needs "this." to reach the field.
		/// </summary>
		public TRtrAgentWANCommonGetTotalBytesEventArgs(TWANCommonGetTotalBytes m_TWANCommonGetTotalBytesResult, int Refer, MacAddress mac) : base(Refer, mac)
		{
			this.m_TWANCommonGetTotalBytesResult = m_TWANCommonGetTotalBytesResult;
		}
	}
}
