using System;
using System.Security.Cryptography;
using FENLENOR;

namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Result of a status check. Its defaults follow TDetectResult: empty strings, an UNKNOWN
	/// internet state and a detectable WAN IP.
	/// </summary>
	public sealed class TStatusResult : IDisposable
	{
		public bool m_bIsTOnlineProvider;
		public string m_strFirmware = String.Empty;
		public int m_UpTime;
		public bool m_bIsWANConnected;
		public int m_WANUpTime;
		public string m_strLastConnectionError = String.Empty;
		public EINETSTATE m_eInetStatus = EINETSTATE.UNKNOWN;
		public string m_strWANIpAddr = String.Empty;
		public int m_lUpstreamBitRate;
		public int m_lDownstreamBitRate;
		public int m_LastLanError;
		public string m_strLastAthErrorInfo = String.Empty;
		/// <summary>
		/// These are unsigned 32-bit counters. Past 4294967295 bytes a value does not fit, so a
		/// caller filling them must decide how to handle larger counts.
		/// </summary>
		public uint m_uiNewTotalBytesSent = 0;
		public uint m_uiNewTotalBytesReceived = 0;
		public bool m_bLastStatusSuccessfull;
		public bool m_bWanIPDetectable = true;
		public string m_strWANAccessMode = String.Empty;
		public string m_strPhysicalLinkStatus = String.Empty;

		public E_CONNECTION_STATUS m_ConnectionStatus;

		public uint m_ulTR64Errorcode;
		/// <summary>
		/// These three have no initialiser and stay null unless an error path sets them.
		/// </summary>
		public string m_strTR64Errordescription;
		public string m_strServiceMethod;
		public E_ACTIONRESULT m_eResult;

		public TStatusResult(E_ACTIONRESULT Result)
		{
			m_eResult = Result;
		}

		public TStatusResult()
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
