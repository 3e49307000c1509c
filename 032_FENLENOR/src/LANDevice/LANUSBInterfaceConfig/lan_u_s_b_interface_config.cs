using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using FENLENOR.LANDevice.LANUSBInterfaceConfig;

namespace FENLENOR.LANDevice.LANUSBInterfaceConfig
{
	#region GetInfo
	/// <summary>
	/// Holds the seven values returned by GetInfo. GetInfo creates and fills one only when the call
	/// succeeds, so after a failed call the caller's instance may still be null or hold older
	/// values.
	/// </summary>
	public sealed class CInfo : IDisposable
	{
		#region Private Members
		private bool bNewEnable = false;
		private string strNewStatus = null;
		private string strNewMACAddress = null;
		private string strNewType = null;
		private string strNewRate = null;
		private string strNewPower = null;
		private string strNewStandard = null;
		#endregion
		
		public CInfo() { }

		#region Public Properties
		[CategoryAttribute("NewInfo"), DefaultValueAttribute("")]
		public bool NewEnable
		{
			get{ return bNewEnable; }
			set{ bNewEnable = value; }
		}
		[CategoryAttribute("NewInfo"), DefaultValueAttribute("")]
		public string NewStatus
		{
			get{ return strNewStatus; }
			set{ strNewStatus = value; }
		}
		[CategoryAttribute("NewInfo"), DefaultValueAttribute("")]
		public string NewMACAddress
		{
			get{ return strNewMACAddress; }
			set{ strNewMACAddress = value; }
		}
		[CategoryAttribute("NewInfo"), DefaultValueAttribute("")]
		public string NewType
		{
			get{ return strNewType; }
			set{ strNewType = value; }
		}
		[CategoryAttribute("NewInfo"), DefaultValueAttribute("")]
		public string NewRate
		{
			get{ return strNewRate; }
			set{ strNewRate = value; }
		}
		[CategoryAttribute("NewInfo"), DefaultValueAttribute("")]
		public string NewPower
		{
			get{ return strNewPower; }
			set{ strNewPower = value; }
		}
		[CategoryAttribute("NewInfo"), DefaultValueAttribute("")]
		public string NewStandard
		{
			get{ return strNewStandard; }
			set{ strNewStandard = value; }
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Holds no resources. Dispose exists so that callers can wrap the object in a using block.
		/// </summary>
		private void ReleaseManagedResources()
		{
		}

		protected void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				ReleaseManagedResources();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
	#endregion
	#region GetStatistics
	public sealed class CStatistics : IDisposable
	{
		#region Private Members
		private uint uiNewBytesSent = 0;	
		private uint uiNewBytesReceived = 0;
		private uint uiNewCellsSent = 0;	
		private uint uiNewCellsReceived = 0;
		#endregion
		
		public CStatistics() { }

		#region Public Properties
		[CategoryAttribute("NewStatistics"), DefaultValueAttribute("")]
		public uint NewBytesSent
		{
			get{ return uiNewBytesSent; }
			set{ uiNewBytesSent = value; }
		}
		[CategoryAttribute("NewStatistics"), DefaultValueAttribute("")]
		public uint NewBytesReceived
		{
			get{ return uiNewBytesReceived; }
			set{ uiNewBytesReceived = value; }
		}
		[CategoryAttribute("NewStatistics"), DefaultValueAttribute("")]
		public uint NewCellsSent
		{
			get{ return uiNewCellsSent; }
			set{ uiNewCellsSent = value; }
		}
		[CategoryAttribute("NewStatistics"), DefaultValueAttribute("")]
		public uint NewCellsReceived
		{
			get{ return uiNewCellsReceived; }
			set{ uiNewCellsReceived = value; }
		}
		#endregion

		#region Dispose
		private void ReleaseManagedResources()
		{
		}

		protected void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				ReleaseManagedResources();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
	#endregion
	/// <summary>
	/// Exposes standard FENLENOR control point methods. SOAP protocol for contacting and receiving replies from LANUSBInterfaceConfig.
	/// </summary>
	/// <seealso cref="CDeviceService" />
	public sealed class CLANUSBInterfaceConfig : CDeviceService
	{
		/// <summary>
		/// The constructor initializes all variables.
		/// </summary>
		/// <param name="pstrServiceType">Service type for LANUSBInterfaceConfig.</param>
		/// <param name="pstrControlURL">Control URL for LANUSBInterfaceConfig.</param>
		/// <param name="phttpsoapproxy">Communication channel to the device.</param>
		public CLANUSBInterfaceConfig(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy) : base(phttpsoapproxy)
		{
			// If either assignment throws, the finally block disposes the half-built service
			// before the exception leaves the constructor. The flag is set as the last step, so a
			// constructor that completes never disposes.
			bool bInitializationCompleted = false;
			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;
				bInitializationCompleted = true;
			}
			finally
			{
				if(false==bInitializationCompleted)
				{
					Dispose(true);
				}
			}
		}

		#region Dispose
		private void ReleaseManagedResources()
		{
		}

		protected override void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				// The base class is disposed in the finally block so that its cleanup still runs
				// if releasing this class's resources throws.
				try
				{
					ReleaseManagedResources();
				}
				finally
				{
					// Call Dispose on your base class.
					base.Dispose(true);
				}
			}
			else
			{
				// On the finalizer path only the base is called, with false, so no managed objects
				// are touched.
				base.Dispose(false);
			}
		}
		#endregion

		/// <summary>
		/// The SetEnable function enables or disables the LAN-USB interface.
		/// This does not affect other requests, e.g. GetInfo will continue to work when enabled is false.
		/// There is no multi-user access control for LANConfigSecurity:1.0 SetEnable.
		/// If multiple control points invoke this action then the result will depend on the order that the actions were received in.
		/// </summary>
		/// <param name="bNewEnable">New value of the LAN-USB Enable flag</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult SetEnable([In] bool bNewEnable)
		{
			// The flag goes out as one of two protocol tokens: g_strStatusOK for true and
			// g_strStatusNO for false. It is never sent as .NET "True" or "False" text.
			bool EnableCompareOK = true;
			CTOTR64ActionResult cActionResult = null;
			try
			{
				// Argument names and values are paired by index, so both collections must be built
				// in the same order. The action returns nothing, which is why the response
				// collections are empty.
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewEnable);

				StringCollection sEnableCC = new StringCollection();
				if(EnableCompareOK==bNewEnable)
				{
					sEnableCC.Insert(0, Constants.g_strStatusOK);
				}
				else
				{
					sEnableCC.Insert(0, Constants.g_strStatusNO);
				}

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strSetEnable,
					HeaderNames, sEnableCC, 
					new StringCollection(), new StringCollection());
			}
			catch(Exception ee)
			{
				// Any client-side exception, including one thrown inside the proxy, becomes a
				// result instead of being rethrown. The fault text holds the full exception,
				// including its stack trace.
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}

		/// <summary>
		/// The GetInfo function returns status information for the LAN-USB interface and the endpoint it is plugged in to.
		/// </summary>
		/// <param name="cLANUSBInterfaceConfigInfo">Object to hold the return values.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult GetInfo([In][Out] ref CInfo cLANUSBInterfaceConfigInfo)
		{
			StringCollection GetInfoResponseNames, ReturnValues;
			CTOTR64ActionResult cActionResult = null;

			try
			{
				// The order of these names fixes the index of each value in ReturnValues, which is
				// read back at 0 to 6 below. Inserting or reordering a name shifts every later
				// read.
				GetInfoResponseNames = new StringCollection();
				GetInfoResponseNames.Insert(0, Constants.g_strNewEnable);
				GetInfoResponseNames.Insert(1, Constants.g_strNewStatus);
				GetInfoResponseNames.Insert(2, Constants.g_strNewMACAddress);
				GetInfoResponseNames.Insert(3, Constants.g_strNewType);
				GetInfoResponseNames.Insert(4, Constants.g_strNewRate);
				GetInfoResponseNames.Insert(5, Constants.g_strNewPower);
				GetInfoResponseNames.Insert(6, Constants.g_strNewStandard);

				ReturnValues = new StringCollection();

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strGetInfo,
					new StringCollection(), new StringCollection(), 
					GetInfoResponseNames, ReturnValues);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cActionResult.eResult)
				{
					// The caller's object is replaced only on success. Otherwise the ref argument
					// is left as it was passed in. If the device returns fewer than seven values,
					// the indexer throws and the call is reported as a client exception.
					cLANUSBInterfaceConfigInfo = new CInfo();
					// Any value other than g_strStatusNO reads as enabled, including an empty
					// string.
					cLANUSBInterfaceConfigInfo.NewEnable = ReturnValues[0].Equals(Constants.g_strStatusNO) ? false : true;
					cLANUSBInterfaceConfigInfo.NewStatus = ReturnValues[1];
					cLANUSBInterfaceConfigInfo.NewMACAddress = ReturnValues[2];
					cLANUSBInterfaceConfigInfo.NewType = ReturnValues[3];
					cLANUSBInterfaceConfigInfo.NewRate = ReturnValues[4];
					cLANUSBInterfaceConfigInfo.NewPower = ReturnValues[5];
					cLANUSBInterfaceConfigInfo.NewStandard = ReturnValues[6];
				}
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}		

		/// <summary>
		/// The GetStatistics function retrieves statistics for the selected interface.  What is reported will depend upon the
		/// type of interface, e.g. only cell metrics for ATM interfaces.
		/// </summary>
		/// <param name="cLANUSBInterfaceConfStatistics">Object to hold the return values.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult GetStatistics([In][Out] ref CStatistics cLANUSBInterfaceConfStatistics)
		{
			CTOTR64ActionResult cActionResult = null;

			try
			{
				// The same order rule as in GetInfo applies: indexes 0 to 3 of ReturnValues follow
				// these names.
				StringCollection GetStatisticsResponseNames = new StringCollection();				
				GetStatisticsResponseNames.Insert(0, Constants.g_strNewBytesSent);
				GetStatisticsResponseNames.Insert(1, Constants.g_strNewBytesReceived);
				GetStatisticsResponseNames.Insert(2, Constants.g_strNewCellsSent);
				GetStatisticsResponseNames.Insert(3, Constants.g_strNewCellsReceived);

				StringCollection ReturnValues = new StringCollection();

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strGetStatistics,
					new StringCollection(), new StringCollection(), 
					GetStatisticsResponseNames, ReturnValues);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cActionResult.eResult)
				{
					// The new object is assigned to the ref argument before any value is parsed.
					// If a later conversion throws, the caller keeps a partly filled object while
					// the result reports a client exception. Example: a bad third value leaves
					// bytes sent and received set and both cell counts at 0.
					cLANUSBInterfaceConfStatistics = new CStatistics();
					// Convert.ToUInt32 turns null into 0. It throws FormatException on non-numeric
					// text and OverflowException on a negative value or one above 4294967295. Both
					// exceptions are caught below.
					uint uiTemp = Convert.ToUInt32(ReturnValues[0]);
					cLANUSBInterfaceConfStatistics.NewBytesSent = uiTemp;
					uiTemp = Convert.ToUInt32(ReturnValues[1]);
					cLANUSBInterfaceConfStatistics.NewBytesReceived = uiTemp;
					uiTemp = Convert.ToUInt32(ReturnValues[2]);
					cLANUSBInterfaceConfStatistics.NewCellsSent = uiTemp;
					uiTemp = Convert.ToUInt32(ReturnValues[3]);
					cLANUSBInterfaceConfStatistics.NewCellsReceived = uiTemp;
				}
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}
	}
}
