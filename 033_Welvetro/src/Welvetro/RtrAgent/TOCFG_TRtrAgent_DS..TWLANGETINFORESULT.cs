using System;
using System.Security.Cryptography;
using FENLENOR;

namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Wi-Fi info read from the router. The character limits start at 0 and the allowed character
	/// sets start empty, so before a reply arrives they describe no valid range.
	/// </summary>
	public sealed class TWLANGetInfoResult : IDisposable
	{
		/// <summary>
		/// The enable flag and the MAC filter flag start true, not false.
		/// </summary>
		public bool m_NewEnable = true;
		public string m_NewStatus = "";
		public string m_NewMaxBitRate = "";
		public uint m_NewChannel = 0;
		public string m_NewSSID = "";
		public string m_NewBeaconType = "";
		public bool m_NewMACAddressControlEnabled = true;
		public string m_NewStandard = "";
		public string m_NewBSSID = "";
		public string m_NewBasicEncryptionModes = "";
		public string m_NewBasicAuthenticationMode = "";
		public int m_NewMaxCharsSSID = 0;
		public int m_NewMinCharsSSID = 0;
		public string m_NewAllowedCharsSSID = "";
		public int m_NewMinCharsPSK = 0;
		public int m_NewMaxCharsPSK = 0;
		public string m_NewAllowedCharsPSK = "";
		public int m_NewMinCharsKeyPassphrase = 0;
		public int m_NewMaxCharsKeyPassphrase = 0;
		public string m_NewAllowedCharsKeyPassphrase = "";
		

        public uint m_ulTR64Errorcode = 0;
        public string m_strTR64Errordescription = "";
        public string m_strServiceMethod = "";
        public E_ACTIONRESULT m_eResult = E_ACTIONRESULT.OK;


		public TWLANGetInfoResult()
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
