using System;
using System.Collections;
using System.Globalization;
using System.ComponentModel;
using System.Xml;

namespace FENLENOR.SELDEREN064_I2V2_Methods
{
	/// <summary>
	/// setter and getter for incoming parameters
	/// </summary>
	public sealed class GetParameterValuesIN : TR064_I2V2_MethodIn
	{
		private string [] bw;
		/// <summary>
		/// ParameterNamesTmp and iLength are public and never read by this class; the XML is built
		/// from ParameterNames only.
		/// </summary>
		public System.Collections.ArrayList ParameterNamesTmp;
		public int iLength;

		public GetParameterValuesIN()
		{
			try
			{	
				ParameterNamesTmp = new System.Collections.ArrayList();
				return;
			}
			catch
			{
				// Disposes the partly built object before rethrowing so a failing constructor does
				// not leave base resources held.
				this.Dispose(true);
				throw;
			}
		}
		
		[CategoryAttribute("GetParameterValues"), DefaultValueAttribute("")]
		public string [] ParameterNames
		{
			get
			{
				string [] result = this.bw;
				return result;
			}
			
			set
			{
				this.bw = value;
			}
		}
		
		/// <summary>
		/// Appends a GetParameterValues element under xmlNodebody with one string element per
		/// requested name, and always returns true.
		/// </summary>
		public override bool CreateXML(ref System.Xml.XmlNode xmlNodebody, XmlDocument xmldoc)
		{
			bool result;  

			XmlNode xmlnode0 = xmldoc.CreateNode(XmlNodeType.Element, "u", "GetParameterValues", Global.xmlNSSpaceu );
			XmlNode xmlnode1 = xmlNodebody.AppendChild( xmlnode0 );

			//Parameter entry for variable ParameterNames with Type  
			XmlNode xmlnode2 = xmldoc.CreateNode(XmlNodeType.Element, "ParameterNames", Global.xmlNSSpacenone );
			// A null ParameterNames sends the method element without a ParameterNames child, since
			// the child is only appended inside this branch.
			if( null != ParameterNames )
			{   //Beginn: ParameterNames      			
				XmlAttribute xmla5 = xmldoc.CreateAttribute("SOAP-ENC", "arrayType", Global.xmlEncodingStyle);
				// The array type attribute ends with the element count, for example three names
				// give the prefix followed by "3]"; the prefix is expected to open the bracket.
				xmla5.Value = Global.xmlArrayType + ParameterNames.GetLength(0) + "]";
				XmlAttribute xmla6 =  xmlnode2.Attributes.Append(xmla5);
		 
				XmlNode xmlnode3 = xmlnode0.AppendChild(xmlnode2);                    

				//Array Handling von Parametern in Struktur != NULL 
				foreach( string x in ParameterNames)
				{   //Beginn: foreach( string x in ParameterNames)               		
					XmlNode xmlnode4 = xmldoc.CreateNode(XmlNodeType.Element, "string", Global.xmlMethodResponse_MappingStringType, Global.xmlstringType);
					// A null entry in ParameterNames throws a NullReferenceException here, after
					// earlier nodes were already appended to the body.
					xmlnode4.InnerText = x.ToString();          	
					XmlNode xmlnode5 = xmlnode2.AppendChild(xmlnode4);                                      
				}	//Ende: foreach( string x in ParameterNames) 	                       
			}	//Ende: ParameterNames
			//Ende: Argument ParameterNames == string [] 

			result = true;								      
			return result;
		} //Ende public override bool CreateXML(ref System.Xml.XmlNode xmlNodebody, XmlDocument xmldoc)
		
		//Dispose of this object's resources.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				try
				{	
					/* free unmanaged objects in this class */
				}
			finally
			{
				base.Dispose(true);
			}
			else
				base.Dispose(false);
        } //Ende 	protected override void Dispose(bool disposing)
		
	} //Ende : public sealed class GetParameterValuesIN : TR064_I2V2_MethodIn
	
	/// <summary>
	/// get decoded information from servicemethod after correct call
	/// </summary>
	public sealed class SetParameterValuesResp : TR064_I2V2_MethodResponse
	{
		private int bz;
		
		public SetParameterValuesResp()
		{
		}
		
		//Parameter entry for variable Status with Type  System.Int32 
		[CategoryAttribute("SetParameterValuesResponse"), DefaultValueAttribute("")]
		public int Status
		{
			get
			{
				int result = this.bz;
				return result;
			}
			
			set
			{
				this.bz = value;
			}
		}
		
		public override bool DecodeXML(System.Xml.XmlDocument xmlDocuResp)
		{
			bool result;
			//Parameter entry for variable Status with Type  System.Int32 	
			XmlNodeList nodeListRespStatus = xmlDocuResp.GetElementsByTagName("Status");

			// Status is read only when exactly one Status element exists anywhere in the reply;
			// otherwise it keeps its old value and false is returned.
			if(nodeListRespStatus.Count == 1)
			{ //Beginn:if( nodeListRespStatus.Count == 1)
				//Parameter entry for variable Status with scalar type:System.Int32 
				Status = Convert.ToInt32( nodeListRespStatus.Item(0).InnerText, 10);
				result = true;
			} //Ende:if( nodeListRespStatus.Count == 1)
			else
				result = false;

			return result;          
		} //Ende: 	public override bool DecodeXML(System.Xml.XmlDocument xmlDocuResp)       	    

		protected override void Dispose(bool disposing)
		{
			if (disposing ) 
				try
				{	
					/* free unmanaged objects in this class */
				}
				finally
				{
					base.Dispose(true);
				}
			else
				base.Dispose(false);      
		}
			
	} //Ende : public sealed class SetParameterValuesResp : TR064_I2V2_MethodResponse
	
	/// <summary> 
	/// setter and getter for incoming parameters
	/// </summary> 
	public sealed class SetParameterValuesIN : TR064_I2V2_MethodIn
	{
		private ParameterValueStruct [] cb;
		private string cc;
		
		public ArrayList ParameterListTmp;
		public int iLength;
		
		public SetParameterValuesIN()
		{
			try
			{	
				ParameterListTmp = new System.Collections.ArrayList();
				return;
			}
			catch
			{
				Dispose(true);
				throw;
			}
		}
		
		//Parameter entry for variable ParameterList with Type  7.1.6.1 SetParameterValues Input Parameters 
		[CategoryAttribute("SetParameterValues"), DefaultValueAttribute("")]
		public ParameterValueStruct [] ParameterList
		{
			get
			{
				ParameterValueStruct [] result = this.cb;
				return result;
			}
			
			set
			{
				this.cb = value;
			}
		}
		
		//Parameter entry for variable ParameterKey with Type  7.1.6.1 SetParameterValues Input Parameters 
		[CategoryAttribute("SetParameterValues"), DefaultValueAttribute("")]
		public string ParameterKey
		{
			get
			{
				string result = this.cc;
				return result;
			}
			
			set
			{
				this.cc = value;
			}
		}
		
		/// <summary>
		/// Writes the parameter list first and the ParameterKey after it, so the child order in the
		/// request follows these steps.
		/// </summary>
		public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		{
			// Argument ParameterList == ParameterValueStruct [] == Class:ParameterValueStruct
			XmlNode xmlnode0 = xmldoc.CreateNode(XmlNodeType.Element, "u", "SetParameterValues", Global.xmlNSSpaceu);
			XmlNode xmlnode1 = xmlNodebody.AppendChild(xmlnode0);

			// If the parameter list cannot be written the method returns false, but the
			// SetParameterValues element was already appended to the body and stays there.
			if (!createParameterValueStructList_XML(xmldoc, xmlnode0, ParameterList))					
				return false;
								
			//Parameter entry for variable ParameterKey with Type  7.1.6.1 SetParameterValues Input Parameters 
			XmlNode xmlnode22 = xmldoc.CreateNode(XmlNodeType.Element, "ParameterKey", Global.xmlNSSpacenone);
			xmlnode22.InnerText = ParameterKey;
			// ParameterKey is always marked xsi:nil="true", even when it carries text; AddObject
			// and DeleteObject do the same for both of their fields.
			XmlAttribute xmlattribute11 = xmldoc.CreateAttribute("xsi", "nil", Global.xmlNSintance);
			xmlattribute11.Value = "true";
			XmlAttribute xmlattribute12 = xmlnode22.Attributes.Append(xmlattribute11);
			XmlNode xmlnode3 = xmlnode0.AppendChild(xmlnode22);

			return true;   
		} //Ende public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		
		//Dispose of this object's resources.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				try
				{	
					/* free unmanaged objects in this class */
				}
			finally
			{
				base.Dispose(true);
			}
			else
				base.Dispose(false);
		} 
	} //Ende : public sealed class SetParameterValuesIN : TR064_I2V2_MethodIn
	
	/// <summary> 
	/// get decoded information from servicemethod after correct call
	/// </summary> 
	public sealed class AddObjectResp : TR064_I2V2_MethodResponse
	{
		private uint ce;
		private int cf;

		public AddObjectResp()
		{
		}
		
		//Parameter entry for variable InstanceNumber with Type  System.UInt32 
		[CategoryAttribute("AddObjectResponse"), DefaultValueAttribute("")]
		public uint InstanceNumber
		{
			get
			{
				uint result = this.ce;
				return result;
			}
			
			set
			{
				this.ce = value;
			}
		}
		
		//Parameter entry for variable Status with Type  System.Int32 
		[CategoryAttribute("AddObjectResponse"), DefaultValueAttribute("")]
		public int Status
		{
			get
			{
				int result = this.cf;
				return result;
			}
			
			set
			{
				this.cf = value;
			}
		}
		
		/// <summary>
		/// Decodes Status and InstanceNumber from the reply; the result reflects only the
		/// InstanceNumber step, because it overwrites the Status outcome.
		/// </summary>
		public override bool DecodeXML(System.Xml.XmlDocument xmlDocResp)
		{
			bool result;
			
			//Parameter entry for variable Status with Type  System.Int32 
			XmlNodeList nodeListRespStatus = xmlDocResp.GetElementsByTagName("Status");
			if(nodeListRespStatus.Count == 1)
			{ //Beginn:if( nodeListRespStatus.Count == 1)
				//Parameter entry for variable Status with scalar type:System.Int32 
				Status = Convert.ToInt32( nodeListRespStatus.Item(0).InnerText, 10);
				result = true;
			} //Ende:if( nodeListRespStatus.Count == 1)
			else
				result = false;			
			
			//Parameter entry for variable InstanceNumber with Type  System.UInt32 
			XmlNodeList nodeListRespInstanceNumber = xmlDocResp.GetElementsByTagName("InstanceNumber");
			// A reply without a unique InstanceNumber returns false even when Status was decoded.
			if(nodeListRespInstanceNumber.Count == 1)
			{
				// The instance number is parsed as unsigned, so a negative value throws an
				// OverflowException.
				InstanceNumber = Convert.ToUInt32( nodeListRespInstanceNumber.Item(0).InnerText, 10);
				result = true;
			}
			else
				result = false;
			
			return result;
		} //Ende:public override bool DecodeXML(System.Xml.XmlDocument xmlDocResp)
		
		//Dispose of this object's resources.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				try
				{	
					/* free unmanaged objects in this class */
				}
				finally
				{
					base.Dispose(true);
				}
			else
				base.Dispose(false);
        }
    } //Ende : public sealed class AddObjectResp : TR064_I2V2_MethodResponse
	
	/// <summary> 
	/// setter and getter for incoming parameters
	/// </summary> 
	public sealed class AddObjectIN : TR064_I2V2_MethodIn
	{
		private string ch;
		private string ci;

		public AddObjectIN()
		{
		}
		
		//Parameter entry for variable ObjectName with Type  
		[CategoryAttribute("AddObject"), DefaultValueAttribute("")]
		public string ObjectName
		{
			get
			{
				string result = this.ch;
				return result;
			}
			
			set
			{
				this.ch = value;
			}
		}
		
		//Parameter entry for variable ParameterKey with Type  
		[CategoryAttribute("AddObject"), DefaultValueAttribute("")]
		public string ParameterKey
		{
			get
			{
				string result = this.ci;
				return result;
			}
			
			set
			{
				this.ci = value;
			}
		}
		
		
		public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		{
			XmlNode xmlnode0 = xmldoc.CreateNode(XmlNodeType.Element, "u", "AddObject", Global.xmlNSSpaceu);
			XmlNode xmlnode1 = xmlNodebody.AppendChild(xmlnode0);

			//Parameter entry for variable ObjectName
			XmlNode xmlnode2 = xmldoc.CreateNode(XmlNodeType.Element, "ObjectName", Global.xmlNSSpacenone);
			xmlnode2.InnerText = ObjectName;
			XmlAttribute xmlattribute11 = xmldoc.CreateAttribute("xsi", "nil", Global.xmlNSintance);
			xmlattribute11.Value = "true";
			XmlAttribute xmlattribute12 = xmlnode2.Attributes.Append(xmlattribute11);
			XmlNode xmlnode3 = xmlnode0.AppendChild(xmlnode2);

			//Parameter entry for variable ParameterKey
			XmlNode xmlnode4 = xmldoc.CreateNode(XmlNodeType.Element, "ParameterKey", Global.xmlNSSpacenone);
			xmlnode4.InnerText = ParameterKey;
			XmlAttribute xmlattribute21 = xmldoc.CreateAttribute("xsi", "nil", Global.xmlNSintance);
			xmlattribute21.Value = "true";
			XmlAttribute xmlattribute22 = xmlnode4.Attributes.Append(xmlattribute21);
			XmlNode xmlnode5 = xmlnode0.AppendChild(xmlnode4);

			return true;

		} //Ende public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		
		//Dispose of this object's resources.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				try
				{	
					/* free unmanaged objects in this class */
				}
			finally
			{
				base.Dispose(true);
			}
			else
				base.Dispose(false);
		} //Ende:protected override void Dispose(bool disposing)
	} //Ende : public sealed class AddObjectIN : TR064_I2V2_MethodIn
	
	/// <summary> 
	/// get decoded information from servicemethod after correct call
	/// </summary> 
	public sealed class DeleteObjectResp : TR064_I2V2_MethodResponse
	{
		private int ck;

		public DeleteObjectResp()
		{
		}
		
		//Parameter entry for variable Status with Type  System.Int32 
		[CategoryAttribute("DeleteObjectResponse"), DefaultValueAttribute("")]
		public int Status
		{
			get
			{
				int result = this.ck;
				return result;
			}
			
			set
			{
				this.ck = value;
			}
		}
		
		/// <summary>
		/// Same rule as the other status replies: exactly one Status element or false, with the old
		/// value kept.
		/// </summary>
		public override bool DecodeXML(System.Xml.XmlDocument xmlDocuResp)
		{
			bool result;
			//Parameter entry for variable Status with Type  System.Int32 
			XmlNodeList nodeListRespStatus = xmlDocuResp.GetElementsByTagName("Status");

			if(nodeListRespStatus.Count == 1)
			{ //Beginn:if( nodeListRespStatus.Count == 1)
				//Parameter entry for variable Status with scalar type:System.Int32 
				Status = Convert.ToInt32( nodeListRespStatus.Item(0).InnerText, 10);
				result = true;
			} //Ende:if( nodeListRespStatus.Count == 1)
			else
				result = false;

			return result;          
		} //Ende: 	public override bool DecodeXML(System.Xml.XmlDocument xmlDocuResp)       	    

		protected override void Dispose(bool disposing)
		{
			if (disposing ) 
				try
				{	
					/* free unmanaged objects in this class */
				}
				finally
				{
					base.Dispose(true);
				}
			else
				base.Dispose(false);      
		}
	} //Ende : public sealed class DeleteObjectResp : TR064_I2V2_MethodResponse
	
	/// <summary> 
	/// setter and getter for incoming parameters
	/// </summary> 
	public sealed class DeleteObjectIN : TR064_I2V2_MethodIn
	{
		private string cm;
		private string cn;

		public DeleteObjectIN()
		{
		}
		
		//Parameter entry for variable ObjectName with Type  
		[CategoryAttribute("DeleteObject"), DefaultValueAttribute("")]
		public string ObjectName
		{
			get
			{
				string result = this.cm;
				return result;
			}
			
			set
			{
				this.cm = value;
			}
		}
		
		//Parameter entry for variable ParameterKey with Type  
		[CategoryAttribute("DeleteObject"), DefaultValueAttribute("")]
		public string ParameterKey
		{
			get
			{
				string result = this.cn;
				return result;
			}
			
			set
			{
				this.cn = value;
			}
		}
		
		
		public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		{
			XmlNode xmlnode0 = xmldoc.CreateNode(XmlNodeType.Element, "u", "DeleteObject", Global.xmlNSSpaceu);
			XmlNode xmlnode1 = xmlNodebody.AppendChild(xmlnode0);

			//Parameter entry for variable ObjectName
			XmlNode xmlnode2 = xmldoc.CreateNode(XmlNodeType.Element, "ObjectName", Global.xmlNSSpacenone);
			xmlnode2.InnerText = ObjectName;
			XmlAttribute xmlattribute11 = xmldoc.CreateAttribute("xsi", "nil", Global.xmlNSintance);
			xmlattribute11.Value = "true";
			XmlAttribute xmlattribute12 = xmlnode2.Attributes.Append(xmlattribute11);
			XmlNode xmlnode3 = xmlnode0.AppendChild(xmlnode2);

			//Parameter entry for variable ParameterKey
			XmlNode xmlnode4 = xmldoc.CreateNode(XmlNodeType.Element, "ParameterKey", Global.xmlNSSpacenone);
			xmlnode4.InnerText = ParameterKey;
			XmlAttribute xmlattribute21 = xmldoc.CreateAttribute("xsi", "nil", Global.xmlNSintance);
			xmlattribute21.Value = "true";
			XmlAttribute xmlattribute22 = xmlnode4.Attributes.Append(xmlattribute21);
			XmlNode xmlnode5 = xmlnode0.AppendChild(xmlnode4);

			return true;
		} //Ende public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		
		//Dispose of this object's resources.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				try
				{	
					/* free unmanaged objects in this class */
				}
			finally
			{
				base.Dispose(true);
			}
			else
				base.Dispose(false);
        }
		
	} //Ende : public sealed class DeleteObjectIN : TR064_I2V2_MethodIn
  
	/// <summary> 
	/// setter and getter for incoming parameters
	/// </summary> 
	public sealed class RebootIN : TR064_I2V2_MethodIn
	{
		private string cp;

		public RebootIN()
		{
		}
		
		//Parameter entry for variable CommandKey with Type  
		[CategoryAttribute("Reboot"), DefaultValueAttribute("")]
		public string CommandKey
		{
			get
			{
				string result = this.cp;
				return result;
			}
			
			set
			{
				this.cp = value;
			}
		}
		
		public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		{
			XmlNode xmlnode0 = xmldoc.CreateNode(XmlNodeType.Element, "u", "Reboot", Global.xmlNSSpaceu);
			XmlNode xmlnode1 = xmlNodebody.AppendChild(xmlnode0);          
			//CommandKey

			XmlNode xmlnode2 = xmldoc.CreateNode(XmlNodeType.Element, "u", "CommandKey", Global.xmlNSSpaceu);
			xmlnode2.InnerText = CommandKey;
			bool bok = true;
			// This nil attribute is created but never appended, so CommandKey goes out without it,
			// unlike the ParameterKey fields of the other requests.
			XmlAttribute xmlattribute1 = xmldoc.CreateAttribute("xsi", "nil", Global.xmlNSintance);
			xmlattribute1.Value = "true";
			XmlNode xmlnode3 = xmlnode0.AppendChild(xmlnode2);          
			return bok;

		} //Ende public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		
		//Dispose of this object's resources.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				try
				{	
					/* free unmanaged objects in this class */
				}
			finally
			{
				base.Dispose(true);
			}
			else
				base.Dispose(false);
        }
		
	} //Ende : public sealed class RebootIN : TR064_I2V2_MethodIn

	/// <summary> 
	/// setter and getter for incoming parameters
	/// </summary> 
	public sealed class FactoryResetIn : TR064_I2V2_MethodIn
	{
		public FactoryResetIn()
		{
		}
		
		/// <summary>
		/// FactoryReset takes no arguments, so only the empty method element is appended.
		/// </summary>
		public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
		{
			XmlNode xmlnode0 = xmldoc.CreateNode(XmlNodeType.Element, "u", "FactoryReset", Global.xmlNSSpaceu);
			XmlNode xmlnode1 = xmlNodebody.AppendChild(xmlnode0);          
			
			bool bok = true;
			
			return bok;
		} //Ende public override bool CreateXML(ref XmlNode xmlNodebody, XmlDocument xmldoc)
	
	} //Ende : public sealed class FactoryResetIn : TR064_I2V2_MethodIn
	
	/// <summary>
	/// One entry of a fault detail: the parameter name plus the fault code and text reported for
	/// it.
	/// </summary>
	public sealed class SetParameterValuesFault : System.IDisposable
	{
		private string cr;
		private uint cs;
		private string ct;

		public SetParameterValuesFault()
		{
		}
		
		//Parameter entry for variable ParameterName with Type  
		[CategoryAttribute("SetParameterValuesFault"), DefaultValueAttribute("")]
		public string ParameterName
		{
			get
			{
				string result = this.cr;
				return result;
			}
			
			set
			{
				this.cr = value;
			}
		}
		
		//Parameter entry for variable FaultCode with Type  System.UInt32 
		[CategoryAttribute("SetParameterValuesFault"), DefaultValueAttribute("")]
		public uint FaultCode
		{
			get
			{
				uint result = this.cs;
				return result;
			}
			
			set
			{
				this.cs = value;
			}
		}
		
		//Parameter entry for variable FaultString with Type  
		[CategoryAttribute("SetParameterValuesFault"), DefaultValueAttribute("")]
		public string FaultString
		{
			get
			{
				string result = this.ct;
				return result;
			}
			
			set
			{
				this.ct = value;
			}
		}
		

		protected void Dispose(bool disposing)
		{
		} //Ende: protected void Dispose(bool disposing)

		public void Dispose()
		{ //Beginn: public void Dispose()
			Dispose(true);
			GC.SuppressFinalize(this); //don't finalize = destruct automatically
		} //Ende: public void Dispose()

	} //Ende: public sealed class SetParameterValuesFault : System.IDisposable
	
	/// <summary>
	/// Holds the outcome of one service call: a result code, the SOAP fault texts and, when
	/// present, the fault detail and its per-parameter list.
	/// </summary>
	public sealed class TR64V2_MethodResponseFault : System.IDisposable
	{	
		public string strServiceMethod;

		/// <summary>
		/// The numeric values are fixed explicitly, so callers that store or compare them as int
		/// stay valid as long as existing numbers are not reassigned.
		/// </summary>
		public enum E_METHODRESULT  : int
		{//Beginn: public enum E_METHODRESULT  : int
			METHODRESULT_OK = 0,
			METHODRESULT_CPEERROR = 1,
			METHODRESULT_CLIENTERROR = 2,            
			METHODRESULT_EXPECTEDVALUENOTFOUND = 3,
			METHODRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET = 4,
			METHODRESULT_PROTOCOLVIOLATIONEXEPTION = 5,
			METHODRESULT_INVALIDOPERATIONEXEPTION = 6,
			METHODRESULT_AUTHORIZATION_ERROR=7,
			METHODRESULT_CLIENTEXCEPTION=8,
			METHODRESULT_WEBEXCEPTION_SECURECHANNELFAILURE=9,
			METHODRESULT_USERBREAK=10,			
			SUCCESS = METHODRESULT_OK,
			CLIENTERROR = METHODRESULT_CLIENTERROR,
			ERROR = METHODRESULT_CLIENTERROR,
		} //Ende: public enum E_METHODRESULT  : int

		//Parameter entry for variable eResult: E_METHODRESULT with Type Enum alle Zeiten Class 
		[CategoryAttribute("SELDEREN064_I2V2_Methods"),DefaultValueAttribute("")]
		public E_METHODRESULT eResult;
		
		//Parameter entry for variable faultcodeSOAP with Type  
		[CategoryAttribute("SELDEREN064_I2V2_Methods"), DefaultValueAttribute("")]
		public string faultcodeSOAP
		{
			get
			{
				string result = this.cv;
				return result;
			}
			
			set
			{
				this.cv = value;
			}
		}
		
		private string cv;
		
		//Parameter entry for variable faultstringSOAP with Type  
		[CategoryAttribute("SELDEREN064_I2V2_Methods"), DefaultValueAttribute("")]
		public string faultstringSOAP
		{
			get
			{
				string result = this.cw;
				return result;
			}
			
			set
			{
				this.cw = value;
			}
		}
		
		private string cw;
		
		//Parameter entry for variable FaultCode with Type  System.UInt32 
		[CategoryAttribute("FaultStruct"), DefaultValueAttribute("")]
		public ValueType FaultCodeCWMP
		{
			get
			{
				ValueType result = this.cx;
				return result;
			}
			
			set
			{
				this.cx = value;
			}
		}
		
		/// <summary>
		/// Kept as ValueType so the boxed uint from the decode can be stored; it stays null when no
		/// numeric faultcode was read.
		/// </summary>
		private System.ValueType cx;
		
		//Parameter entry for variable FaultString with Type  
		[CategoryAttribute("FaultStruct"), DefaultValueAttribute("")]
		public string FaultStringCWMP
		{
			get
			{
				string result = this.cy;
				return result;
			}
			
			set
			{
				this.cy = value;
			}
		}
		
		private string cy;
		
		//Parameter entry for variable SetParameterValuesFaultList with Type  
		[CategoryAttribute("SetParameterValuesFault"), DefaultValueAttribute("")]
		public SetParameterValuesFault [] SetParameterValuesFaultList
		{
			get
			{
				SetParameterValuesFault [] result = this.cz;
				return result;
			}
			
			set
			{
				this.cz = value;
			}
		}
		
		private SetParameterValuesFault [] cz;

		public TR64V2_MethodResponseFault()
		{ //Beginn: public TR64V2_MethodResponseFault()
		} //Ende: public TR64V2_MethodResponseFault()
		
		/// <summary>
		/// Fills this object from a SOAP fault reply; returns true if the reply holds a Fault
		/// element in the SOAP envelope namespace and false otherwise.
		/// </summary>
		public bool DecodeXML(XmlDocument xmlDocuResponse)
		{
			//Decodiertes XML-Dokument in "class Fault"
			//Abfrage von Fehlercode laut: TR-064_Revision_1.1.pdf
			//Revision 1.1 23.12.2005
			//Architecture and migration concepts for TR-064 enabled European DSL CPE
			//TR-064 Date: 11 Dec. 2007
			/*--------FORMATED RESPONSE-------
			<ns0:Body xmlns:ns0="http://schemas.xmlsoap.org/soap/envelope/">
			<ns0:Fault>
			<faultcode>ns0:Client</faultcode>
			<faultstring>UPnPError</faultstring>
			<detail>
			<ns1:UPnPError xmlns:ns1="urn:dslforum-org:control-1-0">
			<ns1:errorCode>401</ns1:errorCode>
			<ns1:errorDescription>Invalid Action</ns1:errorDescription>
			</ns1:UPnPError>
			</detail>
			</ns0:Fault>
			</ns0:Body>
			-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-
			<SOAP-ENV:Body>
			<SOAP-ENV:Fault>
			<faultcode>SOAP-ENV:Client</faultcode>
			<faultstring>Method Parameterlist Failed, errorcodeCWMP 9002</faultstring>
			<detail>
			<SOAP-ENV:NULL xmlns:SOAP-ENV="http://schemas.xmlsoap.org/soap/encoding/" />
			</detail>
			</SOAP-ENV:Fault>
			</SOAP-ENV:Body>
			-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-
			<SOAP-ENV:Body>
			<SOAP-ENV:Fault>
			<faultcode>SOAP-ENV:Client</faultcode>
			<faultstring>Fault</faultstring>
			<detail>
			<fault>
			<FaultCode>9003</FaultCode>
			<FaultString>Invalid arguments</FaultString>
			<SetParameterValuesFault>
			<ParameterName>InternetGatewayDeviceA.X_Quatsch.WANPPPConnection1.PPPoEACName</ParameterName>
			<FaultCode>9003</FaultCode>
			<FaultString>Invalid arguments</FaultString>
			</SetParameterValuesFault>
			</fault>
			</detail>
			</SOAP-ENV:Fault>
			</SOAP-ENV:Body>
			-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-*/
			XmlNodeList nodeListsoapWAN = xmlDocuResponse.GetElementsByTagName("Fault","http://schemas.xmlsoap.org/soap/envelope/");
			XmlNodeList nodeListFault;

			// With no envelope Fault the method returns false and leaves every field, eResult
			// included, unchanged.
			if(nodeListsoapWAN.Count != 0)
			{//Beginn: 	if(nodeListsoapWAN.Count != 0)
				//Any message with "http://schemas.xmlsoap.org/soap/envelope/" in it is a known "Client Error of type CPEError"  
				eResult = TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_CPEERROR;
				// known faultcode: ns0:Client, faultstring: UPnPError

				nodeListsoapWAN =  xmlDocuResponse.GetElementsByTagName("faultcode");
				// Item(0) returns null when the reply holds no faultcode element, and reading
				// InnerText then throws a NullReferenceException; the same holds for faultstring
				// on the next lines.
				faultcodeSOAP = nodeListsoapWAN.Item(0).InnerText.ToString();
				nodeListsoapWAN = xmlDocuResponse.GetElementsByTagName("faultstring");
				faultstringSOAP = nodeListsoapWAN.Item(0).InnerText.ToString();

				//the following known faultcodes can be found above
				XmlNodeList nodefaultstring = xmlDocuResponse.GetElementsByTagName("fault");

				// The detailed part is read only when exactly one element named "fault" exists;
				// with zero or several, only the SOAP faultcode and faultstring are filled and the
				// method still returns true.
				if(1 == nodefaultstring.Count)//TR - 064 Teil
				{//Beginn: if(1 == nodefaultstring.Count)
					nodeListFault = xmlDocuResponse.GetElementsByTagName(
						"Fault", "http://schemas.xmlsoap.org/soap/envelope/");

					// The envelope Fault element is looked up again and must be unique before its
					// children are walked, since only the first match is used.
					if (1 == nodeListFault.Count) //and SOAP-Part
					{//Beginn: if(nodeListFault.Count == 1)						
						XmlNodeList nodeListCWMP = xmlDocuResponse.GetElementsByTagName(
							"Fault","http://schemas.xmlsoap.org/soap/envelope/");					
						// Only direct children of the detail fault element are compared by
						// qualified Name, so a prefixed name such as "ns0:FaultCode" does not
						// match the plain strings tested here.
						foreach(XmlNode nodechild0 in nodefaultstring[0].ChildNodes)
						{//Beginn: foreach(XmlNode nodechild in ..Body.ChildNodes)
							if (nodechild0.Name.Equals("FaultCode"))
							{//Beginn: 	if (nodechild.Name.Equals("faultcode")) UPnPError
								// The whole FaultCode text is parsed as an unsigned number with an
								// invariant-style NumberFormatInfo; a non-numeric text makes
								// ToUInt32 throw a FormatException.
								FaultCodeCWMP = System.Convert.ToUInt32(nodechild0.InnerText
									, new NumberFormatInfo());
								
							}//Ende: if (nodechild.Name.Equals("faultcode")) CWMPFaultData
							else if (nodechild0.Name.Equals("FaultString"))
							{//Beginn: 	else if (nodechild.Name.Equals("faultstring"))
								FaultStringCWMP = nodechild0.InnerText.ToString();														
							}//Ende: 	else if (nodechild.Name.Equals("faultstring"))
							else if(nodechild0.Name.Equals("SetParameterValuesFault"))
							{//Beginn: 	else if (nodechild.Name.Equals("fault"))
								//FaultType specific part of Faults:
								SetParameterValuesFault dF = null;
								IEnumerator Sub_nodeListCWMP = nodechild0.ChildNodes.GetEnumerator();
								XmlNode nodechild44 = null;
								// A single SetParameterValuesFault object collects every child, so
								// when the fault node holds several entries each later
								// ParameterName, FaultCode or FaultString overwrites the earlier
								// one.
								dF = new SetParameterValuesFault();
								// The array gets one slot per three child elements of the fault
								// node, so a fault with ParameterName, FaultCode and FaultString
								// gives length 1; fewer than three children give length 0, and
								// storing into it then throws.
								SetParameterValuesFaultList = new SetParameterValuesFault[nodechild0.ChildNodes.Count / 3];

								int iCounter = 0;
								// Child elements not named ParameterName, FaultCode or FaultString
								// are written to the log and skipped, not treated as an error.
								while(Sub_nodeListCWMP.MoveNext())
								{//Beginn: while(Sub_nodeListCWMP.MoveNext())
									nodechild44 = (XmlNode) Sub_nodeListCWMP.Current;
									if (nodechild44.Name.Equals("ParameterName"))
									{//Beginn: if (nodechild1.Name.Equals("ParameterName"))
										dF.ParameterName = nodechild44.InnerText;	
									}//Ende: if (nodechild1.Name.Equals("ParameterName"))
									else if (nodechild44.Name.Equals("FaultCode"))
									{//Beginn: else if (nodechild1.Name.Equals("faultcode"))
										// FaultCode must be a decimal integer from 0 to
										// 4294967295; a negative, empty or non-numeric value
										// throws instead of being logged.
										dF.FaultCode = System.Convert.ToUInt32(nodechild44.InnerText,
											new NumberFormatInfo());
									}//Ende: else if (nodechild1.Name.Equals("faultcode"))
									else if (nodechild44.Name.Equals("FaultString"))
									{//Beginn: 	else if (nodechild1.Name.Equals("faultstring"))
										dF.FaultString = nodechild44.InnerText;
									}//Ende: 	else if (nodechild1.Name.Equals("faultstring"))
									else
										CHTTPSOAPWebProxy.logstring("-x-: Incomplete Fault Element: " + nodechild44.Name + " containing : " + nodechild44.InnerText);
								}//Ende: while(Sub_nodeListCWMP.MoveNext())
								// Only one store happens per fault node, after all its children
								// are read, so at most index 0 of the list is ever filled.
								SetParameterValuesFaultList.SetValue(dF, iCounter);
								iCounter++;								
							}//Ende: 	else if (nodechild.Name.Equals("fault"))
						}//ENDE: foreach(XmlNode nodechild in ..Body.ChildNodes)
					}//Ende: if(nodeListFault.Count == 1)
				}//Ende: if(1 == nodefaultstring.Count)
				return true;
			} //Ende: if(nodeListsoapWAN.Count != 0)
			else
				return false;
		} //Ende: public bool DecodeXML(XmlDocument xmlDocuResponse)
		
		/// <summary>
		/// Maps each E_METHODRESULT to a fixed text; METHODRESULT_USERBREAK and any value not
		/// listed fall to the default branch, which prints the enum name or its number, as in
		/// "ERROR: Undefined!(USERBREAK)".
		/// </summary>
		public string GetVerboseE_METHODRESULT(E_METHODRESULT e)
		{//Beginn: 	public string GetVerboseE_METHODRESULT(E_METHODRESULT e)
			string result;
			switch(e)
			{//Beginn: switch(e)
				case E_METHODRESULT.METHODRESULT_OK:
				{//Beginn: case E_METHODRESULT.METHODRESULT_OK
					result = "MethodIsOK";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_OK 
				case E_METHODRESULT.METHODRESULT_CPEERROR:
				{//Beginn: case E_METHODRESULT.METHODRESULT_CPEERROR 
					result = "CPEReportedError";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_CPEERROR
				case E_METHODRESULT.METHODRESULT_CLIENTERROR:
				{//Beginn: case E_METHODRESULT.METHODRESULT_CLIENTERROR                                                          
					result = "ClientReportedError";
					break;
				} //Ende: case E_METHODRESULT.METHODRESULT_CLIENTERROR
				case E_METHODRESULT.METHODRESULT_EXPECTEDVALUENOTFOUND:
				{//Beginn: case E_METHODRESULT.METHODRESULT_EXPECTEDVALUENOTFOUND			
					result = "ExpectedReturnMessageNotFound";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_EXPECTEDVALUENOTFOUND
				case E_METHODRESULT.METHODRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET:
				{//Beginn: case E_METHODRESULT.METHODRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET
					result = "WebExceptionNoSOAPFaultPaket";                    
					break;
				}// Ende: case E_METHODRESULT.METHODRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET
				case E_METHODRESULT.METHODRESULT_PROTOCOLVIOLATIONEXEPTION:
				{//Beginn: case E_METHODRESULT.METHODRESULT_PROTOCOLVIOLATIONEXEPTION
					result = "ClientReportedProtocolViolation";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_PROTOCOLVIOLATIONEXEPTION
				case E_METHODRESULT.METHODRESULT_INVALIDOPERATIONEXEPTION:
				{//Beginn: case E_METHODRESULT.METHODRESULT_INVALIDOPERATIONEXEPTION
					result = "OperationNotAllowed";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_INVALIDOPERATIONEXEPTION
				case E_METHODRESULT.METHODRESULT_AUTHORIZATION_ERROR:
				{//Beginn: case E_METHODRESULT.METHODRESULT_AUTHORIZATION_ERROR
					result="AuthorizationError";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_AUTHORIZATION_ERROR
				case E_METHODRESULT.METHODRESULT_CLIENTEXCEPTION:
				{//Beginn: case E_METHODRESULT.METHODRESULT_CLIENTEXCEPTION
					result="ClientException";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_CLIENTEXCEPTION
				case E_METHODRESULT.METHODRESULT_WEBEXCEPTION_SECURECHANNELFAILURE:
				{//Beginn: case E_METHODRESULT.METHODRESULT_WEBEXCEPTION_SECURECHANNELFAILURE
					result="WebExceptionSecureChannelFailure";
					break;
				}//Ende: case E_METHODRESULT.METHODRESULT_WEBEXCEPTION_SECURECHANNELFAILURE
				default:
				{//Beginn: default
					// Convert.ToString on an enum gives the member name when one exists and the
					// number otherwise, for example "ERROR: Undefined!(42)".
					result="ERROR: Undefined!("+Convert.ToString(e)+")";
					break;
				}//Ende: default
			}//Ende: switch(e)
			return result;
		}//Ende: 	public string GetVerboseE_METHODRESULT(E_METHODRESULT e)

		/// <summary>
		/// Nothing to release here; the method exists so Dispose() has the usual shape.
		/// </summary>
		protected void Dispose(bool disposing)
		{
		}
		
		public void Dispose()
		{ //Beginn: public void Dispose()
			Dispose(true);
			// This class declares no finalizer, so the call only keeps the usual dispose pattern.
			GC.SuppressFinalize(this); //don't finalize = destruct automatically
		} //Ende: public void Dispose()

	} //Ende: public sealed class TR64V2_MethodResponseFault : System.IDisposable
	

} //Ende: namespace FENLENOR.SELDEREN064_I2V2_Methods
