/*
 * Holds sixteen unsigned counters as one statistics response. Each property reads or writes its
 * own backing field directly, with no arithmetic, no validation and no link between counters. All
 * counters start at 0, and a caller sets them one by one and reads them back. Every property
 * carries the same Category, so a property grid lists them under one heading. Dispose changes no
 * value.
 */
namespace FENLENOR.WANDevice.WANDSLInterfaceConfig
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Class implementing UPnP service GetStatisticsHistoryLast24HoursResponse.
	/// </summary>
	public sealed class GetStatisticsHistoryLast24HoursResponse : IDisposable
	{
		/// <summary>
		/// Every counter defaults to 0, so reading one that was never set returns 0. This cannot be
		/// told apart from a reported zero.
		/// </summary>
		private uint syncs;
		private uint receiveBlocks;
		private uint transmitBlocks;
		private uint cellDelin;
		private uint linkRetrain;
		private uint initErrors;
		private uint initTimeouts;
		private uint lossOfFraming;
		private uint erroredSecs;
		private uint severelyErroredSecs;
		private uint fecErrors;
		/// <summary>
		/// Fields whose names start with atuc are separate counters from their unprefixed
		/// counterparts. Nothing copies, sums or compares between the two.
		/// </summary>
		private uint atucFecErrors;
		private uint hecErrors;
		private uint atucHecErrors;
		private uint crcErrors;
		private uint atucCrcErrors;

		#region Constructors
		/// <summary>
		/// The parameterless constructor leaves all sixteen counters at 0, so the object can be
		/// created first and filled one property at a time.
		/// </summary>
		public GetStatisticsHistoryLast24HoursResponse()
		{
		}
		#endregion Constructors

		#region Properties

		///<Summary>
		///Marshals\unmarshals properties: NewSyncs.<br></br>
		///</Summary>
		#region NewSyncs marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewSyncs
		{
			//Marshal.
			get
			{
				// The getter copies the field into a local and returns it with no side effect, so
				// repeated reads give the same value until the setter runs again.
				uint result = this.syncs;
				return result;
			}
			//Unmarshal.
			set
			{
				// The setter overwrites and does not accumulate. Setting 5 and then 3 leaves 3,
				// not 8.
				this.syncs = value;
			}
		}
		#endregion NewSyncs marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewReceiveBlocks.<br></br>
		///</Summary>
		#region NewReceiveBlocks marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewReceiveBlocks
		{
			//Marshal.
			get
			{
				// Like every counter here, this holds a uint from 0 to 4294967295. A negative
				// value cannot be stored.
				uint result = this.receiveBlocks;
				return result;
			}
			//Unmarshal.
			set
			{
				this.receiveBlocks = value;
			}
		}
		#endregion NewReceiveBlocks marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewTransmitBlocks.<br></br>
		///</Summary>
		#region NewTransmitBlocks marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewTransmitBlocks
		{
			//Marshal.
			get
			{
				uint result = this.transmitBlocks;
				return result;
			}
			//Unmarshal.
			set
			{
				// Receive and transmit blocks are stored independently, and no total across them
				// is kept.
				this.transmitBlocks = value;
			}
		}
		#endregion NewTransmitBlocks marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewCellDelin.<br></br>
		///</Summary>
		#region NewCellDelin marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewCellDelin
		{
			//Marshal.
			get
			{
				uint result = this.cellDelin;
				return result;
			}
			//Unmarshal.
			set
			{
				this.cellDelin = value;
			}
		}
		#endregion NewCellDelin marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewLinkRetrain.<br></br>
		///</Summary>
		#region NewLinkRetrain marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewLinkRetrain
		{
			//Marshal.
			get
			{
				uint result = this.linkRetrain;
				return result;
			}
			//Unmarshal.
			set
			{
				// The value is stored exactly as passed, and the class never increments any
				// counter itself.
				this.linkRetrain = value;
			}
		}
		#endregion NewLinkRetrain marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewInitErrors.<br></br>
		///</Summary>
		#region NewInitErrors marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewInitErrors
		{
			//Marshal.
			get
			{
				uint result = this.initErrors;
				return result;
			}
			//Unmarshal.
			set
			{
				this.initErrors = value;
			}
		}
		#endregion NewInitErrors marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewInitTimeouts.<br></br>
		///</Summary>
		#region NewInitTimeouts marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewInitTimeouts
		{
			//Marshal.
			get
			{
				uint result = this.initTimeouts;
				return result;
			}
			//Unmarshal.
			set
			{
				this.initTimeouts = value;
			}
		}
		#endregion NewInitTimeouts marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewLossOfFraming.<br></br>
		///</Summary>
		#region NewLossOfFraming marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewLossOfFraming
		{
			//Marshal.
			get
			{
				uint result = this.lossOfFraming;
				return result;
			}
			//Unmarshal.
			set
			{
				this.lossOfFraming = value;
			}
		}
		#endregion NewLossOfFraming marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewErroredSecs.<br></br>
		///</Summary>
		#region NewErroredSecs marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewErroredSecs
		{
			//Marshal.
			get
			{
				// Errored and severely errored seconds are separate fields. The code enforces no
				// ordering between them, so the severe count may be set above the errored count.
				uint result = this.erroredSecs;
				return result;
			}
			//Unmarshal.
			set
			{
				this.erroredSecs = value;
			}
		}
		#endregion NewErroredSecs marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewSeverelyErroredSecs.<br></br>
		///</Summary>
		#region NewSeverelyErroredSecs marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewSeverelyErroredSecs
		{
			//Marshal.
			get
			{
				uint result = this.severelyErroredSecs;
				return result;
			}
			//Unmarshal.
			set
			{
				this.severelyErroredSecs = value;
			}
		}
		#endregion NewSeverelyErroredSecs marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewFECErrors.<br></br>
		///</Summary>
		#region NewFECErrors marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewFECErrors
		{
			//Marshal.
			get
			{
				uint result = this.fecErrors;
				return result;
			}
			//Unmarshal.
			set
			{
				// Like the other error counters, this accepts 0 as a valid value and has no
				// special case for it.
				this.fecErrors = value;
			}
		}
		#endregion NewFECErrors marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewATUCFECErrors.<br></br>
		///</Summary>
		#region NewATUCFECErrors marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewATUCFECErrors
		{
			//Marshal.
			get
			{
				uint result = this.atucFecErrors;
				return result;
			}
			//Unmarshal.
			set
			{
				this.atucFecErrors = value;
			}
		}
		#endregion NewATUCFECErrors marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewHECErrors.<br></br>
		///</Summary>
		#region NewHECErrors marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewHECErrors
		{
			//Marshal.
			get
			{
				uint result = this.hecErrors;
				return result;
			}
			//Unmarshal.
			set
			{
				this.hecErrors = value;
			}
		}
		#endregion NewHECErrors marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewATUCHECErrors.<br></br>
		///</Summary>
		#region NewATUCHECErrors marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewATUCHECErrors
		{
			//Marshal.
			get
			{
				uint result = this.atucHecErrors;
				return result;
			}
			//Unmarshal.
			set
			{
				this.atucHecErrors = value;
			}
		}
		#endregion NewATUCHECErrors marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewCRCErrors.<br></br>
		///</Summary>
		#region NewCRCErrors marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewCRCErrors
		{
			//Marshal.
			get
			{
				uint result = this.crcErrors;
				return result;
			}
			//Unmarshal.
			set
			{
				// Setting this counter has no effect on its atuc-prefixed counterpart, and the
				// reverse holds as well.
				this.crcErrors = value;
			}
		}
		#endregion NewCRCErrors marshal/unmarshal

		///<Summary>
		///Marshals\unmarshals properties: NewATUCCRCErrors.<br></br>
		///</Summary>
		#region NewATUCCRCErrors marshal/unmarshal
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint
		NewATUCCRCErrors
		{
			//Marshal.
			get
			{
				uint result = this.atucCrcErrors;
				return result;
			}
			//Unmarshal.
			set
			{
				this.atucCrcErrors = value;
			}
		}
		#endregion NewATUCCRCErrors marshal/unmarshal

		#endregion Properties

		#region IDisposable

		/// <summary>
		/// This method has an empty body, so the disposing path below frees nothing and leaves all
		/// sixteen counters intact.
		/// </summary>
		private void ReleaseResources()
		{
		}

		protected void Dispose(
			[MarshalAs(UnmanagedType.U1)]
            bool disposing)
		{
			// The disposing flag is true only when called through Dispose(). With false, the
			// method returns without any work.
			if(disposing)
				ReleaseResources();
			return;
 		}

		public void Dispose()
		{
			Dispose(
				true);
			// Called after the release step so the runtime skips finalization of this object once
			// it has been disposed explicitly.
			GC.SuppressFinalize(this);
		}
		#endregion IDisposable
	}
}
