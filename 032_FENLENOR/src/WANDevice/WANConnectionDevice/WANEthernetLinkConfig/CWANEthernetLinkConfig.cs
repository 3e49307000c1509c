/*
 * Calls one SOAP action, GetEthernetLinkStatus, through the proxy passed to the base class, aimed
 * at the stored service type and control URL. Every outcome comes back as a result object;
 * exceptions become client-exception results instead of propagating.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.IO.Compression;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using System.Xml.XPath;

namespace FENLENOR.WANDevice.WANConnectionDevice.WANEthernetLinkConfig
{
	public sealed class CWANEthernetLinkConfig : CDeviceService
	{
		public CWANEthernetLinkConfig(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy) : base(phttpsoapproxy)
		{
			bool fSuccess = false;
			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;

				fSuccess = true;
			}
			finally
			{
				// If a constructor step throws, the instance disposes itself before the exception
				// leaves.
				if (!fSuccess) { Dispose(true); }
			}
		}

		private void _Dispose()
		{
		}

		public CTOTR64ActionResult GetEthernetLinkStatus([In, Out] ref GetEthernetLinkStatusResponse pGetEthernetLinkStatusResponse)
		{
			CTOTR64ActionResult actionresult = null;

			try
			{
				StringCollection astrInParameter = new StringCollection();
				astrInParameter.Insert(0, "NewEthernetLinkStatus");

				StringCollection astrOutParameter = new StringCollection();
				actionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetEthernetLinkStatus", new StringCollection(), new StringCollection(), astrInParameter, astrOutParameter);
				// On any non-OK result the ref argument is left unchanged, so callers should check
				// eResult before reading it.
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetEthernetLinkStatusResponse = new GetEthernetLinkStatusResponse();
					// If the out collection is empty this index throws, and the catch below turns
					// that into a client-exception result.
					pGetEthernetLinkStatusResponse.NewEthernetLinkStatus = astrOutParameter[0];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString();
			}

			return actionresult;
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool fDispose)
		{
			if (true == fDispose)
			{
				try
				{
					_Dispose();
				}
				finally
				{
					// Sits in finally so the base still disposes even if _Dispose throws.
					base.Dispose(true);
				}
			}
			else base.Dispose(false);
		}
	}
}
