using System;
using System.Security.Cryptography;
using FENLENOR;

namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Result of one detection run. String fields start empty rather than null, so readers can use
	/// them without a null check unless code sets them to null later.
	/// </summary>
	public sealed class TDetectResult : IDisposable
	{
		public MTOCFG_ROUTERTYP m_eRouterType = MTOCFG_ROUTERTYP.UNKNOWN;
		public string m_strFirmware = String.Empty;
		public string m_strRouterAddress = String.Empty;
		public EINETSTATE m_lastInetState = EINETSTATE.UNKNOWN;
		public int m_lastLanError;
		public bool m_bLastDetectSuccessfull;
		public bool m_bIsWANConnected;
		public string m_strWANIpAddr = String.Empty;
		public int m_lUpstreamBitRate;
		public int m_lDownstreamBitRate;
		/// <summary>
		/// Starts true, so a caller reads the WAN IP as detectable unless detection clears the
		/// flag.
		/// </summary>
		public bool m_bWanIPDetectable = true;
		public bool m_bIsTR064 = false;
		public string m_strRouterMAcAddresse = String.Empty;
		public string m_strReceivedIPAddress = String.Empty;
		public string m_strModelName = String.Empty;
		public string m_strSerialNumber = String.Empty;
		public string m_strProvisioningCode = String.Empty;

		public int m_UpTime;
		public int m_WANUpTime;
		public string m_strLastConnectionError = String.Empty;
		public string m_strLastAthErrorInfo = String.Empty;
		public uint m_uiNewTotalBytesSent = 0;
		public uint m_uiNewTotalBytesReceived = 0;
		public string m_strWANAccessMode = String.Empty;

		public E_CONNECTION_STATUS m_ConnectionStatus;
		public uint m_ulTR64Errorcode;
		public string m_strTR64Errordescription;
		public string m_strServiceMethod;
		public E_ACTIONRESULT m_eResult;

		/// <summary>
		/// Use this to report an outcome before any router data has been filled in.
		/// </summary>
		public TDetectResult(E_ACTIONRESULT Result)
		{
			m_eResult = Result;
		}

		public TDetectResult()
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

		/// <summary>
		/// Dispose(true) only calls DisposeObjs, and that method is empty, so disposing releases
		/// nothing. Calling it twice does no harm.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

#endregion
	}
}
