using System;
using System.Runtime.InteropServices; 

namespace FENLENOR
{
	/// <summary>
	/// CDeviceService Class .
	/// Every service class inherites this class as its interface to base service
	/// derieved classes define partical service actions.
	/// </summary>
	public class CDeviceService:System.IDisposable
	{
		public CHTTPSOAPWebProxy httpsoapproxy;
		public string pstrServiceType;
		public string pstrControlURL;
		public CDeviceService(CHTTPSOAPWebProxy	phttpsoapproxy)
		{
			httpsoapproxy = phttpsoapproxy;
		}	
		/// <summary>
		/// Leaves httpsoapproxy null; CDeviceConfig service calls then fail inside their try and
		/// come back as CLIENTEXCEPTION.
		/// </summary>
		public CDeviceService()
		{
			httpsoapproxy = null;
		}			
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		/// <summary>
		/// Overrides should call base.Dispose(disposing) last, as CDeviceConfig does.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		public void Dispose()
		{//IDisposable
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}//IDisposable				
	}

}
