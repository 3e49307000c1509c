using System;

namespace Welvetro.RtrAgent
{
		/// <summary>
		/// Base for every agent event. m_referer travels back unchanged, and Mac tags the router
		/// the request went to.
		/// </summary>
		public class TRtrAgentEventArgs:EventArgs
		{
			public int m_referer;
			public MacAddress Mac;
			//Consrtructor

			public TRtrAgentEventArgs(int refer, MacAddress mac)
			{
				m_referer = refer;
				Mac=mac;
			}

		}
}
