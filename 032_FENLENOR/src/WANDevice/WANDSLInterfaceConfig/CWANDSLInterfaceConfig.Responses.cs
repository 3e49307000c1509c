namespace FENLENOR.WANDevice.WANDSLInterfaceConfig
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Structure CInfo.
	/// </summary>
	public sealed class CInfo : IDisposable
	{
		/// <summary>
		/// Plain value holder for one DSL interface reading. Setters store whatever they are given
		/// without range checks. Every field keeps its default (false, null or 0) until set.
		/// </summary>
		private bool blEnable;
		private string strStatus;
		/// <summary>
		/// The rates are unsigned and cannot go below 0. The noise margin, attenuation and power
		/// fields below are signed, so negative readings can be held.
		/// </summary>
		private uint uiUpstreamCurrRate;
		private uint uiDownstreamCurrRate;
		private uint uiUpstreamMaxRate;
		private uint uiDownstreamMaxRate;
		private int iUpstreamNoiseMargin;
		private int iDownstreamNoiseMargin;
		private int iUpstreamAttenuation;
		private int iDownstreamAttenuation;
		private int iUpstreamPower;
		private int iDownstreamPower;
		private string strATURVendor;
		/// <summary>
		/// This is stored as uint, so any value from 0 to 4294967295 is accepted by the setter.
		/// </summary>
		private uint uiATURCountry;


		/// <summary>
		/// Initializes a new instance of the <see cref="CInfo"/> class.
		/// </summary>
		public CInfo() {}

		#region Properties
		/// <summary>
		/// Gets or sets the property NewEnable.
		/// <para>Type is Boolean.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public bool NewEnable
		{
	    	// U1 marshals the bool as a single byte when this accessor is reached through interop.
	    	// Managed callers see an ordinary bool.
	    	[return:MarshalAs(UnmanagedType.U1)] get
			{
				bool blCurrentValue = this.blEnable;
				return blCurrentValue;
			}
			// The setter carries the same one-byte marshaling as the getter, so both directions
			// agree on the size.
			[param:MarshalAs(UnmanagedType.U1)] set
			{
				this.blEnable = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewStatus.
		/// <para>Type is string.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewStatus
		{
			get
			{
				string strCurrentValue = this.strStatus;
				return strCurrentValue;
			}
			set
			{
				this.strStatus = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewUpstreamCurrRate.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public uint NewUpstreamCurrRate
		{
			get
			{
				uint uiCurrentValue = this.uiUpstreamCurrRate;
				return uiCurrentValue;
			}
			set
			{
				this.uiUpstreamCurrRate = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewDownstreamCurrRate.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public uint NewDownstreamCurrRate
		{
			get
			{
				uint uiCurrentValue = this.uiDownstreamCurrRate;
				return uiCurrentValue;
			}
			set
			{
				this.uiDownstreamCurrRate = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewUpstreamMaxRate.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public uint NewUpstreamMaxRate
		{
			get
			{
				uint uiCurrentValue = this.uiUpstreamMaxRate;
				return uiCurrentValue;
			}
			set
			{
				this.uiUpstreamMaxRate = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewDownstreamMaxRate.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public uint NewDownstreamMaxRate
		{
			get
			{
				uint uiCurrentValue = this.uiDownstreamMaxRate;
				return uiCurrentValue;
			}
			set
			{
				this.uiDownstreamMaxRate = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewUpstreamNoiseMargin.
		/// <para>Type is i4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewUpstreamNoiseMargin
		{
			get
			{
				int iCurrentValue = this.iUpstreamNoiseMargin;
				return iCurrentValue;
			}
			set
			{
				this.iUpstreamNoiseMargin = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewDownstreamNoiseMargin.
		/// <para>Type is i4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewDownstreamNoiseMargin
		{
			get
			{
				int iCurrentValue = this.iDownstreamNoiseMargin;
				return iCurrentValue;
			}
			set
			{
				this.iDownstreamNoiseMargin = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewUpstreamAttenuation.
		/// <para>Type is i4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewUpstreamAttenuation
		{
			get
			{
				int iCurrentValue = this.iUpstreamAttenuation;
				return iCurrentValue;
			}
			set
			{
				this.iUpstreamAttenuation = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewDownstreamAttenuation.
		/// <para>Type is i4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewDownstreamAttenuation
		{
			get
			{
				int iCurrentValue = this.iDownstreamAttenuation;
				return iCurrentValue;
			}
			set
			{
				this.iDownstreamAttenuation = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewUpstreamPower.
		/// <para>Type is i4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewUpstreamPower
		{
			get
			{
				int iCurrentValue = this.iUpstreamPower;
				return iCurrentValue;
			}
			set
			{
				this.iUpstreamPower = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewDownstreamPower.
		/// <para>Type is i4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public int NewDownstreamPower
		{
			get
			{
				int iCurrentValue = this.iDownstreamPower;
				return iCurrentValue;
			}
			set
			{
				this.iDownstreamPower = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATURVendor.
		/// <para>Type is string.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public string NewATURVendor
		{
			get
			{
				string strCurrentValue = this.strATURVendor;
				return strCurrentValue;
			}
			set
			{
				this.strATURVendor = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATURCountry.
		/// <para>Type is ui2.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewInfo")]
		[DefaultValue("")]
		public uint NewATURCountry
		{
			get
			{
				uint uiCurrentValue = this.uiATURCountry;
				return uiCurrentValue;
			}
			set
			{
				this.uiATURCountry = value;
			}
		}
		#endregion

		/// <summary>
		/// Empty, so Dispose has nothing to release. It is the single place to add release logic
		/// for this type.
		/// </summary>
		private void cleanup()
		{
		}

		#region IDisposable
		/// <summary>
		/// Method Dispose.
		/// </summary>
		/// <param name="bDisposing">bDisposing to be used within Dispose.</param>
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// Protected in a sealed class, so only Dispose() below can call it, and always with
			// true.
			if (bDisposing)
			{

				this.cleanup();

			}
		}

		/// <summary>
		/// Method Dispose.
		/// </summary>
		public void Dispose()
		{
			// Calling Dispose more than once repeats the empty cleanup, so repeated calls have no
			// further effect.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}

	/// <summary>
	/// Structure CStatisticsTotal.
	/// </summary>
	public sealed class CStatisticsTotal : IDisposable
	{
		/// <summary>
		/// Each counter is unsigned 32-bit, from 0 to 4294967295. Setters store the value
		/// unchecked, and every counter reads 0 until set.
		/// </summary>
		private uint uiReceiveBlocks;
		private uint uiTransmitBlocks;
		private uint uiCellDelin;
		private uint uiLinkRetrain;
		private uint uiInitErrors;
		private uint uiInitTimeouts;
		private uint uiLossOfFraming;
		private uint uiErroredSecs;
		private uint uiSeverelyErroredSecs;
		private uint uiFECErrors;
		private uint uiATUCFECErrors;
		private uint uiHECErrors;
		private uint uiATUCHECErrors;
		private uint uiCRCErrors;
		private uint uiATUCCRCErrors;

		/// <summary>
		/// Initializes a new instance of the <see cref="CStatisticsTotal"/> class.
		/// </summary>
		public CStatisticsTotal() {}

		#region Properties
		/// <summary>
		/// Gets or sets the property NewReceiveBlocks.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewReceiveBlocks
		{
			get
			{
				uint uiCurrentValue = this.uiReceiveBlocks;
				return uiCurrentValue;
			}
			set
			{
				this.uiReceiveBlocks = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewTransmitBlocks.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewTransmitBlocks
		{
			get
			{
				uint uiCurrentValue = this.uiTransmitBlocks;
				return uiCurrentValue;
			}
			set
			{
				this.uiTransmitBlocks = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewCellDelin.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewCellDelin
		{
			get
			{
				uint uiCurrentValue = this.uiCellDelin;
				return uiCurrentValue;
			}
			set
			{
				this.uiCellDelin = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewLinkRetrain.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewLinkRetrain
		{
			get
			{
				uint uiCurrentValue = this.uiLinkRetrain;
				return uiCurrentValue;
			}
			set
			{
				this.uiLinkRetrain = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewInitErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewInitErrors
		{
			get
			{
				uint uiCurrentValue = this.uiInitErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiInitErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewInitTimeouts.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewInitTimeouts
		{
			get
			{
				uint uiCurrentValue = this.uiInitTimeouts;
				return uiCurrentValue;
			}
			set
			{
				this.uiInitTimeouts = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewLossOfFraming.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewLossOfFraming
		{
			get
			{
				uint uiCurrentValue = this.uiLossOfFraming;
				return uiCurrentValue;
			}
			set
			{
				this.uiLossOfFraming = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewErroredSecs.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewErroredSecs
		{
			get
			{
				uint uiCurrentValue = this.uiErroredSecs;
				return uiCurrentValue;
			}
			set
			{
				this.uiErroredSecs = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewSeverelyErroredSecs.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewSeverelyErroredSecs
		{
			get
			{
				uint uiCurrentValue = this.uiSeverelyErroredSecs;
				return uiCurrentValue;
			}
			set
			{
				this.uiSeverelyErroredSecs = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewFECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewFECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiFECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiFECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATUCFECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewATUCFECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiATUCFECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiATUCFECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewHECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewHECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiHECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiHECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATUCHECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewATUCHECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiATUCHECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiATUCHECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewCRCErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewCRCErrors
		{
			get
			{
				uint uiCurrentValue = this.uiCRCErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiCRCErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATUCCRCErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewATUCCRCErrors
		{
			get
			{
				uint uiCurrentValue = this.uiATUCCRCErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiATUCCRCErrors = value;
			}
		}
		#endregion

		/// <summary>
		/// Empty, so disposing releases nothing. It is kept as the hook Dispose(true) calls.
		/// </summary>
		private void cleanup()
		{
		}

		#region IDisposable
		/// <summary>
		/// Method Dispose.
		/// </summary>
		/// <param name="bDisposing">bDisposing to be used within Dispose.</param>
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// Protected in a sealed class, so it is reached only through Dispose() below, always
			// with true.
			if (bDisposing)
			{

				this.cleanup();

			}
		}

		/// <summary>
		/// Method Dispose.
		/// </summary>
		public void Dispose()
		{
			// Repeated calls only rerun the empty cleanup.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}

	/// <summary>
	/// Structure GetStatisticsLast24HoursResponse.
	/// </summary>
	public sealed class GetStatisticsLast24HoursResponse : IDisposable
	{
		/// <summary>
		/// Same counters as CStatisticsTotal plus NewSyncs. The two types share no base, so a
		/// counter added to one must be added to the other by hand.
		/// </summary>
		private uint uiSyncs;
		private uint uiReceiveBlocks;
		private uint uiTransmitBlocks;
		private uint uiCellDelin;
		private uint uiLinkRetrain;
		private uint uiInitErrors;
		private uint uiInitTimeouts;
		private uint uiLossOfFraming;
		private uint uiErroredSecs;
		private uint uiSeverelyErroredSecs;
		private uint uiFECErrors;
		private uint uiATUCFECErrors;
		private uint uiHECErrors;
		private uint uiATUCHECErrors;
		private uint uiCRCErrors;
		private uint uiATUCCRCErrors;

		/// <summary>
		/// Initializes a new instance of the <see cref="GetStatisticsLast24HoursResponse"/> class.
		/// </summary>
		public GetStatisticsLast24HoursResponse() {}

		#region Properties
		/// <summary>
		/// Gets or sets the property NewSyncs.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewSyncs
		{
			// The category here is also "NewStatisticsTotal", so a property grid shows these
			// properties under the same heading as CStatisticsTotal.
			get
			{
				uint uiCurrentValue = this.uiSyncs;
				return uiCurrentValue;
			}
			set
			{
				this.uiSyncs = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewReceiveBlocks.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewReceiveBlocks
		{
			get
			{
				uint uiCurrentValue = this.uiReceiveBlocks;
				return uiCurrentValue;
			}
			set
			{
				this.uiReceiveBlocks = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewTransmitBlocks.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewTransmitBlocks
		{
			get
			{
				uint uiCurrentValue = this.uiTransmitBlocks;
				return uiCurrentValue;
			}
			set
			{
				this.uiTransmitBlocks = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewCellDelin.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewCellDelin
		{
			get
			{
				uint uiCurrentValue = this.uiCellDelin;
				return uiCurrentValue;
			}
			set
			{
				this.uiCellDelin = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewLinkRetrain.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewLinkRetrain
		{
			get
			{
				uint uiCurrentValue = this.uiLinkRetrain;
				return uiCurrentValue;
			}
			set
			{
				this.uiLinkRetrain = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewInitErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewInitErrors
		{
			get
			{
				uint uiCurrentValue = this.uiInitErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiInitErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewInitTimeouts.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewInitTimeouts
		{
			get
			{
				uint uiCurrentValue = this.uiInitTimeouts;
				return uiCurrentValue;
			}
			set
			{
				this.uiInitTimeouts = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewLossOfFraming.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewLossOfFraming
		{
			get
			{
				uint uiCurrentValue = this.uiLossOfFraming;
				return uiCurrentValue;
			}
			set
			{
				this.uiLossOfFraming = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewErroredSecs.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewErroredSecs
		{
			get
			{
				uint uiCurrentValue = this.uiErroredSecs;
				return uiCurrentValue;
			}
			set
			{
				this.uiErroredSecs = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewSeverelyErroredSecs.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewSeverelyErroredSecs
		{
			get
			{
				uint uiCurrentValue = this.uiSeverelyErroredSecs;
				return uiCurrentValue;
			}
			set
			{
				this.uiSeverelyErroredSecs = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewFECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewFECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiFECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiFECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATUCFECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewATUCFECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiATUCFECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiATUCFECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewHECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewHECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiHECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiHECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATUCHECErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewATUCHECErrors
		{
			get
			{
				uint uiCurrentValue = this.uiATUCHECErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiATUCHECErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewCRCErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewCRCErrors
		{
			get
			{
				uint uiCurrentValue = this.uiCRCErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiCRCErrors = value;
			}
		}

		/// <summary>
		/// Gets or sets the property NewATUCCRCErrors.
		/// <para>Type is ui4.</para>
		/// <para>Default value is "".</para>
		/// <para>Eventing is disabled.</para>
		/// </summary>
		[Category("NewStatisticsTotal")]
		[DefaultValue("")]
		public uint NewATUCCRCErrors
		{
			get
			{
				uint uiCurrentValue = this.uiATUCCRCErrors;
				return uiCurrentValue;
			}
			set
			{
				this.uiATUCCRCErrors = value;
			}
		}
		#endregion

		/// <summary>
		/// Empty, so disposing releases nothing. It is kept as the hook Dispose(true) calls.
		/// </summary>
		private void cleanup()
		{
		}

		#region IDisposable
		/// <summary>
		/// Method Dispose.
		/// </summary>
		/// <param name="bDisposing">bDisposing to be used within Dispose.</param>
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// Protected in a sealed class, so it is reached only through Dispose() below, always
			// with true.
			if (bDisposing)
			{

				this.cleanup();

			}
		}

		/// <summary>
		/// Method Dispose.
		/// </summary>
		public void Dispose()
		{
			// Repeated calls only rerun the empty cleanup.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
