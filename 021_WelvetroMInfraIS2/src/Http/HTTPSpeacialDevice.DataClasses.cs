/*
 * Carries the outcome of an HTTP request against a device recognised as a special type, with the
 * page content and any serial number, firmware version and model name read from it. It is a data
 * contract whose members serialize in the order 1 to 6. ToString summarises the result, and
 * WriteContent2 hands all values over to an HttpInfoSpecial.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Welvetro.MInfraIS2.Http
{
	using Welvetro.MInfraIS2.Info;

	[DataContract]
	public sealed class HTTPSpecialDevice
	{
		private HttpReqResult _reqResult;
		private HTTPSpecialDetectType _special;			
		private string _content;	
		private string _serialNumber;
		private string _firmwareVersion;
		private string _modelName;
		
		#region Konstructors
		public HTTPSpecialDevice()
		{ }
		#endregion

		[DataMember(Order = 1)]
		public HttpReqResult HttpReqResult
		{
			get { return _reqResult; }
			set { _reqResult = value; }
		}
		
		[DataMember(Order = 2)]			
		public HTTPSpecialDetectType SpecialType
		{
			get { return _special; }
			set { _special = value; }
		}

		[DataMember(Order = 3)]
		public string Content
		{
			get { return _content; } 
			set { _content = value; } 
		}

		[DataMember(Order = 4)]
		public string SerialNumber
		{
			get { return _serialNumber; } 
			set { _serialNumber = value; } 
		}

		[DataMember(Order = 5)]
		public string FirmwareVersion
		{
			get { return _firmwareVersion; } 
			set { _firmwareVersion = value; } 
		}
 			
		[DataMember(Order = 6)]
		public string ModelName
		{
			get { return _modelName; } 
			set { _modelName = value; } 
		}
 			
		#region
		/// <summary>
		/// Success gives the special type followed by the result name, Timeout gives the special
		/// type followed by " [TIMEOUT]", and any other result gives only the result name with no
		/// type.
		/// </summary>
		public override string ToString()
		{
			switch (this.HttpReqResult)
			{
				case HttpReqResult.Success:
					return this.SpecialType.ToString() + " " + this.HttpReqResult.ToString();
				case HttpReqResult.Timeout:
					return this.SpecialType.ToString() + " [TIMEOUT]";
				default :
					return this.HttpReqResult.ToString();
			}
		}

		#endregion

		/// <summary>
		/// Copies every field onto the given object, with Content becoming its Title; a null
		/// argument throws a NullReferenceException.
		/// </summary>
		public void WriteContent2(HttpInfoSpecial special)
		{
			special.SpecialType = SpecialType;
			special.ReqResult = HttpReqResult;
			special.Title = Content;
			special.SerialNumber = SerialNumber;
			special.FirmwareVersion = FirmwareVersion;
			special.ModelName = ModelName;
		}
	}
}
