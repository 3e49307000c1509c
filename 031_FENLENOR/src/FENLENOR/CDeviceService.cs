namespace FENLENOR
{
	using System;
	using System.Net.Sockets;
	using System.Security.Cryptography.X509Certificates; 

	using System.Runtime.InteropServices;


	using FENLENOR;
	using FENLENOR.SELDEREN064_I2V2_Methods;

	/// <summary>
	/// Summary description for CDeviceService
	/// </summary>
	public class CDeviceService : IDisposable
	{
		/// <summary>
		/// Null when the parameterless constructor is used.
		/// </summary>
		public CHTTPSOAPWebProxy	httpsoapproxy;

		public CDeviceService(CHTTPSOAPWebProxy phttpsoapproxy)
		{
			httpsoapproxy = phttpsoapproxy;
		}

		public CDeviceService()
		{
			httpsoapproxy = null;
		}

		public string pstrServiceType;
		public string pstrControlURL;

		private void DestroyObject()
		{

		}


		/// <summary>
		/// will be performed when the user release this object
		/// </summary>
		/// <param name="disposing">if the dispose called from a user or the finilizer</param>
		protected virtual void Dispose([ MarshalAs( UnmanagedType.U1 )] bool disposing)
		{
			// DestroyObject holds no cleanup, so disposing this object does not dispose
			// httpsoapproxy. CRouterProxyI2 disposes the proxy it creates itself.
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
