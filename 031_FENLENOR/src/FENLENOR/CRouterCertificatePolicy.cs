namespace FENLENOR
{
	using System;

	using System.Net;
	using System.Security.Cryptography.X509Certificates; 
	using System.Runtime.InteropServices;

	/// <summary>
	/// Summary description for CRouterCertificatePolicy
	/// </summary>
    public sealed class CRouterCertificatePolicy : IDisposable,ICertificatePolicy
	{
		/// <summary>
		/// InvokeSOAPMessage installs a new instance process-wide through
		/// ServicePointManager.CertificatePolicy on every call.
		/// </summary>
		public CRouterCertificatePolicy()
		{

		}

		private void DestroyObject()
		{

		}

		[return: MarshalAs( UnmanagedType.U1 )]
		public bool CheckValidationResult(ServicePoint sp,
			X509Certificate cert, 
			WebRequest req, 
			int problem)
		{
			return true;
		}



		/// <summary>
		/// will be performed when the user release this object
		/// </summary>
		/// <param name="disposing">if the dispose called from a user or the finilizer</param>
		protected void Dispose([ MarshalAs( UnmanagedType.U1 )] bool disposing)
		{
			// DestroyObject holds no cleanup. The instance holds no resources to release.
			if(disposing)
			{
				// Dispose managed resources.
				DestroyObject();
			}
		}

		/// <summary>
		/// @brief use this method to dispose the object instead of the dtor
		/// </summary>
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
