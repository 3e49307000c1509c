using System;
using System.Net;
using System.Runtime.InteropServices; 
using System.Security.Cryptography.X509Certificates; 
namespace FENLENOR
{
	/// <summary>
	/// CRouterCertificatePolicy Class
	/// </summary>
	public sealed class CRouterCertificatePolicy : System.IDisposable, ICertificatePolicy
	{
		public CRouterCertificatePolicy()
		{
		}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CheckValidationResult(ServicePoint sp, 	System.Security.Cryptography.X509Certificates.X509Certificate cert, WebRequest req, int problem)
		{
			bool ret = true;
			return ret;
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		/// <summary>
		/// Nothing is held, so Dispose only suppresses finalization and can be called more than
		/// once.
		/// </summary>
		public void Dispose()
		{//IDisposable
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}//IDisposable
	}
}
