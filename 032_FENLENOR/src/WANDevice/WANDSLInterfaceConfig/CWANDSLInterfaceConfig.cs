/*
 * Wraps a device's WAN DSL interface configuration service: one action switches the interface on
 * or off, and four read its status and line counters into CInfo, CStatisticsTotal,
 * GetStatisticsLast24HoursResponse and GetStatisticsHistoryLast24HoursResponse objects. Every
 * action calls InvokeSOAPMessage on the inherited proxy with the control URL and service type kept
 * from the constructor. It also passes four string collections that hold, by position, in-argument
 * names, in-argument values, out-argument names and out-argument values. In GetInfo,
 * GetStatisticsTotal and GetStatisticsLast24Hours the collection named astrInParameter sits in the
 * out-names position and astrOutParameter receives the values, so the value at index i is parsed
 * as the argument named at index i. Exceptions at any step come back as an
 * ACTIONRESULT_CLIENTEXCEPTION result rather than being thrown.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.IO.Compression;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using System.Xml.XPath;

namespace FENLENOR.WANDevice.WANDSLInterfaceConfig
{
	/// <summary>
	/// Each action returns a CTOTR64ActionResult; the read actions also replace a ref response
	/// object, but only inside the ACTIONRESULT_OK branch.
	/// </summary>
	public sealed class CWANDSLInterfaceConfig : CDeviceService
	{
		public CWANDSLInterfaceConfig(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy) : base(phttpsoapproxy)
		{
			// Stays false if either assignment throws; the finally block then calls this class's
			// own Dispose(true), which runs _Dispose and then base.Dispose(true).
			bool fSuccess = false;
			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;

				fSuccess = true;
			}
			finally
			{
				if (!fSuccess) { Dispose(true); }
			}
		}

		private void _Dispose()
		{
		}

		public CTOTR64ActionResult SetEnable([In, MarshalAs(UnmanagedType.U1)] bool bNewEnable)
		{
			CTOTR64ActionResult actionresult = null;
			try
			{
				StringCollection astrOutParameter = new StringCollection();
				// In SetEnable the collection named astrOutParameter holds the in-argument name
				// and is passed first, with astrInParameter holding its value second; the two
				// fresh empty collections mean no out-arguments are read.
				astrOutParameter.Insert(0, "NewEnable");

				StringCollection astrInParameter = new StringCollection();
				// The flag is sent as text: true becomes "1" and false becomes "0".
				if (true == bNewEnable) { astrInParameter.Insert(0, "1"); }
				else { astrInParameter.Insert(0, "0"); }

				// eResult is not inspected; the proxy's result is returned as received.
				actionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "SetEnable", astrOutParameter, astrInParameter, new StringCollection(), new StringCollection());
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString();
			}

			return actionresult;
		}

		public CTOTR64ActionResult GetInfo([In, Out] ref CInfo pWANDSLInterfaceConfigInfo)
		{
			CTOTR64ActionResult actionresult = null;
			try
			{
				// Fourteen names whose order fixes the parsing below: index 0 is read as the
				// enable flag, 1 and 12 as strings, 2 to 5 and 13 with ToUInt32, and 6 to 11 with
				// ToInt32.
				StringCollection astrInParameter = new StringCollection();
				astrInParameter.Insert(0, "NewEnable");
				astrInParameter.Insert(1, "NewStatus");
				astrInParameter.Insert(2, "NewUpstreamCurrRate");
				astrInParameter.Insert(3, "NewDownstreamCurrRate");
				astrInParameter.Insert(4, "NewUpstreamMaxRate");
				astrInParameter.Insert(5, "NewDownstreamMaxRate");
				astrInParameter.Insert(6, "NewUpstreamNoiseMargin");
				astrInParameter.Insert(7, "NewDownstreamNoiseMargin");
				astrInParameter.Insert(8, "NewUpstreamAttenuation");
				astrInParameter.Insert(9, "NewDownstreamAttenuation");
				astrInParameter.Insert(10, "NewUpstreamPower");
				astrInParameter.Insert(11, "NewDownstreamPower");
				astrInParameter.Insert(12, "NewATURVendor");
				astrInParameter.Insert(13, "NewATURCountry");

				StringCollection astrOutParameter = new StringCollection();
				// No in-arguments, so two fresh empty collections fill the in-name and in-value
				// positions; astrOutParameter starts empty and only this proxy call can fill it.
				actionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetInfo", new StringCollection(), new StringCollection(), astrInParameter, astrOutParameter);
				// Any other result skips parsing and leaves the caller's CInfo reference as it was
				// passed in.
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					// The caller's reference is replaced before parsing, so a failure in any later
					// conversion leaves the caller holding a partly filled CInfo while the method
					// returns a client-exception result.
					pWANDSLInterfaceConfigInfo = new CInfo();

					// Only the exact text "0" maps to false; any other text, such as "1" or
					// "true", maps to true, and a null entry throws NullReferenceException, which
					// the catch block reports.
					if (true == astrOutParameter[0].Equals("0")) { pWANDSLInterfaceConfigInfo.NewEnable = false; }
					else { pWANDSLInterfaceConfigInfo.NewEnable = true; }

					pWANDSLInterfaceConfigInfo.NewStatus = astrOutParameter[1];
					// ToUInt32 rejects negative text such as "-5" with OverflowException; the
					// noise margin, attenuation and power values from index 6 use ToInt32 and
					// accept negatives.
					pWANDSLInterfaceConfigInfo.NewUpstreamCurrRate = System.Convert.ToUInt32(astrOutParameter[2]);
					pWANDSLInterfaceConfigInfo.NewDownstreamCurrRate = System.Convert.ToUInt32(astrOutParameter[3]);
					pWANDSLInterfaceConfigInfo.NewUpstreamMaxRate = System.Convert.ToUInt32(astrOutParameter[4]);
					pWANDSLInterfaceConfigInfo.NewDownstreamMaxRate = System.Convert.ToUInt32(astrOutParameter[5]);
					pWANDSLInterfaceConfigInfo.NewUpstreamNoiseMargin = System.Convert.ToInt32(astrOutParameter[6]);
					pWANDSLInterfaceConfigInfo.NewDownstreamNoiseMargin = System.Convert.ToInt32(astrOutParameter[7]);
					pWANDSLInterfaceConfigInfo.NewUpstreamAttenuation = System.Convert.ToInt32(astrOutParameter[8]);
					pWANDSLInterfaceConfigInfo.NewDownstreamAttenuation = System.Convert.ToInt32(astrOutParameter[9]);
					pWANDSLInterfaceConfigInfo.NewUpstreamPower = System.Convert.ToInt32(astrOutParameter[10]);
					pWANDSLInterfaceConfigInfo.NewDownstreamPower = System.Convert.ToInt32(astrOutParameter[11]);
					pWANDSLInterfaceConfigInfo.NewATURVendor = astrOutParameter[12];
					// NewATURCountry is parsed with ToUInt32, so text from "0" to "4294967295" is
					// accepted.
					pWANDSLInterfaceConfigInfo.NewATURCountry = System.Convert.ToUInt32(astrOutParameter[13]);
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

		public CTOTR64ActionResult GetStatisticsTotal([In, Out] ref CStatisticsTotal pWANDSLInterfaceConfigStatisticsTotal)
		{
			CTOTR64ActionResult actionresult = null;
			try
			{
				// Fifteen counter names; the value at index i is stored in the property named at
				// index i, from NewReceiveBlocks at 0 to NewATUCCRCErrors at 14.
				StringCollection astrInParameter = new StringCollection();
				astrInParameter.Insert(0, "NewReceiveBlocks");
				astrInParameter.Insert(1, "NewTransmitBlocks");
				astrInParameter.Insert(2, "NewCellDelin");
				astrInParameter.Insert(3, "NewLinkRetrain");
				astrInParameter.Insert(4, "NewInitErrors");
				astrInParameter.Insert(5, "NewInitTimeouts");
				astrInParameter.Insert(6, "NewLossOfFraming");
				astrInParameter.Insert(7, "NewErroredSecs");
				astrInParameter.Insert(8, "NewSeverelyErroredSecs");
				astrInParameter.Insert(9, "NewFECErrors");
				astrInParameter.Insert(10, "NewATUCFECErrors");
				astrInParameter.Insert(11, "NewHECErrors");
				astrInParameter.Insert(12, "NewATUCHECErrors");
				astrInParameter.Insert(13, "NewCRCErrors");
				astrInParameter.Insert(14, "NewATUCCRCErrors");

				StringCollection astrOutParameter = new StringCollection();
				// This action sends no in-arguments, so the in-name and in-value positions get
				// empty collections.
				actionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetStatisticsTotal", new StringCollection(), new StringCollection(), astrInParameter, astrOutParameter);
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					// As in GetInfo, the caller's reference takes the new object before the
					// fifteen conversions, so a value that ToUInt32 rejects, e.g. "-1" or "abc",
					// leaves it partly filled and the method reports a client exception.
					pWANDSLInterfaceConfigStatisticsTotal = new CStatisticsTotal();
					pWANDSLInterfaceConfigStatisticsTotal.NewReceiveBlocks = System.Convert.ToUInt32(astrOutParameter[0]);
					pWANDSLInterfaceConfigStatisticsTotal.NewTransmitBlocks = System.Convert.ToUInt32(astrOutParameter[1]);
					pWANDSLInterfaceConfigStatisticsTotal.NewCellDelin = System.Convert.ToUInt32(astrOutParameter[2]);
					pWANDSLInterfaceConfigStatisticsTotal.NewLinkRetrain = System.Convert.ToUInt32(astrOutParameter[3]);
					pWANDSLInterfaceConfigStatisticsTotal.NewInitErrors = System.Convert.ToUInt32(astrOutParameter[4]);
					pWANDSLInterfaceConfigStatisticsTotal.NewInitTimeouts = System.Convert.ToUInt32(astrOutParameter[5]);
					pWANDSLInterfaceConfigStatisticsTotal.NewLossOfFraming = System.Convert.ToUInt32(astrOutParameter[6]);
					pWANDSLInterfaceConfigStatisticsTotal.NewErroredSecs = System.Convert.ToUInt32(astrOutParameter[7]);
					pWANDSLInterfaceConfigStatisticsTotal.NewSeverelyErroredSecs = System.Convert.ToUInt32(astrOutParameter[8]);
					pWANDSLInterfaceConfigStatisticsTotal.NewFECErrors = System.Convert.ToUInt32(astrOutParameter[9]);
					pWANDSLInterfaceConfigStatisticsTotal.NewATUCFECErrors = System.Convert.ToUInt32(astrOutParameter[10]);
					pWANDSLInterfaceConfigStatisticsTotal.NewHECErrors = System.Convert.ToUInt32(astrOutParameter[11]);
					pWANDSLInterfaceConfigStatisticsTotal.NewATUCHECErrors = System.Convert.ToUInt32(astrOutParameter[12]);
					pWANDSLInterfaceConfigStatisticsTotal.NewCRCErrors = System.Convert.ToUInt32(astrOutParameter[13]);
					pWANDSLInterfaceConfigStatisticsTotal.NewATUCCRCErrors = System.Convert.ToUInt32(astrOutParameter[14]);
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

		public CTOTR64ActionResult GetStatisticsLast24Hours(ref GetStatisticsLast24HoursResponse pGetStatisticsLast24Hours)
		{
			CTOTR64ActionResult actionresult = null;
			try
			{
				// Same layout as GetStatisticsTotal with NewSyncs added at index 0, which moves
				// every other counter up one index: NewReceiveBlocks is read from index 1 and
				// NewATUCCRCErrors from 15.
				StringCollection astrInParameter = new StringCollection();
				astrInParameter.Insert(0, "NewSyncs");
				astrInParameter.Insert(1, "NewReceiveBlocks");
				astrInParameter.Insert(2, "NewTransmitBlocks");
				astrInParameter.Insert(3, "NewCellDelin");
				astrInParameter.Insert(4, "NewLinkRetrain");
				astrInParameter.Insert(5, "NewInitErrors");
				astrInParameter.Insert(6, "NewInitTimeouts");
				astrInParameter.Insert(7, "NewLossOfFraming");
				astrInParameter.Insert(8, "NewErroredSecs");
				astrInParameter.Insert(9, "NewSeverelyErroredSecs");
				astrInParameter.Insert(10, "NewFECErrors");
				astrInParameter.Insert(11, "NewATUCFECErrors");
				astrInParameter.Insert(12, "NewHECErrors");
				astrInParameter.Insert(13, "NewATUCHECErrors");
				astrInParameter.Insert(14, "NewCRCErrors");
				astrInParameter.Insert(15, "NewATUCCRCErrors");

				StringCollection astrOutParameter = new StringCollection();
				// No in-arguments are sent; on ACTIONRESULT_OK the sixteen values are parsed with
				// ToUInt32 into a new response that is assigned to the caller's reference first.
				actionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetStatisticsLast24Hours", new StringCollection(), new StringCollection(), astrInParameter, astrOutParameter);
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetStatisticsLast24Hours = new GetStatisticsLast24HoursResponse();
					pGetStatisticsLast24Hours.NewSyncs = System.Convert.ToUInt32(astrOutParameter[0]);
					pGetStatisticsLast24Hours.NewReceiveBlocks = System.Convert.ToUInt32(astrOutParameter[1]);
					pGetStatisticsLast24Hours.NewTransmitBlocks = System.Convert.ToUInt32(astrOutParameter[2]);
					pGetStatisticsLast24Hours.NewCellDelin = System.Convert.ToUInt32(astrOutParameter[3]);
					pGetStatisticsLast24Hours.NewLinkRetrain = System.Convert.ToUInt32(astrOutParameter[4]);
					pGetStatisticsLast24Hours.NewInitErrors = System.Convert.ToUInt32(astrOutParameter[5]);
					pGetStatisticsLast24Hours.NewInitTimeouts = System.Convert.ToUInt32(astrOutParameter[6]);
					pGetStatisticsLast24Hours.NewLossOfFraming = System.Convert.ToUInt32(astrOutParameter[7]);
					pGetStatisticsLast24Hours.NewErroredSecs = System.Convert.ToUInt32(astrOutParameter[8]);
					pGetStatisticsLast24Hours.NewSeverelyErroredSecs = System.Convert.ToUInt32(astrOutParameter[9]);
					pGetStatisticsLast24Hours.NewFECErrors = System.Convert.ToUInt32(astrOutParameter[10]);
					pGetStatisticsLast24Hours.NewATUCFECErrors = System.Convert.ToUInt32(astrOutParameter[11]);
					pGetStatisticsLast24Hours.NewHECErrors = System.Convert.ToUInt32(astrOutParameter[12]);
					pGetStatisticsLast24Hours.NewATUCHECErrors = System.Convert.ToUInt32(astrOutParameter[13]);
					pGetStatisticsLast24Hours.NewCRCErrors = System.Convert.ToUInt32(astrOutParameter[14]);
					pGetStatisticsLast24Hours.NewATUCCRCErrors = System.Convert.ToUInt32(astrOutParameter[15]);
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

		public CTOTR64ActionResult GetStatisticsHistoryLast24Hours(uint NewStatisticsHistoryLast24HourIndex, ref GetStatisticsHistoryLast24HoursResponse pGetStatisticsHistoryLast24Hours)
		{
			CTOTR64ActionResult actionresult = null;
			try
			{
				// The only action in this class with an in-argument: the single name at index 0
				// pairs with the value inserted into astrInData at index 0.
				StringCollection astrInParameter = new StringCollection();
				astrInParameter.Insert(0, "NewStatisticsHistoryLast24HourIndex");
				StringCollection astrInData = new StringCollection();
				// The index is sent as decimal text, e.g. 3 becomes "3".
				astrInData.Insert(0, Convert.ToString(NewStatisticsHistoryLast24HourIndex));

				// Here the names sit in astrOutParameter and the values arrive in astrReturn; the
				// sixteen names follow the same order as in GetStatisticsLast24Hours, so the
				// copies below read NewSyncs from index 0 through NewATUCCRCErrors at 15.
				StringCollection astrOutParameter = new StringCollection();
				astrOutParameter.Insert(0, "NewSyncs");
				astrOutParameter.Insert(1, "NewReceiveBlocks");
				astrOutParameter.Insert(2, "NewTransmitBlocks");
				astrOutParameter.Insert(3, "NewCellDelin");
				astrOutParameter.Insert(4, "NewLinkRetrain");
				astrOutParameter.Insert(5, "NewInitErrors");
				astrOutParameter.Insert(6, "NewInitTimeouts");
				astrOutParameter.Insert(7, "NewLossOfFraming");
				astrOutParameter.Insert(8, "NewErroredSecs");
				astrOutParameter.Insert(9, "NewSeverelyErroredSecs");
				astrOutParameter.Insert(10, "NewFECErrors");
				astrOutParameter.Insert(11, "NewATUCFECErrors");
				astrOutParameter.Insert(12, "NewHECErrors");
				astrOutParameter.Insert(13, "NewATUCHECErrors");
				astrOutParameter.Insert(14, "NewCRCErrors");
				astrOutParameter.Insert(15, "NewATUCCRCErrors");

				StringCollection astrReturn = new StringCollection();
				actionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetStatisticsHistoryLast24Hours", astrInParameter, astrInData, astrOutParameter, astrReturn);
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					// Assigned before the sixteen conversions, so a rejected value or a values
					// collection shorter than sixteen entries leaves the caller with a partly
					// filled object and a client-exception result.
					pGetStatisticsHistoryLast24Hours = new GetStatisticsHistoryLast24HoursResponse();
					pGetStatisticsHistoryLast24Hours.NewSyncs = System.Convert.ToUInt32(astrReturn[0]);
					pGetStatisticsHistoryLast24Hours.NewReceiveBlocks = System.Convert.ToUInt32(astrReturn[1]);
					pGetStatisticsHistoryLast24Hours.NewTransmitBlocks = System.Convert.ToUInt32(astrReturn[2]);
					pGetStatisticsHistoryLast24Hours.NewCellDelin = System.Convert.ToUInt32(astrReturn[3]);
					pGetStatisticsHistoryLast24Hours.NewLinkRetrain = System.Convert.ToUInt32(astrReturn[4]);
					pGetStatisticsHistoryLast24Hours.NewInitErrors = System.Convert.ToUInt32(astrReturn[5]);
					pGetStatisticsHistoryLast24Hours.NewInitTimeouts = System.Convert.ToUInt32(astrReturn[6]);
					pGetStatisticsHistoryLast24Hours.NewLossOfFraming = System.Convert.ToUInt32(astrReturn[7]);
					pGetStatisticsHistoryLast24Hours.NewErroredSecs = System.Convert.ToUInt32(astrReturn[8]);
					pGetStatisticsHistoryLast24Hours.NewSeverelyErroredSecs = System.Convert.ToUInt32(astrReturn[9]);
					pGetStatisticsHistoryLast24Hours.NewFECErrors = System.Convert.ToUInt32(astrReturn[10]);
					pGetStatisticsHistoryLast24Hours.NewATUCFECErrors = System.Convert.ToUInt32(astrReturn[11]);
					pGetStatisticsHistoryLast24Hours.NewHECErrors = System.Convert.ToUInt32(astrReturn[12]);
					pGetStatisticsHistoryLast24Hours.NewATUCHECErrors = System.Convert.ToUInt32(astrReturn[13]);
					pGetStatisticsHistoryLast24Hours.NewCRCErrors = System.Convert.ToUInt32(astrReturn[14]);
					pGetStatisticsHistoryLast24Hours.NewATUCCRCErrors = System.Convert.ToUInt32(astrReturn[15]);
				}
			}
			catch (Exception e)
			{
				// Exceptions are never rethrown from these actions; the text from e.ToString()
				// becomes the fault string of the returned result.
				actionresult = new CTOTR64ActionResult();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString();
			}

			return actionresult;
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool fDispose)
		{
			// With fDispose true, _Dispose runs and base.Dispose(true) follows in a finally block,
			// so the base is disposed even if _Dispose throws; with false only base.Dispose(false)
			// runs.
			if (true == fDispose)
			{
				try
				{
					_Dispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else base.Dispose(false);
		}
	}
}
