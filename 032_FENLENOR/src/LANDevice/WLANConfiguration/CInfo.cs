/*
 * Holds a flat set of wireless configuration values as public get/set properties backed by private
 * fields, with no validation, conversion or cross-checking between them. Callers fill an instance
 * by setting properties and read them back in any order, and nothing is computed from them. The
 * IDisposable members run Dispose() into Dispose(true) into ReleaseObj, and none of them clears a
 * field, so values stay readable after disposal.
 */
using System;
using System.ComponentModel;

namespace FENLENOR.LANDevice.WLANConfiguration
{
	public sealed class CInfo : IDisposable
	{
		#region <<< Field Definitions >>>

		/// <summary>
		/// Each field starts at its runtime default until its property is set: false for the bools,
		/// 0 for the numeric fields and null for the strings.
		/// </summary>
		private bool _NewEnable;

		private string _NewStatus;

		private string _NewMaxBitRate;

		private uint _NewChannel;

		private string _NewSSID;

		private string _NewBeaconType;

		private bool _NewMACAddressControlEnabled;

		private string _NewStandard;

		private string _NewBSSID;

		private string _NewBasicEncryptionModes;

		private string _NewBasicAuthenticationMode;

		/// <summary>
		/// The length limits are stored independently, so nothing here checks that a minimum is at
		/// most its maximum, and negative ints are kept as given.
		/// </summary>
		private int _NewMaxCharsSSID;

		private int _NewMinCharsSSID;

		private string _NewAllowedCharsSSID;

		private int _NewMinCharsPSK;

		private int _NewMaxCharsPSK;

		private string _NewAllowedCharsPSK;

		#endregion   // <<< Field Definitions >>>

		#region <<< Properties >>>

		#region // #### S PUBLIC ####

		#region // ---- Public Property Functions ---- 

		#region // ++++ New Parameters ++++ 

		/// <summary>
		/// Category groups these properties under one heading in a property grid. DefaultValue is
		/// only metadata for designers and serializers and assigns nothing, so NewEnable still
		/// starts false.
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public bool NewEnable
		{
			get { return _NewEnable; }
			set { _NewEnable = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewStatus
		{
			get { return _NewStatus; }
			set { _NewStatus = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewMaxBitRate
		{
			get { return _NewMaxBitRate; }
			set { _NewMaxBitRate = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public uint NewChannel
		{
			get { return _NewChannel; }
			set { _NewChannel = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewSSID
		{
			get { return _NewSSID; }
			set { _NewSSID = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewBeaconType
		{
			get { return _NewBeaconType; }
			set { _NewBeaconType = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public bool NewMACAddressControlEnabled
		{
			get { return _NewMACAddressControlEnabled; }
			set { _NewMACAddressControlEnabled = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewStandard
		{
			get { return _NewStandard; }
			set { _NewStandard = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewBSSID
		{
			get { return _NewBSSID; }
			set { _NewBSSID = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewBasicEncryptionModes
		{
			get { return _NewBasicEncryptionModes; }
			set { _NewBasicEncryptionModes = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewBasicAuthenticationMode
		{
			get { return _NewBasicAuthenticationMode; }
			set { _NewBasicAuthenticationMode = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewMaxCharsSSID
		{
			get { return _NewMaxCharsSSID; }
			set { _NewMaxCharsSSID = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewMinCharsSSID
		{
			get { return _NewMinCharsSSID; }
			set { _NewMinCharsSSID = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewAllowedCharsSSID
		{
			get { return _NewAllowedCharsSSID; }
			set { _NewAllowedCharsSSID = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewMinCharsPSK
		{
			get { return _NewMinCharsPSK; }
			set { _NewMinCharsPSK = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewMaxCharsPSK
		{
			get { return _NewMaxCharsPSK; }
			set { _NewMaxCharsPSK = value; }
		}

		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewAllowedCharsPSK
		{
			get { return _NewAllowedCharsPSK; }
			set { _NewAllowedCharsPSK = value; }
		}
		#endregion   // ++++ New Parameters ++++ 

		#endregion   // ---- Public Property Functions ---- 

		#region // ---- Public Classes ---- 


		#endregion   // ---- Public Classes ---- 

		#region // ---- Class Public Constructors ---- 

		/// <summary>
		/// The constructor leaves every field at its default, so a property must be set before its
		/// value means anything.
		/// </summary>
		public CInfo()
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
		/// <summary>
		/// Only Dispose(bool) calls this, and only when disposing is true. Its body is empty, so
		/// disposal frees nothing held by this object.
		/// </summary>
		void ReleaseObj() {
		}
		/// <summary>
		/// Only a true argument reaches ReleaseObj; with false the method returns without doing
		/// anything.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseObj();
			}
		}

		#region // ---- Method IDisposable メンバ ----

		/// <summary>
		/// Repeated calls have no further effect, because each call only runs the empty ReleaseObj
		/// again and changes no state.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			// Tells the runtime not to run a finalizer for this object once the disposing work
			// above has finished.
			GC.SuppressFinalize(this);
		}

		#endregion   // ---- Method IDisposable メンバ ----

		#endregion   // <<< Methods >>>
	}
}
