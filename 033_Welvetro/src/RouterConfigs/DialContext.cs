/*
 * Holds a dialer, a completion signal and the managing host that the constructor stores.
 */
namespace RouterConfigs
{
	using System.Threading;

	using Welvetro.RtrAgent;

	internal sealed class DialContext
	{
		protected CSpeedPortDial Dial;
		protected ManualResetEvent CompletionSignal;
		protected RtrManagment Host;

		public DialContext(RtrManagment host)
		{
			Host = host;
		}
	}
}
