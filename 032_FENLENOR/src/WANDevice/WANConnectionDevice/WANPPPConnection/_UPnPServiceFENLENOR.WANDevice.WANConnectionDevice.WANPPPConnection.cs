/*
 * Holds one port mapping record as five independent values: internal port, internal client,
 * enabled flag, description and lease duration. Each property reads or writes its backing field
 * directly, with no checks or conversion, so the fields can be filled in any order and read back
 * at once. Dispose releases nothing, so every property stays readable and writable after it.
 */
namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Class implementing UPnP service CPortMappingEntry.
	/// </summary>
	public sealed class CPortMappingEntry : IDisposable
	{
		/// <summary>
		/// Starts at 0 until set, and the setter stores any uint value from 0 to 4294967295 without
		/// a range check.
		/// </summary>
		private uint internalPort;
		/// <summary>
		/// Null until set; the setter stores null, empty or any other string exactly as given.
		/// </summary>
		private string internalClient;
		private bool enabled;
		private string portMappingDescription;
		private uint leaseDuration;

		#region Constructors
		/// <summary>
		/// Leaves all five fields at their defaults: 0 for the numbers, false for the flag and null
		/// for the strings.
		/// </summary>
		public CPortMappingEntry()
		{
		}
		#endregion Constructors

		#region IDisposable

		private void ReleaseResources()
		{
		}


		protected void Dispose(
			[MarshalAs(UnmanagedType.U1)]
            bool disposing)
		{
			// The disposing flag is true only when called through Dispose(). The false path does
			// nothing, and ReleaseResources has an empty body either way.
			if(disposing)
				ReleaseResources();
			return;
		}

		public void Dispose()
		{
			Dispose(
				true);
			// Runs after the release step so the runtime skips finalization of an object that has
			// already been disposed.
			GC.SuppressFinalize(this);
		}
		#endregion IDisposable

		#region Properties

		///<Summary>
		///Marshals\unmarshals properties: NewInternalPort.<br></br>
		///</Summary>
		#region NewInternalPort marshal/unmarshal
		[Category("NewPortMappingEntry")]
		[DefaultValue("")]
		public uint
		NewInternalPort
		{
			//Marshal.
			get
			{
				uint result = this.internalPort;
				return result;
			}
			//Unmarshal.
			set
			{
				this.internalPort = value;
			}
		}
		#endregion NewInternalPort marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewInternalClient.<br></br>
		///</Summary>
		#region NewInternalClient marshal/unmarshal
		[Category("NewPortMappingEntry")]
		[DefaultValue("")]
		public string
		NewInternalClient
		{
			//Marshal.
			get
			{
				string result = this.internalClient;
				return result;
			}
			//Unmarshal.
			set
			{
				this.internalClient = value;
			}
		}
		#endregion NewInternalClient marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewEnabled.<br></br>
		///</Summary>
		#region NewEnabled marshal/unmarshal
		[Category("NewPortMappingEntry")]
		[DefaultValue("")]
		public bool
		NewEnabled
		{
			//Marshal.
			[return:
            MarshalAs(UnmanagedType.U1)]
			get
			{
				// The U1 MarshalAs on these accessors only matters across an interop boundary,
				// where the bool travels as one byte.
				bool result = this.enabled;
				return result;
			}
			//Unmarshal.
			[param:
            MarshalAs(UnmanagedType.U1)]
			set
			{
				this.enabled = value;
			}
		}
		#endregion NewEnabled marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewPortMappingDescription.<br></br>
		///</Summary>
		#region NewPortMappingDescription marshal/unmarshal
		[Category("NewPortMappingEntry")]
		[DefaultValue("")]
		public string
		NewPortMappingDescription
		{
			//Marshal.
			get
			{
				string result = this.portMappingDescription;
				return result;
			}
			//Unmarshal.
			set
			{
				this.portMappingDescription = value;
			}
		}
		#endregion NewPortMappingDescription marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewLeaseDuration.<br></br>
		///</Summary>
		#region NewLeaseDuration marshal/unmarshal
		[Category("NewPortMappingEntry")]
		[DefaultValue("")]
		public uint
		NewLeaseDuration
		{
			//Marshal.
			get
			{
				// 0 is both the default and a value a caller can set, so an entry that was never
				// set reads the same as one set to 0.
				uint result = this.leaseDuration;
				return result;
			}
			//Unmarshal.
			set
			{
				this.leaseDuration = value;
			}
		}
		#endregion NewLeaseDuration marshal/unmarshal
		#endregion Properties
	}
}
