/*
 * Defines the scan event hooks that UpnpScanContext implements and adds the statistics refresh
 * done during an alive check.
 */
namespace UPnPAgent.Internal
{
	internal interface IUpnpScanEvents : MInfraIS2Agents.Scan.IThreadScannerSignals
	{
		void OnScanResult(UpnpScanSession.UpnpScanEvent scanEvent);
		void OnDeviceAdded(Welvetro.MSystemHlp.UPnP.DeviceAddedEventArgs e);
		void OnDeviceRemoved(Welvetro.MSystemHlp.UPnP.DeviceRemovedEventArgs e);
	}

	internal sealed partial class UpnpScanContext : MInfraIS2Agents.Scan.ScanContextBase
		<UpnpScanSession, ScanStartParams, Welvetro.MInfraIS2.IAgentUPnPCallback>, IUpnpScanEvents
	{
		protected override void OnGetAlive()
		{
			// OnDispose sets worker to null, and this check keeps an alive check from failing
			// after disposal.
			if (worker != null)
				UpdateStatistics(worker.GetStatistics());
		} //- OnGetAlive
	}
}
