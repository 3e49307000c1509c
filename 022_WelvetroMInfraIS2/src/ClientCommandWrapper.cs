/*
 * Forwards client requests through an IClientInfo handle, each as one Command call carrying the
 * stored Guid, a ServiceCmd code and up to two string parameters, with null for any unused one.
 * The handle and Guid must be set before any command method runs, since those methods dereference
 * the handle directly. They can be set by the two-argument constructor, by Init, or by InitIF plus
 * InittID. TryParse_ScanningMode turns the two strings sent by ScanningMode back into typed
 * values.
 */
using System;

namespace Welvetro.MInfraIS2
{
	public sealed class ClientCommandWrapper
	{
        private IClientInfo infConnection; // IF Handle
        private System.Guid myId; // ID
		
        /// <summary>
        /// Leaves the handle null and the Guid empty, so a command sent before Init or InitIF
        /// throws NullReferenceException.
        /// </summary>
        public ClientCommandWrapper()
        { }
		
		public ClientCommandWrapper(IClientInfo inf, System.Guid id)
		{
			infConnection = inf;
			myId = id;
		}

		public void Init(IClientInfo inf, System.Guid id)
		{
			infConnection = inf;
			myId = id;
		}
		
		public void InitIF(IClientInfo inf)
		{
			infConnection = inf;
		}
		
        public void InittID(System.Guid id)
		{
			myId = id;
		}
		
		public void RasRefresh()
		{
			infConnection.Command(myId, ServiceCmd.ForceRasRefresh, null, null);
		}

		public void RasRefresh(string wait4EntryName)
		{
			// The entry name travels as the first string parameter; the overload without it sends
			// null there.
			infConnection.Command(myId, ServiceCmd.ForceRasRefresh, wait4EntryName, null);
		}

		public void WLanRefresh(System.Guid adapterGuid)
		{
			// The adapter Guid is sent in its default hyphenated 32-digit string form.
			infConnection.Command(myId, ServiceCmd.ForceWLanRefresh, adapterGuid.ToString(), null);
		}

		public void WLanRefresh(System.Guid adapterGuid, string wait4WlanProfile)
		{
			infConnection.Command(myId, ServiceCmd.ForceWLanRefresh, adapterGuid.ToString(), wait4WlanProfile);
		}

	    public void ComputerExtendedShareListRefresh()
		{
            infConnection.Command(myId, ServiceCmd.ForceComputerExtendedShareListRefresh, null, null);
		}

	    public void ComputerExtendedDrivesListRefresh()
		{
            infConnection.Command(myId, ServiceCmd.ForceComputerExtendedDrivesListRefresh, null, null);
        }
			
		public void AdapterActionMode(string adapterDeviceID, AdapterActionModeParams actionModeParams)
		{
			infConnection.Command(myId, ServiceCmd.ForceAdapterActionMode, adapterDeviceID, actionModeParams.ToString());
		}
			
		public void RouterAcquireExtData(string adapterDeviceID)
		{
			infConnection.Command(myId, ServiceCmd.ForceRouterAcquireExtData, adapterDeviceID, null);
		}

	    public void RouterAcquireDeviceInfoData(string adapterDeviceID)
		{
			infConnection.Command(myId, ServiceCmd.ForceRouterAcquireDeviceInfoData, adapterDeviceID, null);
		}

		public void UPnPRefresh()
		{
			infConnection.Command(myId, ServiceCmd.ForceUPnPRefresh, null, null);
		}


		public void ScanningMode(ServiceScanModeParams scanMode, bool TriggerScanNow)
		{
			// Both values are sent as text; the bool becomes "True" or "False", which
			// Convert.ToBoolean in TryParse_ScanningMode reads back.
			infConnection.Command(myId, ServiceCmd.ForceScanningMode, Convert.ToString(scanMode), Convert.ToString(TriggerScanNow));
		}

		public static bool TryParse_ScanningMode(string Param1, string Param2, out ServiceScanModeParams scanMode, out bool TriggerScanNow)
        {
            try
            {
                scanMode = ServiceScanModeParams.Parse(Param1);
                TriggerScanNow = Convert.ToBoolean(Param2);
                return(true);
            }
            catch(Exception)
            {
                // Any exception from parsing either string lands here, so the out values are reset
                // to a new ServiceScanModeParams and false before the method returns false.
                scanMode = new ServiceScanModeParams();
                TriggerScanNow = false;
            }
            return(false);
		}
	}

}
