/*
 * Wraps one bool flag in a settable property, with the same empty Dispose() to Dispose(true) to
 * ReleaseObj chain as the other classes in this namespace. The flag is false until it is set, and
 * disposal leaves it readable.
 */
using System;
using System.ComponentModel;

namespace FENLENOR.LANDevice.WLANConfiguration
{
	public sealed class GetMACAddressControllEnabledResponse : IDisposable
	{
		#region <<< Field Definitions >>>

		private bool _NewMACAddressControllEnabled;

		#endregion   // <<< Field Definitions >>>

		#region <<< Properties >>>

		#region // #### S PUBLIC ####

		#region // ---- Public Property Functions ---- 

		/// <summary>
		/// Because of its spelling, this property and CInfo.NewMACAddressControlEnabled are
		/// distinct names to any lookup by name. DefaultValue assigns nothing here.
		/// </summary>
		[Category("WLANConfiguration")]
		[DefaultValue("")]
		public bool NewMACAddressControllEnabled
		{
			get { return _NewMACAddressControllEnabled; }
			set { _NewMACAddressControllEnabled = value; }
		}

		#endregion   // ---- Public Property Functions ---- 

		#region // ---- Public Classes ---- 


		#endregion   // ---- Public Classes ---- 

		#region // ---- Class Public Constructors ---- 

		public GetMACAddressControllEnabledResponse()
		{
		}

		#endregion   // ---- Class Public Constructors ---- 

		#endregion // #### E PUBLIC ####

		#region // #### S PRIVATE ####
		#region // ---- Private Property Functions ---- 




		#endregion   // ---- Private Property Functions ---- 
		#region // ---- Private Functions ---- 


		#endregion   // ---- Private Functions ---ed ---- 
		#region // ---- Class Private Constructors ---- 



		#endregion   // ---- Class Private Constructors ---- 
		#endregion // #### E PRIVATE ####

		#endregion   // <<< Properties >>>

		#region <<< Methods >>>
		void ReleaseObj() {
		}
		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseObj();
			}
		}

		#region // ---- Method IDisposable メンバ ----

		/// <summary>
		/// Safe to repeat, since ReleaseObj is empty and no state changes.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion   // ---- Method IDisposable メンバ ----

		#endregion   // <<< Methods >>>
	}
}
