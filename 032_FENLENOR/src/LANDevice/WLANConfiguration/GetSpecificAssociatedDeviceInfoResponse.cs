/*
 * Holds the two values returned by GetSpecificAssociatedDeviceInfo for the WLANConfiguration:1
 * service, an IP address string and a boolean authentication state, as plain properties with no
 * validation.
 */
using System;
using System.ComponentModel;

namespace FENLENOR.LANDevice.WLANConfiguration
{
	/// <summary>
	/// GetSpecificAssociatedDeviceInfo information for the WLANConfiguration:1 service.
	/// </summary>
	public sealed class GetSpecificAssociatedDeviceInfoResponse: IDisposable
	{
		private string			strNewAssociatedDeviceIPAddress;
		private bool			bNewAssociatedDeviceAuthState;

		public GetSpecificAssociatedDeviceInfoResponse()
		{
		}

		/// <summary>
		/// There are no resources to release; Dispose only suppresses finalization and leaves the
		/// stored values unchanged.
		/// </summary>
		protected void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		[Category("WLANConfiguration"),DefaultValue("")]
		public string NewAssociatedDeviceIPAddress
		{
			get
			{
				return strNewAssociatedDeviceIPAddress;
			}
			set
			{
				strNewAssociatedDeviceIPAddress = value;
			}
		}

		[Category("WLANConfiguration"),DefaultValue("")]
		public bool NewAssociatedDeviceAuthState
		{
			get
			{
				return bNewAssociatedDeviceAuthState;
			}
			set
			{
				bNewAssociatedDeviceAuthState = value;
			}
		}
	}
}
