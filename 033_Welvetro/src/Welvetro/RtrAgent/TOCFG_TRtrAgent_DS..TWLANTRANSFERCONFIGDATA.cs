using System;
using System.Security.Cryptography;
using FENLENOR;

namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Carries Wi-Fi settings in either direction. m_RTR_CONFIG_ACTIONS starts at NOTHING, so a new
	/// instance asks for no change until it is set.
	/// </summary>
	public sealed class TWLANTransferConfigData : IDisposable
	{
		//STRING PARMERTE
		public string m_RouterConfigPwd;
		public string m_BSSID;

		//BOOL TYPER
		public E_TRT_CONFIG_ACTIONS m_RTR_CONFIG_ACTIONS = E_TRT_CONFIG_ACTIONS.NOTHING;
		public bool m_Enable = false;
		public bool m_BeaconAdvertisement = false;

		//STRING
		public string m_SSID = "";

		public E_WLAN_BEACON_TYPE m_BeaconType = E_WLAN_BEACON_TYPE.UNKNOWN;

		public string m_EncryptionKey = "";

		public string m_strProvisioningCode = "";

		public uint m_ulTR64Errorcode = 0;
		public string m_strTR64Errordescription = "";
		public string m_strServiceMethod = "";
		/// <summary>
		/// Starts as OK, so a result that is never filled in still reads as a success.
		/// </summary>
		public E_ACTIONRESULT m_eResult = E_ACTIONRESULT.OK;

		public TWLANTransferConfigData()
		{

		}
#region Implement IDisposable

		private void DisposeObjs()
		{
		}

		protected void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing == true)
			{
				DisposeObjs();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

#endregion
	}
}
