using System;
using System.Runtime.InteropServices; 
using System.ComponentModel;

namespace FENLENOR.InternetGatewayDevice.DeviceInfo
{
	//GetInfoResponse 
	//=================================
	//GetInfoResponse 
	/// <summary>
	/// This structure in returned when GetInfo action requested. 
	/// </summary>
	public sealed class GetInfoResponse:System.IDisposable
	{
		string pcnvNewManufacturerName;
		string pcnvNewManufacturerOUI;
		string pcnvNewModelName;
		string pcnvNewDescription;				
		string pcnvNewSerialNumber;
		string pcnvNewSoftwareVersion;
		string pcnvNewHardwareVersion;
		string pcnvNewSpecVersion;	
		string pcnvNewProvisioningCode;		
		/// <summary>
		/// Unsigned, so uptime ranges from 0 to 4294967295; it is 0 until set.
		/// </summary>
		uint pcnvNewUpTime;


		public GetInfoResponse()
		{}
		/// <summary>
		/// DefaultValue only describes a default to designers and serializers; the string fields
		/// start as null until set.
		/// </summary>
		[DefaultValue(""),Category("NewInfo")]
		public string NewManufacturerName
		{	get{	return(pcnvNewManufacturerName);	}
			set{	pcnvNewManufacturerName = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewManufacturerOUI
		{	get{	return(pcnvNewManufacturerOUI);	}
			set{	pcnvNewManufacturerOUI = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewModelName
		{	get{	return(pcnvNewModelName);	}
			set{	pcnvNewModelName = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewDescription
		{	get{	return(pcnvNewDescription);	}
			set{	pcnvNewDescription = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewSerialNumber
		{	get{	return(pcnvNewSerialNumber);	}
			set{	pcnvNewSerialNumber = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewSoftwareVersion
		{	get{	return(pcnvNewSoftwareVersion);	}
			set{	pcnvNewSoftwareVersion = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewHardwareVersion
		{	get{	return(pcnvNewHardwareVersion);	}
			set{	pcnvNewHardwareVersion = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewSpecVersion
		{	get{	return(pcnvNewSpecVersion);	}
			set{	pcnvNewSpecVersion = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public string NewProvisioningCode
		{	get{	return(pcnvNewProvisioningCode);	}
			set{	pcnvNewProvisioningCode = value;	}
		}
		[DefaultValue(""),Category("NewInfo")]
		public uint NewUpTime
		{	get{	return(pcnvNewUpTime);	}
			set{	pcnvNewUpTime = value;	}
		}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		/// <summary>
		/// Nothing is held, so Dispose only suppresses finalization.
		/// </summary>
		public void Dispose()
		{//IDisposable
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}//IDisposable		
	}
	//GetInfoResponse 
	//=================================
	//GetSecurityPortResponse
	/// <summary>
	/// This structure in returned when GetSecurityPort action requested. 
	/// </summary>
	public sealed class GetSecurityPortResponse:System.IDisposable
	{
		/// <summary>
		/// Held as text; nothing here parses it as a number.
		/// </summary>
		[DefaultValue(""),Category("DeviceInfo")]
		public string NewSecurityPort;		

		public GetSecurityPortResponse()
		{}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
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
	//GetDeviceLogResponse
	/// <summary>
	/// The struct contains the result of getting DeviceLog.
	/// </summary>
	public sealed class GetDeviceLogResponse:System.IDisposable
	{
		/// <summary>
		/// The whole log is kept as one string.
		/// </summary>
		string mCNewDeviceLog;

		public GetDeviceLogResponse()
		{}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		[Category("DeviceInfo"),DefaultValue("")]
		public string NewDeviceLog
		{	
			get{	return(mCNewDeviceLog);	}
			set{	mCNewDeviceLog = value;	}
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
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
	//GetDeviceLogResponse
}	
