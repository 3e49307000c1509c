namespace RouterConfigs
{
	using System.Threading;

	using Welvetro.RtrAgent;

	/// <summary>
	/// Holds the router worker a dial runs for; the dial and completion signal are not set here.
	/// </summary>
	internal sealed class DialContext
	{
		protected CSpeedPortDial Dial;
		protected ManualResetEvent CompletionSignal;
		protected RouterWorker Host;

		public DialContext(RouterWorker host)
		{
			Host = host;
		}
	}
}
