/*
 * Wraps an HttpInfo so a specially detected device can be read and written as a firmware
 * descriptor, storing its values in HttpInfo fields named for other data: serial number in
 * StartPageContent, firmware version in StartPageContentType, model name in HttpPort. Every
 * property reads and writes the wrapped object directly, so changes show in the HttpInfo at once.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace Welvetro.MInfraIS2.Info
{
	/// <summary>
	/// Die Special Klasse bindet HttpTest so das man nicht am Überlegen ist welche Felder da hingehören
	/// </summary>
	[Serializable]
	public sealed class HttpInfoSpecial : IFirmwareDescriptor
	{
		private HttpInfo _info;


		public HttpInfoSpecial(HttpInfo info)
		{
			this._info = info;
		}
		public HTTPSpecialDetectType SpecialType
		{
			get
			{
				try
				{
					// The type is stored as its enum name; a null string raises
					// ArgumentNullException and an unknown name ArgumentException, and both map to
					// none.
					return (HTTPSpecialDetectType) Enum.Parse(typeof(HTTPSpecialDetectType), this._info.SpecialType);
				}
				catch ( ArgumentNullException )
				{
					return HTTPSpecialDetectType.none;
				}
				catch ( ArgumentException )
				{
					return HTTPSpecialDetectType.none;
				}
			}
			set
			{
				// Setting a special type clears the regular device type first.
				this._info.Device = HTTPDeviceType.none;
				this._info.SpecialType = value.ToString();
			}
		}
		public HttpReqResult ReqResult
		{
			get { return this._info.ReqResult; }
			set { this._info.ReqResult = value; }
		}
		public string Title
		{
			get { return this._info.StartPageTitle; }
			set { this._info.StartPageTitle = value; }
		}
		public string SerialNumber
		{
			get { return this._info.StartPageContent; }
			set { this._info.StartPageContent = value; }
		}
		public string FirmwareVersion
		{
			get { return this._info.StartPageContentType; }
			set { this._info.StartPageContentType = value; }
		}
		public string ModelName
		{
			get { return this._info.HttpPort; }
			set { this._info.HttpPort = value; }
		}

		public override string ToString()
		{
			return this.SpecialType.ToString() +": "+ ( String.IsNullOrEmpty(this.Title) ? this.ReqResult.ToString() : "["+ this.Title +"]" );
		}
		#region Interface IFirmwareDescriptor IMPLEMENTATION

		string IFirmwareDescriptor.ProductClass
		{get{
			// Through the interface, product class and model name are fixed text chosen by
			// SpecialType, not the stored ModelName property; only the Speedport repeater type
			// gets a real model name.
			return ( SpecialType == HTTPSpecialDetectType.Speedport_W_100_Repeater ? "REPEATER" : "NBR" );
		}}

		string Welvetro.MSystemHlp.SELROLIA.Firmware.IFirmwareDescriptor.ModelName
		{get{
			return ( SpecialType == HTTPSpecialDetectType.Speedport_W_100_Repeater ? "Speedport_W_100" : "MISSING!" );
		}}

		string Welvetro.MSystemHlp.SELROLIA.Firmware.IFirmwareDescriptor.FirmwareVersion
		{get{
			// A missing firmware version is reported as REPEATER.
			return ( FirmwareVersion == null ? "REPEATER" : FirmwareVersion );
		}}
		#endregion
	}
}
