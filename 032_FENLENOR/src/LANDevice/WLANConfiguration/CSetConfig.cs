/*
 * Holds seven wireless configuration values as plain properties over private fields, with no
 * validation or conversion. Each property matches a CInfo property in both name and type, so
 * values can be moved between the two one property at a time, although nothing here does that
 * copy. Disposal follows the same Dispose() to Dispose(true) to ReleaseObj chain as CInfo and
 * leaves the stored values in place.
 */
using System;
using System.ComponentModel;


namespace FENLENOR.LANDevice.WLANConfiguration
{
	public sealed class CSetConfig : IDisposable
	{
		#region <<< Field Definitions >>>

		/// <summary>
		/// The fields hold runtime defaults until set: null for the strings, 0 for NewChannel and
		/// false for the bool.
		/// </summary>
		private string _NewMaxBitRate;

		private uint _NewChannel;

		private string _NewSSID;

		private string _NewBeaconType;

		private bool _NewMACAddressControlEnabled;

		private string _NewBasicEncryptionModes;

		private string _NewBasicAuthenticationMode;

		#endregion   // <<< Field Definitions >>>

		#region <<< Properties >>>

		#region // #### S PUBLIC ####

		#region // ---- Public Property Functions ---- 

		#region // ++++ New Parameters ++++ 

		/// <summary>
		/// These properties use the heading NewDeviceInfo rather than CInfo's NewInfo, so a
		/// property grid shows the two classes under different categories. DefaultValue sets no
		/// initial value.
		/// </summary>
		[Category("NewDeviceInfo")]
		[DefaultValue("")]
		public string NewMaxBitRate
		{
			get { return _NewMaxBitRate; }
			set { _NewMaxBitRate = value; }
		}

		[Category("NewDeviceInfo")]
		[DefaultValue("")]
		public uint NewChannel
		{
			get { return _NewChannel; }
			set { _NewChannel = value; }
		}

		[Category("NewDeviceInfo")]
		[DefaultValue("")]
		public string NewSSID
		{
			get { return _NewSSID; }
			set { _NewSSID = value; }
		}

		[Category("NewDeviceInfo")]
		[DefaultValue("")]
		public string NewBeaconType
		{
			get { return _NewBeaconType; }
			set { _NewBeaconType = value; }
		}

		[Category("NewDeviceInfo")]
		[DefaultValue("")]
		public bool NewMACAddressControlEnabled
		{
			get { return _NewMACAddressControlEnabled; }
			set { _NewMACAddressControlEnabled = value; }
		}

		[Category("NewDeviceInfo")]
		[DefaultValue("")]
		public string NewBasicEncryptionModes
		{
			get { return _NewBasicEncryptionModes; }
			set { _NewBasicEncryptionModes = value; }
		}

		[Category("NewDeviceInfo")]
		[DefaultValue("")]
		public string NewBasicAuthenticationMode
		{
			get { return _NewBasicAuthenticationMode; }
			set { _NewBasicAuthenticationMode = value; }
		}

		#endregion   // ++++ New Parameters ++++ 

		#endregion   // ---- Public Property Functions ---- 

		#region // ---- Public Classes ---- 


		#endregion   // ---- Public Classes ---- 

		#region // ---- Class Public Constructors ---- 

		/// <summary>
		/// The constructor sets nothing, so any property the caller skips keeps its default.
		/// </summary>
		public CSetConfig()
		{
		}

		#endregion   // ---- Class Public Constructors ---- 
		#endregion // #### E PUBLIC ####

		#region // #### S PRIVATE ####
		#region // ---- Private Property Functions ---- 




		#endregion   // ---- Private Property Functions ---- 
		#region // ---- Private Functions ---- 


		#endregion   // ---- Private Functions ---- 
		#region // ---- Class Private Constructors ---- 



		#endregion   // ---- Class Private Constructors ---- 
		#endregion // #### E PRIVATE ####

		#endregion   // <<< Properties >>>

		#region <<< Methods >>>

		void ReleaseObj()
		{
		}
		/// <summary>
		/// Only a true argument calls ReleaseObj, whose body is empty.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing)
				ReleaseObj();
		}

		#region // ---- Method IDisposable メンバ ----

		public void Dispose()
		{
			Dispose(true);
			// Stops the runtime from finalizing this object after the call above; calling Dispose
			// again changes nothing.
			GC.SuppressFinalize(this);
		}

		#endregion   // ---- Method IDisposable メンバ ----

		#endregion   // <<< Methods >>>
	}
}
