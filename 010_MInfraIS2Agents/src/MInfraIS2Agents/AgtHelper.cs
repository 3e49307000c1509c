#define DEBUG_OUT

using System;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace MInfraIS2Agents
{
	public static class AgtHelper
	{
		#region FindActiveGatewayMac
		/// <summary>
		/// Returns an empty string when the adapter or no connected gateway entry is found.
		/// </summary>
		public static string FindActiveGatewayMac(string AdapterDeviceID, Welvetro.MInfraIS2.IManagMIOBDatabase managMIOBDatabase)
		{
			string IPmac;

			return FindActiveGatewayMac(AdapterDeviceID, managMIOBDatabase, out IPmac);
		}

		public static string FindActiveGatewayMac(string AdapterDeviceID, Welvetro.MInfraIS2.IManagMIOBDatabase managMIOBDatabase, out string gatewayIP)
		{
			string activeGatewayMac = string.Empty;
			gatewayIP = string.Empty;

			try
			{
				CMIOB_Adapter adap = managMIOBDatabase.FindCMIOB_Adapter ( AdapterDeviceID);
				if (null != adap)
				{
					if (null != adap.DefaultIPGatewayIPv4)
					{
						if (0 < adap.DefaultIPGatewayIPv4.Length)
						{
							// Only the first IPv4 gateway of the adapter is checked.
							if (null != adap.DefaultIPGatewayIPv4[0])
							{
								gatewayIP = adap.DefaultIPGatewayIPv4[0];
								CMIOB_IPMac[] ipMacArr = managMIOBDatabase.FindCMIOB_IPMac4IP(gatewayIP);
								if (null != ipMacArr)
								{
									if (ipMacArr.Length > 0)
									{
										foreach (CMIOB_IPMac ipMac in ipMacArr)
										{
											// An entry is used only if it is ALLOWED, signaled,
											// and connected on this adapter.
											if (Visibility.ALLOWED != ipMac.Visibility)
												continue;
											if (false == ipMac.isSignaled)
												continue;

											Adapter_Ref data = ipMac.Adapter_RefList.Find(AdapterDeviceID);
											if (null != data)
											{
												if (Visibility.Connected == data.IPMacVisibilityOnAdapter)
												{
													// The first matching entry wins; later matches are
													// ignored.
													if (string.IsNullOrEmpty(activeGatewayMac))
													{
														activeGatewayMac = ipMac.MacAddress.ToString();
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				AgtHelper.PrintDebugMsg(exc, string.Format("AdapterDeviceID:{0}", AdapterDeviceID));
				// The exception is logged and then passed to the caller; gatewayIP may already be
				// set by then.
				throw exc;
			}

			return activeGatewayMac;
		}
		#endregion

		#region GetFirmwareUpdateInfo
		/// <summary>
		/// The device's firmware update state against the firmware information the program
		/// downloaded into the client data root: UpdateAvailable with the offered version when a
		/// newer firmware is offered for the device, else None.
		/// </summary>
		public static IPMacUpdateInfo GetFirmwareUpdateInfo(IFirmwareDescriptor desc, string clientDataRootPath)
		{
			IPMacUpdateInfo updateInfo = new IPMacUpdateInfo();
			updateInfo.DBInit();
			if (null == desc || string.IsNullOrEmpty(clientDataRootPath))
				return updateInfo;
			try
			{
				Manager manager = new Manager(Manager.CreateDefaultFactory(), new Manager.Locations(clientDataRootPath));
				string firmwareFile = null;
				string iniFile = null;
				Firmware firmware = null;
				updateInfo.FWUpdateDeviceActVersion = desc.FirmwareVersion;
				if (manager.hasFirmwareUpdate(desc, ref firmwareFile, ref iniFile, ref firmware))
				{
					updateInfo.FWUpdateState = FWUpdateState.UpdateAvailable;
					updateInfo.FWUpdateDeviceNewVersion = firmware.FirmwareVersion;
				}
			}
			catch (Exception exc)
			{
				PrintDebugMsg(exc, "GetFirmwareUpdateInfo");
			}
			return updateInfo;
		}
		#endregion

		#region Debug methods
		[System.Diagnostics.Conditional("DEBUG_OUT")]
		private static void PrintDebugMsg(Exception exc, string source)
		{
			PrintDebugMsg("Exception in source: " + source.ToString() + ":" + System.Environment.NewLine + exc.ToString());
		}

		[System.Diagnostics.Conditional("DEBUG_OUT")]
		private static void PrintDebugMsg(string message)
		{
			Welvetro.MSystemHlp.OutputHelper.WriteLine("<MInfraISAgents>" + message);
		}
		#endregion
	}
}
